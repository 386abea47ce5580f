/*
 * Exports the rows of resultGrid2 to a spreadsheet file chosen by the user. It writes a fixed
 * header row, then copies one grid row per sheet row, and finally saves and releases the report
 * object. The order of steps matters: the existing file is deleted before writing, the sheet is
 * hidden while it is filled and shown before the save, and the report object is released only
 * after the save. Header text, cell-address prefixes and format strings all come from StringPool
 * rather than literals.
 */
using System.Windows.Forms;
using System.IO;
using Resources;
namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        private void ExportGrid()
        {
            // If the dialog returns anything other than OK, the method exits without creating a
            // report or touching any file.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(saveFileDialog.FileName);
                // Any file already at the chosen path is deleted first, so the later SaveWorkbook
                // call writes to a path where no file exists.
                if (fi.Exists)
                {
                    fi.Delete();
                }
                ExcelReport _exportExcel = new ExcelReport();
                // The report is hidden before the many cell writes below and shown again only
                // after the last row is written.
                _exportExcel.HideExcel();
                // Headers fill sheet row 1, columns 1 to 16. Each call passes the header text,
                // then the same StringPool string twice for its cell range, then the fixed
                // arguments 0, "" and true. The numeric argument before the final "" varies by
                // column: 10 for most columns, 15 for column 2, and 30 for columns 5 and 6.
                _exportExcel.WriteMergedHeader(1, 1, StringPool.ReadString(61376), StringPool.ReadString(92582), StringPool.ReadString(92582), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 2, StringPool.ReadString(1967), StringPool.ReadString(92587), StringPool.ReadString(92587), 0, "", true, 15, "");
                _exportExcel.WriteMergedHeader(1, 3, StringPool.ReadString(12254), StringPool.ReadString(92592), StringPool.ReadString(92592), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 4, StringPool.ReadString(1976), StringPool.ReadString(92612), StringPool.ReadString(92612), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 5, StringPool.ReadString(18313), StringPool.ReadString(92617), StringPool.ReadString(92617), 0, "", true, 30, "");
                _exportExcel.WriteMergedHeader(1, 6, StringPool.ReadString(1455), StringPool.ReadString(92622), StringPool.ReadString(92622), 0, "", true, 30, "");
                _exportExcel.WriteMergedHeader(1, 7, StringPool.ReadString(99902), StringPool.ReadString(92627), StringPool.ReadString(92627), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 8, StringPool.ReadString(99917), StringPool.ReadString(92632), StringPool.ReadString(92632), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 9, StringPool.ReadString(1485), StringPool.ReadString(92637), StringPool.ReadString(92637), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 10, StringPool.ReadString(99936), StringPool.ReadString(92667), StringPool.ReadString(92667), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 11, StringPool.ReadString(64263), StringPool.ReadString(92672), StringPool.ReadString(92672), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 12, StringPool.ReadString(99961), StringPool.ReadString(92677), StringPool.ReadString(92677), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 13, StringPool.ReadString(50232), StringPool.ReadString(92682), StringPool.ReadString(92682), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 14, StringPool.ReadString(65729), StringPool.ReadString(92702), StringPool.ReadString(92702), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 15, StringPool.ReadString(65746), StringPool.ReadString(99978), StringPool.ReadString(99978), 0, "", true, 10, "");
                _exportExcel.WriteMergedHeader(1, 16, StringPool.ReadString(8063), StringPool.ReadString(99983), StringPool.ReadString(99983), 0, "", true, 10, "");
                // Grid row i goes to sheet row i + 2, because row 1 holds the headers. An empty
                // grid yields a sheet with only the header row.
                for (int i = 0; i < resultGrid2.RowCount; i++)
                {
                    // Each cell address is a StringPool prefix joined to the sheet row number, so
                    // grid row 0 writes to sheet row 2 with the address prefix plus "2". The same
                    // address is passed twice, matching the header calls. Sheet column 1 takes
                    // grid cell 0, and grid cell 1 is never exported.
                    _exportExcel.WriteCellWithFormat(i + 2, 1, resultGrid2.Rows[i].Cells[0].Value.ToString(), StringPool.ReadString(92804) + (i + 2).ToString(), StringPool.ReadString(92804) + (i + 2).ToString(), "");
                    // Column 2 is the first column to pass a non-empty last argument. Most other
                    // columns pass "".
                    _exportExcel.WriteCellWithFormat(i + 2, 2, resultGrid2.Rows[i].Cells[2].Value.ToString(), StringPool.ReadString(92807) + (i + 2).ToString(), StringPool.ReadString(92807) + (i + 2).ToString(), StringPool.ReadString(6739));
                    _exportExcel.WriteCellWithFormat(i + 2, 3, resultGrid2.Rows[i].Cells[3].Value.ToString(), StringPool.ReadString(92810) + (i + 2).ToString(), StringPool.ReadString(92810) + (i + 2).ToString(), "");
                    _exportExcel.WriteCellWithFormat(i + 2, 4, resultGrid2.Rows[i].Cells[4].Value.ToString(), StringPool.ReadString(92813) + (i + 2).ToString(), StringPool.ReadString(92813) + (i + 2).ToString(), "");
                    _exportExcel.WriteCellWithFormat(i + 2, 5, resultGrid2.Rows[i].Cells[5].Value.ToString(), StringPool.ReadString(92816) + (i + 2).ToString(), StringPool.ReadString(92816) + (i + 2).ToString(), "");
                    _exportExcel.WriteCellWithFormat(i + 2, 6, resultGrid2.Rows[i].Cells[6].Value.ToString(), StringPool.ReadString(61840) + (i + 2).ToString(), StringPool.ReadString(61840) + (i + 2).ToString(), "");
                    _exportExcel.WriteCellWithFormat(i + 2, 7, resultGrid2.Rows[i].Cells[7].Value.ToString(), StringPool.ReadString(92819) + (i + 2).ToString(), StringPool.ReadString(92819) + (i + 2).ToString(), "");
                    _exportExcel.WriteCellWithFormat(i + 2, 8, resultGrid2.Rows[i].Cells[8].Value.ToString(), StringPool.ReadString(92822) + (i + 2).ToString(), StringPool.ReadString(92822) + (i + 2).ToString(), "");
                    // Columns 9 and 10 share the same last argument, StringPool entry 93041.
                    _exportExcel.WriteCellWithFormat(i + 2, 9, resultGrid2.Rows[i].Cells[9].Value.ToString(), StringPool.ReadString(92825) + (i + 2).ToString(), StringPool.ReadString(92825) + (i + 2).ToString(), StringPool.ReadString(93041));
                    _exportExcel.WriteCellWithFormat(i + 2, 10, resultGrid2.Rows[i].Cells[10].Value.ToString(), StringPool.ReadString(92828) + (i + 2).ToString(), StringPool.ReadString(92828) + (i + 2).ToString(), StringPool.ReadString(93041));
                    _exportExcel.WriteCellWithFormat(i + 2, 11, resultGrid2.Rows[i].Cells[11].Value.ToString(), StringPool.ReadString(92831) + (i + 2).ToString(), StringPool.ReadString(92831) + (i + 2).ToString(), "");
                    _exportExcel.WriteCellWithFormat(i + 2, 12, resultGrid2.Rows[i].Cells[12].Value.ToString(), StringPool.ReadString(92834) + (i + 2).ToString(), StringPool.ReadString(92834) + (i + 2).ToString(), "");
                    _exportExcel.WriteCellWithFormat(i + 2, 13, resultGrid2.Rows[i].Cells[13].Value.ToString(), StringPool.ReadString(92837) + (i + 2).ToString(), StringPool.ReadString(92837) + (i + 2).ToString(), "");
                    _exportExcel.WriteCellWithFormat(i + 2, 14, resultGrid2.Rows[i].Cells[14].Value.ToString(), StringPool.ReadString(92840) + (i + 2).ToString(), StringPool.ReadString(92840) + (i + 2).ToString(), "");
                    _exportExcel.WriteCellWithFormat(i + 2, 15, resultGrid2.Rows[i].Cells[15].Value.ToString(), StringPool.ReadString(99988) + (i + 2).ToString(), StringPool.ReadString(99988) + (i + 2).ToString(), "");
                    // Sheet column 16 takes grid cell 20, so grid cells 16 to 19 are skipped.
                    // Exported grid cells are therefore 0, 2 to 15, and 20.
                    _exportExcel.WriteCellWithFormat(i + 2, 16, resultGrid2.Rows[i].Cells[20].Value.ToString(), StringPool.ReadString(99991) + (i + 2).ToString(), StringPool.ReadString(99991) + (i + 2).ToString(), "");
                }
                // The report is made visible again before saving, which reverses the HideExcel
                // call made before writing.
                _exportExcel.ShowExcel();
                _exportExcel.SaveWorkbook(saveFileDialog.FileName);
                // Releasing comes last because SaveWorkbook still needs the report object. The
                // object is not used after this call.
                _exportExcel.ReleaseComObjects();
            }
        }
    }
}
