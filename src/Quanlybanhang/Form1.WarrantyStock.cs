/*
 * Builds and drives a screen that lists stock documents in a grid, one header row per document
 * followed by its item rows, and lets the user mark, filter, edit or add documents.
 * LoadInventoryRows builds a query from the date pickers and the filter combo box, runs it through
 * dataAccess and fills exportGrid; every caller opens the connection before it and closes it
 * after. The import and edit handlers clear the shared bool_refresh flag, open a modal
 * NhapTuKhoHang dialog and reload data only if the flag is true once it returns. Column checkboxes
 * show or hide grid columns and save the setting through Update_CauHinh. Click handlers toggle a
 * header row's mark and swap which of the four panels are visible.
 */
using System;
using System.Linq;
using System.Data;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;


namespace Quanlybanhang
{
    public partial class Form1
    {
        /// <summary>
        /// Checks bool_ManHinh_BaoHanh_TonKho_Nhap, then opens an empty NhapTuKhoHang in mode 0 and
        /// afterwards reloads the sales data and selection results, not this grid.
        /// </summary>
        private void ImportStock_Click(object sender, System.EventArgs e)
        {
            // Without the flag a message is shown and no dialog opens.
            if (!bool_ManHinh_BaoHanh_TonKho_Nhap)
            {
                ShowMessageDialog(Resources.StringPool
                    .ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203),
                    450, 147, false);
                return;
            }
            // Cleared first so that only a true value seen after the modal dialog closes triggers
            // a reload.
            bool_refresh = false;
            NhapTuKhoHang NhapTuKhoHang = new NhapTuKhoHang(0);
            NhapTuKhoHang.ShowDialog();

            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                LoadSalesData();
                LoadSelectionResults();
                dataAccess.CloseConnection();
            }
            // Reset again so a later dialog starts from false.
            bool_refresh = false;
        }

        private void ShowFirstPanel_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            firstPanel.Show();
            secondPanel.Hide();
        }

        /// <summary>
        /// Moves to sub-tab 0, making the third panel the usable one and the first panel inert;
        /// SelectTabOne_Click is its mirror for sub-tab 1.
        /// </summary>
        private void ShowHomeTab_Click(object sender, System.EventArgs e)
        {
            currentMode = 0;
            
            tabSub.SelectedIndex = 0;
            
            firstPanel.Enabled = false;
            thirdPanel.Enabled = true;
            secondPanel.Hide();
            fourthPanel.Show();
        }   

        private void ShowSecondPanel_Click(object sender, System.EventArgs e)
        {
            secondPanel.Show();
            firstPanel.Hide();
        }

        /// <summary>
        /// Paints a solid gray one-pixel frame around the first panel's client area;
        /// DrawThirdPanelBorder does the same for the third panel.
        /// </summary>
        private void DrawFirstPanelBorder(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, firstPanel.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }

        private void ShowThirdPanel_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            thirdPanel.Show();
            fourthPanel.Hide();
        }

        private void SelectTabOne_Click(object sender, System.EventArgs e)
        {
            currentMode = 0;
            
            tabSub.SelectedIndex = 1;
           
            firstPanel.Enabled = true;
            thirdPanel.Enabled = false;
            secondPanel.Show();
            fourthPanel.Hide();
        }

        private void DrawThirdPanelBorder(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, thirdPanel.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Refills exportGrid from the database and expects the caller to have opened dataAccess
        /// already. Each document becomes a numbered, checked header row tinted blue, followed by
        /// one plain row per name/value pair taken from its column 5.
        /// </summary>
        private void LoadInventoryRows()
        {      
            // A fresh load starts with every header row checked, so the select-all state and icon
            // are reset to match.
            allRowsSelected = true;
            selectAllIcon.Image = Resources.ImageResources.Checked_Checkbox_256;
            orderNumber = 0;

            // Single quotes are doubled because the keyword is spliced into a quoted literal of
            // the query text.
            string searchText = txtWStockKeyword.Text.Replace("'", "''");
            string str_DieuKien = "";
            // Filter modes 2 and 3 add a fixed condition, modes 5 to 8 wrap the keyword in a
            // condition, and any other index adds none.
            if (filterModeComboBox.SelectedIndex == 2){str_DieuKien = Resources.StringPool
                    .ReadString(99359);
            }                
            else if (filterModeComboBox.SelectedIndex == 3){str_DieuKien = Resources.StringPool
                    .ReadString(99394);
            }                
            else if (filterModeComboBox.SelectedIndex == 5)
            {
                str_DieuKien = Resources.StringPool
                    .ReadString(71111) + searchText + Resources.StringPool
                    .ReadString(71158);
            }
            else if (filterModeComboBox.SelectedIndex == 6)
            {
                str_DieuKien = Resources.StringPool
                    .ReadString(99431) + searchText + Resources.StringPool
                    .ReadString(71158);
            }
            else if (filterModeComboBox.SelectedIndex == 7)
            {
                str_DieuKien = Resources.StringPool
                    .ReadString(99482) + searchText + Resources.StringPool
                    .ReadString(71158);
            }
            else if (filterModeComboBox.SelectedIndex == 8)
            {
                // Mode 8 matches the keyword with its diacritics removed, unlike modes 5 to 7.
                str_DieuKien = Resources.StringPool
                    .ReadString(71308) + RemoveVietnameseDiacritics(searchText) + Resources.StringPool
                    .ReadString(71158);
            }

            // XÁC ĐỊNH THỜI GIAN THỐNG KÊ
            string str_thoigian = "";
            // Widens the range to whole days: the start is moved to midnight and the end to
            // 23:59:59, so picking the same day in both covers that day's full 24 hours less one
            // second.
            fromDatePicker.Value = new DateTime(fromDatePicker.Value.Year, fromDatePicker.Value.Month, fromDatePicker.Value.Day, 0, 0, 0);
            toDatePicker.Value = new DateTime(toDatePicker.Value.Year, toDatePicker.Value.Month, toDatePicker.Value.Day, 23, 59, 59);

            TimeSpan t_XacDinh = toDatePicker.Value - fromDatePicker.Value;

            if (t_XacDinh.Seconds < 0)
            {
                ShowMessageDialog(Resources.StringPool
                    .ReadString(71367), "", "", "", "", "", Resources.StringPool.ReadString(2203),
                    400, 147, false);

                exportGrid.Rows.Clear();

                return;
            }

            // The query joins a fixed prefix, both bounds in the pool's date format, the filter
            // condition and a fixed suffix.
            str_thoigian = Resources.StringPool
                    .ReadString(99523) + string.Format(Resources.StringPool
                    .ReadString(2407), fromDatePicker.Value) + Resources.StringPool
                    .ReadString(71765) +
                    string.Format(Resources.StringPool.ReadString(2407), toDatePicker.Value)
                    + str_DieuKien + Resources.StringPool
                    .ReadString(71780);
            
            // The wait cursor is reset on both the error path and the normal end.
            Cursor.Current = Cursors.WaitCursor;

            // THUC HIEN LOC DATA
            exportGrid.Rows.Clear();
            try
            {
                // The result's columns are read by position below: 0 key, 2 and 6 shown values, 4
                // date, 5 packed items, 8 the type value.
                resultTable = dataAccess.ExecuteQuery(str_thoigian);
             
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    statusText = Resources.StringPool
                        .ReadString(58660);

                    // Column 8 equal to this pool string selects the second status text;
                    // EditStock_Click compares the same value to choose dialog mode 3.
                    if (resultTable.Rows[rowIndex][8].ToString() == Resources.StringPool
                            .ReadString(1867))
                    {
                        statusText = Resources.StringPool
                            .ReadString(58669);
                    }
                    
                    documentKey = resultTable.Rows[rowIndex][0].ToString();
                    dateText = string.Format(Resources.StringPool
                        .ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][4].ToString()));

                    // Header row layout: 0 number, 1 check image, 2 date, 3 and 12 result column
                    // 2, 4 and 10 the key, 5 status, 8 result column 6, 9 the mark text, 11 the
                    // type value. Item rows leave column 9 empty, which Grid_CellClick uses to
                    // tell the two apart.
                    exportGrid.Rows.Add((rowIndex + 1).ToString(),
                        Resources.ImageResources.Checked_Checkbox_256, dateText,
                        resultTable.Rows[rowIndex][2].ToString(), documentKey, statusText, "", "",
                        resultTable.Rows[rowIndex][6].ToString(), Resources.StringPool
                            .ReadString(2031), documentKey, resultTable.Rows[rowIndex][8].ToString(), resultTable.Rows[rowIndex][2].ToString());

                    // The blue tint marks a checked header row; Grid_CellClick switches it to
                    // white when unchecked.
                    exportGrid.Rows[exportGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.White;
                    exportGrid.Rows[exportGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.DeepSkyBlue;

                    // Column 5 holds alternating item names and values, so text of the form name,
                    // value, name, value gives two item rows.
                    entryParts = resultTable.Rows[rowIndex][5].ToString().Split(new string[] { Resources.StringPool
                        .ReadString(1856) }, StringSplitOptions.None);
                    // Pairs are read two at a time; an odd last part has no value and is dropped,
                    // so three parts give one item row.
                    for (int partIndex = 0; partIndex + 1 < entryParts.Length; partIndex = partIndex + 2)
                    {
                        // In mode 5 an item row is added only if its name contains the keyword,
                        // compared case-insensitively with diacritics removed on both sides; the
                        // raw box text is used here, not the quote-doubled copy.
                        if (filterModeComboBox.SelectedIndex == 5)
                        {
                            itemName = entryParts[partIndex].ToString();
                            if (RemoveVietnameseDiacritics(itemName).ToLower().Contains(RemoveVietnameseDiacritics(txtWStockKeyword.Text).ToLower()))
                            {
                                currentValue = entryParts[partIndex + 1].ToString();
                                exportGrid.Rows.Add("", null, "", "", "", "", itemName, currentValue, "", "", documentKey, resultTable.Rows[rowIndex][8].ToString(), resultTable.Rows[rowIndex][2].ToString());
                            }
                        }

                        else
                        {
                            itemName = entryParts[partIndex].ToString();
                            currentValue = entryParts[partIndex + 1].ToString();
                            exportGrid.Rows.Add("", null, "", "", "", "", itemName, currentValue, "", "", documentKey, resultTable.Rows[rowIndex][8].ToString(), resultTable.Rows[rowIndex][2].ToString());
                        }
                    }      

                }
            }
            catch (Exception ex)
            {
                // Rows added before the failure stay in the grid.
                ShowMessageDialog(ex.Message, "", "", "", "", "", Resources.StringPool.ReadString(2203),
                    400, 147, false);
                this.Cursor = Cursors.Default;
                return;
            }

            // Drops the default selection so the blue header tint shows instead of the selection
            // highlight; with no current row the exception is ignored.
            try
            { exportGrid.ClearSelection(); exportGrid.CurrentRow.Selected = false; }
            catch { }
            // An empty result, including one narrowed by the mode-5 item filter, produces a
            // notice.
            if (exportGrid.RowCount <= 0)
            {
                ShowMessageDialog(Resources.StringPool
                    .ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203),
                    250, 147, false);
            }

            this.Cursor = Cursors.Default;
        }

        private void ShowFourthPanel_Click(object sender, System.EventArgs e)
        {
            fourthPanel.Show();
            thirdPanel.Hide();
        }
        private void FocusSearchBox2(object sender, System.EventArgs e)
        {
            txtWStockKeyword.Select();
        }

        private void HideSearchHint6(object sender, System.EventArgs e)
        {
            searchHintLabel.Hide();
        }

        /// <summary>
        /// Enter reloads the grid, wrapping the load in the open and close calls it requires.
        /// </summary>
        private void SearchBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                selectAllIcon.Image = Resources.ImageResources.Checked_Checkbox_256;
                dataAccess.OpenConnection();

                LoadInventoryRows();
                dataAccess.CloseConnection();
            }
        }

        /// <summary>
        /// The hint label reappears only when the box is left empty.
        /// </summary>
        private void SearchBox_Leave(object sender, System.EventArgs e)
        {
            if (txtWStockKeyword.Text == "")
            {
                searchHintLabel.Show();
            }
        }

        private void ReloadRows(object sender, System.EventArgs e)
        {
            dataAccess.OpenConnection();
            LoadInventoryRows();
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// Each column checkbox sets its flag, shows or hides its grid column (3, 4 or 8 here) and
        /// writes the configuration straight away.
        /// </summary>
        private void EmployeeColumn_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cb_BaoHanh_TonKho_MaNhanVien.Checked)
            {
                bool_BaoHanh_TonKho_MaNhanVien = true;
                exportGrid.Columns[3].Visible = true;
            }
            else
            {
                bool_BaoHanh_TonKho_MaNhanVien = false;
                exportGrid.Columns[3].Visible = false;
            }

            // The configuration update runs on every toggle, so the choice persists beyond this
            // session.
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        private void DocumentNumberColumn_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cb_BaoHanh_TonKho_SoChungTu.Checked)
            {
                bool_BaoHanh_TonKho_SoChungTu = true;
                exportGrid.Columns[4].Visible = true;
            }
            else
            {
                bool_BaoHanh_TonKho_SoChungTu = false;
                exportGrid.Columns[4].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        private void NoteColumn_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cb_BaoHanh_TonKho_GhiChu.Checked)
            {
                bool_BaoHanh_TonKho_GhiChu = true;
                exportGrid.Columns[8].Visible = true;
            }
            else
            {
                bool_BaoHanh_TonKho_GhiChu = false;
                exportGrid.Columns[8].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// Indexes 1 and 4 are refused, 0, 2 and 3 need no keyword and show the default panel, and
        /// the rest show the search panel.
        /// </summary>
        private void FilterMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (filterModeComboBox.SelectedIndex == 1 || filterModeComboBox.SelectedIndex == 4)
            {
                ShowMessageDialog(Resources.StringPool
                    .ReadString(91725), "", "", "", "", "", Resources.StringPool.ReadString(2203),
                    400, 147, false);
                // Setting the index raises this event again, which lands in the index-0 branch and
                // sets the same panels.
                filterModeComboBox.SelectedIndex = 0;

                searchPanel.Hide();
                defaultFilterPanel.Show();
                return;
            }
            
            if (filterModeComboBox.SelectedIndex == 0 || filterModeComboBox.SelectedIndex == 2 || filterModeComboBox.SelectedIndex == 3)
            {
                searchPanel.Hide();
                defaultFilterPanel.Show();
                return;
            }
            else
            {
                searchPanel.Show();
                defaultFilterPanel.Hide();
            }    
        }

        private void RefreshButton_Click(object sender, System.EventArgs e)
        {
            dataAccess.OpenConnection();
            LoadInventoryRows();
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// The menu opens only when the current row is selected; with no current row the exception
        /// also cancels it.
        /// </summary>
        private void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (!exportGrid.CurrentRow.Selected)
                { e.Cancel = true; }
            }
            catch { e.Cancel = true; }
        }

        private void ContextMenu_Closing(object sender, System.Windows.Forms.ToolStripDropDownClosingEventArgs e)
        {
            try
            { exportGrid.ClearSelection(); exportGrid.CurrentRow.Selected = false; }
            catch { }
        }

        /// <summary>
        /// Toggles a header row between checked and unchecked, swapping its mark text, image and
        /// colors; an item row, whose column 9 is empty, only gets the plain white style.
        /// </summary>
        private void Grid_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Clearing the selection first keeps the highlight from hiding the new colors.
            try
            { exportGrid.ClearSelection(); exportGrid.CurrentRow.Selected = false; }
            catch { }      

            try
            {
                if (exportGrid.CurrentRow.Cells[9].Value.ToString() != "")
                {
                    // A row holding the unchecked text becomes checked and blue; any other
                    // non-empty text becomes unchecked and white.
                    if (exportGrid.CurrentRow.Cells[9].Value.ToString() == Resources.StringPool
                        .ReadString(73104))
                    {
                        exportGrid.CurrentRow.Cells[9].Value = Resources.StringPool
                            .ReadString(2031);

                        exportGrid.CurrentRow.Cells[1].Value = Resources.ImageResources.Checked_Checkbox_256;

                        exportGrid.CurrentRow.DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                        exportGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.White;
                    }
                    else
                    {
                        exportGrid.CurrentRow.Cells[9].Value = Resources.StringPool
                            .ReadString(73104);

                        exportGrid.CurrentRow.Cells[1].Value = Resources.ImageResources.Unchecked_Checkbox_256;

                        exportGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                        exportGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                    }
                }
                else
                {
                    exportGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                    exportGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                }
            }
            catch { }             
        }

        /// <summary>
        /// A right click makes the clicked cell current and selects its row, which lets
        /// ContextMenu_Opening allow the menu; clicks on headers give index -1 and the exception is
        /// ignored.
        /// </summary>
        private void Grid_CellMouseDown(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                try
                {
                    exportGrid.CurrentCell = exportGrid
                        .Rows[e.RowIndex]
                        .Cells[e.ColumnIndex];

                    exportGrid.Rows[e.RowIndex].Selected = true;
                    
                    exportGrid.Focus();
                    try
                    {
                        bool mTra2 = exportGrid.CurrentRow.Selected;
                    }
                    catch { }
                }
                catch { }
            }      
        }

        /// <summary>
        /// Checks bool_ManHinh_BaoHanh_TonKho_CapNhat, then opens the current row's document, found
        /// by the key in column 10, in NhapTuKhoHang. Item rows carry the same key and type as
        /// their header, so a click on either opens the same document.
        /// </summary>
        private void EditStock_Click(object sender, System.EventArgs e)
        {
            if (!bool_ManHinh_BaoHanh_TonKho_CapNhat)
            {
                ShowMessageDialog(Resources.StringPool
                    .ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203),
                    450, 147, false);
                return;
            }
            bool_refresh = false;
           
            // Column 11 selects the mode: one pool value opens mode 1, the other mode 3; any other
            // value opens nothing.
            if (exportGrid.CurrentRow.Cells[11].Value.ToString() == Resources.StringPool
                    .ReadString(1377))
            {
                NhapTuKhoHang NhapTuKhoHang = new NhapTuKhoHang(1, exportGrid.CurrentRow.Cells[10].Value.ToString());
                NhapTuKhoHang.ShowDialog();
            }
            else if (exportGrid.CurrentRow.Cells[11].Value.ToString() == Resources.StringPool
                    .ReadString(1867))
            {
                NhapTuKhoHang NhapTuKhoHang = new NhapTuKhoHang(3, exportGrid.CurrentRow.Cells[10].Value.ToString());
                NhapTuKhoHang.ShowDialog();
            }


            // After an edit the grid, sales data and selection results are reloaded inside one
            // open connection.
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                LoadInventoryRows();
                LoadSalesData();
                LoadSelectionResults();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }     
    }
}
