/*
 * Keeps the customer-group lists on the sales screen and the supplier-group lists on the purchase
 * screen, and handles several display toggles on the same form. Each reload method first adds a "[
 * Tất cả ]" entry, then appends column 0 of every row from a group table to both a grid and a
 * combo box. The edit, delete and double-click handlers check a permission flag and then either
 * open the NhomKhachHang dialog or run a DELETE. They reload the lists inside one
 * OpenConnection/CloseConnection pair: after a dialog, only when bool_refresh is set; after a
 * delete, every time. The checkbox handlers copy a checkbox into a bool field, show or hide
 * controls or grid columns, and save the settings through Update_CauHinh.
 */
using System;
using System.Drawing;
using Resources;
using System.Windows.Forms;

namespace Quanlybanhang
{

  
    public partial class Form1 : Form
    {
        #region Functions

        //========================================================K H A C H   H A N G -   H Ẹ   T H Ố N G
        private void ReloadSalesGroups() //========================================================================= 
        {
            // Row 0 of filterGrid and item 0 of the combo box are always the "[ Tất cả ]" entry,
            // because it is added before the query runs; this is why the edit and delete handlers
            // refuse row index 0. The grid rows and combo items are added in the same order, so
            // combo index n names the same group as grid row n.
            filterGrid.Rows.Clear();
            DataGridViewRowCollection rowsbanhang = filterGrid.Rows;
            rowsbanhang.Add(new object[] { "[ Tất cả ]" });

            comboBox_KhachHang_BanHang_Nhom.Items.Clear();
            comboBox_KhachHang_BanHang_Nhom.Items.Add("[ Tất cả ]");
           
            try
            {
                // Only column 0 of each KhachHang_Nhom row is used. resultTable and rowIndex are
                // form fields, so this call overwrites whatever another method left in them. If
                // the query or the loop throws, the empty catch keeps the rows added so far, and
                // the list holds at least "[ Tất cả ]".
                resultTable = dataAccess.ExecuteQuery("SELECT* FROM  KhachHang_Nhom");
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    rowsbanhang.Add(new object[] { resultTable.Rows[rowIndex][0].ToString() });
                    comboBox_KhachHang_BanHang_Nhom.Items.Add(resultTable.Rows[rowIndex][0].ToString());
                }
            }
            catch
            {
            }


            //Xoá Selected
            try
            {
                // Clears the selection the grid gives its first row after a rebuild, so handlers
                // that test CurrentRow.Selected see nothing chosen until the user clicks a row;
                // the empty catch absorbs the exception thrown when there is no current row.
                filterGrid.CurrentRow.Selected = false;
                filterGrid.ClearSelection();
            }
            catch
            {

            }

            // Index 0 always exists because "[ Tất cả ]" is added outside the try block.
            comboBox_KhachHang_BanHang_Nhom.SelectedIndex = 0;
        }

        private void ReloadPurchaseGroups() //========================================================================= 
        {
            // Same steps as ReloadSalesGroups, but reads the NhomCungCap table and fills
            // categoryGrid and groupFilterComboBox.
            categoryGrid.Rows.Clear();
            DataGridViewRowCollection rowsbanhang = categoryGrid.Rows;
            rowsbanhang.Add(new object[] { "[ Tất cả ]" });

            groupFilterComboBox.Items.Clear();
            groupFilterComboBox.Items.Add("[ Tất cả ]");
          
            try
            {
                resultTable = dataAccess.ExecuteQuery("SELECT* FROM NhomCungCap");
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    rowsbanhang.Add(new object[] { resultTable.Rows[rowIndex][0].ToString() });
                    groupFilterComboBox.Items.Add(resultTable.Rows[rowIndex][0].ToString());
                }
            }
            catch
            {
            }


            //Xoá Selected
            try
            {
                categoryGrid.CurrentRow.Selected = false;
                categoryGrid.ClearSelection();
            }
            catch
            {

            }

