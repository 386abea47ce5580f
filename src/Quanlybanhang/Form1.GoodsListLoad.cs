/*
 * Builds the product screen and its lookup lists from the database, and formats numbers for
 * display. OpenProductDialog opens a modal product form and, when bool_refresh is set afterwards,
 * reloads through LoadSalesData inside an open/close connection pair. LoadSalesData and
 * ReloadAllLists2 each clear their grids, tables and combo boxes, refill them from one query, and
 * then call their refresh or filter helpers. They build lowercase search keys joined by "sov" that
 * later filters match with Contains. Several methods share the fields rowIndex, resultTable and
 * bool_CheDoBaohanh, which decides whether grid column 9 and the suggestion list are shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using Microsoft.Reporting.WinForms;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        #region //HÀNG HÓA/PHIẾU NHẬP/PHIẾU XUẤT
        private void OpenProductDialog(object sender, EventArgs e)
        {
            // When this flag is false, only a message dialog is shown, and the product form and
            // reload are skipped.
            if (bool_ManHinh_HangHoa_ThemHangHoa == false)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
            }
            else
            {
                // Form choice: a match on this setting string always opens SanPham; otherwise the
                // warranty flag picks SanPham_NullBaoHanh when false and SanPham when true.
                if (str_quanlybanhang == Resources.StringPool.ReadString(1870))
                {
                    SanPham aForm = new SanPham();
                    aForm.ShowDialog();
                }
                else
                {
                    if (bool_CheDoBaohanh == false)
                    {
                        SanPham_NullBaoHanh aForm = new SanPham_NullBaoHanh();
                        aForm.ShowDialog();
                    }
                    else
                    {
                        SanPham aForm = new SanPham();
                        aForm.ShowDialog();
                    }
                }
                
                // bool_refresh is read only after the modal dialog returns, so any change made
                // while the form was open is seen here.
                if (bool_refresh == true)
                {
                    // LoadSalesData runs its queries between these two calls, so the connection is
                    // open only for the reload.
                    dataAccess.OpenConnection();
                    LoadSalesData();
                    dataAccess.CloseConnection();
                }
                // Cleared on every path through this branch, so the next dialog does not reload
                // unless the flag is set again.
                bool_refresh = false;
            }            
        }
        #endregion
        #region
        private void ApplyLayout()
        {
            // The top menu panel copies the form color set here, so this line must run before it.
            this.BackColor = ColorTranslator.FromHtml(static_color_giaodien);
            panelTopMenu.BackColor = this.BackColor;
            // Each menu strip gets the same 800x47 bounds at (2,1), so the strips overlap in one
            // spot.
            P_HangHoa_MenuStrip.Size = new Size(800, 47);
            P_HangHoa_List_MenuStrip.Size = new Size(800, 47);
            P_PhieuNhap_MenuStrip.Size = new Size(800, 47);
            P_PhieuNhap_List_MenuStrip.Size = new Size(800, 47);
            P_PhieuXuat_MenuStrip.Size = new Size(800, 47);
            P_Khachhang_MenuStrip.Size = new Size(800, 47);
            P_BaoHanh_MenuStrip.Size = new Size(800, 47);
            P_HangHoa_MenuStrip.Location = new Point(2, 1);
            P_HangHoa_List_MenuStrip.Location = new Point(2, 1);
            P_PhieuNhap_List_MenuStrip.Location = new Point(2, 1);
            P_PhieuNhap_MenuStrip.Location = new Point(2, 1);
            P_PhieuXuat_MenuStrip.Location = new Point(2, 1);
            P_Khachhang_MenuStrip.Location = new Point(2, 1);
            P_BaoHanh_MenuStrip.Location = new Point(2, 1);
            // Content panels and tab controls share one rectangle, 10 pixels narrower than the
            // form, 505 high, at (5,96). Example: a 1024-wide form gives them a width of 1014.
            P_HangHoa.Size = new Size(Size.Width - 10, 505);
            P_HangHoa_List.Size = new Size(Size.Width - 10, 505);
            P_PhieuNhap.Size = new Size(Size.Width - 10, 505);
            P_PhieuNhap_List.Size = new Size(Size.Width - 10, 505);
            tabSub.Size = new Size(Size.Width - 10, 505);
            tabControl01.Size = new Size(Size.Width - 10, 505);
            tabMain.Size = new Size(Size.Width - 10, 505);
            tabSub.Location = new Point(5, 96);
            P_HangHoa_List.Location = new Point(5, 96);
            P_PhieuNhap.Location = new Point(5, 96);
            P_HangHoa.Location = new Point(5, 96);
            tabControl01.Location = new Point(5, 96);
            P_PhieuNhap_List.Location = new Point(5, 96);
            tabMain.Location = new Point(5, 96);            
            P_ThongKeBanHang.BackgroundImage = Resources.ImageResources.window_restore;            
        }       
        #endregion
        #region //THIẾT LẬP GIAO DIỆN
        private void RefreshPermissionControls()
        {
            // Checkbox image and grid column 9 both follow the warranty flag, and LoadSalesData
            // applies the same column rule on each reload.
            if (bool_CheDoBaohanh == true)
            {
                label04.Image = Resources.ImageResources.Checked_Checkbox_256;
                productGrid.Columns[9].Visible = true;
            }
            else
            {
                label04.Image = Resources.ImageResources.Unchecked_Checkbox_256;
                productGrid.Columns[9].Visible = false;
            }
            UpdateWarrantyLayout();
            // This only hides and disables the two staff boxes; nothing here shows them again when
            // the flag is true.
            if (bool_NhanVienBanHang == false)
            {
                pb_NhanVienBanHang.Image = Resources.ImageResources.Unchecked_Checkbox_256;
                StaffCodeTextBox.Enabled = false;
                StaffCodeTextBox.Hide();
                CashierTextBox.Enabled = false;
                CashierTextBox.Hide();
            }
        }
        private void ReloadAllLists2()
        {
            // Every target is cleared before the query, so a failed query leaves the lists empty
            // rather than stale.
            sourceTable.Rows.Clear();
            SecondCheckGrid.Rows.Clear();
            StaffCodeTextBox.Items.Clear();
            CashierTextBox.Items.Clear();
            Cob_HangHoa_List_Nhom.Items.Clear();
            Cob_HangHoa_List_Nhom_ThemSuaXoa.Items.Clear();
            filterComboBox2.Items.Clear();

            Cob_HangHoa_List_Hang.Items.Clear();
            Cob_Khachhang_KhachHang.Items.Clear();
            Cob_HangHoa_List_Hang_ThemSuaXoa.Items.Clear();
            Cob_PhieuXuat_KhachHang.Items.Clear();
            productTypeBox.Items.Clear();
            filterComboBox.Items.Clear();
            cboSummaryFilter.Items.Clear();
            cboDetailFilter.Items.Clear();
            // The placeholder is added ahead of the user rows so that SelectedIndex = 0 below
            // picks it.
            Cob_Khachhang_KhachHang.Items.Add(Resources.StringPool.ReadString(68440));
            TB_Khachhang_SoLuong.Text = "";
            Cob_BaoHanh_MaSP.Items.Clear();
            Cob_BaoHanh_MaSP.Items.Add(Resources.StringPool.ReadString(68440));
            noteTextBox.Text = "";
            
            try
            {
                resultTable = dataAccess.ExecuteQuery("select * from users");
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    DataRow row = resultTable.Rows[rowIndex];
                    // Eight raw columns plus a search key. The key joins columns 0–6 lowercased,
                    // then the same seven after RemoveVietnameseDiacritics, giving 14 segments
                    // separated by "sov".
                    sourceTable.Rows.Add(
                     new object[] {
                                row[0].ToString(), row[1].ToString(), row[2].ToString(),
                                row[3].ToString(), row[4].ToString(), row[5].ToString(),
                                row[6].ToString(), row[7].ToString(),
                                row[0].ToString().ToLower() + "sov" + row[1].ToString().ToLower() + "sov" + row[2].ToString().ToLower() + "sov" + row[3].ToString().ToLower() + "sov" + row[4].ToString().ToLower() + "sov" + row[5].ToString().ToLower() + "sov" + row[6].ToString().ToLower() + "sov"
                                + RemoveVietnameseDiacritics(row[0].ToString()).ToLower() + "sov" + RemoveVietnameseDiacritics(row[1].ToString()).ToLower() + "sov" + RemoveVietnameseDiacritics(row[2].ToString()).ToLower() + "sov" + RemoveVietnameseDiacritics(row[3].ToString()).ToLower() + "sov" + RemoveVietnameseDiacritics(row[4].ToString()).ToLower() + "sov" + RemoveVietnameseDiacritics(row[5].ToString()).ToLower() + "sov" + RemoveVietnameseDiacritics(row[6].ToString()).ToLower()
                                });
                    // Combo boxes take either column 1 or column 0 of each user row.
                    StaffCodeTextBox.Items.Add(row[1].ToString());
                    CashierTextBox.Items.Add(row[1].ToString());
                    Cob_HangHoa_List_Nhom.Items.Add(row[1].ToString());
                    filterComboBox.Items.Add(row[0].ToString());
                    cboSummaryFilter.Items.Add(row[0].ToString());
                    cboDetailFilter.Items.Add(row[0].ToString());
                    Cob_HangHoa_List_Nhom_ThemSuaXoa.Items.Add(row[1].ToString());
                    filterComboBox2.Items.Add(row[0].ToString());
                    Cob_HangHoa_List_Hang.Items.Add(row[1].ToString());
                    Cob_Khachhang_KhachHang.Items.Add(row[1].ToString());
                    Cob_BaoHanh_MaSP.Items.Add(row[1].ToString());
                    Cob_HangHoa_List_Hang_ThemSuaXoa.Items.Add(row[1].ToString());
                    Cob_PhieuXuat_KhachHang.Items.Add(row[1].ToString());
                    productTypeBox.Items.Add(row[0].ToString());
                }
                // Runs only if the loop finishes; an exception skips these defaults, and the empty
                // catch swallows it.
                StaffCodeTextBox.Text = static_str_user;
                CashierTextBox.Text = static_str_user;
                Cob_Khachhang_KhachHang.SelectedIndex = 0;
                Cob_BaoHanh_MaSP.SelectedIndex = 0;
            }
            catch
            {
            }
            // Called outside the try, so the filter runs even when loading failed.
            FilterSourceRows();
        }

        /// <summary>
        /// Decimal digits in the input decide the shape of the output. Example: "1234.5" has one
        /// decimal digit and becomes "1,234.5". "12.0" drops its ".0" and becomes "12". Anything
        /// past two digits is shown with three.
        /// </summary>
        private string FormatCurrencyText(string str_part)
        {
            if (str_part.Contains("."))
            {
                // The split parts are kept in the field reportPaths; only the part after the first
                // dot is checked.
                reportPaths = str_part.Split('.');
                if (reportPaths[1].Length == 1 && reportPaths[1] == "0")
                {
                    str_part = string.Format("{0:#,###}", decimal.Parse(str_part));
                }
                else if (reportPaths[1].Length == 1)
                {
                    str_part = string.Format("{0:#,###.0}", double.Parse(str_part));
                }
                else if (reportPaths[1].Length == 2)
                {
                    str_part = string.Format("{0:#,###.00}", double.Parse(str_part));
                }
                else
                {
                    str_part = string.Format("{0:#,###.000}", double.Parse(str_part));
                }
            }
            else
            {
                try
                {
                    // Leading zeros are stripped but one character is always kept. Example: "000"
                    // becomes "0", and "0012345" becomes "12345", then "12,345".
                    while (str_part[0] == '0' && str_part.Length > 1)
                    {
                        str_part = str_part.Remove(0, 1);
                    }
                    // Values of three digits or fewer are returned without a grouping format. An
                    // empty string throws on indexing; the catch returns it unchanged.
                    if (str_part.Length > 3)
                    {
                        str_part = string.Format("{0:#,###}", decimal.Parse(str_part));
                    }
                }
                catch
                {

                }
            }
            return str_part;
        }
        private void LoadSalesData()
        {
            // Totals are reset on each call because the loop below only adds to them.
            totalAmount = 0d;
            totalStockValue = 0d;
            if (bool_CheDoBaohanh == false)
            {
                productGrid.Columns[9].Visible = false;
            }
            else
            {
                productGrid.Columns[9].Visible = true;
            }
            DG_HangHoa_List.Rows.Clear();
            suggestionComboBox.Items.Clear();
            itemsTable.Rows.Clear();
            
            try
            {
                resultTable = dataAccess.ExecuteQuery("select * from HangHoa order by Ma");
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    DataRow row = resultTable.Rows[rowIndex];
                    // Any failed conversion jumps to the empty catch, so rows after it are not
                    // added, and the totals cover only the rows read so far.
                    firstPrice = System.Convert.ToInt64(row[2].ToString());
                    secondPrice = System.Convert.ToInt64(row[3].ToString());
                    thirdPrice = System.Convert.ToInt64(row[5].ToString());
                    currentAmount = System.Convert.ToDouble(row[7].ToString());
                    totalAmount += currentAmount;
                    unitPrice = System.Convert.ToInt64(row[8].ToString());
                    // Stock value is price times quantity. Example: quantity 3 at price 20000
                    // gives a line value of 60000, which is also added to totalStockValue.
                    lineValue = unitPrice * currentAmount;
                    totalStockValue += lineValue;
                    DG_HangHoa_List.Rows.Add(
                     new object[] {
                                row[0].ToString(), row[1].ToString(), FormatCurrencyText(currentAmount.ToString()), unitPrice, lineValue
                                });
                    if (bool_CheDoBaohanh == true)
                    {
                        suggestionComboBox.Items.Add(row[0].ToString());
                    }
                    // Column 3 is the search key (source columns 6, 12 and 13, lowercased and
                    // joined by "sov"), and the filter loop below matches against it. Column 4 is
                    // compared with the category filter.
                    itemsTable.Rows.Add(
                     new object[] {
                                row[0].ToString(), row[1].ToString(), FormatCurrencyText(currentAmount.ToString()),
                                row[6].ToString().ToLower() + "sov" + row[12].ToString().ToLower() + "sov" + row[13].ToString().ToLower(),
                                row[10].ToString(), FormatAmount(unitPrice.ToString()), FormatAmount(firstPrice.ToString()),
                                FormatAmount(secondPrice.ToString()), FormatAmount(thirdPrice.ToString()),
                                row[9].ToString(), row[4].ToString(), row[11].ToString()
                                });
                }
            }
            catch
            {
            }
            try
            {
                Lb_TongSanLuong.Text = FormatAmount(totalAmount.ToString());
                Lb_TongGiaTri.Text = FormatAmount(totalStockValue.ToString());
            }
            catch
            {
            }
            try
            {
                DG_HangHoa_List.ClearSelection();
                // This throws when no row is current, and the catch ignores it.
                DG_HangHoa_List.CurrentRow.Selected = false;
            }
            catch
            {
            }
            // Refresh helpers run after itemsTable is filled, so they see the new rows.
            RefreshResults();
            RefreshSalesGrid();
            RefreshPurchaseGrid();
            if (bool_CheDoBaohanh == true)
            {
                try
                {
                    // The unfiltered suggestion list filled in the loop is replaced here by one
                    // filtered on the search text and category.
                    suggestionComboBox.Items.Clear();
                    for (rowIndex = 0; rowIndex < itemsTable.Rows.Count; rowIndex++)
                    {
                        // The search text goes through RemoveVietnameseDiacritics and is
                        // lowercased before the Contains test on the key.
                        if (itemsTable.Rows[rowIndex][3].ToString().Contains(RemoveVietnameseDiacritics(searchTextBox4.Text).ToLower()))
                        {
                            // Category index 0 lets every matching row through; any other index
                            // needs an exact text match on column 4.
                            if (categoryFilterComboBox.SelectedIndex == 0)
                            {
                                suggestionComboBox.Items.Add(itemsTable.Rows[rowIndex][0].ToString());
                            }
                            else if (itemsTable.Rows[rowIndex][4].ToString() == categoryFilterComboBox.Text)
                            {
                                suggestionComboBox.Items.Add(itemsTable.Rows[rowIndex][0].ToString());
                            }
                        }
                    }
                    // The dropdown is resized only when it has items.
                    if (suggestionComboBox.Items.Count != 0)
                    {
                        FitDropDownWidth(suggestionComboBox);
                    }
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}
