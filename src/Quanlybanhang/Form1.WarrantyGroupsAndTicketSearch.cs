/*
 * Lets Administrator users add, edit and delete warranty product groups, and searches warranty
 * tickets into a grid. Group names fill both dgvSelectedReturns and categoryComboBox. After a
 * group dialog closes, the shared bool_refresh flag decides whether those lists and the warranty
 * form's group list are rebuilt, and it is then reset. Ticket searches filter by a date range plus
 * one field picked in searchFieldComboBox, and each ticket becomes a coloured header row followed
 * by a detail row. The event handlers open the shared connection around ReloadGroups and RunSearch
 * and close it afterwards; those helpers expect it to be open already.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Only a user whose group is exactly "Administrator" gets past the check; anyone else sees
        /// a dialog and nothing changes.
        /// </summary>
        private void OnAddGroupClick(object sender, EventArgs e)
        {
            if (static_str_user_nhom != "Administrator")
            {
                ShowMessageDialog("Sorry_24x24_2",
                "", "", "", "", "", "Dialog Sound",
                450, 147, false);
                return;
            }

            NhomSanPhamBaoHanh dg = new NhomSanPhamBaoHanh();

            dg.ShowDialog();

            // bool_refresh is read only after the modal dialog returns, so the rebuild reflects
            // whatever the dialog saved; grid, combo box and warranty form are refreshed within
            // one open connection.
            if (bool_refresh == true)
            {
                dataAccess.OpenConnection();
                ReloadGroups();
                warrantyForm.CapNhatNhomBaoHanh();
                dataAccess.CloseConnection();
            }
            // Reset even when no refresh ran, so a later dialog starts from false.
            bool_refresh = false;

        }

        private void OnEditGroupClick(object sender, EventArgs e)
        {
            if (static_str_user_nhom != "Administrator")
            {
                ShowMessageDialog("Sorry_24x24_2",
                "", "", "", "", "", "Dialog Sound",
                450, 147, false);
                return;
            }

            // Row 0 is the fixed first entry that ReloadGroups inserts ahead of the database
            // groups, so it cannot be edited.
            if(dgvSelectedReturns.CurrentRow.Index == 0)
            {
                ShowMessageDialog("Agt_Error_48x48_32",
                "", "", "", "", "", "Dialog Sound",
                250, 147, false);
                return;
            }

            if (dgvSelectedReturns.CurrentRow.Selected)
            {
                try
                {
                    // The group name in cell 0 tells the dialog which group to load; any exception
                    // while building or showing the dialog, such as a null cell value, ends in the
                    // error dialog.
                    NhomSanPhamBaoHanh sua = new
                    NhomSanPhamBaoHanh(dgvSelectedReturns.CurrentRow.Cells[0].Value.ToString());

                    sua.ShowDialog();
                }
                catch
                {
                    ShowMessageDialog("Agt_Error_48x48_32",
                "", "", "", "", "", "Dialog Sound",
                250, 147, false);
                }
            }
            else
            {
                ShowMessageDialog("Agt_Error_48x48_32",
                "", "", "", "", "", "Dialog Sound",
                250, 147, false);
            }

            // This block also runs after a refused selection, but it only rebuilds if bool_refresh
            // was set.
            if (bool_refresh == true)
            {
                dataAccess.OpenConnection();
                ReloadGroups();
                warrantyForm.CapNhatNhomBaoHanh();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }

        private void OnDeleteGroupClick2(object sender, EventArgs e)
        {
            if (static_str_user_nhom != "Administrator")
            {
                ShowMessageDialog("Sorry_24x24_2",
                "", "", "", "", "", "Dialog Sound",
                450, 147, false);
                return;
            }

            // The fixed first row is never deleted, and a current row that is not selected is
            // refused as well.
            if (dgvSelectedReturns.CurrentRow.Index == 0)
            {
                ShowMessageDialog("Agt_Error_48x48_32",
                "", "", "", "", "", "Dialog Sound",
                250, 147, false);
                return;
            }
            if (dgvSelectedReturns.CurrentRow.Selected == false)
            {
                ShowMessageDialog("Agt_Error_48x48_32",
                "", "", "", "", "", "Dialog Sound",
                250, 147, false);
                return;
            }
            // With its last argument true, the dialog acts as a yes/no confirmation, and its bool
            // result decides whether anything is deleted.
            bool xoa = ShowMessageDialog("Bạn có chắc muốn xóa nhóm",
                "hay không?", "", "", "", "Có", "Dialog Sound",
                450, 147, true);

            if (xoa)
            {
                dataAccess.OpenConnection();
                // The group is matched by Ten_Nhom with single quotes doubled; on failure the
                // connection is closed before the early return so it is not left open.
                if (!dataAccess.ExecuteUpdateRepairOnly("delete from Nhom_Bao_Hanh_Hang where Ten_Nhom='" +
                    dgvSelectedReturns.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + "'"))
                {
                    dataAccess.CloseConnection();
                    ShowMessageDialog("Không xóa được nhóm hàng.",
                    "", "", "", "", "", "Dialog Sound",
                    400, 147, false);
                    return;
                }

                // LoadShortSelectionResults runs while the connection is still open, before it is
                // closed on the last line.
                ReloadGroups();
                LoadShortSelectionResults();
                warrantyForm.CapNhatNhomBaoHanh();
                dataAccess.CloseConnection();
            }
        }

        /// <summary>
        /// Rebuilds both group lists from Nhom_Bao_Hanh_Hang using a connection the caller has
        /// opened. The grid's first row and the combo box's blank item come first. Example: two
        /// groups in the table give three grid rows and three combo items. A failed query leaves
        /// only those first entries.
        /// </summary>
        private void ReloadGroups()
        {
            dgvSelectedReturns.Rows.Clear();
            categoryComboBox.Items.Clear();

            dgvSelectedReturns.Rows.Add(Resources.StringPool.ReadString(68809));
            categoryComboBox.Items.Add("");

            try
            {
                resultTable = dataAccess.QueryTable("select Ten_Nhom from Nhom_Bao_Hanh_Hang");

                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)

                {
                    dgvSelectedReturns.Rows.Add(resultTable.Rows[rowIndex][0].ToString());
                    categoryComboBox.Items.Add(resultTable.Rows[rowIndex][0].ToString());
                }
            }
            catch
            {
            }
            try
            {
                // CurrentRow can be null when nothing is current, so deselection and choosing the
                // blank combo item are wrapped to swallow that.
                dgvSelectedReturns.CurrentRow.Selected = false;
                dgvSelectedReturns.ClearSelection();
                categoryComboBox.SelectedIndex = 0;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Clicking any group cell reloads the short selection results inside its own connection.
        /// </summary>
        private void OnGroupCellClick(object sender, DataGridViewCellEventArgs e)
        {
            dataAccess.OpenConnection();
            LoadShortSelectionResults();
            dataAccess.CloseConnection();
        }

        private void FocusSearchBox(object sender, EventArgs e)
        {
            searchTextBox.Select();
        }

        private void HidePlaceholder(object sender, EventArgs e)
        {
            placeholderLabel.Hide();
        }

        /// <summary>
        /// Only the Enter key starts a search; other keys only type.
        /// </summary>
        private void OnSearchKeyDown7(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                statusIcon.Image = Resources.ImageResources.Checked_Checkbox_256;
                dataAccess.OpenConnection();
                RunSearch();
                dataAccess.CloseConnection();
            }
        }

        /// <summary>
        /// The placeholder comes back only when the box is left completely empty.
        /// </summary>
        private void ShowPlaceholderIfEmpty(object sender, EventArgs e)
        {
            if (searchTextBox.Text == "")
            {
                placeholderLabel.Show();
            }
        }
        /// <summary>
        /// Shares resultTable, rowIndex and orderNumber with the rest of the form, and needs the
        /// connection already open.
        /// </summary>
        private void RunSearch()
        {

            isSearching = true;
            statusIcon.Image = Resources.ImageResources.Checked_Checkbox_256;
            orderNumber = 0;
            string query = "";

            // Indexes 0 and 2 both filter Ma_Hang_Bao_Hanh. Indexes 0–2 strip diacritics and
            // lowercase the input, while 3–5 use it as typed. Any other index leaves query empty,
            // so only the date range applies. Example: index 3 with O'Ha gives "and (Ghi_Chu like
            // '%O''Ha%')".
            if (searchFieldComboBox.SelectedIndex == 0)
            {
                query = "and (lower(Ma_Hang_Bao_Hanh) like '%" + RemoveVietnameseDiacritics(searchTextBox.Text).ToLower().Replace("'", "''") + "%')";
            }
            else if (searchFieldComboBox.SelectedIndex == 1)
            {
                query = "and (lower(S_Seri) like '%" + RemoveVietnameseDiacritics(searchTextBox.Text).ToLower().Replace("'", "''") + "%')";
            }
            else if (searchFieldComboBox.SelectedIndex == 2)
            {
                query = "and (lower(Ma_Hang_Bao_Hanh) like '%" + RemoveVietnameseDiacritics(searchTextBox.Text).ToLower().Replace("'", "''") + "%')";
            }
            else if (searchFieldComboBox.SelectedIndex == 3)
            {
                query = "and (Ghi_Chu like '%" + searchTextBox.Text.Replace("'", "''") + "%')";
            }
            else if (searchFieldComboBox.SelectedIndex == 4)
            {
                query = "and (Khach_Hang like '%" + searchTextBox.Text.Replace("'", "''") + "%')";
            }
            else if (searchFieldComboBox.SelectedIndex == 5)
            {
                query = "and (Dien_Giai like '%" + searchTextBox.Text.Replace("'", "''") + "%')";
            }

            string laythongtin = "";
            // The pickers are written back so the range covers whole days, from 00:00:00 on the
            // first day to 23:59:59 on the last.
            fromDatePicker.Value = new DateTime(fromDatePicker.Value.Year, fromDatePicker.Value.Month, fromDatePicker.Value.Day, 0, 0, 0);
            toDatePicker5.Value = new DateTime(toDatePicker5.Value.Year, toDatePicker5.Value.Month, toDatePicker5.Value.Day, 23, 59, 59);
            TimeSpan songay = toDatePicker5.Value - fromDatePicker.Value;
            if (songay.Seconds < 0)
            {
                ShowMessageDialog("Ngày bắt đầu phải nhỏ hơn ngày kết thúc.",
                "", "", "", "", "", "Dialog Sound",
                400, 147, false);

                mainDataGrid.Rows.Clear();
                return;
            }

            // The ordinals used below follow this select list: 0 So_HBH, 3 Ten_Hang_Bao_Hanh, 6
            // Dien_Giai, 7 Ngay_Goc, 8 the combined entry text, 11 Pending, 12 Ngay_Nhap_Kho. The
            // newest ticket number comes first.
            laythongtin = "Select So_HBH, Ngay_Hang_Bao_Hanh, Ma_Hang_Bao_Hanh, Ten_Hang_Bao_Hanh, Khach_Hang, Doi_Tuong, Dien_Giai, Ngay_Goc, MaBH_TenBH_Nhom_Cap, S_Seri, Da_Nhap_Kho, Pending, Ngay_Nhap_Kho, Accepted_Status, Ghi_Chu from Hang_Bao_Hanh where (Ngay_Goc>='" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", fromDatePicker.Value) + "' and Ngay_Goc<='" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", toDatePicker5.Value) + "') " + query + " Order By Hang_Bao_Hanh.So_HBH DESC";
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            mainDataGrid.Rows.Clear();

            bool pending = false;
            try
            {
                resultTable = dataAccess.QueryTable(laythongtin);
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    remark = resultTable.Rows[rowIndex][6].ToString();
                    if (remark == "(null)")
                    {
                        remark = "";
                    }
                    documentKey = resultTable.Rows[rowIndex][0].ToString();
                    dateText = String.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(resultTable.Rows[rowIndex][7].ToString()));
                    // The combined column is split on a separator read from the string pool. The
                    // detail row reads parts up to index 15, so a value with fewer than 16 parts
                    // throws, and the outer catch stops adding the remaining tickets.
                    entryParts = resultTable.Rows[rowIndex][8].ToString().Split(new string[] { Resources.StringPool.ReadString(5562) }, StringSplitOptions.None);
                    itemCodeText = entryParts[0].ToString();
                    pending = Convert.ToBoolean(resultTable.Rows[rowIndex][11].ToString());
                    if (pending == false)
                    {
                        // In the header row the first cell numbers the ticket as rowIndex+1, and
                        // the last cell is "(null)" for non-pending tickets and empty for pending
                        // ones.
                        mainDataGrid.Rows.Add((rowIndex + 1).ToString(), Resources.ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, itemCodeText, "",
                            "", "", "", "", "", "", "", "", "", "", "",
                            "-1", documentKey, "(null)");
                    }
                    else
                    {
                        mainDataGrid.Rows.Add((rowIndex + 1).ToString(), Resources.ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, itemCodeText, "",
                            "", "", "", "", "", "", "", "", "", "", "",
                            "-1", documentKey, "");
                    }
                    // Header rows are white on DeepSkyBlue so that each ticket's header stands
                    // apart from its detail row.
                    mainDataGrid.Rows[mainDataGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.White;
                    mainDataGrid.Rows[mainDataGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                    pending = Convert.ToBoolean(resultTable.Rows[rowIndex][11].ToString());
                    if (pending == false)
                    {
                        // Detail cells take the split parts in a fixed, non-sequential order. A
                        // non-pending ticket leaves the import-date and version cells empty.
                        mainDataGrid.Rows.Add("", Resources.ImageResources._null,
                                         "", "", "", "",
                                         entryParts[4].ToString(), entryParts[5].ToString(), entryParts[7].ToString(), entryParts[8].ToString(),
                                         entryParts[9].ToString(),  entryParts[15].ToString(), entryParts[13].ToString(), entryParts[10].ToString(),
                                         entryParts[6].ToString(), entryParts[12].ToString(), "", "", "",
                                         documentKey, "(null)");
                    }
                    else
                    {

                        // For pending tickets, Ngay_Nhap_Kho is shown as dd/MM/yyyy together with
                        // the text "Version 1".
                        dateText = String.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(resultTable.Rows[rowIndex][12].ToString()));
                        mainDataGrid.Rows.Add("", Resources.ImageResources._null,
                                         "", "", "", "",
                                         entryParts[4].ToString(), entryParts[5].ToString(), entryParts[7].ToString(), entryParts[8].ToString(),
                                         entryParts[9].ToString(), entryParts[15].ToString(), entryParts[13].ToString(), entryParts[10].ToString(),
                                         entryParts[6].ToString(), entryParts[12].ToString(), dateText, "Version 1", "",
                                         documentKey, "");
                    }
                    // Part 15 is added to the running total, and values that cannot be parsed are
                    // skipped. Example: parts of "2" and "3" give 5.
                    try
                    {
                        orderNumber = orderNumber + Convert.ToDouble(entryParts[15].ToString());
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            try
            {
                // The total is shown through FormatAmount. Selection clearing is guarded because
                // CurrentRow may be null when the grid is empty.
                totalTextBox2.Text = FormatAmount(orderNumber.ToString());
                mainDataGrid.ClearSelection();
                mainDataGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
            // No rows, whether from no matches or a failed query, gives a not-found message.
            if (mainDataGrid.RowCount <= 0)
            {
                ShowMessageDialog("Không tìm thấy gì.",
                "", "", "", "", "", "Dialog Sound",
                250, 147, false);
            }
            Cursor = Cursors.Default;
        }

        private void OnSearchButtonClick2(object sender, EventArgs e)

        {
            dataAccess.OpenConnection();
            RunSearch();
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// Clears grid selection when a tool strip drop-down closes; a null CurrentRow is ignored.
        /// </summary>
        private void ClearGridSelection2(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                mainDataGrid.ClearSelection();
                mainDataGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cancels a selection change while the current row is not selected, and also when there is
        /// no current row to check.
        /// </summary>
        private void OnGridSelectionChanging(object sender, CancelEventArgs e)
        {
            try
            {
                if (mainDataGrid.CurrentRow.Selected == false)
                {
                    e.Cancel = true;
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }
    }
}
