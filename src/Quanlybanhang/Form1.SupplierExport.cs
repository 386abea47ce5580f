/*
 * Two click handlers on the form, each gated by a boolean permission field that shows a message
 * dialog and stops when false. The export handler asks for a save path and deletes any file
 * already there. It then fills a Resources.ExcelReport with a 14-column header in row 1 and one
 * row per query result from row 2 down, and finally calls ShowExcel, SaveWorkbook and
 * ReleaseComObjects in that order. The import handler opens Import_Excel modally. Once it closes,
 * the handler reloads three views inside one OpenConnection/CloseConnection pair.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Nothing is written unless the permission flag is set and the save dialog returns OK; a
        /// cancelled dialog ends the handler without any message.
        /// </summary>
        private void OnExportCustomersClick(object sender, EventArgs e)
        {
			// When the flag is false, the same message dialog the import handler uses is shown and
			// no query or workbook is created.
			if (!bool_ManHinh_NhapHang_KhachHang_Export)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				return;
			}
			if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				FileInfo file = new FileInfo(saveFileDialog.FileName);
				// The chosen file is removed before the workbook is built, so SaveWorkbook later
				// writes to a path that no longer exists; if the user picks an existing file, its
				// old contents are gone even if the export later fails.
				if (file.Exists)
				{
					file.Delete();
				}
				Resources.ExcelReport report = new Resources.ExcelReport();
				report.HideExcel();
				// Row 1 holds the headers, and the second argument is the column number from 1 to
				// 14. The numeric argument before the empty text is 10 for every column except
				// columns 3 and 7, which get 40.
				report.WriteMergedHeader(1, 1, Resources.StringPool.ReadString(61376), Resources.StringPool.ReadString(92582), Resources.StringPool.ReadString(92582), 0, "", true, 10, "");
				report.WriteMergedHeader(1, 2, Resources.StringPool.ReadString(10726), Resources.StringPool.ReadString(92587), Resources.StringPool.ReadString(92587), 0, "", true, 10, "");
				report.WriteMergedHeader(1, 3, Resources.StringPool.ReadString(10804), Resources.StringPool.ReadString(92592), Resources.StringPool.ReadString(92592), 0, "", true, 40, "");
				report.WriteMergedHeader(1, 4, Resources.StringPool.ReadString(92597), Resources.StringPool.ReadString(92612), Resources.StringPool.ReadString(92612), 0, "", true, 10, "");
				report.WriteMergedHeader(1, 5, Resources.StringPool.ReadString(10656), Resources.StringPool.ReadString(92617), Resources.StringPool.ReadString(92617), 0, "", true, 10, "");
				report.WriteMergedHeader(1, 6, Resources.StringPool.ReadString(63919), Resources.StringPool.ReadString(92622), Resources.StringPool.ReadString(92622), 0, "", true, 10, "");
				report.WriteMergedHeader(1, 7, Resources.StringPool.ReadString(64943), Resources.StringPool.ReadString(92627), Resources.StringPool.ReadString(92627), 0, "", true, 40, "");
				report.WriteMergedHeader(1, 8, Resources.StringPool.ReadString(63928), Resources.StringPool.ReadString(92632), Resources.StringPool.ReadString(92632), 0, "", true, 10, "");
				report.WriteMergedHeader(1, 9, Resources.StringPool.ReadString(64958), Resources.StringPool.ReadString(92637), Resources.StringPool.ReadString(92637), 0, "", true, 10, "");
				report.WriteMergedHeader(1, 10, Resources.StringPool.ReadString(92642), Resources.StringPool.ReadString(92667), Resources.StringPool.ReadString(92667), 0, "", true, 10, "");
				report.WriteMergedHeader(1, 11, Resources.StringPool.ReadString(64237), Resources.StringPool.ReadString(92672), Resources.StringPool.ReadString(92672), 0, "", true, 10, "");
				report.WriteMergedHeader(1, 12, Resources.StringPool.ReadString(64256), Resources.StringPool.ReadString(92677), Resources.StringPool.ReadString(92677), 0, "", true, 10, "");
				report.WriteMergedHeader(1, 13, Resources.StringPool.ReadString(64263), Resources.StringPool.ReadString(92682), Resources.StringPool.ReadString(92682), 0, "", true, 10, "");
				report.WriteMergedHeader(1, 14, Resources.StringPool.ReadString(92687), Resources.StringPool.ReadString(92702), Resources.StringPool.ReadString(92702), 0, "", true, 10, "");

				string STT = "";
				string M_NA = Resources.StringPool.ReadString(10726);
				string TEN = Resources.StringPool.ReadString(10804);
				string Type = Resources.StringPool.ReadString(92597);
				string Remark = Resources.StringPool.ReadString(10656);
				string CODE = Resources.StringPool.ReadString(63919);
				string ADD1 = Resources.StringPool.ReadString(64943);
				string WARD = Resources.StringPool.ReadString(63928);
				string DISTRICT = Resources.StringPool.ReadString(64958);
				string NGUYEN_NHAN = Resources.StringPool.ReadString(92642);
				string F1 = Resources.StringPool.ReadString(64237);
				string F2 = Resources.StringPool.ReadString(64256);
				string F3 = Resources.StringPool.ReadString(64263);
				string NGAY_VCH = Resources.StringPool.ReadString(92687);

				// Result columns are read by position: 0 to 11 and 13, with column 12 never read.
				// Result row i lands on sheet row i + 2 so it sits below the header, and its
				// running number is i + 1. For example, the first result row (i = 0) goes to sheet
				// row 2 with number "1".
				DataTable dt = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(92843));
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					STT = (i + 1).ToString();
					M_NA = dt.Rows[i][0].ToString();
					TEN = dt.Rows[i][1].ToString();
					// Column 2 is compared as text against two pooled values, and each match picks
					// its own label. Any other value falls to the third label, including a null
					// field, which ToString turns into an empty string.
					if (dt.Rows[i][2].ToString() == Resources.StringPool.ReadString(1377))
					{
						Type = Resources.StringPool.ReadString(15389);
					}
					else if (dt.Rows[i][2].ToString() == Resources.StringPool.ReadString(1867))
					{
						Type = Resources.StringPool.ReadString(15402);
					}
					else
					{
						Type = Resources.StringPool.ReadString(15415);
					}
					Remark = dt.Rows[i][3].ToString();
					CODE = dt.Rows[i][4].ToString();
					ADD1 = dt.Rows[i][5].ToString();
					WARD = dt.Rows[i][6].ToString();
					DISTRICT = dt.Rows[i][7].ToString();
					NGUYEN_NHAN = dt.Rows[i][8].ToString();
					F1 = dt.Rows[i][9].ToString();
					F2 = dt.Rows[i][10].ToString();
					F3 = dt.Rows[i][11].ToString();
					NGAY_VCH = dt.Rows[i][13].ToString();
					// The fourth and fifth arguments are the same string: a pooled prefix per
					// column joined with the sheet row number. For i = 0 that is the prefix
					// followed by "2". Every column from 1 to 14 follows this pattern with its own
					// prefix.
					report.WriteCellWithFormat(i + 2, 1, STT, Resources.StringPool.ReadString(92804) + (i + 2), Resources.StringPool.ReadString(92804) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 2, M_NA, Resources.StringPool.ReadString(92807) + (i + 2), Resources.StringPool.ReadString(92807) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 3, TEN, Resources.StringPool.ReadString(92810) + (i + 2), Resources.StringPool.ReadString(92810) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 4, Type, Resources.StringPool.ReadString(92813) + (i + 2), Resources.StringPool.ReadString(92813) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 5, Remark, Resources.StringPool.ReadString(92816) + (i + 2), Resources.StringPool.ReadString(92816) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 6, CODE, Resources.StringPool.ReadString(61840) + (i + 2), Resources.StringPool.ReadString(61840) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 7, ADD1, Resources.StringPool.ReadString(92819) + (i + 2), Resources.StringPool.ReadString(92819) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 8, WARD, Resources.StringPool.ReadString(92822) + (i + 2), Resources.StringPool.ReadString(92822) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 9, DISTRICT, Resources.StringPool.ReadString(92825) + (i + 2), Resources.StringPool.ReadString(92825) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 10, NGUYEN_NHAN, Resources.StringPool.ReadString(92828) + (i + 2), Resources.StringPool.ReadString(92828) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 11, F1, Resources.StringPool.ReadString(92831) + (i + 2), Resources.StringPool.ReadString(92831) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 12, F2, Resources.StringPool.ReadString(92834) + (i + 2), Resources.StringPool.ReadString(92834) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 13, F3, Resources.StringPool.ReadString(92837) + (i + 2), Resources.StringPool.ReadString(92837) + (i + 2), "");
					report.WriteCellWithFormat(i + 2, 14, NGAY_VCH, Resources.StringPool.ReadString(92840) + (i + 2), Resources.StringPool.ReadString(92840) + (i + 2), "");
				}
				// All rows are written before the workbook is shown and saved, and
				// ReleaseComObjects runs last, after the save has used the report.
				report.ShowExcel();
				report.SaveWorkbook(saveFileDialog.FileName);
				report.ReleaseComObjects();
			}
        }

        private void OnImportProductsClick(object sender, EventArgs e)
        {
            if (bool_ManHinh_HangHoa_Import == false)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }

            // ShowDialog blocks until the import form closes, so the reloads below only run after
            // the import has finished. The constructor argument 1 is passed as given.
            Import_Excel importForm = new Import_Excel(1);
            importForm.ShowDialog();
            // The three reload calls run between one explicit open and close of the shared
            // connection, in this order, after the import form is gone.
            dataAccess.OpenConnection();
            Loadcbbor_va_list_thuocnhom();
            LoadSalesData();
            RefreshResults();
            dataAccess.CloseConnection();
        }
    }
}
