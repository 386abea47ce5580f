using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // Form1 methods that the fragments call and that no fragment defines.
    public partial class Form1
    {
        // The text as an SQL string literal, in quotes (null as empty), for the windows written for the program.
        internal static string Sql(string text)
        {
            return "'" + (text ?? "").Replace("'", "''") + "'";
        }

        // Down in a look-up box picks the list's first entry, unless the list is empty or shows only its not-found text.
        private static void SelectFirstMatch(ComboBox list, params string[] notFound)
        {
            if (list.Items.Count > 0 && Array.IndexOf(notFound, list.Items[0].ToString()) < 0)
            {
                list.Focus();
                list.SelectedIndex = 0;
            }
        }

        // The text without its Vietnamese marks, by the program's own table (pool 4197 -> 4467): the search
        // columns (TenKhongDau, TuKhoa, TimKiem) that the windows written for the program fill.
        internal static string BoDau(string text)
        {
            string coDau = Resources.StringPool.ReadString(4197), khongDau = Resources.StringPool.ReadString(4467);
            char[] kyTu = text.ToCharArray();
            for (int i = 0; i < kyTu.Length; i++)
            {
                int viTri = coDau.IndexOf(kyTu[i]);
                if (viTri >= 0)
                {
                    kyTu[i] = khongDau[viTri];
                }
            }
            return new string(kyTu);
        }

        // The thousands separator that amounts carry and that is removed before they are converted.
        private string GroupSeparator()
        {
            return Resources.StringPool.ReadString(1765);
        }

        // Shows the end of the trial period, in the trial branch of OnFormLoad.
        private void display_thoi_gian()
        {
            Text = Text + " - " + NgayHetHan;
        }

        // Hides every module screen; InitializeMainForm then shows the first one the user's group may see.
        private void hide_all_control_manage()
        {
            foreach (Control screen in new Control[] { panelSales, panelImport, panelGoods, panelWarranty, panelCashFlow, panelEmployee, panelStatistics, tabSales, tabImport, tabGoods, tabControl01, tabMain, tabEmployee, tabSub })
            {
                screen.Hide();
            }
        }

        // The background reminder and payment updates that OnFormLoad starts: nothing in the program says
        // what they update, so they end at once.
        private void updateNhacNho()
        {
        }

        private void updateThanhToan()
        {
        }

        // The path of a browser that opens the help page; empty when none is found, and the caller then uses
        // the system's default browser.
        private string Lay_DuongDan_FireFox()
        {
            foreach (string browser in new[] { "/usr/bin/firefox", "/usr/bin/firefox-esr", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Mozilla Firefox\firefox.exe" })
            {
                if (System.IO.File.Exists(browser))
                {
                    return browser;
                }
            }
            return "";
        }

        // Fills the customer list from the loaded customers (ProductTable), by the search text and the
        // group chosen in filterGrid, as RefreshGrid does for the suppliers.
        private void ReloadCustomerGrid()
        {
            customerGrid.Rows.Clear();
            for (int i = 0; i < ProductTable.Rows.Count; i++)
            {
                DataRow row = ProductTable.Rows[i];
                if (!row[14].ToString().Contains(RemoveVietnameseDiacritics(textSearchCustomer.Text).ToLower()))
                {
                    continue;
                }
                if (filterGrid.CurrentRow == null || filterGrid.CurrentRow.Cells[0].Value.ToString() == Resources.StringPool.ReadString(66525) || row[6].ToString() == filterGrid.CurrentRow.Cells[0].Value.ToString())
                {
                    customerGrid.Rows.Add(false, row[0].ToString(), row[1].ToString(), "", row[3].ToString(), row[7].ToString(), row[4].ToString(), row[8].ToString(), row[9].ToString(), row[10].ToString(), row[11].ToString(), row[12].ToString(), row[13].ToString());
                }
            }
            customerGrid.ClearSelection();
        }

        // The customer list's search box, as OnFilterChanged is for the suppliers' searchTextBox6.
        private void OnCustomerSearchChanged(object sender, EventArgs e)
        {
            ReloadCustomerGrid();
        }
    }
}
