/*
 * Drives the warranty-send grid on the main form: it marks rows singly or all at once, controls
 * the right-click menu, toggles and saves column visibility, and runs the delete, note, print and
 * update actions on the current row. A row's mark is kept as text in cell 13 (pool string 73104 or
 * 2031), with the checkbox image in cell 1 and the row colours kept in step. Rows whose cell 13 is
 * empty are never marked. Cell 14 holds the record code the actions use, and cell 15 a status that
 * picks the delete and update paths. After a dialog closes, the grid is reloaded only if the
 * dialog set the shared bool_refresh flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Flips the shared allSelected flag and gives every markable row the matching mark, image
        /// and colours. The loop counter is the rowIndex field, which DeleteWarrantyClick also
        /// uses, so it is not local to this method. The try around each row means a failure on one
        /// row skips only that row and does not stop the loop.
        /// </summary>
        private void ToggleSelectAll5(object sender, EventArgs e)
        {
            if (allSelected)
            {
                allSelected = false;
                searchCheckIconLabel.Image = ImageResources.Unchecked_Checkbox_256;
                rowIndex = 0;
                while (rowIndex < warrantyGrid.RowCount)
                {
                    try
                    {
                        // A null cell 13 value makes ToString throw, and the catch below then
                        // skips the row. An empty value leaves the row unmarked.
                        if (warrantyGrid.Rows[rowIndex].Cells[13].Value.ToString() != "")
                        {
                            warrantyGrid.Rows[rowIndex].Cells[13].Value = Resources.StringPool.ReadString(73104);
                            warrantyGrid.Rows[rowIndex].Cells[1].Value = ImageResources.Unchecked_Checkbox_256;
                            warrantyGrid.Rows[rowIndex].DefaultCellStyle.BackColor = Color.White;
                            warrantyGrid.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.Black;
                        }
                    }
                    catch { }
                    rowIndex += 1;
                }
            }
            else
            {
                allSelected = true;
                searchCheckIconLabel.Image = ImageResources.Checked_Checkbox_256;
                rowIndex = 0;
                while (rowIndex < warrantyGrid.RowCount)
                {
                    try
                    {
                        if (warrantyGrid.Rows[rowIndex].Cells[13].Value.ToString() != "")
                        {
                            warrantyGrid.Rows[rowIndex].Cells[13].Value = Resources.StringPool.ReadString(2031);
                            warrantyGrid.Rows[rowIndex].Cells[1].Value = ImageResources.Checked_Checkbox_256;
                            warrantyGrid.Rows[rowIndex].DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                            warrantyGrid.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.White;
                        }
                    }
                    catch { }
                    rowIndex += 1;
                }
            }
        }

        /// <summary>
        /// Runs on a cell click and flips the current row's mark. A cell 13 equal to pool string
        /// 73104 becomes 2031 with the checked image and blue colours. Any other non-empty value,
        /// 2031 included, goes back to 73104. An empty value only resets the colours.
        /// </summary>
        private void ToggleRowHighlight(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Grid selection is cleared first, so the row shows the colours of its mark and
                // not the selection highlight.
                warrantyGrid.ClearSelection();
                warrantyGrid.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                if (warrantyGrid.CurrentRow.Cells[13].Value.ToString() != "")
                {
                    if (warrantyGrid.CurrentRow.Cells[13].Value.ToString() == Resources.StringPool.ReadString(73104))
                    {
                        warrantyGrid.CurrentRow.Cells[13].Value = Resources.StringPool.ReadString(2031);
                        warrantyGrid.CurrentRow.Cells[1].Value = ImageResources.Checked_Checkbox_256;
                        warrantyGrid.CurrentRow.DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                        warrantyGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.White;
                    }
                    else
                    {
                        warrantyGrid.CurrentRow.Cells[13].Value = Resources.StringPool.ReadString(73104);
                        warrantyGrid.CurrentRow.Cells[1].Value = ImageResources.Unchecked_Checkbox_256;
                        warrantyGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                        warrantyGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                    }
                }
                else
                {
                    warrantyGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                    warrantyGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                }
            }
            catch { }
        }
        /// <summary>
        /// A right click makes the clicked cell current and selects its row, so the context menu
        /// and its actions work on that row. Header clicks give index -1, and the exception that
        /// follows is ignored.
        /// </summary>
        private void SelectCellOnRightClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                try
                {
                    warrantyGrid.CurrentCell = warrantyGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    warrantyGrid.Rows[e.RowIndex].Selected = true;
                    warrantyGrid.Focus();
                }
                catch { }
            }
        }
        /// <summary>
        /// Each column toggle sets one bool_GuiBaoHanh_ field and the visibility of one fixed
        /// column index: 3 here, then 4, 7, 8, 10, 11 and 12 in the handlers below.
        /// </summary>
        private void EmployeeColumnToggled(object sender, EventArgs e)
        {
            if (checkBoxEmployeeCode.Checked)
            {
                bool_GuiBaoHanh_MaNhanVien = true;
                warrantyGrid.Columns[3].Visible = true;
            }
            else
            {
                bool_GuiBaoHanh_MaNhanVien = false;
                warrantyGrid.Columns[3].Visible = false;
            }
            // The query from Update_CauHinh is built and run only after the field has changed.
            // Every toggle saves at once.
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }
        private void DocumentColumnToggled(object sender, EventArgs e)
        {
            if (checkBoxDocumentNumber.Checked)
            {
                bool_GuiBaoHanh_SoChungTu = true;
                warrantyGrid.Columns[4].Visible = true;
            }
            else
            {
                bool_GuiBaoHanh_SoChungTu = false;
                warrantyGrid.Columns[4].Visible = false;
            }
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }
        private void SerialColumnToggled(object sender, EventArgs e)
        {
            if (checkBoxSerial.Checked)
            {
                bool_GuiBaoHanh_SoSeri = true;
                warrantyGrid.Columns[7].Visible = true;
            }
            else
            {
                bool_GuiBaoHanh_SoSeri = false;
                warrantyGrid.Columns[7].Visible = false;
            }
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }
        private void DefectColumnToggled(object sender, EventArgs e)
        {
            if (checkBoxDefect.Checked)
            {
                bool_GuiBaoHanh_MoTaLoi = true;
                warrantyGrid.Columns[8].Visible = true;
            }
            else
            {
                bool_GuiBaoHanh_MoTaLoi = false;
                warrantyGrid.Columns[8].Visible = false;
            }
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }
        private void AccessoryColumnToggled(object sender, EventArgs e)
        {
            if (checkBoxAccessory.Checked)
            {
                bool_GuiBaoHanh_PhuKien = true;
                warrantyGrid.Columns[10].Visible = true;
            }
            else
            {
                bool_GuiBaoHanh_PhuKien = false;
                warrantyGrid.Columns[10].Visible = false;
            }
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }
        private void ReturnDateColumnToggled(object sender, EventArgs e)
        {
            if (checkBoxReturnDate.Checked)
            {
                bool_GuiBaoHanh_NgayTra = true;
                warrantyGrid.Columns[11].Visible = true;
            }
            else
            {
                bool_GuiBaoHanh_NgayTra = false;
                warrantyGrid.Columns[11].Visible = false;
            }
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }
        private void NoteColumnToggled(object sender, EventArgs e)
        {
            if (checkBoxNote.Checked)
            {
                bool_GuiBaoHanh_GhiChu = true;
                warrantyGrid.Columns[12].Visible = true;
            }
            else
            {
                bool_GuiBaoHanh_GhiChu = false;
                warrantyGrid.Columns[12].Visible = false;
            }
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }
        /// <summary>
        /// Cancels the menu unless the current row is selected. Only SelectCellOnRightClick selects
        /// rows, and a left click clears the selection, so the menu opens only after a right click
        /// on a row. With no current row, the null access throws and the catch cancels too.
        /// </summary>
        private void ContextMenuOpening2(object sender, CancelEventArgs e)
        {
            try
            {
                if (!warrantyGrid.CurrentRow.Selected)
                {
                    e.Cancel = true;
                }
            }
            catch { e.Cancel = true; }
        }
        /// <summary>
        /// Clears the selection once the menu closes, so the right-clicked row goes back to the
        /// colours of its mark.
        /// </summary>
        private void ContextMenuClosed(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                warrantyGrid.ClearSelection();
                warrantyGrid.CurrentRow.Selected = false;
            }
            catch { }
        }
        /// <summary>
        /// Deletes the current record after a permission check and a confirmation, then may write
        /// back quantities that depend on the status in cell 15. The permission return comes before
        /// the connection is opened, while the failure path and the end of the method close it.
        /// </summary>
        private void DeleteWarrantyClick(object sender, EventArgs e)
        {
            if (!bool_ManHinh_BaoHanh_XoaGuiBaoHanh)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "OK", Resources.StringPool.ReadString(2203), 450, 147, false); return;
            }
            dataAccess.OpenConnection();
            // Reads the customer code and time of the record named in cell 14. The next lines
            // format the time and use the customer code in a second query, whose first value is
            // shown in the confirmation.
            resultTable = dataAccess.QueryTable("SELECT MaKH, ThoiGian FROM BaoHanh_Gui WHERE Ma = '" + warrantyGrid.CurrentRow.Cells[14].Value.ToString() + Resources.StringPool.ReadString(1627));
            // Rows[0] assumes the record exists. An empty result throws here, and no try catches
            // it.
            dateText = string.Format(Resources.StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
            resultTable = dataAccess.QueryTable(Resources.StringPool.ReadString(78349) + resultTable.Rows[0][0].ToString());
            string autocode = resultTable.Rows[0][0].ToString();
            // Xác nhận xoá yêu cầu bảo hành
            if (ShowMessageDialog(Resources.StringPool.ReadString(74755), Resources.StringPool.ReadString(74828) + dateText, "Mã số khi nhận bảo hành: " + autocode, Resources.StringPool.ReadString(74876) + warrantyGrid.CurrentRow.Cells[14].Value.ToString(), Resources.StringPool.ReadString(1964), Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 500, 200, true))
            {
                // HangHoa is read before the DELETE because the item list is needed below, after
                // the row is gone.
                sqlQuery = "SELECT HangHoa FROM BaoHanh_Gui WHERE Ma = '" + warrantyGrid.CurrentRow.Cells[14].Value.ToString() + Resources.StringPool.ReadString(1627);
                resultTable = dataAccess.QueryTable(sqlQuery);
                sqlQuery = "DELETE FROM BaoHanh_Gui WHERE Ma = '" + warrantyGrid.CurrentRow.Cells[14].Value.ToString() + Resources.StringPool.ReadString(1627);
                if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                {
                    dataAccess.CloseConnection();
                    ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "OK", Resources.StringPool.ReadString(2203), 400, 147, false);
                    return;
                }
                // When cell 15 equals pool string 63473, no quantity queries run. Value 71904
                // takes its figures from the grid, and any other status parses the stored HangHoa
                // text.
                if (warrantyGrid.CurrentRow.Cells[15].Value.ToString() != Resources.StringPool.ReadString(63473))
                {
                    if (warrantyGrid.CurrentRow.Cells[15].Value.ToString() != Resources.StringPool.ReadString(71904))
                    {
                        // HangHoa is split on pool string 1856 into groups of 12 fields per item.
                        // In each group, field 0 is the name, field 3 the value and field 8 a
                        // mark. With 24 parts, items start at indexes 0 and 12. A length that is
                        // not a multiple of 12 makes b + 8 go out of range.
                        entryParts = resultTable.Rows[0][0].ToString().Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                        for (int b = 0; b < entryParts.Length; b = b + 12)
                        {
                            itemName = entryParts[b].ToString();
                            currentValue = entryParts[b + 3].ToString();
                            // Only items whose field 8 equals pool string 73104 lead to an update.
                            if (entryParts[b + 8].ToString() == Resources.StringPool.ReadString(73104))
                            {
                                // Pool string 1765 is removed from the value before Int64 parsing,
                                // so "1.000" parses to 1000 if that string is the separator.
                                // Single quotes in the name are doubled for the SQL literal.
                                sqlQuery = Resources.StringPool.ReadString(94295) + Convert.ToInt64(currentValue.Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(73780) + itemName.Replace("'", "''") + Resources.StringPool.ReadString(1627);
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }
                        }
                    }
                    else
                    {
                        // Goes through every grid row with the same cell 14 code as the current
                        // row and takes the name from cell 6 and the value from cell 9. Rows with
                        // an empty cell 6 are skipped.
                        rowIndex = 0;
                        while (rowIndex < warrantyGrid.RowCount)
                        {
                            if (warrantyGrid.CurrentRow.Cells[14].Value.ToString() == warrantyGrid.Rows[rowIndex].Cells[14].Value.ToString())
                            {
                                if (warrantyGrid.Rows[rowIndex].Cells[6].Value.ToString() != "")
                                {
                                    sqlQuery = Resources.StringPool.ReadString(94295) + Convert.ToInt64(warrantyGrid.Rows[rowIndex].Cells[9].Value.ToString().Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(73780) + warrantyGrid.Rows[rowIndex].Cells[6].Value.ToString().Replace("'", "''") + Resources.StringPool.ReadString(1627);
                                    dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                }
                            }
                            rowIndex += 1;
                        }
                    }
                }
                // Reloads the grid and the selection results while the connection is still open.
                SearchWarrantyRecords();
                LoadSelectionResults();
            }
            dataAccess.CloseConnection();
        }
        /// <summary>
        /// Opens GhiChu for the current record code with mode 3. The dialog is expected to set
        /// bool_refresh. The flag is reset to false afterwards so the next dialog starts from
        /// false.
        /// </summary>
        private void EditNoteClick(object sender, EventArgs e)
        {
            GhiChu ghichu = new GhiChu(warrantyGrid.CurrentRow.Cells[14].Value.ToString(), 3);
            ghichu.ShowDialog();

            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                SearchWarrantyRecords();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }
        /// <summary>
        /// Opens the print dialog for the current record code with mode 3. Nothing is reloaded
        /// afterwards.
        /// </summary>
        private void PrintWarrantyClick2(object sender, EventArgs e)
        {
            Print_PhieuBaoHanh printphieu = new Print_PhieuBaoHanh(warrantyGrid.CurrentRow.Cells[14].Value.ToString(), 3);
            printphieu.ShowDialog();
        }
        /// <summary>
        /// Needs the update permission and a status in cell 15 other than pool string 63473, the
        /// same status for which delete writes no quantities. After a refresh, int_GiaoDienBaoHanh
        /// 0 picks LoadShortSelectionResults and any other value picks LoadSelectionResults. The
        /// catch shows a message for any failure, for example when there is no current row.
        /// </summary>
        private void UpdateWarrantyClick(object sender, EventArgs e)
        {
            if (!bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "OK", Resources.StringPool.ReadString(2203), 450, 147, false); return;
            }
            if (warrantyGrid.CurrentRow.Cells[15].Value.ToString() == Resources.StringPool.ReadString(63473))
            {
                ShowMessageDialog(Resources.StringPool.ReadString(97062), "", "", "", "", "OK", Resources.StringPool.ReadString(2203), 450, 147, false); return;
            }
            try
            {
                CapNhatGuiBaoHanh capnhat = new CapNhatGuiBaoHanh(warrantyGrid.CurrentRow.Cells[14].Value.ToString());
                capnhat.ShowDialog();
                if (bool_refresh)
                {
                    dataAccess.OpenConnection();
                    SearchWarrantyRecords();
                    if (int_GiaoDienBaoHanh == 0)
                        LoadShortSelectionResults();
                    else
                        LoadSelectionResults();
                    dataAccess.CloseConnection();
                }
                bool_refresh = false;
            }
            catch
            {
                ShowMessageDialog(Resources.StringPool.ReadString(70380), "", "", "", "", "OK", Resources.StringPool.ReadString(2203), 200, 147, false);
            }
        }
    }
}
