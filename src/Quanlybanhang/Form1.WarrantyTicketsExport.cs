/*
 * Exports the rows of two grids on the form into spreadsheet files through Resources.ExcelReport.
 * Each of the two methods asks for a target path with the shared saveFileDialog and deletes any
 * file already at that path. It then writes one header row in sheet row 1, copies every grid row i
 * into sheet row i + 2, and finally calls ShowExcel, SaveWorkbook and ReleaseComObjects in that
 * order. Both methods take their header labels, range strings and format strings from
 * Resources.StringPool by number, and they share most of those numbers, so the two sheets use the
 * same range strings for matching columns.
 */
using System.Windows.Forms;
using System.IO;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Writes mainDataGrid as a 17-column sheet. The export runs synchronously on the calling
        /// thread, so the form stays blocked until SaveWorkbook and ReleaseComObjects return.
        /// </summary>
        private void ExportMainGridToFile()
        {
            // If the dialog is cancelled, the method returns without creating a report or touching
            // any file.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                System.IO.FileInfo existingFile = new System.IO.FileInfo(saveFileDialog.FileName);

                // Any file already at the chosen path is deleted first, so the save at the end
                // writes to a path with nothing there. If Delete throws, the method exits before a
                // report object is created.
                if (existingFile.Exists)
                {
                    existingFile.Delete();
                }
                Resources.ExcelReport report = new Resources.ExcelReport();
                // HideExcel is called before any header or cell is written, and ShowExcel only
                // after the last data row. Keep new writes between these two calls so the pairing
                // holds.
                report.HideExcel();
                // Each header call passes row 1, the sheet column, a label from the pool, the same
                // pool range string twice, and a per-column number: 10 here, 15 for column 2 and
                // 30 for columns 5 and 6. The remaining arguments are the same in every call.
                report.WriteMergedHeader(1, 1, Resources.StringPool.ReadString(61376), Resources.StringPool.ReadString(92582), Resources.StringPool.ReadString(92582), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 2, Resources.StringPool.ReadString(1967), Resources.StringPool.ReadString(92587), Resources.StringPool.ReadString(92587), 0, "", true, 15, "");
                report.WriteMergedHeader(1, 3, Resources.StringPool.ReadString(12254), Resources.StringPool.ReadString(92592), Resources.StringPool.ReadString(92592), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 4, Resources.StringPool.ReadString(1976), Resources.StringPool.ReadString(92612), Resources.StringPool.ReadString(92612), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 5, Resources.StringPool.ReadString(18313), Resources.StringPool.ReadString(92617), Resources.StringPool.ReadString(92617), 0, "", true, 30, "");
                report.WriteMergedHeader(1, 6, Resources.StringPool.ReadString(1455), Resources.StringPool.ReadString(92622), Resources.StringPool.ReadString(92622), 0, "", true, 30, "");
                report.WriteMergedHeader(1, 7, Resources.StringPool.ReadString(99902), Resources.StringPool.ReadString(92627), Resources.StringPool.ReadString(92627), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 8, Resources.StringPool.ReadString(6966), Resources.StringPool.ReadString(92632), Resources.StringPool.ReadString(92632), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 9, Resources.StringPool.ReadString(99994), Resources.StringPool.ReadString(92637), Resources.StringPool.ReadString(92637), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 10, Resources.StringPool.ReadString(100019), Resources.StringPool.ReadString(92667), Resources.StringPool.ReadString(92667), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 11, Resources.StringPool.ReadString(100036), Resources.StringPool.ReadString(92672), Resources.StringPool.ReadString(92672), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 12, Resources.StringPool.ReadString(27643), Resources.StringPool.ReadString(92677), Resources.StringPool.ReadString(92677), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 13, Resources.StringPool.ReadString(64263), Resources.StringPool.ReadString(92682), Resources.StringPool.ReadString(92682), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 14, Resources.StringPool.ReadString(99961), Resources.StringPool.ReadString(92702), Resources.StringPool.ReadString(92702), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 15, Resources.StringPool.ReadString(100051), Resources.StringPool.ReadString(99978), Resources.StringPool.ReadString(99978), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 16, Resources.StringPool.ReadString(100076), Resources.StringPool.ReadString(99983), Resources.StringPool.ReadString(99983), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 17, Resources.StringPool.ReadString(100093), Resources.StringPool.ReadString(100110), Resources.StringPool.ReadString(100110), 0, "", true, 10, "");
                // i indexes grid rows from 0, and the sheet row is always i + 2 because row 1
                // holds the headers. For example, grid row 0 lands in sheet row 2 and grid row 9
                // in sheet row 11.
                int i = 0;

                // RowCount is read again on each pass. When the grid has zero rows the loop body
                // never runs, and the saved file holds only the header row.
                while (i < mainDataGrid.RowCount)
                {
                    // Sheet column 1 takes grid cell 0, but from here on sheet column n takes grid
                    // cell n, so grid cell 1 is never exported. Each range string is a pool string
                    // with the sheet row appended, and start and end are the same string. For i =
                    // 3, both end in 5.
                    report.WriteCellWithFormat(i + 2, 1, mainDataGrid.Rows[i].Cells[0].Value.ToString(), Resources.StringPool.ReadString(92804) + (i + 2).ToString(), Resources.StringPool.ReadString(92804) + (i + 2).ToString(), "");
                    // Column 2 is the only data column in this method with a non-empty format
                    // argument, pool string 6739. The secondary export uses the same value for its
                    // column 2.
                    report.WriteCellWithFormat(i + 2, 2, mainDataGrid.Rows[i].Cells[2].Value.ToString(), Resources.StringPool.ReadString(92807) + (i + 2).ToString(), Resources.StringPool.ReadString(92807) + (i + 2).ToString(), Resources.StringPool.ReadString(6739));
                    report.WriteCellWithFormat(i + 2, 3, mainDataGrid.Rows[i].Cells[3].Value.ToString(), Resources.StringPool.ReadString(92810) + (i + 2).ToString(), Resources.StringPool.ReadString(92810) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 4, mainDataGrid.Rows[i].Cells[4].Value.ToString(), Resources.StringPool.ReadString(92813) + (i + 2).ToString(), Resources.StringPool.ReadString(92813) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 5, mainDataGrid.Rows[i].Cells[5].Value.ToString(), Resources.StringPool.ReadString(92816) + (i + 2).ToString(), Resources.StringPool.ReadString(92816) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 6, mainDataGrid.Rows[i].Cells[6].Value.ToString(), Resources.StringPool.ReadString(61840) + (i + 2).ToString(), Resources.StringPool.ReadString(61840) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 7, mainDataGrid.Rows[i].Cells[7].Value.ToString(), Resources.StringPool.ReadString(92819) + (i + 2).ToString(), Resources.StringPool.ReadString(92819) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 8, mainDataGrid.Rows[i].Cells[8].Value.ToString(), Resources.StringPool.ReadString(92822) + (i + 2).ToString(), Resources.StringPool.ReadString(92822) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 9, mainDataGrid.Rows[i].Cells[9].Value.ToString(), Resources.StringPool.ReadString(92825) + (i + 2).ToString(), Resources.StringPool.ReadString(92825) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 10, mainDataGrid.Rows[i].Cells[10].Value.ToString(), Resources.StringPool.ReadString(92828) + (i + 2).ToString(), Resources.StringPool.ReadString(92828) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 11, mainDataGrid.Rows[i].Cells[11].Value.ToString(), Resources.StringPool.ReadString(92831) + (i + 2).ToString(), Resources.StringPool.ReadString(92831) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 12, mainDataGrid.Rows[i].Cells[12].Value.ToString(), Resources.StringPool.ReadString(92834) + (i + 2).ToString(), Resources.StringPool.ReadString(92834) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 13, mainDataGrid.Rows[i].Cells[13].Value.ToString(), Resources.StringPool.ReadString(92837) + (i + 2).ToString(), Resources.StringPool.ReadString(92837) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 14, mainDataGrid.Rows[i].Cells[14].Value.ToString(), Resources.StringPool.ReadString(92840) + (i + 2).ToString(), Resources.StringPool.ReadString(92840) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 15, mainDataGrid.Rows[i].Cells[15].Value.ToString(), Resources.StringPool.ReadString(99988) + (i + 2).ToString(), Resources.StringPool.ReadString(99988) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 16, mainDataGrid.Rows[i].Cells[16].Value.ToString(), Resources.StringPool.ReadString(99991) + (i + 2).ToString(), Resources.StringPool.ReadString(99991) + (i + 2).ToString(), "");
                    // Sheet column 17 reads grid cell 17. This is the last column written here,
                    // matching the last header column.
                    report.WriteCellWithFormat(i + 2, 17, mainDataGrid.Rows[i].Cells[17].Value.ToString(), Resources.StringPool.ReadString(100115) + (i + 2).ToString(), Resources.StringPool.ReadString(100115) + (i + 2).ToString(), "");
                    i++;
                }

                // ShowExcel, SaveWorkbook and ReleaseComObjects run only after every row is
                // written. An exception thrown inside the loop skips all three, so nothing is
                // saved and the report is never released.
                report.ShowExcel();
                report.SaveWorkbook(saveFileDialog.FileName);
                // This is the last call on report. The object is not used again after its COM
                // objects are released.
                report.ReleaseComObjects();
            }
        }
        /// <summary>
        /// Writes warrantyGrid as a 13-column sheet. It follows the same dialog, delete, hide,
        /// write, show, save and release sequence as ExportMainGridToFile. Only the header labels
        /// from column 8 on, the format arguments of columns 9 and 10, and the source cell for
        /// column 13 differ.
        /// </summary>
        private void ExportSecondaryGridToFile()
        {
            // A cancelled dialog returns here as well, with no file deleted and no report created.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                System.IO.FileInfo existingFile = new System.IO.FileInfo(saveFileDialog.FileName);

                if (existingFile.Exists)
                {
                    existingFile.Delete();
                }
                Resources.ExcelReport report = new Resources.ExcelReport();
                report.HideExcel();
                // The header range strings and per-column numbers for columns 1 to 13 match the
                // main export call for call. Columns 1 to 7 also reuse the same labels.
                report.WriteMergedHeader(1, 1, Resources.StringPool.ReadString(61376), Resources.StringPool.ReadString(92582), Resources.StringPool.ReadString(92582), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 2, Resources.StringPool.ReadString(1967), Resources.StringPool.ReadString(92587), Resources.StringPool.ReadString(92587), 0, "", true, 15, "");
                report.WriteMergedHeader(1, 3, Resources.StringPool.ReadString(12254), Resources.StringPool.ReadString(92592), Resources.StringPool.ReadString(92592), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 4, Resources.StringPool.ReadString(1976), Resources.StringPool.ReadString(92612), Resources.StringPool.ReadString(92612), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 5, Resources.StringPool.ReadString(18313), Resources.StringPool.ReadString(92617), Resources.StringPool.ReadString(92617), 0, "", true, 30, "");
                report.WriteMergedHeader(1, 6, Resources.StringPool.ReadString(1455), Resources.StringPool.ReadString(92622), Resources.StringPool.ReadString(92622), 0, "", true, 30, "");
                report.WriteMergedHeader(1, 7, Resources.StringPool.ReadString(99902), Resources.StringPool.ReadString(92627), Resources.StringPool.ReadString(92627), 0, "", true, 10, "");
                // From this column on, the labels come from different pool entries than in the
                // main export, while the range strings stay the same.
                report.WriteMergedHeader(1, 8, Resources.StringPool.ReadString(99917), Resources.StringPool.ReadString(92632), Resources.StringPool.ReadString(92632), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 9, Resources.StringPool.ReadString(1485), Resources.StringPool.ReadString(92637), Resources.StringPool.ReadString(92637), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 10, Resources.StringPool.ReadString(64263), Resources.StringPool.ReadString(92667), Resources.StringPool.ReadString(92667), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 11, Resources.StringPool.ReadString(65729), Resources.StringPool.ReadString(92672), Resources.StringPool.ReadString(92672), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 12, Resources.StringPool.ReadString(65746), Resources.StringPool.ReadString(92677), Resources.StringPool.ReadString(92677), 0, "", true, 10, "");
                report.WriteMergedHeader(1, 13, Resources.StringPool.ReadString(8063), Resources.StringPool.ReadString(92682), Resources.StringPool.ReadString(92682), 0, "", true, 10, "");
                // As in the main export, grid row i goes to sheet row i + 2, below the single
                // header row.
                int i = 0;

                // An empty warrantyGrid skips the loop, so the saved file holds only the header
                // row.
                while (i < warrantyGrid.RowCount)
                {
                    report.WriteCellWithFormat(i + 2, 1, warrantyGrid.Rows[i].Cells[0].Value.ToString(), Resources.StringPool.ReadString(92804) + (i + 2).ToString(), Resources.StringPool.ReadString(92804) + (i + 2).ToString(), "");
                    // Column 2 again carries pool string 6739 as its format argument, the same as
                    // in the main export.
                    report.WriteCellWithFormat(i + 2, 2, warrantyGrid.Rows[i].Cells[2].Value.ToString(), Resources.StringPool.ReadString(92807) + (i + 2).ToString(), Resources.StringPool.ReadString(92807) + (i + 2).ToString(), Resources.StringPool.ReadString(6739));
                    report.WriteCellWithFormat(i + 2, 3, warrantyGrid.Rows[i].Cells[3].Value.ToString(), Resources.StringPool.ReadString(92810) + (i + 2).ToString(), Resources.StringPool.ReadString(92810) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 4, warrantyGrid.Rows[i].Cells[4].Value.ToString(), Resources.StringPool.ReadString(92813) + (i + 2).ToString(), Resources.StringPool.ReadString(92813) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 5, warrantyGrid.Rows[i].Cells[5].Value.ToString(), Resources.StringPool.ReadString(92816) + (i + 2).ToString(), Resources.StringPool.ReadString(92816) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 6, warrantyGrid.Rows[i].Cells[6].Value.ToString(), Resources.StringPool.ReadString(61840) + (i + 2).ToString(), Resources.StringPool.ReadString(61840) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 7, warrantyGrid.Rows[i].Cells[7].Value.ToString(), Resources.StringPool.ReadString(92819) + (i + 2).ToString(), Resources.StringPool.ReadString(92819) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 8, warrantyGrid.Rows[i].Cells[8].Value.ToString(), Resources.StringPool.ReadString(92822) + (i + 2).ToString(), Resources.StringPool.ReadString(92822) + (i + 2).ToString(), "");
                    // Columns 9 and 10 pass pool string 93041 as the format argument. The main
                    // export passes an empty string for these two columns.
                    report.WriteCellWithFormat(i + 2, 9, warrantyGrid.Rows[i].Cells[9].Value.ToString(), Resources.StringPool.ReadString(92825) + (i + 2).ToString(), Resources.StringPool.ReadString(92825) + (i + 2).ToString(), Resources.StringPool.ReadString(93041));
                    report.WriteCellWithFormat(i + 2, 10, warrantyGrid.Rows[i].Cells[10].Value.ToString(), Resources.StringPool.ReadString(92828) + (i + 2).ToString(), Resources.StringPool.ReadString(92828) + (i + 2).ToString(), Resources.StringPool.ReadString(93041));
                    report.WriteCellWithFormat(i + 2, 11, warrantyGrid.Rows[i].Cells[11].Value.ToString(), Resources.StringPool.ReadString(92831) + (i + 2).ToString(), Resources.StringPool.ReadString(92831) + (i + 2).ToString(), "");
                    report.WriteCellWithFormat(i + 2, 12, warrantyGrid.Rows[i].Cells[12].Value.ToString(), Resources.StringPool.ReadString(92834) + (i + 2).ToString(), Resources.StringPool.ReadString(92834) + (i + 2).ToString(), "");
                    // Sheet column 13 reads grid cell 17 rather than cell 13, so grid cells 1 and
                    // 13 through 16 are not exported. The range string is the one column 13 uses
                    // in the main export.
                    report.WriteCellWithFormat(i + 2, 13, warrantyGrid.Rows[i].Cells[17].Value.ToString(), Resources.StringPool.ReadString(92837) + (i + 2).ToString(), Resources.StringPool.ReadString(92837) + (i + 2).ToString(), "");

                    i++;
                }

                // The closing sequence matches the main export: show, then save to the chosen
                // path, then release. An exception during the loop skips all three.
                report.ShowExcel();
                report.SaveWorkbook(saveFileDialog.FileName);
                report.ReleaseComObjects();
            }
        }
    }
}
