using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;



namespace Quanlybanhang
{
    public partial class Form1 : Form
    {

        private void SearchRecords()
        {
            string loc= " where ";
            if (cbo_filter.SelectedIndex==0)
            {
                loc = loc + " TimKiem like '%" + RemoveVietnameseDiacritics(txt_filter.Text).ToLower().Replace("'", "''")+"%' ";
            }
            else if (cbo_filter.SelectedIndex == 1)
            {
                loc = loc + " MaKhach like '%" + txt_filter.Text.Replace("'", "''") + "%' ";
            }
            else if (cbo_filter.SelectedIndex == 2)
            {
                loc = loc + " NV like '%" + txt_filter.Text.Replace("'", "''") + "%' ";
            }

            dgv_khachhang.Rows.Clear();
            string date_st = "";
            logEntry = "";
            if (cb_filter.Checked)
            {
                dtp_NgayBatDau.Value = new DateTime(dtp_NgayBatDau.Value.Year, dtp_NgayBatDau.Value.Month, dtp_NgayBatDau.Value.Day, 0, 0, 0);
                dtp_NgayKetThuc.Value = new DateTime(dtp_NgayKetThuc.Value.Year, dtp_NgayKetThuc.Value.Month, dtp_NgayKetThuc.Value.Day, 23, 59, 59);
                TimeSpan t= dtp_NgayKetThuc.Value - dtp_NgayBatDau.Value;
                if(t.Seconds<0)
                {
                    ShowMessageDialog("Lỗi :","","","","","","Ngày Bắt Đầu Và Kết Thúc Không Phù Hợp",400,147,false);
                    return;
                }
                date_st = "  and  Ngay >= '" + dtp_NgayBatDau.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'  and Ngay <= '" + dtp_NgayKetThuc.Value.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
            }
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                sqlQuery = " SELECT  * FROM NhatKyBanHang_NhapHang " + loc + date_st + " order by Ngay  ";
                resultTable = dataAccess.ExecuteQuery(sqlQuery);
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    if (resultTable.Rows[rowIndex][9].ToString() == Resources.StringPool.ReadString(1377))
                    {
                        statusText = Resources.StringPool.ReadString(7174);
                    }
                    else if (resultTable.Rows[rowIndex][9].ToString() == Resources.StringPool.ReadString(1867))
                    {
                        statusText = Resources.StringPool.ReadString(7128);
                    }
                    else if (resultTable.Rows[rowIndex][9].ToString() == Resources.StringPool.ReadString(1870))
                    {
                        statusText = Resources.StringPool.ReadString(8352);
                    }
                    string ngay = string.Format(Resources.StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][4].ToString()));
                    splitParts = resultTable.Rows[rowIndex][3].ToString().Split(new string[] { Resources.StringPool.ReadString(5562) }, StringSplitOptions.None);
                    dgv_khachhang.Rows.Add(false, ngay, resultTable.Rows[rowIndex][1].ToString(), resultTable.Rows[rowIndex][2].ToString(), splitParts[1].ToString(), splitParts[0].ToString(), statusText, resultTable.Rows[rowIndex][0].ToString(), splitParts[3].ToString());

                }
            }
            catch
            {

            }
            try
            {
                dgv_khachhang.ClearSelection();
                dgv_khachhang.CurrentRow.Selected = false;
            }
            catch
            {

            }


            if (dgv_khachhang.RowCount <= 0)
            {
                ShowMessageDialog("Thông Báo :ⓘ", "", "", "", "", "", "Không Tìm Thấy", 250, 147, false);
            }
            Cursor.Current = Cursors.Default;

        }
        private void OnSearchBoxKeyDown3(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SearchRecords();
            }
        }

        private void ShowSearchBoxHint(object sender, EventArgs e)
        {
            if (txt_filter.Text == "")
            {
                importJournalHintLabel.Show();
            }
        }

        private void OnSearchButtonClick(object sender, EventArgs e)
        {
            SearchRecords();
        }

        private void DeleteCheckedEntriesAndRefresh(object sender, EventArgs e)
        {
            bool ktramau = false;
            for (int m = dgv_khachhang.RowCount - 1; m >= 0; m--)
            {
                if (Convert.ToBoolean(dgv_khachhang.Rows[m].Cells[0].Value) == true)
                {
                    ktramau = true;
                }
            }

            if (!ktramau)
            {
                ShowMessageDialog("Thông Báo : ⓘ", "", "", "", "", "", "Chưa Chọn Khách Hàng", 250, 147, false);
            }
            else
            {
                deletePrompted = false;

                dataAccess.BeginTran();
                for (int m = dgv_khachhang.RowCount - 1; m >= 0; m--)
                {

                    if (Convert.ToBoolean(dgv_khachhang.Rows[m].Cells[0].Value) == true)
                    {
                        try
                        {

                            sqlQuery = "DELETE FROM NhatKyBanHang_NhapHang where Ma ='" + dgv_khachhang.Rows[m].Cells[7].Value.ToString().Replace("'", "''") + "'" + "";
                            if (!deletePrompted)
                            {
                                if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                                {
                                    dataAccess.RoleBackTran();
                                    ShowMessageDialog("Thông Báo : Thất Bại ❌", "", "", "", "", "", "KIỂM TRA SỐ ĐIỆN THOẠI!", 400, 147, false);
                                    return;
                                }
                                else
                                {
                                    deletePrompted = true;
                                }
                            }
                            else
                            {
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }

                        }
                        catch
                        {

                        }
                    }
                }
                dataAccess.CommitTran();
            }
            SearchRecords();

        }

        private void ToggleOldAccountInputs(object sender, EventArgs e)
        {
            if (checkb_usepass.Checked)
            {
                txt_userold.Enabled = true;
                txt_passwordold.Enabled = true;
            }
            else
            {
                txt_userold.Enabled = false;
                txt_passwordold.Enabled = false;
            }

        }

        private void ToggleSecondFilterControls(object sender, EventArgs e)
        {
            if (secondDateRangeCheckBox.Checked)
            {
                secondStartDatePicker.Enabled = true;
                secondEndDatePicker.Enabled = true;
            }
            else
            {
                secondStartDatePicker.Enabled = false;
                secondEndDatePicker.Enabled = false;
            }
        }

        private void TogglePasswordInputs(object sender, EventArgs e)
        {
            if (checkb_notpassword.Checked)
            {
                txt_himself.Enabled = true;
                txt_newpass.Enabled = true;
            }
            else
            {
                txt_himself.Enabled = false;
                txt_newpass.Enabled = false;
            }
        }

        private void OpenInvoiceDetail(object sender, DataGridViewCellEventArgs e)
        {
            if (secondSearchResultsGrid.CurrentRow.Cells[6].Value.ToString() != Resources.StringPool.ReadString(7174))
            {
                if (str_quanlybanhang == Resources.StringPool.ReadString(1870) || str_quanlybanhang == Resources.StringPool.ReadString(1867))
                {
                    NhatKyBanHang_NullCongNo sua = new NhatKyBanHang_NullCongNo(secondSearchResultsGrid.CurrentRow.Cells[7].Value.ToString(), false);
                    sua.ShowDialog();
                }
                else
                {
                    NhatKyBanHang cn = new NhatKyBanHang(secondSearchResultsGrid.CurrentRow.Cells[7].Value.ToString(), false);
                    cn.ShowDialog();
                }

            }
            else
            {
                if (str_quanlybanhang == Resources.StringPool.ReadString(1870))
                {
                    NhatKyBanHang_CapNhat_Null sua = new NhatKyBanHang_CapNhat_Null(secondSearchResultsGrid.CurrentRow.Cells[7].Value.ToString(), false);
                    sua.ShowDialog();
                }
                else
                {
                    NhatKyBanHang_CapNhat sua = new NhatKyBanHang_CapNhat(secondSearchResultsGrid.CurrentRow.Cells[7].Value.ToString(), false);
                    sua.ShowDialog();
                }


            }


        }

        private void FocusSecondSearchBox(object sender, EventArgs e)
        {
            searchValueTextBox.Select();
        }

        private void HideSecondTooltip(object sender, EventArgs e)
        {
            searchHintLabel2.Hide();
        }

        private void OnSecondSearchKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                LoadSearchResults();
            }
        }

        private void ShowSecondSearchHintIfEmpty(object sender, EventArgs e)
        {
            if (searchValueTextBox.Text == "")
            {
                searchHintLabel2.Show();
            }
        }

        private void OnSecondSearchClick(object sender, EventArgs e)
        {
            LoadSearchResults();
        }

        private void OpenCustomerLog(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            NhatKyKhachHang sua = new NhatKyKhachHang(searchResultsGrid.Rows[e.RowIndex].Cells[6].Value.ToString(), false);
            sua.ShowDialog();
        }



        private void OpenSecondGridEntry(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if (dgv_khachhang.Rows[e.RowIndex].Cells[6].Value.ToString() != Resources.StringPool.ReadString(7174))
            {
             
                    NhatKyBanHang sua = new NhatKyBanHang(dgv_khachhang.Rows[e.RowIndex].Cells[7].Value.ToString(), true);
                    sua.ShowDialog();
                

            }

            else
            {
                NhatKyBanHang_CapNhat sua = new NhatKyBanHang_CapNhat(dgv_khachhang.Rows[e.RowIndex].Cells[7].Value.ToString(), true);
                sua.ShowDialog();
            }
        }

        private void DeleteCheckedInvoices(object sender, EventArgs e)
        {
            bool ktramau = false;
            for (int m = secondSearchResultsGrid.RowCount - 1; m >= 0; m--)
            {
                if (Convert.ToBoolean(secondSearchResultsGrid.Rows[m].Cells[0].Value) == true)
                {
                    ktramau = true;
                }
            }

            if (!ktramau)
            {
                ShowMessageDialog("Thông Báo : ⓘ", "", "", "", "", "", "Chưa Chọn Phát Sinh", 250, 147, false);

            }
            else
            {
                deletePrompted = false;

                dataAccess.BeginTran();
                for (int m = secondSearchResultsGrid.RowCount - 1; m >= 0; m--)
                {
                    if (Convert.ToBoolean(secondSearchResultsGrid.Rows[m].Cells[0].Value) == true)
                    {
                        try
                        {

                            sqlQuery = @"DELETE FROM NhatKyBanHang where Ma ='" + secondSearchResultsGrid.Rows[m].Cells[7].Value.ToString().Replace("'", "''") + "'" + "";
                            if (!deletePrompted)
                            {
                                if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                                {
                                    dataAccess.RoleBackTran();
                                    ShowMessageDialog("Thông Báo : Thất Bại ❌", "", "", "", "", "", "KIỂM TRA LẠI PHÁT SINH!", 400, 147, false);
                                    return;
                                }
                                else
                                {
                                    deletePrompted = true;
                                }
                            }
                            else
                            {
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }

                        }
                        catch
                        {

                        }
                    }
                }
                dataAccess.CommitTran();
            }
            LoadSecondSearchResults();


        }

        private void DeleteCheckedCustomers(object sender, EventArgs e)
        {
            bool ktramau = false;
            for (int m = searchResultsGrid.RowCount - 1; m >= 0; m--)
            {
                if (Convert.ToBoolean(searchResultsGrid.Rows[m].Cells[0].Value) == true)
                {
                    ktramau = true;
                }
            }

            if (!ktramau)
            {
                ShowMessageDialog("Thông Báo : ⓘ", "", "", "", "", "", "Chưa Chọn Khách Hàng", 250, 147, false);
            }
            else
            {
                deletePrompted = false;

                dataAccess.BeginTran();
                for (int m = searchResultsGrid.RowCount - 1; m >= 0; m--)
                {
                    if (Convert.ToBoolean(searchResultsGrid.Rows[m].Cells[0].Value) == true)
                    {
                        try
                        {

                            sqlQuery = "DELETE FROM NhatKyKhachHang where Ma='" + searchResultsGrid.Rows[m].Cells[6].Value.ToString().Replace("'", "''") + "'";
                            if (!deletePrompted)
                            {
                                if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                                {
                                    dataAccess.RoleBackTran();
                                    ShowMessageDialog("Thông Báo : Thất Bại ❌", "", "", "", "", "", "KIỂM TRA LẠI SĐT KHÁCH HÀNG", 400, 147, false);
                                    return;
                                }
                                else
                                {
                                    deletePrompted = true;
                                }
                            }
                            else
                            {
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }

                        }
                        catch
                        {

                        }
                    }
                }
                dataAccess.CommitTran();
            }
            LoadSearchResults();
        }

        private void ToggleDateRangeEnabled(object sender, EventArgs e)
        {
            if (cb_filter.Checked)
            {
                dtp_NgayBatDau.Enabled = true;
                dtp_NgayKetThuc.Enabled = true;
            }
            else
            {
                dtp_NgayBatDau.Enabled = false;
                dtp_NgayKetThuc.Enabled = false;
            }
        }

        private void ToggleAmountRangeEnabled(object sender, EventArgs e)
        {
            if (dateRangeCheckBox.Checked)
            {
                startDatePicker.Enabled = true;
                endDatePicker.Enabled = true;
            }
            else
            {
                startDatePicker.Enabled = false;
                endDatePicker.Enabled = false;
            }
        }

        private void HideSearchTooltip(object sender, EventArgs e)
        {
            importJournalHintLabel.Hide();
        }

        private void FocusSearchBox6(object sender, EventArgs e)
        {
            txt_filter.Select();
        }

        private void OnSearchKeyDown6(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                LoadSecondSearchResults();
            }
        }

        private void ShowSearchHintIfEmpty(object sender, EventArgs e)
        {
            if (secondSearchValueTextBox.Text == "")
            {
                secondSearchHintLabel.Show();
            }
        }

        private void OnSearchClick(object sender, EventArgs e)
        {
            LoadSecondSearchResults();
        }

        private void OpenMenuPanel(object sender, MouseEventArgs e)
        {
            secondaryDetailButton.Show();
            secondaryButton.Hide();
        }

        private void ResetMenuSelection(object sender, EventArgs e)
        {
            tabControl02.SelectedIndex = 0;
            secondaryDetailButton.Enabled = false;
            tertiaryDetailButton.Enabled = true;
            secondaryButton.Hide();
            tertiaryButton.Show();
        }

        private void CloseMenuPanel(object sender, EventArgs e)
        {
            secondaryButton.Show();
            secondaryDetailButton.Hide();
        }

        private void DrawPanelBorder(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, secondaryDetailButton.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }

        private void OpenSubMenuPanel(object sender, MouseEventArgs e)
        {
            tertiaryDetailButton.Show();
            tertiaryButton.Hide();
        }
    }
}
