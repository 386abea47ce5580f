/*
 * Event handlers for the main sales form. They save print settings, gate the row context menus on
 * the receipt, product, category and order grids, and remove receipt rows. They also add one unit
 * to a cart or receipt line, rebuild the search grids from the product and detail tables, and open
 * the group, help and restore dialogs. Many handlers share form-level fields such as rowIndex,
 * runningTotal, orderNumber and ItemExists as scratch storage, so they rely on running one at a
 * time on the UI thread. Database-backed actions open dataAccess's connection, run their
 * statements and reloads, and close it again.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Excel = Microsoft.Office.Interop.Excel;  //thu vien de import tu excel
using Microsoft.Win32;
using System.IO.Ports;
using System.Management;
using Microsoft.Reporting.WinForms;
using System.IO.Compression;

namespace Quanlybanhang 
{
    public partial class Form1 : Form
    {
        #region Hàm xử lý sự kiện

        private void OnPrintReceiptCheckedChanged(object sender, EventArgs e)
        {
            // The checkbox state is copied into the form field before Update_CauHinh() is called.
            // The statement it returns is then run through dataAccess, so the setting is written
            // as soon as the box changes.
            bool_CauHinhInHoaDon_InTrucTienRaGiay_NhapHang = cb_CauHinhInHoaDon_InTrucTienRaGiay_NhapHang.Checked;
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        private void OnPrinterTypeChanged2(object sender, EventArgs e)
        {
            // SelectedIndex is stored as-is, so it is -1 when the combo box has no selection. The
            // same update path as the print checkbox then runs.
            int_CauHinhInHoaDon_LoaiMayIn_NhapHang = comboBox1.SelectedIndex;
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }
            
        #region Xoa san pham trong Phieu Nhap Hang
        private void OnDeleteRowClick(object sender, EventArgs e)
        {
            // Relies on OnRowMenuOpening letting this menu open only when the current row is
            // selected. The import totals are recomputed afterwards so they cover only the
            // remaining rows.
            ReceiptGrid.Rows.RemoveAt(ReceiptGrid.CurrentRow.Index);
            UpdateImportTotals();
        }

        private void OnRowMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The menu opens only for a selected current row. When the grid has no current
                // row, CurrentRow is null, the check throws, and the catch cancels the menu as
                // well.
                if (!ReceiptGrid.CurrentRow.Selected)
                    e.Cancel = true;
            }
            catch
            {
                e.Cancel = true;
            }

        }

        private void OnRowMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                // Clearing the whole selection and then the current row leaves nothing highlighted
                // after the menu closes. A missing current row throws here, and that is ignored.
                ReceiptGrid.ClearSelection();
                ReceiptGrid.CurrentRow.Selected = false;
            }
            catch { }
        }

        #endregion

        #region Xoa san pham trong Phieu BH
        private void OnSplitterMoved2(object sender, SplitterEventArgs e)
        {
            // Each splitter handler in this file sets isLoggedIn to true, including
            // OnSplitterMoving, which does nothing else.
            isLoggedIn = true;

            try
            {
                // Keeps the search box two pixels narrower than the first column of ItemGrid, e.g.
                // a 120-pixel column gives a 118-pixel box. A grid without columns throws, and the
                // box is left as it was.
                textSearchKeyword.Width = ItemGrid.Columns[0].Width-2;
            }
            catch { }

            try
            {
                // Lines up ReceiptNoTextBox with SearchGrid's first column in the same way. It
                // sits in its own try so a failure on one grid does not stop the other.
                ReceiptNoTextBox.Width = SearchGrid.Columns[0].Width-2;
            }
            catch { }
        }

        private void OnSplitterMoving(object sender, SplitterEventArgs e)
        {
            isLoggedIn = true;
        }

        /// <summary>
        /// Same resizing as OnSplitterMoved2, for the second splitter.
        /// </summary>
        private void OnSecondSplitterMoved(object sender, SplitterEventArgs e)
        {
            isLoggedIn = true;

            try
            {
                textSearchKeyword.Width = ItemGrid.Columns[0].Width - 2;
            }
            catch { }

            try
            {
                ReceiptNoTextBox.Width = SearchGrid.Columns[0].Width - 2;
            }
            catch { }
        }

        private void OnProductMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Same menu gate as OnRowMenuOpening, applied to dgvSelected.
                // OnGridRightClickSelect selects the clicked row so that this check passes.
                if (!dgvSelected.CurrentRow.Selected)
                    e.Cancel = true;
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private void OnProductMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                dgvSelected.ClearSelection();
                dgvSelected.CurrentRow.Selected = false;
            }
            catch { }
        }

        #endregion

        private void OnDeleteGroupClick(object sender, EventArgs e)
        {
            // The permission flag is checked first, and without it only a message is shown. The
            // delete then also needs a confirmation: the final true argument is the one call here
            // whose result is tested.
            if (!bool_ManHinh_HangHoa_XoaNhom)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            if (ShowMessageDialog(Resources.StringPool.ReadString(79799), Resources.StringPool.ReadString(79876), "", "", "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 450, 147, true))
            {
                // The connection is opened once and stays open across both statements and both
                // reloads, then closes on either exit path.
                dataAccess.OpenConnection();
                // The group name from cell 0 is placed inside a SQL literal with single quotes
                // doubled, e.g. O'Neil becomes O''Neil. If this first statement reports failure,
                // the connection is closed and a message is shown. The second statement is then
                // never run.
                if (!dataAccess.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(79963) + dgvSelected.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + Resources.StringPool.ReadString(1627)))
                {
                    dataAccess.CloseConnection();
                    ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                    return;
                }
                dataAccess.ExecuteUpdateWithCount(Resources.StringPool.ReadString(80054) + dgvSelected.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + Resources.StringPool.ReadString(1627));
                // The group lists and sales data are reloaded only after the second statement has
                // run, so they show the group as removed.
                Loadcbbor_va_list_thuocnhom();
                LoadSalesData();
                dataAccess.CloseConnection();
            }

            
        }

        private void OnEditGroupClick2(object sender, EventArgs e)
        {
            if (!bool_ManHinh_HangHoa_SuaNhom)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            // The dialog gets the group name from cell 0 and is shown modally, so the code below
            // runs only after it closes.
            NhomSanPham f = new NhomSanPham(dgvSelected.CurrentRow.Cells[0].Value.ToString());
            f.ShowDialog();


            // The lists are reloaded only when bool_refresh is true after the dialog returns. The
            // flag is reset to false either way, so the next edit starts clean.
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                Loadcbbor_va_list_thuocnhom();
                LoadSalesData();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }

        private void OnGridRightClickSelect(object sender, DataGridViewCellMouseEventArgs e)
        {

            try
            {
                // A right-click moves the current cell to the clicked cell and selects its row, so
                // the product menu's opening check finds a selected current row. Header clicks
                // have index -1, which throws here and is ignored.
                if(e.Button == MouseButtons.Right)
                {
                    dgvSelected.CurrentCell = dgvSelected.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    dgvSelected.Rows[e.RowIndex].Selected = true;
                    dgvSelected.Focus();
                }
            }
            catch { }

        }
        



        private void OnCategoryMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (!ThirdCheckGrid.CurrentRow.Selected)
                    e.Cancel = true;
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private void OnCategoryMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                ThirdCheckGrid.ClearSelection();
                ThirdCheckGrid.CurrentRow.Selected = false;
            }
            catch { }
        }



        private void OnOpenHelpClick(object sender, EventArgs e)
        {
            // An empty path from Lay_DuongDan_FireFox falls back to a pooled string. The process
            // is started with a pooled argument, with no error handling around Start.
            String chuoi = Lay_DuongDan_FireFox();
            if(chuoi==String.Empty)
                chuoi=Resources.StringPool.ReadString(75914);
            System.Diagnostics.Process pro = new System.Diagnostics.Process();
            pro.StartInfo = new System.Diagnostics.ProcessStartInfo(chuoi);
            pro.StartInfo.Arguments = Resources.StringPool.ReadString(75931);
            pro.Start();
        }

        private void OnSupplierMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Same selected-row gate for ImportOrdersGrid's menu.
                if (!ImportOrdersGrid.CurrentRow.Selected)
                    e.Cancel = true;
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private void OnSupplierMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                ImportOrdersGrid.ClearSelection();
                ImportOrdersGrid.CurrentRow.Selected = false;
            }
            catch { }
        }

        private void OnCustomerMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Same selected-row gate for ImportDetailGrid's menu.
                if (!ImportDetailGrid.CurrentRow.Selected)
                {
                    e.Cancel = true;
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private void OnCustomerMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                ImportDetailGrid.ClearSelection();
                ImportDetailGrid.CurrentRow.Selected = false;
            }
            catch { }
        }

        private void UpdateSelectedSecondRowTotal(object sender, DataGridViewCellEventArgs e)
        {
            // runningTotal starts at 0 so that a line whose quantity cannot be read ends up at 1
            // after the increment.
            runningTotal = 0;
            try
            {
                // Finds the first row whose cell 0 equals the current row's cell 0. Its quantity
                // in cell 2 is parsed after a pooled string is removed from it. A null cell or a
                // failed parse leaves runningTotal at 0.
                for (rowIndex = 0; rowIndex < CartGrid.Rows.Count; rowIndex++)
                {
                    if (CartGrid.Rows[rowIndex].Cells[0].Value.ToString() == CartGrid.CurrentRow.Cells[0].Value.ToString())
                    {
                        runningTotal = System.Convert.ToInt64(CartGrid.Rows[rowIndex].Cells[2].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                        break;
                    }
                }
            }
            catch { }

            // One unit is added to the quantity and multiplied by the price box. For example,
            // quantity 2 and price 15000 give runningTotal 3 and orderNumber 45000. An unreadable
            // price returns early, so the grid and text boxes stay unchanged.
            runningTotal = runningTotal + 1;
            try
            {
                orderNumber = runningTotal * System.Convert.ToInt64(PriceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""));
            }
            catch { return; }

            ItemExists = false;
            // A second scan writes the new quantity, the price text and the formatted line total
            // back into the first matching row. ItemExists records whether such a row was found.
            for (rowIndex = 0; rowIndex < CartGrid.Rows.Count; rowIndex++)
            {
                if (CartGrid.Rows[rowIndex].Cells[0].Value.ToString() == CartGrid.CurrentRow.Cells[0].Value.ToString())
                {
                    ItemExists = true;
                    CartGrid.Rows[rowIndex].Cells[2].Value = FormatAmount(runningTotal.ToString());
                    CartGrid.Rows[rowIndex].Cells[3].Value = PriceTextBox.Text;
                    CartGrid.Rows[rowIndex].Cells[4].Value = FormatAmount(orderNumber.ToString());
                    break;
                }
            }
            try
            {
                CartGrid.ClearSelection();
                CartGrid.CurrentRow.Selected = false;
            }
            catch { }

            try
            {
                ProductGrid.ClearSelection();
                ProductGrid.CurrentRow.Selected = false;
            }
            catch { }

            // Both text boxes are cleared only after the row is written, and the sale totals are
            // then recomputed from the grid.
            NameTextBox.Text = "";
            PriceTextBox.Text = "";
            
            UpdateSaleTotals();
        }

        private void UpdateSelectedRowTotal(object sender, DataGridViewCellEventArgs e)
        {
            // Same increment-and-total logic as UpdateSelectedSecondRowTotal, applied to
            // ReceiptGrid. The unit price comes from CustomerNameTextBox.
            runningTotal = 0;
            try
            {
                for (rowIndex = 0; rowIndex < ReceiptGrid.Rows.Count; rowIndex++)
                {
                    if (ReceiptGrid.Rows[rowIndex].Cells[0].Value.ToString() == ReceiptGrid.CurrentRow.Cells[0].Value.ToString())
                    {
                        runningTotal = System.Convert.ToInt64(ReceiptGrid.Rows[rowIndex].Cells[2].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                        break;
                    }
                }
            }
            catch { }

            runningTotal = runningTotal + 1;
            try
            {
                orderNumber = runningTotal * System.Convert.ToInt64(CustomerNameTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""));
            }
            catch { return; }

            ItemExists = false;
            for (rowIndex = 0; rowIndex < ReceiptGrid.Rows.Count; rowIndex++)
            {
                if (ReceiptGrid.Rows[rowIndex].Cells[0].Value.ToString() == ReceiptGrid.CurrentRow.Cells[0].Value.ToString())
                {
                    ItemExists = true;
                    ReceiptGrid.Rows[rowIndex].Cells[2].Value = FormatAmount(runningTotal.ToString());
                    ReceiptGrid.Rows[rowIndex].Cells[3].Value = CustomerNameTextBox.Text;
                    ReceiptGrid.Rows[rowIndex].Cells[4].Value = FormatAmount(orderNumber.ToString());
                    break;
                }
            }
            try
            {
                ReceiptGrid.ClearSelection();
                ReceiptGrid.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch { }
            // The two text boxes are cleared and the import totals recomputed, matching the cart
            // version's cleanup.
            EmailTextBox.Text = "";
            CustomerNameTextBox.Text = "";
            UpdateImportTotals();
        }


        #region Tim kiem hang hoa 
        private void FillFilteredRows()
        {
            // OrderGrid is rebuilt from scratch on each call, filtering ProductTable in memory
            // without a database query.
            OrderGrid.Rows.Clear();


            for (rowIndex = 0; rowIndex < ProductTable.Rows.Count; rowIndex++)
            {

                // The search text has its Vietnamese diacritics removed and is lower-cased, while
                // column 14 is compared as stored. A match therefore needs that column to already
                // be in that form. Empty search text matches every row, since Contains("") is
                // true.
                if (ProductTable.Rows[rowIndex][14].ToString().Contains(RemoveVietnameseDiacritics(CustomerCodeTextBox.Text).ToLower()))
                {

                    // Index 0 of comboBox3 means no category filter. Any other choice needs column
                    // 6 to equal the combo text exactly. Kept rows are shown in the column order
                    // 1, 0, 5, 3, 4.
                    if (comboBox3.SelectedIndex == 0)
                        OrderGrid.Rows.Add(ProductTable.Rows[rowIndex][1].ToString(), ProductTable.Rows[rowIndex][0].ToString(), ProductTable.Rows[rowIndex][5].ToString(), ProductTable.Rows[rowIndex][3].ToString(), ProductTable.Rows[rowIndex][4].ToString());
                    else
                    {

                        if (ProductTable.Rows[rowIndex][6].ToString() == comboBox3.Text)
                            OrderGrid.Rows.Add(ProductTable.Rows[rowIndex][1].ToString(), ProductTable.Rows[rowIndex][0].ToString(), ProductTable.Rows[rowIndex][5].ToString(), ProductTable.Rows[rowIndex][3].ToString(), ProductTable.Rows[rowIndex][4].ToString());

                    }


                }
            }

            // Refilling can leave a row highlighted, so the selection is cleared. An empty grid
            // has no current row, and that exception is ignored.
            try
            {
                OrderGrid.ClearSelection();
                OrderGrid.CurrentRow.Selected = false;
            }
            catch { }

        }




        
        private void FillFilteredSecondRows()
        {
            // Works like FillFilteredRows, but searches DetailTable's column 2 with
            // ReceiptNoTextBox's text and filters through comboBox2. Kept rows are shown in the
            // column order 1, 0, 3, 4.
            SearchGrid.Rows.Clear();


            for (rowIndex = 0; rowIndex < DetailTable.Rows.Count; rowIndex++)
            {
                if (DetailTable.Rows[rowIndex][2].ToString().Contains(RemoveVietnameseDiacritics(ReceiptNoTextBox.Text).ToLower()))
                {

                    if (comboBox2.SelectedIndex == 0)
                        SearchGrid.Rows.Add(DetailTable.Rows[rowIndex][1].ToString(), DetailTable.Rows[rowIndex][0].ToString(), DetailTable.Rows[rowIndex][3].ToString(), DetailTable.Rows[rowIndex][4].ToString());
                    else
                    {

                        if (DetailTable.Rows[rowIndex][6].ToString() == comboBox2.Text)
                            SearchGrid.Rows.Add(DetailTable.Rows[rowIndex][1].ToString(), DetailTable.Rows[rowIndex][0].ToString(), DetailTable.Rows[rowIndex][3].ToString(), DetailTable.Rows[rowIndex][4].ToString());
                        

                    }


                }
            }

            try
            {
                SearchGrid.ClearSelection();
                SearchGrid.CurrentRow.Selected = false;
            }
            catch { }

        }


        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            // Down moves focus into OrderGrid and selects its first row. With an empty grid,
            // Rows[0] throws, and focus has still moved.
            if (e.KeyCode == Keys.Down)
            {
                try
                {
                    OrderGrid.Focus();
                    OrderGrid.Rows[0].Selected = true;
                }
                catch { }
                return;
            }

            // Enter re-runs the filter, which reads CustomerCodeTextBox and comboBox3 no matter
            // which control raised the key.
            if (e.KeyCode == Keys.Enter)
            {
                FillFilteredRows();
                return;
            }
            // Tab hands focus to textSearchCategory with its text selected, so typing replaces the
            // old keyword.
            if (e.KeyCode == Keys.Tab)
            {
                textSearchCategory.Focus();
                textSearchCategory.SelectAll();
                return;
            }
        }

        private void OnSecondSearchKeyDown2(object sender, KeyEventArgs e)
        {
            // The same key scheme for the second search: Down enters SearchGrid and Enter runs
            // FillFilteredSecondRows. Tab moves to textSearchKeyword.
            if (e.KeyCode == Keys.Down)
            {
                try
                {
                    SearchGrid.Focus();
                    SearchGrid.Rows[0].Selected = true;
                }
                catch { }
                return;
            }

            if (e.KeyCode == Keys.Enter)
            {
                FillFilteredSecondRows();
                return;
            }
            if (e.KeyCode == Keys.Tab)
            {
                textSearchKeyword.Focus();
                textSearchKeyword.SelectAll();
                return;
            }

        }
        #endregion

        
        

        private void OnRestoreDataClick(object sender, EventArgs e)
        {
            // Two gates must both pass before the restore dialog opens: the screen permission
            // flag, then bool_maychu. Each failure shows its own message.
            if (!bool_ManHinh_PhucHoiDuLieu)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }

            if (!bool_maychu)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(76449), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }

            PhucHoiDuLieu f = new PhucHoiDuLieu();
            f.ShowDialog();
        }

        private void OnToggleCheckboxCell(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Flips the boolean in the clicked cell, e.g. true becomes false. A null or
                // non-boolean value makes the cast throw, and the cell is left unchanged.
                if((bool)dataGridView12.CurrentCell.Value==false)
                    dataGridView12.CurrentCell.Value = true;
                else
                    dataGridView12.CurrentCell.Value = false;
            }
            catch { }

        }

        #endregion  
    }
}
