/*
 * Holds two button handlers on the main form that move customer data between the database and
 * Excel workbooks. Both first check a form-level flag and, when it is false, show the same message
 * dialog and stop. Export asks for a target file, deletes any existing file at that path, writes a
 * header row and then one worksheet row per row of a query result, and saves. Import opens the
 * Import_Excel window modally and afterwards reloads purchase groups and combo data inside one
 * open and close of the data-access connection.
 */
using Resources;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Quanlybanhang {
    public partial class Form1 : Form {
        private void ExportButtonClick(object sender, EventArgs e) {
            // When the export flag is false, only the message dialog appears: no file dialog opens
            // and nothing is written.
            if (!bool_ManHinh_BanHang_KhachHang_Export) {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            } else {
                // Cancelling the save dialog ends the handler without creating an ExcelReport, so
                // no workbook is started.
                if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                    FileInfo fileInfo = new FileInfo(saveFileDialog.FileName);
                    // An existing file at the chosen path is deleted before the workbook is built,
                    // and SaveWorkbook later writes to that same path.
                    if (fileInfo.Exists) {
                        fileInfo.Delete();
                    }
                    ExcelReport excelReport = new ExcelReport();
                    // The report is hidden while its cells are filled and shown again only just
                    // before it is saved.
                    excelReport.HideExcel();
                    // Writes the header row at row 1 across columns 1 to 14, in the same order as
                    // the data columns written in the loop. The numeric argument before the last
                    // empty string is 40 for columns 3 and 7 and 10 for every other column.
                    excelReport.WriteMergedHeader(1, 1, StringPool.ReadString(61376), StringPool.ReadString(92582), StringPool.ReadString(92582), 0, "", true, 10, "");
                    excelReport.WriteMergedHeader(1, 2, StringPool.ReadString(10726), StringPool.ReadString(92587), StringPool.ReadString(92587), 0, "", true, 10, "");
                    excelReport.WriteMergedHeader(1, 3, StringPool.ReadString(10804), StringPool.ReadString(92592), StringPool.ReadString(92592), 0, "", true, 40, "");
                    excelReport.WriteMergedHeader(1, 4, StringPool.ReadString(92597), StringPool.ReadString(92612), StringPool.ReadString(92612), 0, "", true, 10, "");
                    excelReport.WriteMergedHeader(1, 5, StringPool.ReadString(10656), StringPool.ReadString(92617), StringPool.ReadString(92617), 0, "", true, 10, "");
                    excelReport.WriteMergedHeader(1, 6, StringPool.ReadString(63919), StringPool.ReadString(92622), StringPool.ReadString(92622), 0, "", true, 10, "");
                    excelReport.WriteMergedHeader(1, 7, StringPool.ReadString(64943), StringPool.ReadString(92627), StringPool.ReadString(92627), 0, "", true, 40, "");
                    excelReport.WriteMergedHeader(1, 8, StringPool.ReadString(63928), StringPool.ReadString(92632), StringPool.ReadString(92632), 0, "", true, 10, "");
                    excelReport.WriteMergedHeader(1, 9, StringPool.ReadString(64958), StringPool.ReadString(92637), StringPool.ReadString(92637), 0, "", true, 10, "");
                    excelReport.WriteMergedHeader(1, 10, StringPool.ReadString(92642), StringPool.ReadString(92667), StringPool.ReadString(92667), 0, "", true, 10, "");
                    excelReport.WriteMergedHeader(1, 11, StringPool.ReadString(64237), StringPool.ReadString(92672), StringPool.ReadString(92672), 0, "", true, 10, "");
                    excelReport.WriteMergedHeader(1, 12, StringPool.ReadString(64256), StringPool.ReadString(92677), StringPool.ReadString(92677), 0, "", true, 10, "");
                    excelReport.WriteMergedHeader(1, 13, StringPool.ReadString(64263), StringPool.ReadString(92682), StringPool.ReadString(92682), 0, "", true, 10, "");
                    excelReport.WriteMergedHeader(1, 14, StringPool.ReadString(92687), StringPool.ReadString(92702), StringPool.ReadString(92702), 0, "", true, 10, "");
                    string str_stt = "";
                    string str_makh = StringPool.ReadString(10726);
                    string str_tenkh = StringPool.ReadString(10804);
                    string str_gioitinh = StringPool.ReadString(92597);
                    string str_dienthoai = StringPool.ReadString(10656);
                    string str_email = StringPool.ReadString(63919);
                    string str_diachi = StringPool.ReadString(64943);
                    string str_ngaysinh = StringPool.ReadString(63928);
                    string str_diemtichluy = StringPool.ReadString(64958);
                    string str_donvito = StringPool.ReadString(92642);
                    string str_doanhsotungthoidiem = StringPool.ReadString(64237);
                    string str_makhnh = StringPool.ReadString(64256);
                    string str_tenkhnh = StringPool.ReadString(64263);
                    string str_sothich = StringPool.ReadString(92687);
                    // The result's columns are read by position, so its column order must match
                    // the loop: indexes 0 to 11 fill sheet columns 2 to 13, index 13 fills column
                    // 14, and index 12 is not read.
                    DataTable dt_SelectALl_West = dataAccess.ExecuteQuery(StringPool.ReadString(92707));
                    // An empty result leaves only the header row in the saved workbook.
                    for (int i = 0; i < dt_SelectALl_West.Rows.Count; i++) {
                        // The sequence number is one-based and data rows start at sheet row 2,
                        // below the header. For example, i = 0 gives sequence "1" on row 2, and i
                        // = 4 gives "5" on row 6.
                        str_stt = (i + 1).ToString();
                        str_makh = dt_SelectALl_West.Rows[i][0].ToString();
                        str_tenkh = dt_SelectALl_West.Rows[i][1].ToString();
                        // Column 2 is compared as text against two pool strings, each with its own
                        // output string. Any other value, including an empty one from a null cell,
                        // gets the third output string.
                        if (dt_SelectALl_West.Rows[i][2].ToString() == StringPool.ReadString(1377)) {
                            str_gioitinh = StringPool.ReadString(15389);
                        } else if (dt_SelectALl_West.Rows[i][2].ToString() == StringPool.ReadString(1867)) {
                            str_gioitinh = StringPool.ReadString(15402);
                        } else {
                            str_gioitinh = StringPool.ReadString(15415);
                        }
                        str_dienthoai = dt_SelectALl_West.Rows[i][3].ToString();
                        str_email = dt_SelectALl_West.Rows[i][4].ToString();
                        str_diachi = dt_SelectALl_West.Rows[i][5].ToString();
                        str_ngaysinh = dt_SelectALl_West.Rows[i][6].ToString();
                        str_diemtichluy = dt_SelectALl_West.Rows[i][7].ToString();
                        str_donvito = dt_SelectALl_West.Rows[i][8].ToString();
                        str_doanhsotungthoidiem = dt_SelectALl_West.Rows[i][9].ToString();
                        str_makhnh = dt_SelectALl_West.Rows[i][10].ToString();
                        str_tenkhnh = dt_SelectALl_West.Rows[i][11].ToString();
                        str_sothich = dt_SelectALl_West.Rows[i][13].ToString();
                        // Each call builds the same cell reference twice from a pool string plus
                        // the row number. For example, on row 2 both arguments end in "2".
                        excelReport.WriteCellWithFormat(i + 2, 1, str_stt, StringPool.ReadString(92804) + (i + 2).ToString(), StringPool.ReadString(92804) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 2, str_makh, StringPool.ReadString(92807) + (i + 2).ToString(), StringPool.ReadString(92807) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 3, str_tenkh, StringPool.ReadString(92810) + (i + 2).ToString(), StringPool.ReadString(92810) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 4, str_gioitinh, StringPool.ReadString(92813) + (i + 2).ToString(), StringPool.ReadString(92813) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 5, str_dienthoai, StringPool.ReadString(92816) + (i + 2).ToString(), StringPool.ReadString(92816) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 6, str_email, StringPool.ReadString(61840) + (i + 2).ToString(), StringPool.ReadString(61840) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 7, str_diachi, StringPool.ReadString(92819) + (i + 2).ToString(), StringPool.ReadString(92819) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 8, str_ngaysinh, StringPool.ReadString(92822) + (i + 2).ToString(), StringPool.ReadString(92822) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 9, str_diemtichluy, StringPool.ReadString(92825) + (i + 2).ToString(), StringPool.ReadString(92825) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 10, str_donvito, StringPool.ReadString(92828) + (i + 2).ToString(), StringPool.ReadString(92828) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 11, str_doanhsotungthoidiem, StringPool.ReadString(92831) + (i + 2).ToString(), StringPool.ReadString(92831) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 12, str_makhnh, StringPool.ReadString(92834) + (i + 2).ToString(), StringPool.ReadString(92834) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 13, str_tenkhnh, StringPool.ReadString(92837) + (i + 2).ToString(), StringPool.ReadString(92837) + (i + 2).ToString(), "");
                        excelReport.WriteCellWithFormat(i + 2, 14, str_sothich, StringPool.ReadString(92840) + (i + 2).ToString(), StringPool.ReadString(92840) + (i + 2).ToString(), "");
                    }

                    // The workbook is made visible, then saved to the chosen path, and its COM
                    // objects are released last, after which excelReport is not used again.
                    excelReport.ShowExcel();
                    excelReport.SaveWorkbook(saveFileDialog.FileName);
                    excelReport.ReleaseComObjects();
                }
            }
        }
        private void ImportButtonClick(object sender, EventArgs e) {
            // This uses a different flag from export, so either action can be allowed while the
            // other is blocked, but both show the same message when blocked.
            if (!bool_ManHinh_NhapHang_KhachHang_Import) {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            } else {
                Import_Excel import_Excel = new Import_Excel(true);
                // ShowDialog blocks until the import window closes, so the reloads below run only
                // after that and run whatever the dialog's result is.
                import_Excel.ShowDialog();
                // The connection is opened before both reload calls and closed after them, so the
                // two loads share a single open connection.
                dataAccess.OpenConnection();
                ReloadPurchaseGroups();
                LoadComboData();
                dataAccess.CloseConnection();
            }
        }
    }
}
