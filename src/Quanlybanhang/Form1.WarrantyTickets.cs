/*
 * Runs the warranty-ticket grid of the main form. Users click rows to mark them, open edit and
 * print dialogs, show or hide columns, and run statements against the data layer for one ticket or
 * every marked ticket. Column 1 holds the checkbox image, column 18 holds a two-state marker text,
 * and column 19 holds the ticket key used by every dialog and query. The handlers share Form1
 * fields such as resultTable, entryParts, sqlQuery, rowIndex and bool_refresh. Grid reloads run
 * between dataAccess.OpenConnection and CloseConnection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Doubles every apostrophe in the value's text so it can sit between single quotes in a
        /// SQL literal; for example it's becomes it''s. A null value throws NullReferenceException
        /// from ToString.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            return value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Cell-click handler that flips the current row's mark. Column 18 alternates between the
        /// pooled texts 73104 and 2031, and the checkbox image and row colours change with it.
        /// </summary>
        private void HighlightCurrentRow(object sender, DataGridViewCellEventArgs e)
        {
            // The selection is cleared so the selection highlight does not cover the row colours
            // set below. Failures here, such as having no current row, are ignored.
            try
            {
                mainDataGrid.ClearSelection();
                mainDataGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }

            try
            {
                // An empty marker means the row cannot be marked, so it only gets the default
                // colours. A null cell value throws and the catch leaves the row unchanged.
                if (mainDataGrid.CurrentRow.Cells[18].Value.ToString() != "")
                {
                    // Text 73104 becomes 2031 with the checked image and blue row. Any other
                    // non-empty text, including 2031, goes back to 73104 with the unchecked image
                    // and white row.
                    if (mainDataGrid.CurrentRow.Cells[18].Value.ToString() ==
                        StringPool.ReadString(73104))
                    {
                        mainDataGrid.CurrentRow.Cells[18].Value =
                            StringPool.ReadString(2031);
                        mainDataGrid.CurrentRow.Cells[1].Value =
                            ImageResources.Checked_Checkbox_256;
                        
                        mainDataGrid.CurrentRow.DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                        mainDataGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.White;
                    }
                    else
                    {
                        mainDataGrid.CurrentRow.Cells[18].Value =
                            StringPool.ReadString(73104);
                        mainDataGrid.CurrentRow.Cells[1].Value =
                            ImageResources.Unchecked_Checkbox_256;
                        mainDataGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                        mainDataGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                    }
                }
                else
                {
                    mainDataGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                    mainDataGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                }
            }
            catch
            {
            }
        }

        private void SelectRowOnRightClick4(object sender,
            DataGridViewCellMouseEventArgs e)
        {
            // Right-clicking makes the clicked cell current and selects its row, so context-menu
            // actions work on that row. Header clicks give index -1, and the resulting exception
            // is swallowed.
            if (e.Button == MouseButtons.Right)
            {
                try
                {
                    mainDataGrid.CurrentCell =
                        mainDataGrid.Rows[e.RowIndex].Cells[
                            e.ColumnIndex];
                    mainDataGrid.Rows[e.RowIndex].Selected = true;
                    mainDataGrid.Focus();
                }
                catch
                {
                }
            }
        }

        private void EditWarrantyReceipt(object sender, EventArgs e)
        {
            // The permission flag gates editing; without it only the pooled denial message is
            // shown.
            if (!bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "",
                    StringPool.ReadString(2203), 450, 147, false);
            }
            else
            {
                try
                {                    
                        // The flag is reset before the modal dialog so a true value left by an
                        // earlier action cannot trigger a reload. The grid is reloaded only if the
                        // flag is true when the dialog returns.
                        bool_refresh = false;
                        NhanBaoHanh nhanBaoHanh = new NhanBaoHanh(mainDataGrid.CurrentRow.Cells[19].Value.ToString());
                        nhanBaoHanh.ShowDialog();

                        if (bool_refresh == true)
                        {
                        // RunSearch and LoadShortSelectionResults run inside one open connection,
                        // which is closed afterwards.
                        dataAccess.OpenConnection();
                        RunSearch();
                        LoadShortSelectionResults();
                        dataAccess.CloseConnection();
                    }

                    // The flag is cleared again so the next caller starts from false.
                    bool_refresh = false;
                }
                catch
                {
                    // Any failure shows this message, including a missing current row, a null key
                    // in column 19, or an error during the reload.
                    ShowMessageDialog(StringPool.ReadString(70380), "", "", "", "", "",
                        StringPool.ReadString(2203), 200, 147, false);
                }
            }
        }

        private void PrintWarrantyReceipt(object sender, EventArgs e)
        {
            // Opens the print dialog for the current row's key with 6 as the second argument;
            // PrintWarrantySlip passes 7 for the same key.
            Print_PhieuBaoHanh print_PhieuBaoHanh = new Print_PhieuBaoHanh(mainDataGrid.CurrentRow.Cells[19].Value.ToString(), 6);
            print_PhieuBaoHanh.ShowDialog();
        }

        private void PrintWarrantySlip(object sender, EventArgs e)
        {
            // The literal text "(null)" in column 20 blocks printing and shows a message instead.
            // A real null there would throw from ToString instead.
            if (mainDataGrid.CurrentRow.Cells[20].Value.ToString() ==
                "(null)")
            {
                ShowMessageDialog(StringPool.ReadString(97151), "", "", "", "", "",
                    StringPool.ReadString(2203), 550, 147, false);
            }
            else
            {
                Print_PhieuBaoHanh print_PhieuBaoHanh =
                    new Print_PhieuBaoHanh(mainDataGrid.CurrentRow.Cells[19].Value.ToString(), 7);
                print_PhieuBaoHanh.ShowDialog();
            }
        }

        private void ConfirmPrintTemplate(object sender, EventArgs e)
        {
            // The combo box index is stored before the persisting statement is built and run.
            int_GiaoDienBaoHanh = comboBox13.SelectedIndex;

            // The statement text comes from Update_TenPhieuIn, and its affected-row count is not
            // checked.
            dataAccess.ExecuteUpdateWithCount(Update_TenPhieuIn());

            ShowMessageDialog(StringPool.ReadString(103605), "", "", "", "", "",
                StringPool.ReadString(2203), 350, 147, false);

            // Closes this form after the confirmation message has been dismissed.
            Close();
        }

        private void ToggleEmployeeIdColumn(object sender, EventArgs e)
        {
            {
                // Each Toggle handler follows this pattern: the checkbox state sets one
                // configuration flag and the visibility of one fixed grid column, here column 3.
                // These indexes must match the grid's column order.
                if (employeeIdCheck.Checked)
                {
                    bool_NhanBaoHanh_MaNhanVien_Moi = true;
                    mainDataGrid.Columns[3].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_MaNhanVien_Moi = false;
                    mainDataGrid.Columns[3].Visible = false;
                }

                // Every toggle saves the whole configuration through Update_CauHinh, so each click
                // writes to the database once.
                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void ToggleDocumentNumberColumn(object sender, EventArgs e)
        {
            {
                if (documentNumberCheck.Checked)
                {
                    bool_NhanBaoHanh_SoChungTu_Moi = true;
                    // Column 4 is tied to documentNumberCheck.
                    mainDataGrid.Columns[4].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_SoChungTu_Moi = false;
                    mainDataGrid.Columns[4].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void ToggleSerialNumberColumn(object sender, EventArgs e)
        {
            {
                if (serialNumberCheck.Checked)
                {
                    bool_NhanBaoHanh_SoSeri_Moi = true;
                    // Column 7 is tied to serialNumberCheck; columns 5 and 6 have no switch here.
                    mainDataGrid.Columns[7].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_SoSeri_Moi = false;
                    mainDataGrid.Columns[7].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void ToggleConfigurationColumn(object sender, EventArgs e)
        {
            {
                if (configurationCheck.Checked)
                {
                    bool_NhanBaoHanh_CauHinh = true;
                    // Column 8 is tied to configurationCheck and its flag
                    // bool_NhanBaoHanh_CauHinh.
                    mainDataGrid.Columns[8].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_CauHinh = false;
                    mainDataGrid.Columns[8].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void ToggleReportedFaultColumn(object sender, EventArgs e)
        {
            {
                if (reportedFaultCheck.Checked)
                {
                    bool_NhanBaoHanh_LoiLucNhan_Moi = true;
                    // Column 9 is tied to reportedFaultCheck.
                    mainDataGrid.Columns[9].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_LoiLucNhan_Moi = false;
                    mainDataGrid.Columns[9].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void ToggleAccessoriesColumn(object sender, EventArgs e)
        {
            {
                if (accessoriesCheck.Checked)
                {
                    bool_NhanBaoHanh_PhuKien_Moi = true;
                    // Column 10 is tied to accessoriesCheck.
                    mainDataGrid.Columns[10].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_PhuKien_Moi = false;
                    mainDataGrid.Columns[10].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void ToggleCostColumn(object sender, EventArgs e)
        {
            {
                if (costCheck.Checked)
                {
                    bool_NhanBaoHanh_ChiPhi_Moi = true;
                    // Column 11 is tied to costCheck.
                    mainDataGrid.Columns[11].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_ChiPhi_Moi = false;
                    mainDataGrid.Columns[11].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void ToggleWarrantyPeriodColumn(object sender, EventArgs e)
        {
            {
                if (warrantyPeriodCheck.Checked)
                {
                    bool_NhanBaoHanh_BaoHanh_Moi = true;
                    // Column 12 is tied to warrantyPeriodCheck.
                    mainDataGrid.Columns[12].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_BaoHanh_Moi = false;
                    mainDataGrid.Columns[12].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void ToggleNotesColumn(object sender, EventArgs e)
        {
            {
                if (notesCheck.Checked)
                {
                    bool_NhanBaoHanh_GhiChu_Moi = true;
                    // Column 13 is tied to notesCheck.
                    mainDataGrid.Columns[13].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_GhiChu_Moi = false;
                    mainDataGrid.Columns[13].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void TogglePurchaseDateColumn(object sender, EventArgs e)
        {
            {
                if (purchaseDateCheck.Checked)
                {
                    bool_NhanBaoHanh_NgayMua_Moi = true;
                    // Column 14 is tied to purchaseDateCheck.
                    mainDataGrid.Columns[14].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_NgayMua_Moi = false;
                    mainDataGrid.Columns[14].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void ToggleReturnDueDateColumn(object sender, EventArgs e)
        {
            {
                if (returnDueDateCheck.Checked)
                {
                    bool_NhanBaoHanh_NgayHenTra_Moi = true;
                    // Column 15 is tied to returnDueDateCheck.
                    mainDataGrid.Columns[15].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_NgayHenTra_Moi = false;
                    mainDataGrid.Columns[15].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void ToggleReturnDateColumn(object sender, EventArgs e)
        {
            {
                if (returnDateCheck.Checked)
                {
                    bool_NhanBaoHanh_NgayTra_Moi = true;
                    // Column 16 is tied to returnDateCheck.
                    mainDataGrid.Columns[16].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_NgayTra_Moi = false;
                    mainDataGrid.Columns[16].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void ToggleReturnGoodsColumn(object sender, EventArgs e)
        {
            {
                if (returnGoodsCheck.Checked)
                {
                    bool_NhanBaoHanh_TraHang_Moi = true;
                    // Column 17 is tied to returnGoodsCheck, the last column with a switch.
                    mainDataGrid.Columns[17].Visible = true;
                }
                else
                {
                    bool_NhanBaoHanh_TraHang_Moi = false;
                    mainDataGrid.Columns[17].Visible = false;
                }

                dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            }
        }

        private void OpenReceiptDocument(object sender, EventArgs e)
        {
            // Gated by bool_ManHinh_BaoHanh_XoaNhanBaoHanh; without it the same denial text as in
            // editing is shown.
            if (!bool_ManHinh_BaoHanh_XoaNhanBaoHanh)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "",
                    StringPool.ReadString(2203), 450, 147, false);
            }
            else
            {
                // The connection stays open from the lookup through the reload and is closed on
                // every normal path, including when the user declines.
                dataAccess.OpenConnection();
                // Only row 0 of the lookup is read, so an empty result throws
                // IndexOutOfRangeException.
                resultTable =
                    dataAccess.QueryTable(
                        StringPool.ReadString(103678) +
                        EscapeSqlText(mainDataGrid.CurrentRow.Cells[19].Value) +
                        StringPool.ReadString(1627));
                // Column 1 is converted to DateTime and formatted with the pooled pattern for the
                // prompt.
                dateText =
                    string.Format(
                        StringPool.ReadString(1724),
                        System.Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
                // Column 0 is split on the pooled separator. Part 0 appears in the prompt and part
                // 4 is used later, so the text needs at least five parts when that later branch
                // runs.
                entryParts =
                    resultTable.Rows[0][0].ToString().Split(
                        new[] {StringPool.ReadString(5562)}, StringSplitOptions.None);
                var firstPart = entryParts[0];
                // The confirmation shows the date, the first part and the ticket key; nothing
                // changes unless it returns true.
                if (ShowMessageDialog(StringPool.ReadString(74755), 
                    StringPool.ReadString(74828) + dateText, 
                    StringPool.ReadString(74853) + firstPart, 
                    StringPool.ReadString(74876) +
                    mainDataGrid.CurrentRow.Cells[19].Value.ToString(),
                    StringPool.ReadString(1964), StringPool.ReadString(67896), StringPool.ReadString(67901),
                    500, 200, true))
                {
                    // Builds the main statement from the escaped key in column 19.
                    sqlQuery = StringPool.ReadString(103848) + EscapeSqlText(mainDataGrid.CurrentRow.Cells[19].Value) +
                                                        StringPool.ReadString(1627);
                    // On failure the connection is closed before returning, and the grid is not
                    // reloaded.
                    if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                    {
                        dataAccess.CloseConnection();
                        ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "",
                            StringPool.ReadString(2203), 400, 147, false);
                        return;
                    }

                    // Column 2 is compared with the same text 73104 that marks an unmarked row.
                    // Only then is a second statement run with the fifth split part, and its
                    // result is not checked.
                    if (resultTable.Rows[0][2].ToString() ==
                        StringPool.ReadString(73104))
                    {
                        sqlQuery = StringPool.ReadString(103943) + EscapeSqlText(entryParts[4]) +
                                                            StringPool.ReadString(1627);
                        dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                    }

                    // The reload runs while the connection is still open from the lookup.
                    RunSearch();
                    LoadShortSelectionResults();
                }

                dataAccess.CloseConnection();
            }
        }

        /// <summary>
        /// Works on every row whose column 18 holds 2031, the text HighlightCurrentRow sets when
        /// marking. It runs the same sequence as OpenReceiptDocument without a per-row prompt.
        /// </summary>
        private void OpenSelectedReceiptDocuments(object sender, EventArgs e)
        {
            if (!bool_ManHinh_BaoHanh_XoaNhanBaoHanh)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "",
                    StringPool.ReadString(2203), 450, 147, false);
            }
            else
            {
                var anyChecked = false;
                // The first pass only tests whether any row is marked. It uses the shared rowIndex
                // field, skips rows whose cells throw, and stops at the first match.
                for (rowIndex = 0; rowIndex < mainDataGrid.RowCount; rowIndex++)
                    try
                    {
                        if (mainDataGrid.Rows[rowIndex].Cells[18].Value
                            .ToString() ==
                            StringPool.ReadString(2031))
                        {
                            anyChecked = true;
                            break;
                        }
                    }
                    catch
                    {
                    }

                // With no marked row only a message is shown. Otherwise one confirmation covers
                // the whole batch.
                if (!anyChecked)
                {
                    ShowMessageDialog(StringPool.ReadString(73115), "", "", "", "", "",
                        StringPool.ReadString(2203), 270, 147, false);
                }
                else if (ShowMessageDialog(StringPool.ReadString(73160), "", "", "", "",
                             StringPool.ReadString(67896), StringPool.ReadString(67901), 500, 150, true))

                {
                    deletePrompted = false;
                    // One connection serves every marked row and the final reload.
                    dataAccess.OpenConnection();
                    for (rowIndex = 0; rowIndex < mainDataGrid.RowCount; rowIndex++)
                    {
                        // This pass has no try block, so a null column 18 value throws out of the
                        // loop.
                        if (mainDataGrid.Rows[rowIndex].Cells[18].Value.ToString() ==
                            StringPool.ReadString(2031))
                        {
                            resultTable =
                                dataAccess.QueryTable(
                                    StringPool.ReadString(103678) +
                                    EscapeSqlText(mainDataGrid.Rows[rowIndex].Cells[19].Value) +
                                    StringPool.ReadString(1627));
                            dateText =
                                string.Format(
                                    StringPool.ReadString(1724),
                                    System.Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
                            entryParts =
                                resultTable.Rows[0][0].ToString().Split(
                                    new[] {StringPool.ReadString(5562)}, StringSplitOptions.None);
                            var firstPart = entryParts[0];
                            sqlQuery = StringPool.ReadString(103848) +
                                                                EscapeSqlText(mainDataGrid.Rows[rowIndex].Cells[19]
                                                                    .Value) + StringPool.ReadString(1627);
                            // A failed statement returns at once. Rows processed earlier keep
                            // their changes and the grid is not reloaded.
                            if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                            {
                                dataAccess.CloseConnection();
                                ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "",
                                    StringPool.ReadString(2203), 400, 147, false);
                                return;
                            }

                            // This has the same column 2 test and follow-up statement as the
                            // single-ticket path, using part 4 of that row's split text.
                            if (resultTable.Rows[0][2].ToString() == StringPool.ReadString(73104))
                            {
                                sqlQuery = StringPool.ReadString(103943) +
                                                                    EscapeSqlText(entryParts[4]) + StringPool.ReadString(1627);
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }
                        }
                    }

                    // The grid is reloaded once, after every marked row is handled.
                    RunSearch();
                    LoadShortSelectionResults();
                    dataAccess.CloseConnection();
                }
            }
        }

        private void SaveAndClearWarrantyReceipts(object sender, EventArgs e)
        {
            // The flag is cleared first, so a reload happens only if Luu_NhanBaoHanh sets it
            // during this call.
            bool_refresh = false;
            warrantyForm.Luu_NhanBaoHanh();
            if (bool_refresh == true)
            {
                {
                    dataAccess.OpenConnection();
                    // Only LoadShortSelectionResults runs here; RunSearch is not called.
                    LoadShortSelectionResults();
                    dataAccess.CloseConnection();
                }
            }

            // The entries are cleared after the reload decision, whatever the save outcome.
            warrantyForm.XoaTatCa_NhanBaoHanh();
            bool_refresh = false;
        }

        private void ReloadReceiptList(object sender, EventArgs e)
        {
            {
                // Only calls ExportMainGridToFile; this handler does nothing else.
                ExportMainGridToFile();
            }
        }
    }
}
