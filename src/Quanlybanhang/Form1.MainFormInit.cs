/*
 * Builds the main form's starting state after sign-in. In warranty mode it fills two combos from a
 * text file next to the executable. It then applies roles and layout and opens the shared
 * connection. While that connection is open it reads and normalises the user's backup folder, sets
 * up grid columns, loads group lists and data, and may show a low-stock dialog; then it closes the
 * connection. Next it opens the first screen the user may see, marks the starting sub-tab,
 * maximises the window and restores saved splitter positions. The group helpers seed each list
 * with static_str_mauday before the database rows, and the header-checkbox handlers copy one
 * checkbox into column 0 of every row, all sharing the resultTable and rowIndex fields.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using Resources;
namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Everything from OpenConnection down to CloseConnection uses one open connection, so any
        /// new query in this method belongs between those two calls. Screen and tab selection come
        /// after loading, and the splitter sizes come after the window is maximised.
        /// </summary>
        private void InitializeMainForm()
        {
            StreamReader srreader;
            // In warranty mode, each line of NhomHD.txt is added to both unitComboBox and
            // TypeCombo, so the two combos always end up with the same items.
            if (bool_CheDoBaohanh == true)
            {
                srreader = null;
                try
                {
                    // The path is built from Application.StartupPath. If the file is missing or
                    // unreadable, the exception lands in the empty outer catch, and the combos
                    // keep only the items read before it.
                    srreader = new StreamReader(Application.StartupPath + "\\NhomHD.txt");
                    string ab;
                    ab = null;
                    while ((ab = srreader.ReadLine()) != null)
                    {
                        unitComboBox.Items.Add(ab);
                        TypeCombo.Items.Add(ab);
                    }
                    srreader.Close();
                    try
                    {
                        // With an empty file, setting index 0 throws; the inner catch swallows
                        // that and leaves both combos with no selection.
                        unitComboBox.SelectedIndex = 0;
                        TypeCombo.SelectedIndex = 0;
                    }
                    catch { }
                }
                catch
                {
                }
                try
                {
                    // Each combo is paired with a free-text box, and only one of each pair stays
                    // visible. For example, an empty file leaves both combos hidden and both text
                    // boxes shown, while a one-line file shows the combos and hides the text
                    // boxes.
                    if (unitComboBox.Items.Count == 0)
                    {
                        unitComboBox.Hide();
                    }
                    else
                    {
                        unitInputTextBox.Hide();
                    }
                    if (TypeCombo.Items.Count == 0)
                    {
                        TypeCombo.Hide();
                    }
                    else
                    {
                        TypeTextBox.Hide();
                    }
                }
                catch { }
            }
            ApplyRoleVisibility();
            lblWorkDate.Hide();
            // The work-date label is shown only when the work date may be edited, and it then
            // replaces picWorkDate. Convert.ToDateTime is not inside a try block, so an unparsable
            // str_NgayLamViec throws out of this method; for a valid date the text reads as
            // dd/MM/yyyy.
            if (bool_ChinhSuaNgayLamViec)
            {
                lblWorkDate.Text = "Ngày hiện hành: " + string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(str_NgayLamViec));
                lblWorkDate.Show();
                picWorkDate.Hide();
            }
            lb_TenTruyCap.Text = static_str_ten_user;
            ApplyLayout();
            // This connection stays open until the CloseConnection call further down, and every
            // dataAccess query in between shares it.
            dataAccess.OpenConnection();
            // Single quotes in the user id are doubled so the id is embedded as a string literal,
            // and a null user becomes an empty string. Only the first column of the first row is
            // read.
            resultTable = dataAccess.QueryTable("select DuongDan_Backup from users where id = '" + (static_str_user ?? "").Replace("'", "''") + "' limit 1");
            try
            {
                // If no row comes back, str_DuongDanBackUp keeps whatever value it already had.
                if (resultTable.Rows.Count > 0)
                {
                    str_DuongDanBackUp = resultTable.Rows[0][0].ToString();
                }
            }
            catch { }
            // kt is set when the path starts with two backslashes, which is the form of a network
            // share path. For a null path or one shorter than two characters, Substring throws;
            // the catch then leaves kt false and the code falls into the else branch.
            bool kt = false;
            try
            {
                if (str_DuongDanBackUp.Substring(0, 2) == @"\\")
                {
                    kt = true;
                }
            }
            catch { }
            // Both branches make sure the folder path ends in a backslash, so file names can be
            // appended to it directly. For example, "D:\Backup" becomes "D:\Backup\", and
            // "\\srv\bk" becomes "\\srv\bk\". The first branch needs no null check because kt
            // already guarantees at least two characters.
            if (kt)
            {
                char ck = str_DuongDanBackUp[str_DuongDanBackUp.Length - 1];
                if (ck.ToString() != @"\")
                {
                    str_DuongDanBackUp = str_DuongDanBackUp + @"\";
                }
            }
            else
            {
                // A null or empty path is left as it is, because indexing its last character would
                // throw.
                if (str_DuongDanBackUp != "" && str_DuongDanBackUp != null)
                {
                    if (str_DuongDanBackUp[str_DuongDanBackUp.Length - 1].ToString() != @"\")
                    {
                        str_DuongDanBackUp = str_DuongDanBackUp + @"\";
                    }
                }
            }
            // Display settings and the column layout of every grid are applied before any rows are
            // loaded below.
            ApplyDisplaySettings();
            UpdateReportColumns();
            UpdateRefreshColumns();
            UpdateImportReportColumns();
            UpdateImportRefreshColumns();
            UpdateWarrantyStockColumns();
            UpdateSendWarrantyColumns();
            ApplyReceiveWarrantyColumns();
            UpdateCustomerColumns();
            Loadcbbor_va_list_thuocnhom();
            LoadSalesData();
            // The low-stock check runs only when a threshold has been configured. Single quotes
            // are stripped from it before it is cast to REAL in SQL. For example, a threshold of
            // "5" matches every item whose SoLuong is 5 or less, and any match opens
            // KiemTraSoLuongTonKho.
            if (Str_KiemTraSoLuongTonKho != "")
            {
                resultTable = dataAccess.QueryTable("SELECT Ma,SoLuong FROM HangHoa WHERE SoLuong <= CAST('" + Str_KiemTraSoLuongTonKho.Replace("'","") + "' AS REAL)");
                if (resultTable.Rows.Count > 0)
                {
                    KiemTraSoLuongTonKho stockCheckForm = new KiemTraSoLuongTonKho();
                    // ShowDialog is modal, so the rest of initialisation, including closing the
                    // connection, waits until the user closes the stock dialog.
                    stockCheckForm.ShowDialog();
                }
            }
            RefreshPermissionControls();
            ReloadAllLists2();
            ReloadSalesGroups();
            ReloadPurchaseGroups();
            ReloadAllLists();
            LoadComboData();
            Load_dsspmuansi();
            if (bool_CheDoBaohanh)
            {
                // A warranty layout value of 0 selects the short layout and hides tabControl02.
                // Any other value loads the full selection results and hides tabControl03.
                if (int_GiaoDienBaoHanh == 0)
                {
                    ReloadGroups();
                    LoadShortSelectionResults();
                    tabControl02.Hide();
                }
                else
                {
                    LoadSelectionResults();
                    tabControl03.Hide();
                }
            }
            // UpdateGoodsColumns is called after the connection has been closed.
            dataAccess.CloseConnection();
            UpdateGoodsColumns();
            // This cascade opens the first allowed screen in the order sales, import, goods,
            // warranty, cash, employee, and falls back to statistics when none is allowed. For
            // example, if sales is off and import is on, the import screen opens. The click
            // handlers are called directly with a null sender.
            if (bool_ManHinh_BanHang == false && bool_ManHinh_NhapHang == false && bool_ManHinh_HangHoa == false && bool_ManHinh_BaoHanh == false && bool_ManHinh_ThuChi == false && bool_ManHinh_NhanVien == false)
            {
                ShowStatisticsScreen(null, EventArgs.Empty);
            }
            else if (bool_ManHinh_BanHang == false && bool_ManHinh_NhapHang == false && bool_ManHinh_HangHoa == false && bool_ManHinh_BaoHanh == false && bool_ManHinh_ThuChi == false)
            {
                ShowEmployeeScreen(null, EventArgs.Empty);
            }
            else if (bool_ManHinh_BanHang == false && bool_ManHinh_NhapHang == false && bool_ManHinh_HangHoa == false && bool_ManHinh_BaoHanh == false)
            {
                ShowCashFlowScreen(null, EventArgs.Empty);
            }
            else if (bool_ManHinh_BanHang == false && bool_ManHinh_NhapHang == false && bool_ManHinh_HangHoa == false)
            {
                ShowWarrantyScreen(null, EventArgs.Empty);
            }
            else if (bool_ManHinh_BanHang == false && bool_ManHinh_NhapHang == false)
            {
                ShowGoodsScreen(null, EventArgs.Empty);
            }
            else if (bool_ManHinh_BanHang == false)
            {
                ShowImportScreen(null, EventArgs.Empty);
            }
            else
            {
                ShowSalesScreen(null, EventArgs.Empty);
            }
            // Throughout the rest of this method, a sub-tab is marked as current by disabling its
            // "active" label and hiding its normal label. On the warranty screen, the employee,
            // goods and sales tab labels are also disabled and their inactive labels hidden.
            if (bool_CheDoBaohanh && bool_ManHinh_BaoHanh)
            {
                lblEmployeeTab.Enabled = false;
                lblEmployeeTabInactive.Hide();
                lblGoodsTab.Enabled = false;
                lblGoodsTabInactive.Hide();
                lblSalesTab.Enabled = false;
                lblSalesTabInactive.Hide();
                // Receiving sets currentMode to 3, and sending sets it to 4 and selects tab 1.
                // Otherwise the tracking tab is chosen by layout: index 3 in the short layout and
                // 2 in the full one.
                if (bool_ManHinh_BaoHanh_NhanBaoHanh)
                {
                    currentMode = 3;
                    panelBHoverLabel.Enabled = false;
                    panelBLabel.Hide();
                }
                else if (bool_ManHinh_BaoHanh_GuiBaoHanh)
                {
                    currentMode = 4;
                    warrantyHoverLabel.Enabled = false;
                    warrantyLabel.Hide();
                    tabControl01.SelectedIndex = 1;
                }
                else
                {
                    cbPhieuBaoHanhChitiet.Enabled = false;
                    cbTheoDoiPhieuBH.Hide();
                    tabControl01.SelectedIndex = int_GiaoDienBaoHanh == 0 ? 3 : 2;
                }
            }
            if (bool_ManHinh_NhapHang)
            {
                // Only the main import sub-tab sets currentMode, to 2. The other import sub-tabs
                // just select tab index 1, 2 or 3 and leave currentMode as it was.
                if (bool_ManHinh_NhapHang_NhapHang)
                {
                    currentMode = 2;
                    labelImportMainActive.Enabled = false;
                    labelImportMain.Hide();
                }
                else if (bool_ManHinh_NhapHang_KhachHang)
                {
                    labelImportListActive.Enabled = false;
                    labelImportList.Hide();
                    tabImport.SelectedIndex = 1;
                }
                else if (bool_ManHinh_NhapHang_BaoCao)
                {
                    labelImportSupplierActive.Enabled = false;
                    labelImportSupplier.Hide();
                    tabImport.SelectedIndex = 2;
                }
                else if (bool_ManHinh_NhapHang_CongNo)
                {
                    label17.Enabled = false;
                    label16.Hide();
                    tabImport.SelectedIndex = 3;
                }
            }
            if (bool_ManHinh_BanHang)
            {
                // Only the main sales sub-tab sets currentMode, to 1. The customer, report and
                // debt sub-tabs select tab index 1, 2 or 3 instead.
                if (bool_ManHinh_BanHang_BanHang)
                {
                    currentMode = 1;
                    labelSalesMainActive.Enabled = false;
                    labelSalesMain.Hide();
                }
                else if (bool_ManHinh_BanHang_KhachHang)
                {
                    label12.Enabled = false;
                    label15.Hide();
                    tabSales.SelectedIndex = 1;
                }
                else if (bool_ManHinh_BanHang_BaoCao)
                {
                    label11.Enabled = false;
                    label14.Hide();
                    tabSales.SelectedIndex = 2;
                }
                else if (bool_ManHinh_BanHang_CongNo)
                {
                    label10.Enabled = false;
                    label13.Hide();
                    tabSales.SelectedIndex = 3;
                }
            }
            if (bool_ManHinh_HangHoa)
            {
                if (bool_ManHinh_HangHoa_HangHoa)
                {
                    labelProductMainActive.Enabled = false;
                    labelProductMain.Hide();
                    // label04 stays visible only when the user's group equals the string that
                    // StringPool returns for 6514.
                    if (static_str_user_nhom != Resources.StringPool.ReadString(6514))
                    {
                        label04.Hide();
                    }
                }
                else if (bool_ManHinh_HangHoa_TonKho)
                {
                    labelProductExtraActive.Enabled = false;
                    labelProductExtra.Hide();
                }
            }
            if (bool_ManHinh_ThuChi)
            {
                if (bool_ManHinh_ThuChi_ThuChi)
                {
                    lblCashTab.Enabled = false;
                    lblPurchaseTab.Hide();
                }
            }
            if (bool_ManHinh_NhanVien)
            {
                if (bool_ManHinh_NhanVien_NhanVien)
                {
                    labelEmployeeMainActive.Enabled = false;
                    labelEmployeeMain.Hide();
                }
            }
            if (bool_ManHinh_ThongKe)
            {
                // If neither the revenue nor the sales-volume flag is set, the statistics screen
                // opens on sub-tab 2.
                if (bool_ManHinh_ThongKe_DoanhThu)
                {
                    lblPanelOn.Enabled = false;
                    lblPanelOff.Hide();
                    tabSub.SelectedIndex = 0;
                }
                else if (bool_ManHinh_ThongKe_DoanhSo)
                {
                    btnStat1.Enabled = false;
                    lblStat1.Hide();
                    tabSub.SelectedIndex = 1;
                }
                else
                {
                    btnStat2.Enabled = false;
                    lblStat2.Hide();
                    tabSub.SelectedIndex = 2;
                }
            }
            // MaximizedBounds is set to the working area before the window is maximised, so the
            // maximised form does not cover the taskbar.
            MaximizedBounds = SystemInformation.WorkingArea;
            WindowState = FormWindowState.Maximized;
            // A stored splitter distance of 0 is treated as "nothing saved", and the designer
            // default is kept.
            if (int_max_splitContainer1 != 0)
            {
                salesLeftSplit.SplitterDistance = int_max_splitContainer1;
            }
            if (int_max_splitContainer2 != 0)
            {
                if (false)
                {
                    salesMainSplit.SplitterDistance = tabSales.Width / 2;
                }
                else
                {
                    salesMainSplit.SplitterDistance = int_max_splitContainer2;
                }
            }
            if (int_max_splitContainer4 != 0)
            {
                splitContainerControl4.SplitterDistance = int_max_splitContainer4;
            }
            if (int_max_splitContainer5 != 0)
            {
                splitContainerControl6.SplitterDistance = int_max_splitContainer5;
            }
            if (int_max_splitContainer7 != 0)
            {
                splitSales.SplitterDistance = int_max_splitContainer7;
            }
            if (int_max_splitContainer8 != 0)
            {
                splitImport.SplitterDistance = int_max_splitContainer8;
            }
            isLoggedIn = false;
            // This runs after maximising, so the halved splitter widths are based on the maximised
            // size.
            Kichcosp3dong3cot();
        }
        /// <summary>
        /// Sets two splitters to half their container's width; for example, a width of 1200 gives a
        /// SplitterDistance of 600. Integer division drops any odd pixel.
        /// </summary>
        private void Kichcosp3dong3cot()
        {
            splitContainerControl15.SplitterDistance = splitContainerControl15.Size.Width / 2;
            splitContainerControl16.SplitterDistance = splitContainerControl16.Size.Width / 2;
        }
        /// <summary>
        /// Fills EmployeeGrid with a static_str_mauday row first, then one row per name in
        /// group_users. If the query fails, only the first row remains.
        /// </summary>
        private void Load_dsspmuansi()
        {
            EmployeeGrid.Rows.Clear();
            object[] row0 = new object[] { static_str_mauday };
            EmployeeGrid.Rows.Add(row0);
            try
            {
                resultTable = dataAccess.ExecuteQuery("select name from group_users");
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    object[] row = new object[] { resultTable.Rows[rowIndex][0].ToString() };
                    EmployeeGrid.Rows.Add(row);
                }
            }
            catch { }
            // With no current row, CurrentRow is null and the first line throws; the catch then
            // skips ClearSelection as well.
            try
            {
                EmployeeGrid.CurrentRow.Selected = false;
                EmployeeGrid.ClearSelection();
            }
            catch { }
        }
        /// <summary>
        /// Clears five grids and four combos, and puts static_str_mauday at index 0 of each. Then
        /// every NhomHang name is added after it, so these lists all share the same order. This
        /// method is called while the connection opened in InitializeMainForm is still open.
        /// </summary>
        private void Loadcbbor_va_list_thuocnhom()
        {
            cboMenuGroup.Items.Clear();
            cboProductGroup.Items.Clear();
            cbbNhomHD_ThemMaVach.Items.Clear();
            categoryComboBox.Items.Clear();
            dgvSelected.Rows.Clear();
            object[] row0 = new object[] { static_str_mauday };
            dgvSelected.Rows.Add(row0);
            dgvListNhomSP.Rows.Clear();
            object[] row1 = new object[] { static_str_mauday };
            dgvListNhomSP.Rows.Add(row1);
            dgvSelectedLines.Rows.Clear();
            object[] row2 = new object[] { static_str_mauday };
            dgvSelectedLines.Rows.Add(row2);
            cbbNhomHD_ThemMaVach.Items.Add(static_str_mauday);
            categoryComboBox.Items.Add(static_str_mauday);
            cboMenuGroup.Items.Add(static_str_mauday);
            cboProductGroup.Items.Add(static_str_mauday);
            CustomerGrid.Rows.Clear();
            object[] row3 = new object[] { static_str_mauday };
            // The index returned by Rows.Add is used to make the seeded row the current cell, so
            // CurrentRow is not null for the selection clearing at the end.
            int icre4 = CustomerGrid.Rows.Add(row3);
            CustomerGrid.CurrentCell = CustomerGrid.Rows[icre4].Cells[0];
            SupplierGrid.Rows.Clear();
            object[] row4 = new object[] { static_str_mauday };
            int icre5 = SupplierGrid.Rows.Add(row4);
            SupplierGrid.CurrentCell = SupplierGrid.Rows[icre5].Cells[0];
            try
            {
                resultTable = dataAccess.ExecuteQuery("SELECT Ten FROM NhomHang");
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    string tenNhom = resultTable.Rows[rowIndex][0].ToString();
                    object[] rowCustomer = new object[] { tenNhom };
                    CustomerGrid.Rows.Add(rowCustomer);
                    object[] rowSupplier = new object[] { tenNhom };
                    SupplierGrid.Rows.Add(rowSupplier);
                    object[] rowSelected = new object[] { tenNhom };
                    dgvSelected.Rows.Add(rowSelected);
                    object[] rowNhom1 = new object[] { tenNhom };
                    dgvListNhomSP.Rows.Add(rowNhom1);
                    // dgvSelectedLines, cbbNhomHD_ThemMaVach and categoryComboBox get group names
                    // only in warranty mode. Otherwise they hold just the seeded entry.
                    if (bool_CheDoBaohanh)
                    {
                        object[] rowLines = new object[] { tenNhom };
                        dgvSelectedLines.Rows.Add(rowLines);
                        cbbNhomHD_ThemMaVach.Items.Add(tenNhom);
                        categoryComboBox.Items.Add(tenNhom);
                    }
                    cboMenuGroup.Items.Add(tenNhom);
                    cboProductGroup.Items.Add(tenNhom);
                }
            }
            catch { }
            try
            {
                // Index 0 always exists after seeding, so the combos select the leading entry. All
                // the steps share one try block, so a step that throws, such as a null CurrentRow
                // on dgvSelected, skips every step after it.
                cboMenuGroup.SelectedIndex = 0;
                cboProductGroup.SelectedIndex = 0;
                cbbNhomHD_ThemMaVach.SelectedIndex = 0;
                categoryComboBox.SelectedIndex = 0;
                dgvSelected.CurrentRow.Selected = false;
                dgvSelected.ClearSelection();
                dgvListNhomSP.CurrentRow.Selected = false;
                dgvListNhomSP.ClearSelection();
                dgvSelectedLines.CurrentRow.Selected = false;
                dgvSelectedLines.ClearSelection();
                CustomerGrid.CurrentRow.Selected = false;
                CustomerGrid.ClearSelection();
                SupplierGrid.CurrentRow.Selected = false;
                SupplierGrid.ClearSelection();
            }
            catch { }
        }
        /// <summary>
        /// Each header handler looks up its named checkbox among the grid's nested child controls.
        /// It writes that checkbox's Checked value into column 0 of every row, then calls EndEdit
        /// to commit a cell that is still being edited. If the name is not found, indexing [0]
        /// throws and nothing catches it.
        /// </summary>
        private void cbHeader_truycaptrangchu_CheckedChanged(object sender, EventArgs e)
        {
            for (rowIndex = 0; rowIndex < dgv_truycaptrangchu.RowCount; rowIndex++)
            {
                dgv_truycaptrangchu[0, rowIndex].Value = ((CheckBox)dgv_truycaptrangchu.Controls.Find("cbHeader", true)[0]).Checked;
            }
            dgv_truycaptrangchu.EndEdit();
        }
        /// <summary>
        /// This handler reads the checkbox named cbHeader_tthn on searchResultsGrid.
        /// </summary>
        private void cbHeader_searchResults_CheckedChanged(object sender, EventArgs e)
        {
            for (rowIndex = 0; rowIndex < searchResultsGrid.RowCount; rowIndex++)
            {
                searchResultsGrid[0, rowIndex].Value = ((CheckBox)searchResultsGrid.Controls.Find("cbHeader_tthn", true)[0]).Checked;
            }
            searchResultsGrid.EndEdit();
        }
        private void cbHeader_secondSearchResults_CheckedChanged(object sender, EventArgs e)
        {
            for (rowIndex = 0; rowIndex < secondSearchResultsGrid.RowCount; rowIndex++)
            {
                secondSearchResultsGrid[0, rowIndex].Value = ((CheckBox)secondSearchResultsGrid.Controls.Find("cbHeader", true)[0]).Checked;
            }
            secondSearchResultsGrid.EndEdit();
        }
        /// <summary>
        /// This handler also writes to searchResultsGrid, but it reads the checkbox named
        /// cbHeader_vts instead. So whichever header changed last decides column 0 for the whole
        /// grid.
        /// </summary>
        private void cbHeader_checkedOrders_CheckedChanged(object sender, EventArgs e)
        {
            for (rowIndex = 0; rowIndex < searchResultsGrid.RowCount; rowIndex++)
            {
                searchResultsGrid[0, rowIndex].Value = ((CheckBox)searchResultsGrid.Controls.Find("cbHeader_vts", true)[0]).Checked;
            }
            searchResultsGrid.EndEdit();
        }
        private void cbHeader_invoice_CheckedChanged(object sender, EventArgs e)
        {
            for (rowIndex = 0; rowIndex < invoiceGrid.RowCount; rowIndex++)
            {
                invoiceGrid[0, rowIndex].Value = ((CheckBox)invoiceGrid.Controls.Find("cbHeader", true)[0]).Checked;
            }
            invoiceGrid.EndEdit();
        }
        /// <summary>
        /// The loop uses RowCount, so every row of reportGrid3 is set, including a new-row
        /// placeholder if the grid shows one.
        /// </summary>
        private void cbHeader_reportGrid3_CheckedChanged(object sender, EventArgs e)
        {
            for (rowIndex = 0; rowIndex < reportGrid3.RowCount; rowIndex++)
            {
                reportGrid3[0, rowIndex].Value = ((CheckBox)reportGrid3.Controls.Find("cbHeader", true)[0]).Checked;
            }
            reportGrid3.EndEdit();
        }
        private void cbHeader_truycaputrungthu_CheckedChanged(object sender, EventArgs e)
        {
            for (rowIndex = 0; rowIndex < dgv_truycaputrungthu.RowCount; rowIndex++)
            {
                dgv_truycaputrungthu[0, rowIndex].Value = ((CheckBox)dgv_truycaputrungthu.Controls.Find("cbHeader", true)[0]).Checked;
            }
            dgv_truycaputrungthu.EndEdit();
        }
        /// <summary>
        /// The loop index is the shared rowIndex field rather than a local variable, so after this
        /// handler rowIndex holds productGrid's row count.
        /// </summary>
        private void cbHeader_product_CheckedChanged(object sender, EventArgs e)
        {
            for (rowIndex = 0; rowIndex < productGrid.RowCount; rowIndex++)
            {
                productGrid[0, rowIndex].Value = ((CheckBox)productGrid.Controls.Find("cbHeader", true)[0]).Checked;
            }
            productGrid.EndEdit();
        }
    }
}
