using System;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class ThanhToan : Form
    {
        private void SubmitPayment(object sender, EventArgs e)
        {
            string changeAmount = ResourceStrings.ReadString(1377);
            if (textBoxCustomerCode.Text[0] != '-')
            {
                if (textBoxCustomerCode.Text[0] != '0')
                {
                    changeAmount = textBoxCustomerCode.Text;
                    textBoxPhone.Text = TotalTextBox.Text;
                }
            }
            string sql = "";
            string paymentMethodId = "";
            dataAccess.OpenConnection();
            try
            {
                resultTable = dataAccess.GetDataTable(ResourceStrings.ReadString(2583) + comboPaymentMethod.Text + ResourceStrings.ReadString(1627));
                if (resultTable.Rows.Count > 0)
                {
                    paymentMethodId = resultTable.Rows[0][0].ToString();
                }

            }
            catch
            {
            }
            if (textBoxPhone.Text == "" || textBoxPhone.Text == ResourceStrings.ReadString(1377))
            {
                ShowNotice(ResourceStrings.ReadString(2166), "", "", "", "", ResourceStrings.ReadString(2672), ResourceStrings.ReadString(2203), 250, 147, false);
                textBoxPhone.Focus();
            }
            else
            {
                CalculateChange();
                string receiptCode = GenerateReceiptCode();
                long debtAmount = 0L;
                string timeStamp = string.Format(ResourceStrings.ReadString(1724), System.DateTime.Now);
                string paymentNote = "";
                string paymentReceiptCode;
                string itemDetails;
                int itemIndex;
                int rowIndex;
                int rowPosition;
                paymentNote = timeStamp + ResourceStrings.ReadString(1856) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1768), "") + ResourceStrings.ReadString(1856) + comboPaymentMethod.Text + ResourceStrings.ReadString(1856) + paymentMethodId + ResourceStrings.ReadString(1856) + receiptCode + ResourceStrings.ReadString(1856);
                if (orderMode == 0)
                {
                    try
                    {
                        if (textBoxCustomerCode.Text[0] == '-')
                        {
                            debtAmount = Convert.ToInt64(TotalTextBox.Text.Replace(ResourceStrings.ReadString(1765), "")) + Convert.ToInt64(textBoxCustomerCode.Text.Replace(ResourceStrings.ReadString(1765), ""));
                            if (ShowNotice(ResourceStrings.ReadString(2679), "", "", "", "", ResourceStrings.ReadString(2672), ResourceStrings.ReadString(2203), 450, 147, true))
                            {
                                sql = ResourceStrings.ReadString(2784) + cashierName + ResourceStrings.ReadString(2829) + receiptCode + ResourceStrings.ReadString(2848) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2228), System.DateTime.Now) + ResourceStrings.ReadString(2858) + comboPaymentMethod.Text + ResourceStrings.ReadString(2848) + invoiceSeqTwo + ResourceStrings.ReadString(1765) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(1765) + labelChange.Text + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2865), System.DateTime.Now) + ResourceStrings.ReadString(2858) + invoiceCode + ResourceStrings.ReadString(2912);
                                if (!dataAccess.ExecuteCommand(sql))
                                {
                                    dataAccess.CloseConnection();
                                    ShowNotice(ResourceStrings.ReadString(2949), "", "", "", "", "", ResourceStrings.ReadString(2203), 400, 147, false);
                                    return;
                                }
                                if (orderType == ResourceStrings.ReadString(1867))
                                {
                                    sql = ResourceStrings.ReadString(3022) + cashierName + ResourceStrings.ReadString(3057) + debtAmount.ToString() + ResourceStrings.ReadString(3096) + paymentNote + ResourceStrings.ReadString(3279) + invoiceCode + ResourceStrings.ReadString(1627);
                                }
                                else
                                {
                                    sql = ResourceStrings.ReadString(3022) + cashierName + ResourceStrings.ReadString(3057) + debtAmount.ToString() + ResourceStrings.ReadString(3096) + paymentNote + ResourceStrings.ReadString(3137) + invoiceCode + ResourceStrings.ReadString(1627);
                                }
                                dataAccess.ExecuteCommand(sql);
                                if (changeAmount == ResourceStrings.ReadString(1377))
                                {
                                    ShowNotice(ResourceStrings.ReadString(3184), "", "", "", "", ResourceStrings.ReadString(2672), ResourceStrings.ReadString(2203), 250, 147, false);
                                }
                                else
                                {
                                    ShowNotice(ResourceStrings.ReadString(3184), ResourceStrings.ReadString(3199) + changeAmount, "", "", "", ResourceStrings.ReadString(2672), ResourceStrings.ReadString(2203), 450, 147, false);
                                }
                                Form1.bool_refresh = true;
                            }
                        }
                        else
                        {
                            sql = ResourceStrings.ReadString(2784) + cashierName + ResourceStrings.ReadString(2829) + receiptCode + ResourceStrings.ReadString(2848) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2228), System.DateTime.Now) + ResourceStrings.ReadString(2858) + comboPaymentMethod.Text + ResourceStrings.ReadString(2848) + invoiceSeqTwo + ResourceStrings.ReadString(1765) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(1765) + labelChange.Text + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2865), System.DateTime.Now) + ResourceStrings.ReadString(2858) + invoiceCode + ResourceStrings.ReadString(2912);
                            if (!dataAccess.ExecuteCommand(sql))
                            {
                                dataAccess.CloseConnection();
                                ShowNotice(ResourceStrings.ReadString(2949), "", "", "", "", "", ResourceStrings.ReadString(2203), 400, 147, false);
                                return;
                            }
                            if (orderType == ResourceStrings.ReadString(1867))
                            {
                                sql = ResourceStrings.ReadString(3022) + cashierName + ResourceStrings.ReadString(3057) + TotalTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(3096) + paymentNote + ResourceStrings.ReadString(3279) + invoiceCode + ResourceStrings.ReadString(1627);
                            }
                            else
                            {
                                sql = ResourceStrings.ReadString(3022) + cashierName + ResourceStrings.ReadString(3057) + TotalTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(3096) + paymentNote + ResourceStrings.ReadString(3137) + invoiceCode + ResourceStrings.ReadString(1627);
                            }
                            dataAccess.ExecuteCommand(sql);
                            if (changeAmount == ResourceStrings.ReadString(1377))
                            {
                                ShowNotice(ResourceStrings.ReadString(3184), "", "", "", "", ResourceStrings.ReadString(2672), ResourceStrings.ReadString(2203), 250, 147, false);
                            }
                            else
                            {
                                ShowNotice(ResourceStrings.ReadString(3184), ResourceStrings.ReadString(3199) + changeAmount, "", "", "", ResourceStrings.ReadString(2672), ResourceStrings.ReadString(2203), 450, 147, false);
                            }
                            Form1.bool_refresh = true;
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        receiptCode = GenerateInvoiceCode();
                        paymentReceiptCode = GenerateReceiptCode();
                        paymentNote = timeStamp + ResourceStrings.ReadString(1856) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1768), "") + ResourceStrings.ReadString(1856) + comboPaymentMethod.Text + ResourceStrings.ReadString(1856) + paymentMethodId + ResourceStrings.ReadString(1856) + paymentReceiptCode + ResourceStrings.ReadString(1856);
                        itemDetails = "";
                        for (itemIndex = 0; itemIndex < ProductGrid.RowCount; itemIndex++)
                        {
                            itemDetails = itemDetails + ResourceStrings.ReadString(1856) + ProductGrid.Rows[itemIndex].Cells[0].Value.ToString() + ResourceStrings.ReadString(1856) + ProductGrid.Rows[itemIndex].Cells[1].Value.ToString() + ResourceStrings.ReadString(1856) + ProductGrid.Rows[itemIndex].Cells[2].Value.ToString() + ResourceStrings.ReadString(1856) + ProductGrid.Rows[itemIndex].Cells[3].Value.ToString() + ResourceStrings.ReadString(1856) + ProductGrid.Rows[itemIndex].Cells[4].Value.ToString();
                        }
                        if (textBoxCustomerCode.Text[0] == '-')
                        {
                            debtAmount = Convert.ToInt64(TotalTextBox.Text.Replace(ResourceStrings.ReadString(1765), "")) + Convert.ToInt64(textBoxCustomerCode.Text.Replace(ResourceStrings.ReadString(1765), ""));
                            if (ShowNotice(ResourceStrings.ReadString(2679), "", "", "", "", ResourceStrings.ReadString(2672), ResourceStrings.ReadString(2203), 450, 147, true))
                            {
                                sql = ResourceStrings.ReadString(2784) + cashierName + ResourceStrings.ReadString(2829) + receiptCode + ResourceStrings.ReadString(2848) + TotalTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2228), System.DateTime.Now) + ResourceStrings.ReadString(2858) + comboPaymentMethod.Text + ResourceStrings.ReadString(2848) + invoiceSeqThree + ResourceStrings.ReadString(2853) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(2848) + labelChange.Text + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2865), System.DateTime.Now) + ResourceStrings.ReadString(2858) + itemDetails + ResourceStrings.ReadString(2858) + paymentNote + ResourceStrings.ReadString(3248);
                                if (!dataAccess.ExecuteCommand(sql))
                                {
                                    dataAccess.CloseConnection();
                                    ShowNotice(ResourceStrings.ReadString(2949), "", "", "", "", "", ResourceStrings.ReadString(2203), 400, 147, false);
                                    return;
                                }
                                sql = ResourceStrings.ReadString(2784) + cashierName + ResourceStrings.ReadString(2829) + paymentReceiptCode + ResourceStrings.ReadString(2848) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2228), System.DateTime.Now) + ResourceStrings.ReadString(2858) + comboPaymentMethod.Text + ResourceStrings.ReadString(2848) + invoiceSeqTwo + ResourceStrings.ReadString(1765) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(1765) + labelChange.Text + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2865), System.DateTime.Now) + ResourceStrings.ReadString(2858) + receiptCode + ResourceStrings.ReadString(2912);
                                dataAccess.ExecuteCommand(sql);
                                for (rowIndex = 0; rowIndex < gridSource.RowCount; rowIndex++)
                                {
                                    try
                                    {
                                        if (gridSource.Rows[rowIndex].Cells[12].Value.ToString() == ResourceStrings.ReadString(2031))
                                        {
                                            itemNames = gridSource.Rows[rowIndex].Cells[11].Value.ToString().Split('#');
                                            if (gridSource.Rows[rowIndex].Cells[14].Value.ToString() == ResourceStrings.ReadString(1377) || gridSource.Rows[rowIndex].Cells[14].Value.ToString() == ResourceStrings.ReadString(1867))
                                            {
                                                sql = ResourceStrings.ReadString(3022) + cashierName + ResourceStrings.ReadString(3057) + itemNames[0].ToString().Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(3279) + gridSource.Rows[rowIndex].Cells[13].Value.ToString() + ResourceStrings.ReadString(1627);
                                            }
                                            else
                                            {
                                                sql = ResourceStrings.ReadString(3022) + cashierName + ResourceStrings.ReadString(3057) + itemNames[0].ToString().Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(3137) + gridSource.Rows[rowIndex].Cells[13].Value.ToString() + ResourceStrings.ReadString(1627);
                                            }
                                            dataAccess.ExecuteCommand(sql);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                Form1.bool_refresh = true;
                                if (changeAmount == ResourceStrings.ReadString(1377))
                                {
                                    ShowNotice(ResourceStrings.ReadString(3184), "", "", "", "", ResourceStrings.ReadString(2672), ResourceStrings.ReadString(2203), 250, 147, false);
                                }
                                else
                                {
                                    ShowNotice(ResourceStrings.ReadString(3184), ResourceStrings.ReadString(3199) + changeAmount, "", "", "", ResourceStrings.ReadString(2672), ResourceStrings.ReadString(2203), 450, 147, false);
                                }
                            }
                        }
                        else
                        {
                            sql = ResourceStrings.ReadString(2784) + cashierName + ResourceStrings.ReadString(2829) + receiptCode + ResourceStrings.ReadString(2848) + TotalTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2228), System.DateTime.Now) + ResourceStrings.ReadString(2858) + comboPaymentMethod.Text + ResourceStrings.ReadString(2848) + invoiceSeqThree + ResourceStrings.ReadString(2853) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(2848) + labelChange.Text + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2865), System.DateTime.Now) + ResourceStrings.ReadString(2858) + itemDetails + ResourceStrings.ReadString(2858) + paymentNote + ResourceStrings.ReadString(3248);
                            if (!dataAccess.ExecuteCommand(sql))
                            {
                                dataAccess.CloseConnection();
                                ShowNotice(ResourceStrings.ReadString(2949), "", "", "", "", "", ResourceStrings.ReadString(2203), 400, 147, false);
                                return;
                            }
                            sql = ResourceStrings.ReadString(2784) + cashierName + ResourceStrings.ReadString(2829) + paymentReceiptCode + ResourceStrings.ReadString(2848) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2228), System.DateTime.Now) + ResourceStrings.ReadString(2858) + comboPaymentMethod.Text + ResourceStrings.ReadString(2848) + invoiceSeqTwo + ResourceStrings.ReadString(1765) + textBoxPhone.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(1765) + labelChange.Text + ResourceStrings.ReadString(2853) + string.Format(ResourceStrings.ReadString(2865), System.DateTime.Now) + ResourceStrings.ReadString(2858) + receiptCode + ResourceStrings.ReadString(2912);
                            dataAccess.ExecuteCommand(sql);
                            for (rowPosition = 0; rowPosition < gridSource.RowCount; rowPosition++)
                            {
                                try
                                {
                                    if (gridSource.Rows[rowPosition].Cells[12].Value.ToString() == ResourceStrings.ReadString(2031))
                                    {
                                        itemNames = gridSource.Rows[rowPosition].Cells[11].Value.ToString().Split('#');
                                        if (gridSource.Rows[rowPosition].Cells[14].Value.ToString() == ResourceStrings.ReadString(1377) || gridSource.Rows[rowPosition].Cells[14].Value.ToString() == ResourceStrings.ReadString(1867))
                                        {
                                            sql = ResourceStrings.ReadString(3022) + cashierName + ResourceStrings.ReadString(3057) + itemNames[0].ToString().Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(3279) + gridSource.Rows[rowPosition].Cells[13].Value.ToString() + ResourceStrings.ReadString(1627);
                                        }
                                        else
                                        {
                                            sql = ResourceStrings.ReadString(3022) + cashierName + ResourceStrings.ReadString(3057) + itemNames[0].ToString().Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(3137) + gridSource.Rows[rowPosition].Cells[13].Value.ToString() + ResourceStrings.ReadString(1627);
                                        }
                                        dataAccess.ExecuteCommand(sql);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            Form1.bool_refresh = true;
                            if (changeAmount == ResourceStrings.ReadString(1377))
                            {
                                ShowNotice(ResourceStrings.ReadString(3184), "", "", "", "", ResourceStrings.ReadString(2672), ResourceStrings.ReadString(2203), 250, 147, false);
                            }
                            else
                            {
                                ShowNotice(ResourceStrings.ReadString(3184), ResourceStrings.ReadString(3199) + changeAmount, "", "", "", ResourceStrings.ReadString(2672), ResourceStrings.ReadString(2203), 450, 147, false);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                dataAccess.CloseConnection();
                if (Form1.bool_refresh)
                {
                    Close();
                }
            }
        }
    }
}
