/*
 * Totals for the goods-in screen, kept as part of Form1. ComputeTotal2 reads the ticked rows of
 * ImportDetailGrid, looks up customers in KhachHang and collects code/name pairs into reportTable,
 * then sums the numeric entries of that table. ToggleSelectAll ticks or unticks every row of
 * ImportOrdersGrid and, when ticking, calls RecalculateTotals2. RecalculateTotals2 fills the
 * credit, paid and balance boxes, or calls BuildReport instead. All three methods loop with the
 * shared rowIndex field, so they must run one after another.
 */
using System;
using System.Data;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        private long ComputeTotal2()
        {
            string Ma = "";
            string TenKH = "";
            string SDT = "";
            // reportTable is replaced on each call, so rows from an earlier run never carry over.
            reportTable = new DataTable();
            reportTable.Columns.Add("Mã");
            reportTable.Columns.Add("Tên KH");
            reportTable.Columns.Add("SĐT");
            dataAccess.OpenConnection();

            // Only rows whose column 12 reads "True" are used. Column 14 picks one of three ways
            // to get the code and name.
            for (rowIndex = 0; rowIndex < ImportDetailGrid.RowCount; rowIndex++)
            {
                if (ImportDetailGrid.Rows[rowIndex].Cells[12].Value.ToString() == "True")
                {
                    Ma = ImportDetailGrid.Rows[rowIndex].Cells[4].Value.ToString();
                    try
                    {
                        if (ImportDetailGrid.Rows[rowIndex].Cells[14].Value.ToString() == "Bán Sỉ")
                        {
                            // Only the part of column 11 before the first '#' is kept, with the
                            // two label prefixes removed.
                            splitParts = ImportDetailGrid.Rows[rowIndex].Cells[11].Value.ToString().Split('#');
                            TenKH = splitParts[0].ToString().Replace("Số điện thoại:", "").Replace("Tên khách:", "");

                            if (IsKeyAvailable(Ma) == true)
                            {

                                // Only two values are given here, so the third column stays empty.
                                // The summing loop therefore still counts this row.
                                reportTable.Rows.Add(Ma, TenKH);
                            }

                        }
                        else if (ImportDetailGrid.Rows[rowIndex].Cells[14].Value.ToString() == "Bán Lẻ")
                        {
                            splitParts = ImportDetailGrid.Rows[rowIndex].Cells[11].Value.ToString().Split('#');
                            TenKH = splitParts[0].ToString().Replace("Số điện thoại:", "").Replace("Tên khách:", "");

                            if (IsKeyAvailable(Ma) == true)
                            {

                                // The "Tên khách:" prefix put back here makes the value
                                // non-numeric, so the summing loop skips this row when conversion
                                // fails.
                                reportTable.Rows.Add(Ma, "Tên khách:" + TenKH, "");
                            }
                        }
                        else
                        {
                            // Single quotes in the code are doubled so the literal stays well
                            // formed.
                            sqlQuery = "SELECT TongNo,ThanhVien FROM KhachHang WHERE MaKhachHang = '" + Ma.Replace("'", "''") + "'";

                            // If the customer has no row, Rows[0] below throws and the outer catch
                            // skips the whole grid row.
                            resultTable = dataAccess.QueryTable(sqlQuery);
                            if (ImportDetailGrid.Rows[rowIndex].Cells[15].Value.ToString() == "Hội Viên")
                            {
                                // The first five characters of ThanhVien are dropped. The rest is
                                // read as groups of five "<n>"-separated fields, with the code at
                                // offset 1 and the name at offset 2.
                                string thanhvien = resultTable.Rows[0][1].ToString().Substring(5);
                                string[] parts = thanhvien.Split(new[] { "<n>" }, StringSplitOptions.None);
                                for (int l = 0; l < parts.Length; l = l + 5)
                                {
                                    try
                                    {
                                        // Ma is reassigned here, so the later checks in this
                                        // branch use the last code read from this list.
                                        Ma = parts[l + 1].ToString();
                                        TenKH = parts[l + 2].ToString().Replace("Số điện thoại:", "");

                                        if (IsKeyAvailable(Ma) == true)
                                        {
                                            reportTable.Rows.Add(Ma, TenKH, "SĐT");
                                        }

                                    }
                                    catch { }
                                }

                            }
                            // SDT takes the TongNo column and TenKH takes the ThanhVien column.
                            SDT = resultTable.Rows[0][0].ToString();
                            TenKH = resultTable.Rows[0][1].ToString().Replace("Số điện thoại:", "");
                            // With an empty TongNo, a single row is added for the current Ma.
                            if (SDT == "")
                            {
                                if (IsKeyAvailable(Ma) == true)
                                {
                                    reportTable.Rows.Add(Ma, TenKH, "");
                                }
                            }
                            else
                            {
                                // TongNo is read as groups of five fields, with the name at offset
                                // 1 and the code at offset 4.
                                string[] parts = SDT.Split(new[] { "<n>" }, StringSplitOptions.None);
                                for (int h = 0; h < parts.Length; h = h + 5)
                                {
                                    try
                                    {
                                        Ma = parts[h + 4].ToString();
                                        TenKH = parts[h + 1].ToString().Replace("Số điện thoại:", "");

                                        if (IsKeyAvailable(Ma) == true)
                                        {
                                            reportTable.Rows.Add(Ma, TenKH, "");
                                        }
                                    }
                                    catch { }
                                }

                            }
                        }
                    }

                    catch { }


                }

            }
            // Closed once after all grid rows, so a single connection serves every lookup.
            dataAccess.CloseConnection();


            long tongtien = 0;
            // The second column is summed unless the third column is "SĐT". Rows ("A","1500","")
            // and ("B","200",null) give 1700. ("C","Tên khách:X","") fails to convert and is
            // skipped.
            for (rowIndex = 0; rowIndex < reportTable.Rows.Count; rowIndex++)
            {
                try
                {
                    if (reportTable.Rows[rowIndex][2].ToString() != "SĐT")
                    {
                        tongtien = tongtien + Convert.ToInt64(reportTable.Rows[rowIndex][1].ToString().Replace("Số điện thoại:", ""));
                    }
                }
                catch { }

            }

            return tongtien;



        }
        /// <summary>
        /// Flips selectAllChecked and restyles every ImportOrdersGrid row whose column 13 is
        /// non-empty. Rows that throw, such as those with a null Value, are skipped silently.
        /// </summary>
        private void ToggleSelectAll(object sender, EventArgs e)
        {
            if (selectAllChecked)
            {
                selectAllChecked = false;
                // Unticking clears all three amount boxes directly, without recalculating.
                creditTextBox.Text = "0";
                amountPaidBox.Text = "0";
                balanceTextBox.Text = "0";
                checkboxLabel.Image = ImageResources.Unchecked_Checkbox_256;

                for (rowIndex = 0; rowIndex < ImportOrdersGrid.RowCount; rowIndex++)
                {
                    try
                    {
                        if (ImportOrdersGrid.Rows[rowIndex].Cells[13].Value.ToString() != "")
                        {
                            // Column 13 holds the row's ticked state, which RecalculateTotals2
                            // compares against "True".
                            ImportOrdersGrid.Rows[rowIndex].Cells[13].Value = StringPool.ReadString(73104);
                            ImportOrdersGrid.Rows[rowIndex].Cells[1].Value = ImageResources.Unchecked_Checkbox_256;
                            ImportOrdersGrid.Rows[rowIndex].DefaultCellStyle.BackColor = Color.White;
                            ImportOrdersGrid.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.Black;
                        }
                    }
                    catch { }
                }

            }
            else
            {
                selectAllChecked = true;
                checkboxLabel.Image = ImageResources.Checked_Checkbox_256;

                for (rowIndex = 0; rowIndex < ImportOrdersGrid.RowCount; rowIndex++)
                {
                    try
                    {
                        if (ImportOrdersGrid.Rows[rowIndex].Cells[13].Value.ToString() != "")
                        {
                            ImportOrdersGrid.Rows[rowIndex].Cells[13].Value = "True";
                            ImportOrdersGrid.Rows[rowIndex].Cells[1].Value = ImageResources.Checked_Checkbox_256;
                            ImportOrdersGrid.Rows[rowIndex].DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                            ImportOrdersGrid.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.White;
                        }
                    }
                    catch { }


                }
                // Called only after the loop has finished with rowIndex, because
                // RecalculateTotals2 reuses it.
                RecalculateTotals2();



            }
        }
        /// <summary>
        /// Sums the ticked ImportOrdersGrid rows. Column 12 holds '#'-separated amounts: part 0
        /// goes to tongchuavay and part 1 to Chuavay, each with a pooled string and "VND" stripped
        /// first.
        /// </summary>
        private void RecalculateTotals2()
        {
            Boolean check = false;
            long Chuavay = 0, tienvay = 0, tongchuavay = 0;

            for (rowIndex = 0; rowIndex < ImportOrdersGrid.RowCount; rowIndex++)
            {
                if (ImportOrdersGrid.Rows[rowIndex].Cells[13].Value.ToString() == "True")
                {
                    try
                    {
                        splitParts = ImportOrdersGrid.Rows[rowIndex].Cells[12].Value.ToString().Split('#');
                        try
                        {
                            // This has its own catch, so a bad part 1 still lets part 0 be
                            // counted.
                            Chuavay = Chuavay + Convert.ToInt64(splitParts[1].ToString().Replace(StringPool.ReadString(1765), "").Replace("VND", ""));
                        }
                        catch { }
                        // Rows matching either of the first two pooled values only set check.
                        // Their part 0 is not counted.
                        if (ImportOrdersGrid.Rows[rowIndex].Cells[15].Value.ToString() == StringPool.ReadString(63473))
                        {
                            check = true;
                        }
                        else if (ImportOrdersGrid.Rows[rowIndex].Cells[15].Value.ToString() == StringPool.ReadString(71904))
                        {
                            check = true;

                        }
                        else if (ImportOrdersGrid.Rows[rowIndex].Cells[15].Value.ToString() == StringPool.ReadString(71907))
                        {
                            // A match on the third pooled value subtracts part 0. Every other row
                            // adds it.
                            tongchuavay = tongchuavay - Convert.ToInt64(splitParts[0].ToString().Replace(StringPool.ReadString(1765), "").Replace("VND", ""));
                        }
                        else
                        {
                            tongchuavay = tongchuavay + Convert.ToInt64(splitParts[0].ToString().Replace(StringPool.ReadString(1765), "").Replace("VND", ""));

                        }

                    }
                    catch { }
                }
            }

            // Example: a single ticked row "500000VND#200000VND" with no special column 15 gives
            // credit 500000, paid 200000 and balance 300000, each passed through FormatAmount.
            creditTextBox.Text = FormatAmount(tongchuavay.ToString());
            amountPaidBox.Text = FormatAmount(Chuavay.ToString());
            // When check is set, BuildReport runs and balanceTextBox keeps its previous text.
            if (check)
            {
                BuildReport();
            }
            else
            {
                tienvay = tongchuavay - Chuavay;
                balanceTextBox.Text = FormatAmount(tienvay.ToString());

            }
        }
    }
}
