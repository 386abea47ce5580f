/*
 * Click handlers on the main form that delete or edit an employee group, open the order-update
 * dialog for a row picked in one of four sales or import grids, and forward three buttons to
 * refresh routines. Each delete or edit handler first tests its own screen permission flag; when
 * the flag is false it shows the same StringPool message and returns. Edits open a modal dialog
 * built from cell values of the grid's current row. After the dialog closes, the shared
 * bool_refresh field decides whether reports and lists are reloaded. Reloads run between
 * dataAccess.OpenConnection and CloseConnection.
 */
using System;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Deletion passes three gates in order: the permission flag, a check on the group code,
        /// and a confirmation dialog. The confirmation call is the only one here whose result is
        /// tested, and it is the only one whose last argument is true. Deletion happens only when
        /// that call returns true.
        /// </summary>
        private void OnDeleteEmployeeGroupClick(object sender, EventArgs e)
        {
            if (bool_ManHinh_NhanVien_XoaNhom == false)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            else
            {
                // Cell 0 of the current row holds the group code. A code equal to StringPool entry
                // 6514 is refused with its own message and a wider 600-pixel dialog.
                if (EmployeeGrid.CurrentRow.Cells[0].Value.ToString() == StringPool.ReadString(6514))
                {
                    ShowMessageDialog(StringPool.ReadString(86768), "", "", "", "", "", StringPool.ReadString(2203), 600, 147, false);
                    return;
                }
                else
                {
                    if (ShowMessageDialog(StringPool.ReadString(79799), StringPool.ReadString(86895), "", "", "", StringPool.ReadString(67896), StringPool.ReadString(67901), 450, 147, true) == true)
                    {
                        //Xoa
                        string str_MaNhom = EmployeeGrid.CurrentRow.Cells[0].Value.ToString().Replace("'", "''");
                        // The preceding line doubles every single quote in the code, so O'Neil
                        // becomes O''Neil, before it is placed between StringPool entries 86984
                        // and 1627 to form the command text. The connection is opened only after
                        // the user confirms.
                        dataAccess.OpenConnection();
                        // Only the first command's result is checked. On false, the connection is
                        // closed before the error dialog, and the second command and the reloads
                        // are skipped.
                        if (dataAccess.ExecuteUpdateRepairOnly(StringPool.ReadString(86984) + str_MaNhom + StringPool.ReadString(1627)) == false)
                        {
                            dataAccess.CloseConnection();
                            ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                            return;
                        }
                        // The second command reuses the same escaped code and suffix, but its
                        // result is ignored. Both list reloads run while the connection is still
                        // open, and the connection is closed only after them.
                        dataAccess.ExecuteUpdateRepairOnly(StringPool.ReadString(87069) + str_MaNhom + StringPool.ReadString(1627));
                        Load_dsspmuansi();
                        ReloadAllLists2();
                        dataAccess.CloseConnection();
                    }
                }
            }
        }

        /// <summary>
        /// The group editor receives the code from cell 0 of the current row. Any exception while
        /// building or showing it is caught and ignored, so the refresh check below still runs.
        /// </summary>
        private void OnEditEmployeeGroupClick(object sender, EventArgs e)
        {
            if (bool_ManHinh_NhanVien_SuaNhom == false)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            else
            {
                try
                {
                    NhomNhanVien frm_NhomNhanVien = new NhomNhanVien(EmployeeGrid.CurrentRow.Cells[0].Value.ToString());
                    frm_NhomNhanVien.ShowDialog();
                }
                catch { }
                
                // When bool_refresh is true after the dialog returns, the lists are reloaded
                // inside an open connection. The flag is then cleared on every path, so the next
                // click starts from false.
                if (bool_refresh == true)
                {
                    dataAccess.OpenConnection();
                    Load_dsspmuansi();
                    ReloadAllLists2();
                    dataAccess.CloseConnection();
                }
                bool_refresh = false;
            }
        }

        /// <summary>
        /// Cell 15 of the current row must equal StringPool entry 1377 or 1867; any other value
        /// shows message 87146 and stops. Cells 14 and 15 are passed to the update dialog.
        /// </summary>
        private void OnEditSalesDetailClick(object sender, EventArgs e)
        {
            if (bool_ManHinh_BanHang_CapNhatDonHang == false)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            else
            {
                if (!(SalesDetailGrid.CurrentRow.Cells[15].Value.ToString() == StringPool.ReadString(1377) || SalesDetailGrid.CurrentRow.Cells[15].Value.ToString() == StringPool.ReadString(1867)))
                {
                    ShowMessageDialog(StringPool.ReadString(87146), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                    return;
                }
                try
                {
                    CapNhatDonHang frm_CapNhatDonHang = new CapNhatDonHang(SalesDetailGrid.CurrentRow.Cells[14].Value.ToString(), SalesDetailGrid.CurrentRow.Cells[15].Value.ToString());
                    frm_CapNhatDonHang.ShowDialog();
                    // The report to rebuild depends on str_quanlybanhang. Entry 1377 selects
                    // BuildReport3; entries 1867 or 1870 select RunReportQuery; any other value
                    // rebuilds no report. LoadSalesData runs in every case.
                    if (bool_refresh == true)
                    {
                        if (str_quanlybanhang == StringPool.ReadString(1377))
                        {
                            BuildReport3();
                        }
                        else if (str_quanlybanhang == StringPool.ReadString(1867) || str_quanlybanhang == StringPool.ReadString(1870))
                        {
                            RunReportQuery();
                        }
                        dataAccess.OpenConnection();
                        LoadSalesData();
                        dataAccess.CloseConnection();
                    }
                    // The flag is cleared here only when nothing above threw an exception. An
                    // exception jumps to the catch and leaves bool_refresh as it was.
                    bool_refresh = false;
                }
                catch
                {
                    // Any exception from the dialog or from the reloads ends here with message
                    // 70380 in a 200-pixel-wide dialog.
                    ShowMessageDialog(StringPool.ReadString(70380), "", "", "", "", "", StringPool.ReadString(2203), 200, 147, false);
                }
            }
        }

        /// <summary>
        /// This handler follows the sales detail flow, but on orderGrid every column sits one to
        /// the left: the status is in cell 14 and the key is in cell 13. After an update it always
        /// calls LoadReport2, without checking str_quanlybanhang.
        /// </summary>
        private void OnEditSalesOrderClick(object sender, EventArgs e)
        {
            if (bool_ManHinh_BanHang_CapNhatDonHang == false)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            else
            {
                if (!(orderGrid.CurrentRow.Cells[14].Value.ToString() == StringPool.ReadString(1377) || orderGrid.CurrentRow.Cells[14].Value.ToString() == StringPool.ReadString(1867)))
                {
                    ShowMessageDialog(StringPool.ReadString(87146), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                    return;
                }
                try
                {
                    CapNhatDonHang frm_CapNhatDonHang = new CapNhatDonHang(orderGrid.CurrentRow.Cells[13].Value.ToString(), orderGrid.CurrentRow.Cells[14].Value.ToString());
                    frm_CapNhatDonHang.ShowDialog();
                    if (bool_refresh == true)
                    {
                        LoadReport2();
                        dataAccess.OpenConnection();
                        LoadSalesData();
                        dataAccess.CloseConnection();
                    }
                    bool_refresh = false;
                }
                catch
                {
                    ShowMessageDialog(StringPool.ReadString(70380), "", "", "", "", "", StringPool.ReadString(2203), 200, 147, false);
                }
            }
        }

        /// <summary>
        /// This is the import variant for ImportOrdersGrid, using status cell 15 and key cell 14.
        /// It passes true as the third constructor argument, which the sales handlers leave out.
        /// </summary>
        private void OnEditImportOrderClick(object sender, EventArgs e)
        {
            if (bool_ManHinh_NhapHang_CapNhatDonHang == false)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            else
            {
                if (!(ImportOrdersGrid.CurrentRow.Cells[15].Value.ToString() == StringPool.ReadString(1377) || ImportOrdersGrid.CurrentRow.Cells[15].Value.ToString() == StringPool.ReadString(1867)))
                {
                    ShowMessageDialog(StringPool.ReadString(87146), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                    return;
                }
                try
                {
                    CapNhatDonHang frm_CapNhatDonHang = new CapNhatDonHang(ImportOrdersGrid.CurrentRow.Cells[14].Value.ToString(), ImportOrdersGrid.CurrentRow.Cells[15].Value.ToString(), true);
                    frm_CapNhatDonHang.ShowDialog();
                    // The same str_quanlybanhang rule as the sales detail handler applies, but it
                    // calls RefreshReport3 for entry 1377 and RefreshReport for entries 1867 or
                    // 1870.
                    if (bool_refresh == true)
                    {
                        if (str_quanlybanhang == StringPool.ReadString(1377))
                        {
                            RefreshReport3();
                        }
                        else if (str_quanlybanhang == StringPool.ReadString(1867) || str_quanlybanhang == StringPool.ReadString(1870))
                        {
                            RefreshReport();
                        }
                        dataAccess.OpenConnection();
                        LoadSalesData();
                        dataAccess.CloseConnection();
                    }
                    bool_refresh = false;
                }
                catch
                {
                    ShowMessageDialog(StringPool.ReadString(70380), "", "", "", "", "", StringPool.ReadString(2203), 200, 147, false);
                }
            }
        }

        /// <summary>
        /// On ImportDetailGrid the status is in cell 14 and the key in cell 13; the third
        /// constructor argument is again true. After an update, LoadReportData always runs before
        /// LoadSalesData.
        /// </summary>
        private void OnEditImportDetailClick(object sender, EventArgs e)
        {
            if (bool_ManHinh_NhapHang_CapNhatDonHang == false)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            else
            {
                if (!(ImportDetailGrid.CurrentRow.Cells[14].Value.ToString() == StringPool.ReadString(1377) || ImportDetailGrid.CurrentRow.Cells[14].Value.ToString() == StringPool.ReadString(1867)))
                {
                    ShowMessageDialog(StringPool.ReadString(87146), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                    return;
                }
                try
                {
                    CapNhatDonHang frm_CapNhatDonHang = new CapNhatDonHang(ImportDetailGrid.CurrentRow.Cells[13].Value.ToString(), ImportDetailGrid.CurrentRow.Cells[14].Value.ToString(), true);
                    frm_CapNhatDonHang.ShowDialog();
                    if (bool_refresh == true)
                    {
                        LoadReportData();
                        dataAccess.OpenConnection();
                        LoadSalesData();
                        dataAccess.CloseConnection();
                    }
                    bool_refresh = false;
                }
                catch { 
                    ShowMessageDialog(StringPool.ReadString(70380), "", "", "", "", "", StringPool.ReadString(2203), 200, 147, false); 
                }
            }
        }

        /// <summary>
        /// This handler and the two below only forward to refresh routines and take no permission
        /// check.
        /// </summary>
        private void OnRefreshClick(object sender, EventArgs e)
        {
            RefreshSalesByDateAndType();
        }

        /// <summary>
        /// Despite its name, OnExportClick only calls RefreshSalesByDate; no export code runs here.
        /// </summary>
        private void OnExportClick(object sender, EventArgs e)
        {
            RefreshSalesByDate();
        }

        /// <summary>
        /// OnPrintClick2 only calls RefreshReport2; no printing code runs here.
        /// </summary>
        private void OnPrintClick2(object sender, EventArgs e)
        {
            RefreshReport2();
        }
    }
}
