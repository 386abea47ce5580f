/*
 * Totals the money on the rows a user has ticked in the form's sales-detail and order grids.
 * OnGridCellClick ticks or unticks an order row by flipping its marker cell, then refreshes the
 * quick sum from ShowAmountTotal. CalculateTotals sums the two '#'-separated amounts on ticked
 * SalesDetailGrid rows and either shows their difference or, when certain statuses appear, hands
 * over to BuildReport2. BuildReport2 and ComputeTotal fill the shared reportTable with (id,
 * amount, marker) rows, reading payment and goods text from BangHoaDon and removing duplicate ids
 * through IsKeyAvailable, and then add up the unmarked amounts. The loops share the rowIndex and
 * splitParts fields, so each loop resets rowIndex before it starts.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles the edit action in one of two ways, depending on whether the amount box can
        /// still be typed into.
        /// </summary>
        private void OnEditClicked(object sender, EventArgs e)
        {
            // While the amount box is editable, this branch only shows a dialog and changes no
            // state.
            if (!amountTextBox.ReadOnly)
            {
                ShowMessageDialog("Bạn có muốn khóa nhập tiền không?", "", "", "", "", "", "Thông báo", 250, 147, false);
            }
            else
            {
                // Otherwise the form enters edit mode, shows the select-all icon as checked and
                // reloads through LoadReport2.
                isEditing = true;
                selectAllOrdersIcon.Image = Resources.ImageResources.Checked_Checkbox_256;
                LoadReport2();
            }
        }

        /// <summary>
        /// Works out the old and new totals of the ticked SalesDetailGrid rows, then fills the
        /// balance box with either their difference or the result of BuildReport2.
        /// </summary>
        private void CalculateTotals()
        {
            // This flag is set by any ticked row with status 63473 or 71904; those rows add
            // nothing to the old total, and the balance is then rebuilt by BuildReport2.
            bool bool_Check = false;
            Int64 int64_Result_Moi = 0;
            Int64 int64_Result_Cu = 0;

            rowIndex = 0;

            while (rowIndex < SalesDetailGrid.RowCount)
            {
                // Only rows whose column 13 holds pool string 2031 are counted.
                if ((SalesDetailGrid.Rows[rowIndex].Cells[13].Value.ToString() == Resources.StringPool.ReadString(2031)))
                {
                    try
                    {
                        // Column 12 holds two amounts joined by '#', for example "1,500,000
                        // đ#500,000 đ". Part 0 feeds the old total and part 1 feeds the new total.
                        // If part 0 does not parse, the outer catch skips the rest of that row.
                        splitParts = SalesDetailGrid.Rows[rowIndex].Cells[12].Value.ToString().Split('#');

                        // This inner try means a missing or unparsable second part only skips the
                        // new-total addition, and the status checks below still run.
                        try
                        {
                            int64_Result_Moi += Convert.ToInt64(splitParts[1].ToString().Replace(",", "").Replace(" đ", ""));
                        }
                        catch { }

                        if (SalesDetailGrid.Rows[rowIndex].Cells[15].Value.ToString() == Resources.StringPool.ReadString(63473))
                        {
                            bool_Check = true;
                        }
                        else if (SalesDetailGrid.Rows[rowIndex].Cells[15].Value.ToString() == Resources.StringPool.ReadString(71904))
                        {
                            bool_Check = true;
                        }
                        else if (SalesDetailGrid.Rows[rowIndex].Cells[15].Value.ToString() == Resources.StringPool.ReadString(71907))
                        {
                            // Status 71907 subtracts part 0 from the old total, and any other
                            // status adds it.
                            int64_Result_Cu -= Convert.ToInt64(splitParts[0].ToString().Replace(",", "").Replace(" đ", ""));
                        }
                        else
                        {
                            int64_Result_Cu += Convert.ToInt64(splitParts[0].ToString().Replace(",", "").Replace(" đ", ""));
                        }

                    }
                    catch { }
                }
                rowIndex++;
            }

            // Worked example: row A "1,500,000 đ#500,000 đ" with an ordinary status and row B
            // "200,000 đ#0" with status 71907 give old = 1,300,000 and new = 500,000, so the
            // balance below is 800,000.
            codeTextBox2.Text = FormatAmount(int64_Result_Cu.ToString());

            nameTextBox.Text = FormatAmount(int64_Result_Moi.ToString());

            if (bool_Check == true)
            {
                BuildReport2();
            }
            else
            {
                balanceBox.Text = FormatAmount((int64_Result_Cu - int64_Result_Moi).ToString());
            }
        }

        /// <summary>
        /// Rebuilds reportTable from the ticked SalesDetailGrid rows and shows the sum of its
        /// unmarked amounts in balanceBox.
        /// </summary>
        private void BuildReport2()
        {
            // The connection stays open for the per-row invoice queries and is closed after the
            // final sum.
            dataAccess.OpenConnection();
            string documentId = "";
            string amount = "";
            string payments = "";

            // A new table on every call, so ids already entered from an earlier call cannot block
            // the ids entered now.
            reportTable = new DataTable();

            reportTable.Columns.Add("ID Phiếu", typeof(string));
            reportTable.Columns.Add("Thu", typeof(string));
            reportTable.Columns.Add("Chi", typeof(string));

            rowIndex = 0;

            while (rowIndex < SalesDetailGrid.RowCount)
            {

                if ((SalesDetailGrid.Rows[rowIndex].Cells[13].Value.ToString() == Resources.StringPool.ReadString(2031)))
                {
                    // The document id comes from column 4. It is later reused as the invoice key,
                    // and for rows without payment text it is also the id stored in the report.
                    documentId = SalesDetailGrid.Rows[rowIndex].Cells[4].Value.ToString();
                    try
                    {
                        splitParts = SalesDetailGrid.Rows[rowIndex].Cells[12].Value.ToString().Split('#');

                        if (SalesDetailGrid.Rows[rowIndex].Cells[15].Value.ToString() == Resources.StringPool.ReadString(63473))
                        {
                            // Status 63473 stores part 0 as received money without a database
                            // lookup; status 71907 below stores the same part with a leading "-",
                            // which Convert.ToInt64 reads as negative.
                            amount = splitParts[0].ToString().Replace(",", "").Replace(" đ", "");
                            if (IsKeyAvailable(documentId) == true)
                            {
                                reportTable.Rows.Add(documentId, amount, "");
                            }
                        }
                        else if (SalesDetailGrid.Rows[rowIndex].Cells[15].Value.ToString() == Resources.StringPool.ReadString(71907))
                        {

                            amount = splitParts[0].ToString().Replace(",", "").Replace(" đ", "");

                            if (IsKeyAvailable(documentId) == true)
                            {
                                reportTable.Rows.Add(documentId, "-" + amount, "");
                            }
                        }
                        else
                        {
                            // Any other status needs the invoice's payment text (ThanhToan), paid
                            // amount (DaTra) and goods text (HangHoa). Single quotes in the id are
                            // doubled to keep the literal intact. If no invoice matches, Rows[0]
                            // throws and the outer catch skips the row.
                            sqlQuery = "SELECT ThanhToan, DaTra, HangHoa FROM BangHoaDon WHERE Ma = '" + documentId.Replace("'", "''") + "'";

                            resultTable = dataAccess.QueryTable(sqlQuery);
                            if (SalesDetailGrid.Rows[rowIndex].Cells[15].Value.ToString() == Resources.StringPool.ReadString(71904))
                            {
                                // The first five characters of the goods text are dropped before
                                // splitting. Text shorter than that throws, and the whole row is
                                // then skipped by the outer catch, payments included.
                                string goodsText = resultTable.Rows[0][2].ToString().Substring(5);
                                string[] goodsParts = goodsText.Split(new[] { "---->" }, StringSplitOptions.None);
                                // The goods text is read in groups of five "---->"-separated
                                // fields, with field 1 as the id and field 2 as the amount. An
                                // incomplete last group throws inside the inner try and is
                                // ignored.
                                for (int i = 0; i < goodsParts.Length; i += 5)
                                {
                                    try
                                    {
                                        documentId = goodsParts[1 + i].ToString();
                                        amount = goodsParts[2 + i].ToString().Replace(",", "");

                                        // When int_BanHang_BaoCao_CuMoi is 0, the goods entries
                                        // are added as marker rows that are never summed.
                                        // Otherwise any existing row with that id is removed
                                        // instead.
                                        if (int_BanHang_BaoCao_CuMoi == 0)
                                        {

                                            if (IsKeyAvailable(documentId) == true)
                                            {
                                                reportTable.Rows.Add(documentId, amount, "Paid on Grenerate Bill ");
                                            }
                                        }
                                        else
                                        {
                                            RemoveKey(documentId);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                // The goods loop overwrote documentId, so it is restored from
                                // column 4 before the payment handling uses it.
                                documentId = SalesDetailGrid.Rows[rowIndex].Cells[4].Value.ToString();

                            }



                            payments = resultTable.Rows[0][0].ToString();
                            amount = resultTable.Rows[0][1].ToString().Replace(" đ", "");


                            // An invoice with no payment text contributes its DaTra amount once,
                            // under the invoice id.
                            if (payments == "")
                            {
                                if (IsKeyAvailable(documentId) == true)
                                {
                                    reportTable.Rows.Add(documentId, amount, "");
                                }
                            }
                            else
                            {
                                // Payment text is also read in groups of five fields, here with
                                // field 4 as the id and field 1 as the amount; only commas are
                                // removed from the amount.
                                string[] paymentParts = payments.Split(new[] { "---->" }, StringSplitOptions.None);
                                for (int i = 0; i < paymentParts.Length; i += 5)
                                {
                                    try
                                    {
                                        documentId = paymentParts[4 + i].ToString();
                                        amount = paymentParts[1 + i].ToString().Replace(",", "");

                                        if (IsKeyAvailable(documentId) == true)
                                        {
                                            reportTable.Rows.Add(documentId, amount, "");
                                        }
                                    }
                                    catch
                                    {
                                    }

                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                rowIndex++;
            }
            // Second pass: sums column 1 of every row that lacks the marker. An amount that does
            // not parse as Int64 is skipped by the catch.
            Int64 int64_ResultNew = 0;
            rowIndex = 0;
            while (rowIndex < reportTable.Rows.Count)
            {
                try
                {
                    if (reportTable.Rows[rowIndex][2].ToString() != "Paid on Grenerate Bill ")
                    {
                        int64_ResultNew += Convert.ToInt64(reportTable.Rows[rowIndex][1].ToString());
                    }
                }
                catch
                {
                }
                rowIndex++;
            }

            balanceBox.Text = FormatAmount(int64_ResultNew.ToString());
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// Returns true when no row of reportTable has this id. Only the first matching row is
        /// examined. If that row is a "Paid on Grenerate Bill " marker, it is removed, but false is
        /// still returned, so the marker and the new entry cancel each other out. A third entry
        /// with the same id would then find no row and be added.
        /// </summary>
        private Boolean IsKeyAvailable(String key)
        {
            int row = 0;
            while (row < reportTable.Rows.Count)
            {
                if ((reportTable.Rows[row][0].ToString() == key))
                {
                    if (reportTable.Rows[row][2].ToString() == "Paid on Grenerate Bill ")
                    {
                        reportTable.Rows.RemoveAt(row);
                    }
                    return false;
                }
                row++;
            }
            return true;
        }

        /// <summary>
        /// Removes the first row of reportTable whose id matches. Returns false when a row was
        /// removed and true when none matched.
        /// </summary>
        private Boolean RemoveKey(String key)
        {
            int row = 0;
            while (row < reportTable.Rows.Count)
            {
                if ((reportTable.Rows[row][0].ToString() == key))
                {
                    reportTable.Rows.RemoveAt(row);
                    return false;
                }
                row++;
            }
            return true;
        }

        /// <summary>
        /// Behaves exactly like RemoveKey: it removes the first matching row and returns false, or
        /// returns true if no row matched.
        /// </summary>
        private Boolean DeleteKey(String key)
        {
            int row = 0;
            while (row < reportTable.Rows.Count)
            {
                if ((reportTable.Rows[row][0].ToString() == key))
                {
                    reportTable.Rows.RemoveAt(row);
                    return false;
                }
                row++;
            }
            return true;
        }

        /// <summary>
        /// Builds the same kind of reportTable as BuildReport2, but from the ticked orderGrid rows,
        /// and returns the sum instead of displaying it.
        /// </summary>
        private Int64 ComputeTotal()
        {
            string documentId = "";
            string amount = "";
            string payments = "";

            reportTable = new DataTable();

            reportTable.Columns.Add("ID Phiếu", typeof(string));
            reportTable.Columns.Add("Thu", typeof(string));
            reportTable.Columns.Add("Chi", typeof(string));

            // Opened after the table is built and closed before summing, since the final pass
            // reads only reportTable.
            dataAccess.OpenConnection();

            rowIndex = 0;

            while (rowIndex < orderGrid.RowCount)
            {
                // orderGrid keeps the same data one column to the left of SalesDetailGrid: marker
                // in 12, amounts in 11 and status in 14, with the id still in column 4.
                if ((orderGrid.Rows[rowIndex].Cells[12].Value.ToString() == Resources.StringPool.ReadString(2031)))
                {
                    documentId = orderGrid.Rows[rowIndex].Cells[4].Value.ToString();
                    try
                    {
                        if (orderGrid.Rows[rowIndex].Cells[14].Value.ToString() == Resources.StringPool.ReadString(63473))
                        {
                            splitParts = orderGrid.Rows[rowIndex].Cells[11].Value.ToString().Split('#');
                            // Only commas are stripped here; any " đ" left in the amount is
                            // removed when it is summed below.
                            amount = splitParts[0].ToString().ToString().Replace(",", "");
                            if (IsKeyAvailable(documentId) == true)
                            {
                                reportTable.Rows.Add(documentId, amount, "");
                            }
                        }
                        else if (orderGrid.Rows[rowIndex].Cells[14].Value.ToString() == Resources.StringPool.ReadString(71907))
                        {
                            splitParts = orderGrid.Rows[rowIndex].Cells[11].Value.ToString().Split('#');
                            amount = splitParts[0].ToString().ToString().Replace(",", "");
                            if (IsKeyAvailable(documentId) == true)
                            {
                                reportTable.Rows.Add(documentId, "-" + amount, "");
                            }
                        }
                        else
                        {
                            sqlQuery = "SELECT ThanhToan, DaTra, HangHoa FROM BangHoaDon WHERE Ma = '" + documentId.Replace("'", "''") + "'";

                            resultTable = dataAccess.QueryTable(sqlQuery);
                            if (orderGrid.Rows[rowIndex].Cells[14].Value.ToString() == Resources.StringPool.ReadString(71904))
                            {
                                string goodsText = resultTable.Rows[0][2].ToString().Substring(5);
                                string[] goodsParts = goodsText.Split(new[] { "---->" }, StringSplitOptions.None);
                                for (int i = 0; i < goodsParts.Length; i += 5)
                                {
                                    try
                                    {
                                        documentId = goodsParts[1 + i].ToString();
                                        amount = goodsParts[2 + i].ToString().Replace(",", "");

                                        // Unlike BuildReport2, goods entries always become marker
                                        // rows here, whatever int_BanHang_BaoCao_CuMoi holds.
                                        if (IsKeyAvailable(documentId) == true)
                                        {
                                            reportTable.Rows.Add(documentId, amount, "Paid on Grenerate Bill ");
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                // The goods loop overwrote documentId, so the order's own id is
                                // restored before the payment handling.
                                documentId = orderGrid.Rows[rowIndex].Cells[4].Value.ToString();

                            }



                            payments = resultTable.Rows[0][0].ToString();
                            amount = resultTable.Rows[0][1].ToString().Replace(" đ", "");


                            if (payments == "")
                            {
                                if (IsKeyAvailable(documentId) == true)
                                {
                                    reportTable.Rows.Add(documentId, amount, "");
                                }
                            }
                            else
                            {
                                string[] paymentParts = payments.Split(new[] { "---->" }, StringSplitOptions.None);
                                for (int i = 0; i < paymentParts.Length; i += 5)
                                {
                                    try
                                    {
                                        documentId = paymentParts[4 + i].ToString();
                                        amount = paymentParts[1 + i].ToString().Replace(",", "");

                                        if (IsKeyAvailable(documentId) == true)
                                        {
                                            reportTable.Rows.Add(documentId, amount, "");
                                        }
                                    }
                                    catch
                                    {
                                    }

                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                rowIndex++;
            }

            dataAccess.CloseConnection();

            Int64 int64_ResultNew = 0;
            rowIndex = 0;

            while (rowIndex < reportTable.Rows.Count)
            {
                try
                {
                    if (reportTable.Rows[rowIndex][2].ToString() != "Paid on Grenerate Bill ")
                    {
                        // " đ" is removed before parsing, so amounts kept with the currency suffix
                        // still count.
                        int64_ResultNew += Convert.ToInt64(reportTable.Rows[rowIndex][1].ToString().Replace(" đ", ""));
                    }
                }
                catch
                {
                }
                rowIndex++;
            }
            return int64_ResultNew;
        }

        /// <summary>
        /// Quick total for the order grid: the second '#'-part of every ticked row, summed and
        /// shown in amountBox.
        /// </summary>
        private void ShowAmountTotal()
        {
            Int64 int64_Update = 0;
            rowIndex = 0;
            while (rowIndex < orderGrid.RowCount)
            {
                if ((orderGrid.Rows[rowIndex].Cells[12].Value.ToString() == Resources.StringPool.ReadString(2031)))
                {
                    try
                    {
                        splitParts = orderGrid.Rows[rowIndex].Cells[11].Value.ToString().Split('#');
                        // Both " đ" and pool string 1765 are stripped before parsing. A row
                        // without a second part, or with one that still does not parse, adds
                        // nothing.
                        int64_Update += Convert.ToInt64(splitParts[1].ToString().Replace(" đ", "").Replace(Resources.StringPool.ReadString(1765), ""));

                    }
                    catch { }
                }
                rowIndex++;
            }
            amountBox.Text = FormatAmount(int64_Update.ToString());
        }

        /// <summary>
        /// Toggles the clicked order row between two marker values and refreshes the quick total.
        /// </summary>
        private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Clears the grid's own selection highlight so that the row's colours show the
                // tick state; if there is no current row, the catch ignores the error.
                orderGrid.ClearSelection();
                orderGrid.CurrentRow.Selected = false;
            }
            catch { }

            try
            {
                // Rows with an empty marker cannot be ticked; they only get their colours reset to
                // white and black.
                if (orderGrid.CurrentRow.Cells[12].Value.ToString() != "")
                {
                    // Marker 73104 becomes 2031, the value every total in this form filters on,
                    // together with the checked image and blue highlight. Any other non-empty
                    // value is switched back to 73104 with the unchecked image.
                    if (orderGrid.CurrentRow.Cells[12].Value.ToString() == Resources.StringPool.ReadString(73104))
                    {
                        orderGrid.CurrentRow.Cells[12].Value = Resources.StringPool.ReadString(2031);
                        orderGrid.CurrentRow.Cells[1].Value = Resources.ImageResources.Checked_Checkbox_256;
                        orderGrid.CurrentRow.DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                        orderGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.White;
                    }
                    else
                    {
                        orderGrid.CurrentRow.Cells[12].Value = Resources.StringPool.ReadString(73104);
                        orderGrid.CurrentRow.Cells[1].Value = Resources.ImageResources.Unchecked_Checkbox_256;
                        orderGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                        orderGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                    }
                    // Recomputed after every toggle so that amountBox always matches the rows that
                    // are ticked.
                    ShowAmountTotal();
                }
                else
                {
                    orderGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                    orderGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                }
            }
            catch { }
        }
    }
}
