/*
 * Handlers on the main form that send button and menu clicks to export routines and run a
 * goods-return flow. ExportToExcel asks for a target path and removes any file already there. It
 * then writes a header row and one sheet row per grid row, and saves the workbook. The return
 * handler checks a screen flag and the selected row's status before it opens a TraHang dialog. If
 * bool_refresh is set once the dialog closes, it refreshes a report and reloads sales data.
 */
using Microsoft.Reporting.WinForms;
using Microsoft.Win32;
using System;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Does nothing when the save dialog is cancelled.
        /// </summary>
        private void ExportToExcel()
        {
            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Any existing file at the chosen path is deleted before the workbook is built, so
                // the later save targets a path with no file on it.
                FileInfo fileInfo = new FileInfo(this.saveFileDialog.FileName);
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }
                ExcelReport report = new ExcelReport();
                // Excel stays hidden while cells are written and is shown again only after the
                // last row, just before saving.
                report.HideExcel();
                // Sheet row 1 holds the eight headers, one per column. The two range strings
                // passed to each call are identical, so every header spans a single cell.
                report.WriteMergedHeader(1, 1, StringPool.ReadString(61376), StringPool.ReadString(92582), StringPool.ReadString(92582), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 2, StringPool.ReadString(1967), StringPool.ReadString(92587), StringPool.ReadString(92587), 0, "", true, 15, "");
                report.WriteMergedHeader(1, 3, StringPool.ReadString(12254), StringPool.ReadString(92592), StringPool.ReadString(92592), 0, "", true, 20, "");
                report.WriteMergedHeader(1, 4, StringPool.ReadString(1976), StringPool.ReadString(92612), StringPool.ReadString(92612), 0, "", true, 20, "");
                report.WriteMergedHeader(1, 5, StringPool.ReadString(64848), StringPool.ReadString(92617), StringPool.ReadString(92617), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 6, StringPool.ReadString(1455), StringPool.ReadString(92622), StringPool.ReadString(92622), 0, "", true, 30, "");
                report.WriteMergedHeader(1, 7, StringPool.ReadString(1485), StringPool.ReadString(92627), StringPool.ReadString(92627), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 8, StringPool.ReadString(64263), StringPool.ReadString(92632), StringPool.ReadString(92632), 0, "", true, 10, "");
                // Grid row i lands on sheet row i + 2 because row 1 holds the headers. For
                // example, i = 0 goes to row 2 and i = 3 to row 5. An empty grid yields a sheet
                // with headers only.
                for (int i = 0; i < this.exportGrid.RowCount; i++)
                {
                    // Sheet columns 1 to 8 take grid cells 0, 2, 3, 4, 5, 6, 7 and 8, so grid cell
                    // 1 is never exported. Each cell address is a pool prefix with the row number
                    // appended, using the same prefix for start and end.
                    report.WriteCellWithFormat(i + 2, 1, this.exportGrid.Rows[i].Cells[0].Value.ToString(), StringPool.ReadString(92804) + (i + 2).ToString(), StringPool.ReadString(92804) + (i + 2).ToString(), "");
                    // Only sheet columns 2 and 7 pass a non-empty last argument; the other columns
                    // pass an empty string.
                    report.WriteCellWithFormat(i + 2, 2, this.exportGrid.Rows[i].Cells[2].Value.ToString(), StringPool.ReadString(92807) + (i + 2).ToString(), StringPool.ReadString(92807) + (i + 2).ToString(), StringPool.ReadString(6739));
                    report.WriteCellWithFormat(i + 2, 3, this.exportGrid.Rows[i].Cells[3].Value.ToString(), StringPool.ReadString(92810) + (i + 2).ToString(), StringPool.ReadString(92810) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 4, this.exportGrid.Rows[i].Cells[4].Value.ToString(), StringPool.ReadString(92813) + (i + 2).ToString(), StringPool.ReadString(92813) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 5, this.exportGrid.Rows[i].Cells[5].Value.ToString(), StringPool.ReadString(92816) + (i + 2).ToString(), StringPool.ReadString(92816) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 6, this.exportGrid.Rows[i].Cells[6].Value.ToString(), StringPool.ReadString(61840) + (i + 2).ToString(), StringPool.ReadString(61840) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 7, this.exportGrid.Rows[i].Cells[7].Value.ToString(), StringPool.ReadString(92819) + (i + 2).ToString(), StringPool.ReadString(92819) + (i + 2).ToString(), StringPool.ReadString(93041));
                    report.WriteCellWithFormat(i + 2, 8, this.exportGrid.Rows[i].Cells[8].Value.ToString(), StringPool.ReadString(92822) + (i + 2).ToString(), StringPool.ReadString(92822) + (i + 2).ToString(), "");
                }
                report.ShowExcel();
                report.SaveWorkbook(this.saveFileDialog.FileName);
                // The COM objects are released only after the save has been issued.
                report.ReleaseComObjects();
            }
        }

        /// <summary>
        /// Each pair of handlers here shares one target: both reload handlers call ExportGrid, both
        /// totals handlers call ExportSecondaryGridToFile, and both export handlers call
        /// ExportToExcel.
        /// </summary>
        private void OnFirstReloadClick(object sender, EventArgs e)
        {
            this.ExportGrid();
        }

        private void OnSecondReloadClick(object sender, EventArgs e)
        {
            this.ExportGrid();
        }

        private void OnFirstTotalsClick(object sender, EventArgs e)
        {
            this.ExportSecondaryGridToFile();
        }

        private void OnSecondTotalsClick(object sender, EventArgs e)
        {
            this.ExportSecondaryGridToFile();
        }

        private void OnExportClick2(object sender, EventArgs e)
        {
            this.ExportToExcel();
        }

        private void OnExportMenuClick(object sender, EventArgs e)
        {
            this.ExportToExcel();
        }

        private void OnReturnGoodsClick(object sender, EventArgs e)
        {
            // When bool_ManHinh_NhapHang_TraHang is false, a message is shown and nothing else
            // happens.
            if (!bool_ManHinh_NhapHang_TraHang)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            // The current row's cell 15 must equal one of two pool strings. Any other value shows
            // a message and stops before the dialog opens.
            if (!(ImportOrdersGrid.CurrentRow.Cells[15].Value.ToString() == StringPool.ReadString(1377)))
            {
                if (!(ImportOrdersGrid.CurrentRow.Cells[15].Value.ToString() == StringPool.ReadString(1867)))
                {
                    ShowMessageDialog(StringPool.ReadString(99193), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                    return;
                }
            }
            try
            {
                // The dialog receives 1 and the current row's cell 14. bool_refresh is read only
                // after this modal dialog closes.
                TraHang traHang = new TraHang(1, ImportOrdersGrid.CurrentRow.Cells[14].Value.ToString());
                traHang.ShowDialog();
                if (bool_refresh)
                {
                    // str_quanlybanhang decides which report is refreshed. If it matches none of
                    // the three pool strings, no report is refreshed, but sales data is still
                    // reloaded.
                    if (str_quanlybanhang == StringPool.ReadString(1377))
                    {
                        this.RefreshReport3();
                    }
                    else if (str_quanlybanhang == StringPool.ReadString(1867) || str_quanlybanhang == StringPool.ReadString(1870))
                    {
                        this.RefreshReport();
                    }
                    // The connection is opened just for LoadSalesData and closed right after it.
                    dataAccess.OpenConnection();
                    this.LoadSalesData();
                    dataAccess.CloseConnection();
                }
                // The flag is cleared on every successful pass, so a later return starts with it
                // false.
                bool_refresh = false;
            }
            catch
            {
                // Any exception raised while the dialog runs or during the refresh ends here with
                // a message.
                ShowMessageDialog(StringPool.ReadString(70380), "", "", "", "", "", StringPool.ReadString(2203), 200, 147, false);
            }
        }

        /// <summary>
        /// The summary click only delegates to ExportToFile.
        /// </summary>
        private void OnSummaryClick(object sender, EventArgs e)
        {
            this.ExportToFile();
        }
    }
}
