/*
 * Event handlers for one part of the main form: printing the sales detail grid, laying out two
 * report filter panels by report type, showing and hiding search boxes and suggestion lists,
 * selecting and deselecting grid rows, reloading lists, swapping hover labels and switching
 * between the warranty tabs. Each refresh handler runs one loader between
 * dataAccess.OpenConnection and CloseConnection. Each warranty handler first checks its
 * bool_ManHinh_ flag. When the flag is false it shows a message dialog and stops. Otherwise it
 * sets the tab, labels, toolbar and the shared currentMode field.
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
        /// Shows the print dialog for SalesDetailGrid, but only if at least one row's column 13
        /// matches a fixed pool string.
        /// </summary>
        void PrintInvoices(object sender, EventArgs e)
        {
            // The all-selected flag and its checkbox icon are set before any report is rebuilt, so
            // the rebuilt report sees them already selected.
            itemsAllSelected = true;
            selectAllItemsIcon.Image = ImageResources.Checked_Checkbox_256;
            // Which report to rebuild depends on str_quanlybanhang. If it matches none of the
            // three pool strings, no rebuild happens and the grid is counted as it stands.
            if (str_quanlybanhang == StringPool.ReadString(1377))
            {
                BuildReport3();
            }
            else if (str_quanlybanhang == StringPool.ReadString(1867) || str_quanlybanhang == StringPool.ReadString(1870))
            {
                RunReportQuery();
            }
            int count = 0;
            // rowIndex is a form field, not a local, so this loop overwrites it for any other code
            // that reads it. It is left equal to RowCount afterwards.
            rowIndex = 0;
            while (rowIndex < SalesDetailGrid.RowCount)
            {
                try
                {
                    // A null cell value makes ToString throw. The empty catch swallows that, so
                    // such a row just isn't counted and the loop goes on to the next one.
                    if (SalesDetailGrid.Rows[rowIndex].Cells[13].Value.ToString() == StringPool.ReadString(2031))
                    {
                        ++count;
                    }
                }
                catch { }
                ++rowIndex;
            }
            // With no matching row, the user gets a message dialog and nothing is printed. For
            // example, ten rows with none matching gives count 0 and returns here.
            if (count == 0)
            {
                ShowMessageDialog(StringPool.ReadString(70380), "", "", "", "", "", StringPool.ReadString(2203), 200, 147, false);
                return;
            }
            // Both pickers are compared as displayed text. Equal text passes that single date as
            // the period. Otherwise the period is the from-text, a pool separator string and the
            // to-text joined together.
            if (fromDatePicker.Text == toDatePicker.Text)
            {
                Print printPage = new Print(3, fromDatePicker.Text, SalesDetailGrid, codeTextBox2.Text, balanceBox.Text, nameTextBox.Text, false, false, noteTextBox.Text);
                printPage.ShowDialog();
            }
            else
            {
                Print printPage = new Print(3, fromDatePicker.Text + StringPool.ReadString(70409) + toDatePicker.Text, SalesDetailGrid, codeTextBox2.Text, balanceBox.Text, nameTextBox.Text, false, false, noteTextBox.Text);
                printPage.ShowDialog();
            }
        }

        /// <summary>
        /// Lays out the first filter panel for the chosen report type. Indices 1 and 7 are refused
        /// and reset to 0. Indices 0 and 2 to 6 hide the search controls. Any other index,
        /// including -1, shows them.
        /// </summary>
        void ArrangeControlsByMode(object sender, EventArgs e)
        {
            if (reportTypeCombo.SelectedIndex == 1 || reportTypeCombo.SelectedIndex == 7)
            {
                ShowMessageDialog(StringPool.ReadString(91725), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                // Resetting to index 0 puts the combo back on a layout the code accepts after the
                // refusal message.
                reportTypeCombo.SelectedIndex = 0;
            }
            else if (reportTypeCombo.SelectedIndex == 0 || reportTypeCombo.SelectedIndex == 2 || reportTypeCombo.SelectedIndex == 3 || reportTypeCombo.SelectedIndex == 4 || reportTypeCombo.SelectedIndex == 5 || reportTypeCombo.SelectedIndex == 6)
            {
                suggestionList.Hide();
                searchBox.Hide();
                // The search box is hidden, so the date row moves up to y 35–40 in the space it
                // used. The else branch moves it down 30 pixels to sit below the shown search box.
                dateCheckBox.Location = new Point(7, 40);
                dateFrom.Location = new Point(25, 35);
                datePicker.Location = new Point(146, 35);
                dateSeparatorLabel.Location = new Point(131, 36);
            }
            else
            {
                suggestionList.Show();
                searchBox.Show();
                dateCheckBox.Location = new Point(7, 70);
                dateFrom.Location = new Point(25, 65);
                datePicker.Location = new Point(146, 65);
                dateSeparatorLabel.Location = new Point(131, 66);
            }
        }

        /// <summary>
        /// Does the same as ArrangeControlsByMode, with the same index rules and coordinates, but
        /// applies it to the secondary combo and its own search and date-filter controls.
        /// </summary>
        void ArrangeSecondaryControls(object sender, EventArgs e)
        {
            if (secondaryReportTypeCombo.SelectedIndex == 1 || secondaryReportTypeCombo.SelectedIndex == 7)
            {
                ShowMessageDialog(StringPool.ReadString(91725), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                secondaryReportTypeCombo.SelectedIndex = 0;
            }
            else if (secondaryReportTypeCombo.SelectedIndex == 0 || secondaryReportTypeCombo.SelectedIndex == 2 || secondaryReportTypeCombo.SelectedIndex == 3 || secondaryReportTypeCombo.SelectedIndex == 4 || secondaryReportTypeCombo.SelectedIndex == 5 || secondaryReportTypeCombo.SelectedIndex == 6)
            {
                secondarySuggestionList.Hide();
                secondarySearchBox.Hide();
                dateFilterCheckBox.Location = new Point(7, 40);
                dateFilterFromPicker.Location = new Point(25, 35);
                dateFilterToPicker.Location = new Point(146, 35);
                dateFilterSeparatorLabel.Location = new Point(131, 36);
            }
            else
            {
                secondarySuggestionList.Show();
                secondarySearchBox.Show();
                dateFilterCheckBox.Location = new Point(7, 70);
                dateFilterFromPicker.Location = new Point(25, 65);
                dateFilterToPicker.Location = new Point(146, 65);
                dateFilterSeparatorLabel.Location = new Point(131, 66);
            }
        }

        void FocusSearchBox8(object sender, EventArgs e)
        {
            searchBox.Select();
        }

        void HideSuggestionList(object sender, EventArgs e)
        {
            suggestionList.Hide();
        }

        /// <summary>
        /// Pressing Enter marks editing on, sets the select-all icon to checked and then loads the
        /// report, so the load runs with that state already set. Other keys do nothing.
        /// </summary>
        void OnSearchKeyDown3(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                isEditing = true;
                selectAllOrdersIcon.Image = ImageResources.Checked_Checkbox_256;
                LoadReport2();
            }
        }

        /// <summary>
        /// The suggestion list shows again only once the box is empty. Typed text leaves it as it
        /// is.
        /// </summary>
        void ShowSuggestionsWhenEmpty(object sender, EventArgs e)
        {
            if (searchBox.Text == "")
            {
                suggestionList.Show();
            }
        }

        void FocusSecondarySearchBox(object sender, EventArgs e)
        {
            secondarySearchBox.Select();
        }

        void HideSecondarySuggestions(object sender, EventArgs e)
        {
            secondarySuggestionList.Hide();
        }

        /// <summary>
        /// Enter in the secondary search box works like OnSearchKeyDown3, but sets allChecked and
        /// editIcon before calling LoadReportData.
        /// </summary>
        void OnSecondarySearchKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                allChecked = true;
                editIcon.Image = ImageResources.Checked_Checkbox_256;
                LoadReportData();
            }
        }

        void ShowSecondarySuggestionsWhenEmpty(object sender, EventArgs e)
        {
            if (secondarySearchBox.Text == "")
            {
                secondarySuggestionList.Show();
            }
        }

        /// <summary>
        /// Selects the clicked cell and its row in OrderGrid and focuses the grid. A header click
        /// gives a row or column index of -1, which makes the indexer throw, and the catch ignores
        /// it.
        /// </summary>
        void SelectGridCellOnMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                OrderGrid.CurrentCell = OrderGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                OrderGrid.Rows[e.RowIndex].Selected = true;
                OrderGrid.Focus();
            }
            catch { }
        }

        /// <summary>
        /// ClearSelection runs first, so the selection is gone even when CurrentRow is null and the
        /// second line throws into the catch.
        /// </summary>
        void ClearGridSelectionOnClose(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                ProductGrid.ClearSelection();
                ProductGrid.CurrentRow.Selected = false;
            }
            catch { }
        }

        void SelectSecondGridCell(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                ProductGrid.CurrentCell = ProductGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                ProductGrid.Rows[e.RowIndex].Selected = true;
                ProductGrid.Focus();
            }
            catch { }
        }

        /// <summary>
        /// Each Refresh handler from here on runs its loader between OpenConnection and
        /// CloseConnection on dataAccess.
        /// </summary>
        void RefreshGridData(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            ReloadAllLists();
            dataAccess.CloseConnection();
        }

        void SelectThirdGridCell(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                SearchGrid.CurrentCell = SearchGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                SearchGrid.Rows[e.RowIndex].Selected = true;
                SearchGrid.Focus();
            }
            catch { }
        }

        void ClearThirdGridSelection(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch { }
        }

        void SelectFourthGridCell(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                ItemGrid.CurrentCell = ItemGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                ItemGrid.Rows[e.RowIndex].Selected = true;
                ItemGrid.Focus();
            }
            catch { }
        }

        /// <summary>
        /// Reloads sales data and then clears the selection in three grids. Each grid has its own
        /// try, so a failure on one doesn't stop the others, and the two text boxes are always
        /// cleared at the end.
        /// </summary>
        void ResetAllSearches(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            LoadSalesData();
            dataAccess.CloseConnection();
            try
            {
                ReceiptGrid.ClearSelection();
                ReceiptGrid.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                SearchGrid.ClearSelection();
                SearchGrid.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch { }
            CustomerNameTextBox.Text = "";
            EmailTextBox.Text = "";
        }

        void RefreshFirstList(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            LoadComboData();
            dataAccess.CloseConnection();
        }

        void RefreshSecondList(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            ReloadSalesGroups();
            dataAccess.CloseConnection();
        }

        void RefreshThirdList(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            LoadSalesData();
            dataAccess.CloseConnection();
        }

        void RefreshFourthList(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            ReloadPurchaseGroups();
            dataAccess.CloseConnection();
        }

        void RefreshFifthList(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            ReloadAllLists2();
            dataAccess.CloseConnection();
        }

        void ClearAltGridSelection(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                CustomerGrid.ClearSelection();
                CustomerGrid.CurrentRow.Selected = false;
            }
            catch { }
        }

        /// <summary>
        /// Runs the same reload as RefreshSecondList, so both handlers give the same result.
        /// </summary>
        void RefreshSixthList(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            ReloadSalesGroups();
            dataAccess.CloseConnection();
        }

        void ClearOtherGridSelection(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                SupplierGrid.ClearSelection();
                SupplierGrid.CurrentRow.Selected = false;
            }
            catch { }
        }

        void SelectOtherGridCell(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                SupplierGrid.CurrentCell = SupplierGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                SupplierGrid.Rows[e.RowIndex].Selected = true;
                SupplierGrid.Focus();
            }
            catch { }
        }

        void RefreshSeventhList(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            RecalculateTotals();
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// Shows the active warranty tab label in place of the inactive one. SwitchBackToPanelA
        /// reverses this swap.
        /// </summary>
        void SwitchToPanelA(object sender, MouseEventArgs e)
        {
            lblWarrantyTab.Show();
            lblWarrantyTabInactive.Hide();
        }

        /// <summary>
        /// The border drawing is handed to PaintLabelBottomBorder, passing the inactive label with
        /// the paint arguments.
        /// </summary>
        void PaintBorderOnPanelA(object sender, PaintEventArgs e)
        {
            PaintLabelBottomBorder(lblWarrantyTabInactive, sender, e);
        }

        void SwitchToPanelB(object sender, MouseEventArgs e)
        {
            panelBHoverLabel.Show();
            panelBLabel.Hide();
        }

        /// <summary>
        /// Draws a one-colour solid border around the whole client area of the hover label.
        /// </summary>
        void PaintBorderOnPanelB(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, panelBHoverLabel.ClientRectangle, Color.WhiteSmoke, ButtonBorderStyle.Solid);
        }

        void SwitchBackFromPanelB(object sender, EventArgs e)
        {
            panelBLabel.Show();
            panelBHoverLabel.Hide();
        }

        /// <summary>
        /// Opens tab 0 of tabControl01. It disables this tab's own hover label and enables the
        /// other one, so the current tab can't be chosen again.
        /// </summary>
        void EnableWarrantyReceiving(object sender, EventArgs e)
        {
            if (!bool_ManHinh_BaoHanh_NhanBaoHanh)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            tabControl01.SelectedIndex = 0;
            panelBHoverLabel.Enabled = false;
            warrantyHoverLabel.Enabled = true;
            warrantyToolbar.Enabled = true;
            panelBLabel.Hide();
            warrantyLabel.Show();
            warrantyContentPanel.Show();
            // currentMode falls back to 0 and becomes 3 only when tabControl03 is on its first
            // page. EnableWarrantySending uses 4 in the same place, so the value depends on both
            // the warranty tab and tabControl03.
            currentMode = 0;
            if (tabControl03.SelectedIndex == 0)
            {
                currentMode = 3;
            }
        }

        void SwitchToWarrantyPanel(object sender, MouseEventArgs e)
        {
            warrantyHoverLabel.Show();
            warrantyLabel.Hide();
        }

        void PaintWarrantyBorder(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, warrantyHoverLabel.ClientRectangle, Color.WhiteSmoke, ButtonBorderStyle.Solid);
        }

        void SwitchBackFromWarranty(object sender, EventArgs e)
        {
            warrantyLabel.Show();
            warrantyHoverLabel.Hide();
        }

        /// <summary>
        /// Mirrors EnableWarrantyReceiving for tab 1. The enabled hover label is swapped and the
        /// mode becomes 4 instead of 3.
        /// </summary>
        void EnableWarrantySending(object sender, EventArgs e)
        {
            if (!bool_ManHinh_BaoHanh_GuiBaoHanh)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            tabControl01.SelectedIndex = 1;
            panelBHoverLabel.Enabled = true;
            warrantyHoverLabel.Enabled = false;
            warrantyToolbar.Enabled = true;
            panelBLabel.Show();
            warrantyLabel.Hide();
            warrantyContentPanel.Show();
            currentMode = 0;
            if (tabControl03.SelectedIndex == 0)
            {
                currentMode = 4;
            }
        }

        /// <summary>
        /// Opens the warranty goods tab with currentMode 0 whatever tabControl03 shows. Both hover
        /// labels stay enabled, and the toolbar is disabled and the content panel hidden, unlike
        /// the two other warranty tabs.
        /// </summary>
        void OpenWarrantyGoods(object sender, EventArgs e)
        {
            if (!bool_ManHinh_BaoHanh_TonKho)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            currentMode = 0;
            tabControl01.SelectedTab = tabPageWarrantyGoods;
            panelBHoverLabel.Enabled = true;
            warrantyHoverLabel.Enabled = true;
            cbPhieuBaoHanhChitiet.Enabled = true;
            warrantyToolbar.Enabled = false;
            panelBLabel.Show();
            warrantyLabel.Show();
            cbTheoDoiPhieuBH.Show();
            warrantyContentPanel.Hide();
        }

        /// <summary>
        /// Swaps visibility between warrantyToolbar and warrantyContentPanel.
        /// SwitchBackFromWarrantyGoods restores the content panel and hides the toolbar.
        /// </summary>
        void SwitchToWarrantyGoods(object sender, MouseEventArgs e)
        {
            warrantyToolbar.Show();
            warrantyContentPanel.Hide();
        }

        void SwitchBackFromWarrantyGoods(object sender, EventArgs e)
        {
            warrantyContentPanel.Show();
            warrantyToolbar.Hide();
        }

        /// <summary>
        /// Draws the active tab label's border through PaintLabelBorderWithoutBottom, passing the
        /// label with the paint arguments.
        /// </summary>
        void PaintSendPanelBorder(object sender, PaintEventArgs e)
        {
            PaintLabelBorderWithoutBottom(lblWarrantyTab, sender, e);
        }

        void SwitchBackToPanelA(object sender, EventArgs e)
        {
            lblWarrantyTabInactive.Show();
            lblWarrantyTab.Hide();
        }

        void ReloadCustomerData(object sender, EventArgs e)
        {
            ResetReturnForm();
        }

        /// <summary>
        /// Moving the splitter does nothing more than set isLoggedIn to true.
        /// </summary>
        void OnSplitterMoved3(object sender, SplitterEventArgs e)
        {
            isLoggedIn = true;
        }

        /// <summary>
        /// Opens the NhomKhachHang dialog only when its flag is set. After ShowDialog returns, the
        /// sales groups reload only if bool_refresh is true.
        /// </summary>
        void OpenCustomerGroupDialog(object sender, EventArgs e)
        {
            if (!bool_ManHinh_BanHang_KhachHang_ThemNhom)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            NhomKhachHang nhomKhachHang = new NhomKhachHang();
            nhomKhachHang.ShowDialog();
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                ReloadSalesGroups();
                dataAccess.CloseConnection();
            }
            // The flag is cleared on both paths, so the next time the dialog is opened it starts
            // from false.
            bool_refresh = false;
        }
    }
}
