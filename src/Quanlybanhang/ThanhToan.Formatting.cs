/*
 * Formats numeric text for display with group separators, and shows a modal notice whose answer
 * comes back through the static flag Form1.bool_ok. FormatAmount only groups whole numbers, while
 * FormatNumberText also handles text with a comma by keeping one to three decimals, chosen by the
 * length of the part after the first '.'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class ThanhToan : Form
    {


        private string FormatAmount(string str)
        {
            // If parsing fails, the exception is swallowed and the input is returned unchanged.
            try
            {
                // Strings of three or fewer characters need no separator, so they are returned as
                // given.
                if (str.Length > 3)
                {
                    str = string.Format("{0:0,0}", decimal.Parse(str));
                }
            }
            catch
            {
            }
            return str;
        }

        private string FormatNumberText(string str_money)
        {
            if (str_money.Contains(","))
            {
                this.parts = str_money.Split(new char[]
                {
                    '.'
                });
                // A single decimal digit of 9 is rounded to a whole number, e.g. 1234.9 becomes
                // 1,235.
                if (this.parts[1].Length == 1)
                {
                    if (this.parts[1] == "9")
                    {
                        str_money = string.Format("{0:0,0}", decimal.Parse(str_money));
                        return str_money;
                    }
                }
                // Decimals kept follow the digits after the point: one gives 0.0, two gives 0.00,
                // and three or more give 0.000, with any further digits rounded away.
                if (this.parts[1].Length == 1)
                {
                    str_money = string.Format("{0:0,0.0}", double.Parse(str_money));
                }
                else
                {
                    if (this.parts[1].Length == 2)
                    {
                        str_money = string.Format("{0:0,0.00}", double.Parse(str_money));
                    }
                    else
                    {
                        str_money = string.Format("{0:0,0.000}", double.Parse(str_money));
                    }
                }
            }
            else
            {
                try
                {
                    // Leading zeros are stripped, but one digit is always kept, so "007" becomes
                    // "7" and "000" becomes "0".
                    while (str_money[0] == '0' && str_money.Length > 1)
                    {
                        str_money = str_money.Remove(0, 1);
                    }
                    if (str_money.Length > 3)
                    {
                        str_money = string.Format("{0:0,0}", decimal.Parse(str_money));
                    }
                }
                catch
                {
                }
            }
            return str_money;
        }

        private bool ShowNotice(string message, string line2, string line3, string line4, string line5, string button1Text, string button2Text, int width, int height, bool isQuestion)
        {
            // The flag is cleared first, so the result stays false unless the dialog sets it.
            Form1.bool_ok = false;
            ThongBao thongBao = new ThongBao(message, line2, line3, line4, line5, button1Text, button2Text, width, height, isQuestion);
            thongBao.ShowDialog();
            return Form1.bool_ok;
        }
    }
}