            groupFilterComboBox.SelectedIndex = 0;
        }

        //==========================================================
        private void OnSalesGroupEditClicked(object sender, EventArgs e)
        {
            // The permission check runs before anything touches the grid; without the flag only a
            // resource message is shown.
            if (!bool_ManHinh_BanHang_KhachHang_SuaNhom)
            {
                _ = ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
               
            // Row 0 is the "[ Tất cả ]" entry added by the reload, not a stored group, so it
            // cannot be renamed.
            if (filterGrid.CurrentRow.Index == 0)
            {
                _ = ShowMessageDialog("Tên nhóm này không được sửa !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                return;
            }
                

            // Because the reload clears the selection, a current row the user has not clicked is
            // not Selected and falls through to the else branch.
            if (filterGrid.CurrentRow.Selected) //nếu có dòng được chọn thì mới cho nhập
            {
                try
                {
                    // The dialog receives the group name from column 0; the catch shows the same
                    // refusal message if reading the cell or showing the dialog throws.
                    NhomKhachHang NKH = new NhomKhachHang(filterGrid.CurrentRow.Cells[0].Value.ToString());
                    NKH.ShowDialog();
                }
                catch //nếu có bug
                {
                    _ = ShowMessageDialog("Tên nhóm này không được sửa !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                }

            }
            else
            {//nếu không có dòng nào được chọn
              _ =  ShowMessageDialog("Tên nhóm này không được sửa !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
            }

            // bool_refresh is read after the modal dialog closes. When true, the group lists and
            // the other lists are reloaded within one open/close of the connection, and the flag
            // is then reset so a later handler does not reload again.
            if (bool_refresh == true)
            {
                dataAccess.OpenConnection();
                ReloadSalesGroups();
                ReloadAllLists();
                //==============================
                dataAccess.CloseConnection();
            }

            bool_refresh = false;

        }



        //================================================================

        private void OnSalesGroupDeleteClicked(object sender, EventArgs e)
        {
            // Guards run in order: permission, then not row 0, then row selected; each failure
            // shows a message and returns before any database work.
            if (!bool_ManHinh_BanHang_KhachHang_XoaNhom)
            {
                _ = ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;             
            }
               
            if (filterGrid.CurrentRow.Index == 0)
            {
               _=  ShowMessageDialog("Tên nhóm này không được sửa !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                return;
            }
                
            //Nếu có dòng được chọn
            if (!filterGrid.CurrentRow.Selected)
            {
              _=   ShowMessageDialog("Tên nhóm này không được sửa !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                return;
            }
            
            //Hỏi bạn có chắc
            if (!ShowMessageDialog(Resources.StringPool.ReadString(79799), "Xoá", "", "", "",
                Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901)
                , 450, 147, true)) return;

                // The connection is opened only after the user confirms; the confirm dialog is the
                // call that passes true as its last argument, and its bool result decides. If the
                // group delete fails, the connection is closed before the error message and
                // nothing else runs.
                dataAccess.OpenConnection();
                // Apostrophes in the name are doubled so they stay inside the quoted literal, for
                // example Bo's becomes 'Bo''s'.
                if (!dataAccess.ExecuteUpdateRepairOnly("DELETE FROM KhachHang_Nhom Where Nhom='" + filterGrid.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + "'"))
                {
                    dataAccess.CloseConnection();
                    _=  ShowMessageDialog("Lỗi !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                    return;
                }


            bool temp;
            // A second statement, whose leading text comes from resource 92190, is completed with
            // the same escaped name and a closing quote.
            temp = dataAccess.ExecuteUpdateWithCount(Resources.StringPool.ReadString(92190) + filterGrid.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + "'");

            // The reloads run while the connection is still open, and it is closed after them.
            ReloadSalesGroups();
            ReloadAllLists();
            dataAccess.CloseConnection();
        }

        private void OnSalesGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A single click on any group cell reloads the customer grid through
            // ReloadCustomerGrid.
            ReloadCustomerGrid();
        }

        //=================================================
        private void OnSalesGridCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Unlike the edit button, this handler has no row-0 or selection guard, so the dialog
            // receives whatever column 0 of the current row holds, including "[ Tất cả ]".
            if (!bool_ManHinh_BanHang_KhachHang_SuaNhom)
            {
               _= ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
               
            NhomKhachHang NKH = new NhomKhachHang(filterGrid.CurrentRow.Cells[0].Value.ToString());
            NKH.ShowDialog();

            if (bool_refresh == true)
            {
                dataAccess.OpenConnection();
                ReloadSalesGroups();
                ReloadAllLists();
                //==============================
                dataAccess.CloseConnection();
            }

            bool_refresh = false;


        }

        //================================NHẬP HÀNG - NHẬP HÀNG=========================================

        //Thêm khác hàng nhóm - Nhập hàng - nhập hàng //======================================================
        private void OnPurchaseGroupAddClicked(object sender, EventArgs e)
        {
            // The purchase side passes true to every NhomKhachHang constructor it uses, and the
            // sales side never does.
            if (!bool_ManHinh_NhapHang_KhachHang_ThemNhom)
            {
               _=  ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
               

            NhomKhachHang NKH = new NhomKhachHang(true);
            NKH.ShowDialog();

            if (bool_refresh == true)
            {
                dataAccess.OpenConnection();
                // After an add, only the supplier groups are reloaded; the edit and delete
                // handlers also call LoadComboData.
                ReloadPurchaseGroups();
                dataAccess.CloseConnection();
            }

            bool_refresh = false;

        }

        //===============================================================================
        private void OnPurchaseGroupEditClicked(object sender, EventArgs e)
        {
            // Mirrors OnSalesGroupEditClicked for categoryGrid, with the purchase-side permission
            // flag.
            if (!bool_ManHinh_NhapHang_KhachHang_SuaNhom)
            {
                _ = ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
              
            if (categoryGrid.CurrentRow.Index == 0)
            {
               _=  ShowMessageDialog("Tên nhóm này không được sửa !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                return;
            }
               

            if (categoryGrid.CurrentRow.Selected) //nếu có dòng được chọn thì mới cho nhập
            {
                try
                {
                    NhomKhachHang NKH = new NhomKhachHang(categoryGrid.CurrentRow.Cells[0].Value.ToString(),true);
                    NKH.ShowDialog();
                }
                catch //nếu có bug
                {
                  _=   ShowMessageDialog("Tên nhóm này không được sửa !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                }

            }
            else
            {//nếu không có dòng nào được chọn
              _=   ShowMessageDialog("Tên nhóm này không được sửa !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
            }

            if (bool_refresh == true)
            {
                dataAccess.OpenConnection();
                ReloadPurchaseGroups();
                // On the purchase side, LoadComboData takes the place of the ReloadAllLists call
                // that the sales side makes.
                LoadComboData();
                //==============================
                dataAccess.CloseConnection();
            }

            bool_refresh = false;

        }

        //================================================================

        private void OnPurchaseGroupDeleteClicked(object sender, EventArgs e)
        {
            // Same guard order and delete sequence as OnSalesGroupDeleteClicked, applied to
            // categoryGrid.
            if (!bool_ManHinh_NhapHang_KhachHang_XoaNhom)
            {
               _=  ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
                
            if (categoryGrid.CurrentRow.Index == 0)
            {
              _=  ShowMessageDialog("Tên nhóm này không được sửa !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                return;
            }
            //Nếu có dòng được chọn
            if (!categoryGrid.CurrentRow.Selected)
            {
              _=   ShowMessageDialog("Tên nhóm này không được sửa !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                return;
            }
            

            //Hỏi bạn có chắc
            if (!ShowMessageDialog(Resources.StringPool.ReadString(79799), "Xoá", "", "", "",
                Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901)
                , 450, 147, true)) return;

            dataAccess.OpenConnection();

            // The name is escaped the same way, by doubling apostrophes; if this delete fails, the
            // connection is closed and the second statement is skipped.
            if(!dataAccess.ExecuteUpdateRepairOnly("Delete From NhomCungCap Where Nhom='" + categoryGrid.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + "'"))
            {
                dataAccess.CloseConnection();
                _ = ShowMessageDialog("Lỗi !", "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                return;
            }


            bool temp;
            // The follow-up statement text comes from resource 92388 and gets the escaped name and
            // a closing quote.
            temp = dataAccess.ExecuteUpdateWithCount(Resources.StringPool.ReadString(92388) + categoryGrid.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + "'"); //=================

            ReloadPurchaseGroups();
            LoadComboData();
            dataAccess.CloseConnection();
        }

        private void OnPurchaseGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A single click on a supplier-group cell calls RefreshGrid.
            RefreshGrid();
        }

        //=================================================
        private void OnPurchaseGridCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!bool_ManHinh_NhapHang_KhachHang_SuaNhom)
            {
               _= ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
              
            // As on the sales side, double-click opens the dialog for the current row without the
            // row-0 or selection guards.
            NhomKhachHang NKH = new NhomKhachHang(categoryGrid.CurrentRow.Cells[0].Value.ToString(), true);
            NKH.ShowDialog();

            if (bool_refresh == true)
            {
                dataAccess.OpenConnection();
                ReloadPurchaseGroups();
                LoadComboData();
                //==============================
                dataAccess.CloseConnection();
            }

            bool_refresh = false;


        }
        #endregion


        //==========================================================
        private void OnSplitterMoved(object sender, SplitterEventArgs e)
        {
            // Every splitter move sets isLoggedIn to true; the handler does nothing else.
            isLoggedIn = true;
        }

        private void OnTabKeyDown(object sender, KeyEventArgs e)
        {
           // Enter saves the line through SaveSaleItem. Tab moves focus forward to addSaleButton.
           // Shift+Tab moves back to NameTextBox or, when bool_chinhsuadongia is set, to
           // PriceTextBox.
           if(e.KeyCode == Keys.Return)
            {
                SaveSaleItem();
            }else
            if(e.KeyCode ==   Keys.Tab)
            {
                // The modifier test is exact equality, so Ctrl+Shift+Tab is not treated as
                // Shift+Tab and focuses addSaleButton instead.
                if( e.Modifiers==(Keys.Shift))
                {
                    if (!bool_chinhsuadongia)
                    {
                        NameTextBox.Focus();
                        // SelectAll lets the next keystroke replace the field's text rather than
                        // append to it.
                        NameTextBox.SelectAll();
                    }
                    else
                    {
                        PriceTextBox.Focus();
                        PriceTextBox.SelectAll();
                    }
                }
                else
                {
                    addSaleButton.Focus();
                }
            }
        }

        //=======================
        private void OnDigitsOnlyKeyPress(object sender, KeyPressEventArgs e)
        {
            // Rejects every character that is not a digit, except char code 8 (backspace). For
            // example, '7' and backspace are accepted, while '.', '-' and ',' are rejected.
            if(!char.IsDigit(e.KeyChar)){
                if(e.KeyChar !=8)
                e.Handled = true;
            } 
        }

        //==========================================================
        private void OnPromotionButtonClick(object sender, EventArgs e)
        {
            // Passes BrandTextBox, the box that UpdateSalesPromotionVisibility shows and hides, to
            // FormatCurrencyInput.
            FormatCurrencyInput(BrandTextBox);
        }

        private void UpdateSalesPromotionVisibility()
        {
            // bool_KhuyenMai_BanHang must be set before this is called. The add button moves to
            // x=443 when the promotion box is visible and to x=308 when it is hidden. Its y is 98,
            // or 2 when str_quanlybanhang equals the fixed developer-title string.
            if (bool_KhuyenMai_BanHang) // HIỆN;
            {
                BrandTextBox.Show();
                lblSaPromo.Show();
                if (str_quanlybanhang!= @"DEVELOPER - Lê Minh Khoa")
                {
                    addSaleButton.Location = new Point(443, 98);
                }
                else
                {
                    addSaleButton.Location = new Point(443, 2);
                }

                // CartGrid column 6 is shown or hidden together with the promotion input.
                CartGrid.Columns[6].Visible = true;
                // Assigning the value the checkbox already has raises no CheckedChanged event, so
                // calling this from the checkbox handler does not re-enter it.
                checkBox_KhuyenMai_BanHang.Checked = true;
            }else // ẨN
            {
                BrandTextBox.Hide();
                lblSaPromo.Hide();
                if (str_quanlybanhang != @"DEVELOPER - Lê Minh Khoa")
                {
                    addSaleButton.Location = new Point(308, 98);
                }
                else
                {
                    addSaleButton.Location = new Point(308, 2);
                }
                CartGrid.Columns[6].Visible = false;
                checkBox_KhuyenMai_BanHang.Checked = false;
            }
        }

        private void UpdatePurchasePromotionVisibility()
        {
            // Same pattern for the purchase screen, using bool_KhuyenMai_NhapHang. The add button
            // goes to x=445 or x=305, always at y=98, and ReceiptGrid column 6 follows the
            // setting.
            if (bool_KhuyenMai_NhapHang) // HIỆN;
            {             
                NoteTextBox.Show();
                label_KhuyenMai_NhapHang.Show();
                addImportButton.Location = new Point(445, 98);

                ReceiptGrid.Columns[6].Visible = true;
                checkBox_KhuyenMai_NhapHang.Checked = true;
            }
            else // ẨN
            {
                NoteTextBox.Hide();
                label_KhuyenMai_NhapHang.Hide();
                addImportButton.Location = new Point(305, 98);
                ReceiptGrid.Columns[6].Visible = false;
                checkBox_KhuyenMai_NhapHang.Checked = false;
            }
        }

        //==========================================================
        private void OnSalesPromotionCheckedChanged(object sender, EventArgs e)
        {
            // The field must be updated before UpdateSalesPromotionVisibility runs, because that
            // method reads the field, not the checkbox.
            if (checkBox_KhuyenMai_BanHang.Checked)
            {
                bool_KhuyenMai_BanHang = true;
            }
            else
            {
                bool_KhuyenMai_BanHang = false;
            }
            UpdateSalesPromotionVisibility();

            // Saves the settings by running the SQL that Update_CauHinh builds. Unlike the group
            // handlers, no OpenConnection/CloseConnection pair surrounds this call.
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        //==========================================================
        private void OnReportEmployeeCodeCheckedChanged(object sender, EventArgs e)
        {
            // Each report toggle pairs one field with one SalesDetailGrid column: employee code is
            // column 3, voucher number 4, unit 7, promotion 11 and note 17. Each toggle saves the
            // settings afterwards.
            if(cb_BaoCao_MaNhanVien.Checked)
            {
                bool_BaoCao_MaNhanVien = true;
                SalesDetailGrid.Columns[3].Visible = true;
            }
            else
            {
                bool_BaoCao_MaNhanVien = false;
                SalesDetailGrid.Columns[3].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        private void OnReportInvoiceNumberCheckedChanged(object sender, EventArgs e)
        {
            // Updates the voucher-number flag and SalesDetailGrid column 4 together.
            if (cb_BaoCao_SoChungTu.Checked)
            {
                bool_BaoCao_SoChungTu = true;
                SalesDetailGrid.Columns[4].Visible = true;
            }
            else
            {
                bool_BaoCao_SoChungTu = false;
                SalesDetailGrid.Columns[4].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        private void OnReportUnitCheckedChanged(object sender, EventArgs e)
        {
            // Updates the unit flag and SalesDetailGrid column 7 together.
            if (cb_BaoCao_DonViTinh.Checked)
            {
                bool_BaoCao_DonViTinh = true;
                SalesDetailGrid.Columns[7].Visible = true;
            }
            else
            {
                bool_BaoCao_DonViTinh = false;
                SalesDetailGrid.Columns[7].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        private void OnReportPromotionCheckedChanged(object sender, EventArgs e)
        {
            // Updates the promotion flag and SalesDetailGrid column 11 together.
            if (cb_BaoCao_KhuyenMai.Checked)
            {
                bool_BaoCao_KhuyenMai = true;
                SalesDetailGrid.Columns[11].Visible = true;
            }
            else
            {
                bool_BaoCao_KhuyenMai = false;
                SalesDetailGrid.Columns[11].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        private void OnReportNoteCheckedChanged(object sender, EventArgs e)
        {
            // Updates the note flag and SalesDetailGrid column 17 together.
            if (cb_BaoCao_GhiChu.Checked)
            {
                bool_BaoCao_GhiChu = true;
                SalesDetailGrid.Columns[17].Visible = true;
            }
            else
            {
                bool_BaoCao_GhiChu = false;
                SalesDetailGrid.Columns[17].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        //==========================================================
        private void OnPurchasePromotionCheckedChanged(object sender, EventArgs e)
        {
            // The purchase-side version of OnSalesPromotionCheckedChanged: it sets the field
            // first, then updates the layout, then saves the settings.
            if(checkBox_KhuyenMai_NhapHang.Checked)
            {
                bool_KhuyenMai_NhapHang = true;
            }
            else
            {
                bool_KhuyenMai_NhapHang = false;
            }
            UpdatePurchasePromotionVisibility();

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        //==========================================================
    }
}
