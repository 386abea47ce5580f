/*
 * Builds Excel workbooks from grids on this form and saves them to the path picked in
 * saveFileDialog. Both methods run the same sequence on a Resources.ExcelReport. They delete any
 * file already at the path, hide Excel, and write headers in row 1 and one sheet row per grid row
 * from row 2. They then write a total block a few rows below the data, show Excel, save, and
 * release the report's COM objects. ExportToFile copies a fixed set of SalesDetailGrid columns,
 * laid out by comparing str_quanlybanhang with a pooled string. ExportReportGrid takes its grid
 * and total control from the clicked button and copies every visible column.
 */
using System.Windows.Forms;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using Resources;
using System.Data.SqlClient;
using System.Management;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Exports SalesDetailGrid with one of two hard-coded layouts. The sheet column numbers,
        /// grid cell indexes and address prefixes must stay in step when a column is added or
        /// moved.
        /// </summary>
        private void ExportToFile()
        {
            // Cancelling the dialog leaves the method without creating any workbook.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                System.IO.FileInfo fileInfo;
                // The first branch writes 11 sheet columns and one total pair; the else branch
                // writes 12 columns and three label/value pairs.
                if (str_quanlybanhang == StringPool.ReadString(1870))
                {
                    // Any file already at the chosen path is deleted before the workbook is built
                    // and later saved under that name.
                    fileInfo = new System.IO.FileInfo(saveFileDialog.FileName);
                    if (fileInfo.Exists)
                    {
                        fileInfo.Delete();
                    }
                    Resources.ExcelReport dt = new Resources.ExcelReport();
                    // Excel is hidden while the cells are written and only shown after the last
                    // write, just before saving.
                    dt.HideExcel();
                    // Each header goes in row 1 at the given sheet column, with a pooled text, a
                    // start/end address pair and a numeric argument that is 10 for most columns,
                    // 15 for column 2 and 30 for column 5.
                    dt.WriteMergedHeader(1, 1, StringPool.ReadString(61376), StringPool.ReadString(92582), StringPool.ReadString(92582), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 2, StringPool.ReadString(1967), StringPool.ReadString(92587), StringPool.ReadString(92587), 0, "", true, 15, "");
                    dt.WriteMergedHeader(1, 3, StringPool.ReadString(12254), StringPool.ReadString(92592), StringPool.ReadString(92592), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 4, StringPool.ReadString(1976), StringPool.ReadString(92612), StringPool.ReadString(92612), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 5, StringPool.ReadString(1455), StringPool.ReadString(92617), StringPool.ReadString(92617), 0, "", true, 30, "");
                    dt.WriteMergedHeader(1, 6, StringPool.ReadString(1472), StringPool.ReadString(92622), StringPool.ReadString(92622), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 7, StringPool.ReadString(17067), StringPool.ReadString(92627), StringPool.ReadString(92627), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 8, StringPool.ReadString(1490), StringPool.ReadString(92632), StringPool.ReadString(92632), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 9, StringPool.ReadString(1505), StringPool.ReadString(92637), StringPool.ReadString(92637), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 10, StringPool.ReadString(1526), StringPool.ReadString(92667), StringPool.ReadString(92667), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 11, StringPool.ReadString(64263), StringPool.ReadString(92672), StringPool.ReadString(92672), 0, "", true, 10, "");
                    int j;
                    // Grid row j becomes sheet row j + 2 because row 1 holds the headers. For
                    // example, grid row 0 is written to row 2 at the address formed by the
                    // column's pooled prefix plus "2".
                    for (j = 0; j < SalesDetailGrid.RowCount; j++)
                    {
                        // Value.ToString() is called directly, so every exported cell in every
                        // grid row must hold a non-null value.
                        dt.WriteCellWithFormat(j + 2, 1, SalesDetailGrid.Rows[j].Cells[0].Value.ToString(), StringPool.ReadString(92804) + (j + 2).ToString(), StringPool.ReadString(92804) + (j + 2).ToString(), "");
                        // Only this column and the numeric columns 8 to 11 pass a non-empty last
                        // argument; the others pass "".
                        dt.WriteCellWithFormat(j + 2, 2, SalesDetailGrid.Rows[j].Cells[2].Value.ToString(), StringPool.ReadString(92807) + (j + 2).ToString(), StringPool.ReadString(92807) + (j + 2).ToString(), StringPool.ReadString(6739));
                        dt.WriteCellWithFormat(j + 2, 3, SalesDetailGrid.Rows[j].Cells[3].Value.ToString(), StringPool.ReadString(92810) + (j + 2).ToString(), StringPool.ReadString(92810) + (j + 2).ToString(), "");
                        dt.WriteCellWithFormat(j + 2, 4, SalesDetailGrid.Rows[j].Cells[4].Value.ToString(), StringPool.ReadString(92813) + (j + 2).ToString(), StringPool.ReadString(92813) + (j + 2).ToString(), "");
                        // In this layout grid cells 1 and 5 are not exported, so sheet column 5
                        // takes grid cell 6 and later columns shift by one.
                        dt.WriteCellWithFormat(j + 2, 5, SalesDetailGrid.Rows[j].Cells[6].Value.ToString(), StringPool.ReadString(92816) + (j + 2).ToString(), StringPool.ReadString(92816) + (j + 2).ToString(), "");
                        dt.WriteCellWithFormat(j + 2, 6, SalesDetailGrid.Rows[j].Cells[7].Value.ToString(), StringPool.ReadString(61840) + (j + 2).ToString(), StringPool.ReadString(61840) + (j + 2).ToString(), "");
                        dt.WriteCellWithFormat(j + 2, 7, SalesDetailGrid.Rows[j].Cells[8].Value.ToString(), StringPool.ReadString(92819) + (j + 2).ToString(), StringPool.ReadString(92819) + (j + 2).ToString(), "");
                        dt.WriteCellWithFormat(j + 2, 8, SalesDetailGrid.Rows[j].Cells[9].Value.ToString(), StringPool.ReadString(92822) + (j + 2).ToString(), StringPool.ReadString(92822) + (j + 2).ToString(), StringPool.ReadString(93041));
                        dt.WriteCellWithFormat(j + 2, 9, SalesDetailGrid.Rows[j].Cells[10].Value.ToString(), StringPool.ReadString(92825) + (j + 2).ToString(), StringPool.ReadString(92825) + (j + 2).ToString(), StringPool.ReadString(93041));
                        dt.WriteCellWithFormat(j + 2, 10, SalesDetailGrid.Rows[j].Cells[11].Value.ToString(), StringPool.ReadString(92828) + (j + 2).ToString(), StringPool.ReadString(92828) + (j + 2).ToString(), StringPool.ReadString(93041));
                        // The last sheet column comes from grid cell 17, skipping cells 12 to 16.
                        dt.WriteCellWithFormat(j + 2, 11, SalesDetailGrid.Rows[j].Cells[17].Value.ToString(), StringPool.ReadString(92831) + (j + 2).ToString(), StringPool.ReadString(92831) + (j + 2).ToString(), StringPool.ReadString(93041));
                    }
                    // The total sits at RowCount + 4, leaving two empty rows under the data. With
                    // 5 grid rows, data fills rows 2 to 6 and the total row is 9. The label goes
                    // in column 8 and the value from codeTextBox2 in column 9. An empty grid puts
                    // the total on row 4.
                    dt.WriteCellWithFormat(SalesDetailGrid.RowCount + 4, 8, StringPool.ReadString(1922), StringPool.ReadString(92822) + (SalesDetailGrid.RowCount + 4).ToString(), StringPool.ReadString(92822) + (SalesDetailGrid.RowCount + 4).ToString(), "");
                    dt.WriteCellWithFormat(SalesDetailGrid.RowCount + 4, 9, codeTextBox2.Text, StringPool.ReadString(92825) + (SalesDetailGrid.RowCount + 4).ToString(), StringPool.ReadString(92825) + (SalesDetailGrid.RowCount + 4).ToString(), StringPool.ReadString(93041));
                    // The report is shown, then saved, and its COM objects are released last, once
                    // nothing more is written to it.
                    dt.ShowExcel();
                    dt.SaveWorkbook(saveFileDialog.FileName);
                    dt.ReleaseComObjects();
                }
                else
                {
                    // This branch repeats the first one's file deletion and Excel setup but uses a
                    // 12-column layout.
                    fileInfo = new System.IO.FileInfo(saveFileDialog.FileName);
                    if (fileInfo.Exists)
                    {
                        fileInfo.Delete();
                    }
                    Resources.ExcelReport dt = new Resources.ExcelReport();
                    dt.HideExcel();
                    dt.WriteMergedHeader(1, 1, StringPool.ReadString(61376), StringPool.ReadString(92582), StringPool.ReadString(92582), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 2, StringPool.ReadString(1967), StringPool.ReadString(92587), StringPool.ReadString(92587), 0, "", true, 15, "");
                    dt.WriteMergedHeader(1, 3, StringPool.ReadString(12254), StringPool.ReadString(92592), StringPool.ReadString(92592), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 4, StringPool.ReadString(1976), StringPool.ReadString(92612), StringPool.ReadString(92612), 0, "", true, 10, "");
                    // An extra header is inserted at column 5 here, so the headers that were in
                    // columns 5 to 11 in the first branch move one column to the right.
                    dt.WriteMergedHeader(1, 5, StringPool.ReadString(18313), StringPool.ReadString(92617), StringPool.ReadString(92617), 0, "", true, 30, "");
                    dt.WriteMergedHeader(1, 6, StringPool.ReadString(1455), StringPool.ReadString(92622), StringPool.ReadString(92622), 0, "", true, 30, "");
                    dt.WriteMergedHeader(1, 7, StringPool.ReadString(1472), StringPool.ReadString(92627), StringPool.ReadString(92627), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 8, StringPool.ReadString(17067), StringPool.ReadString(92632), StringPool.ReadString(92632), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 9, StringPool.ReadString(1490), StringPool.ReadString(92637), StringPool.ReadString(92637), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 10, StringPool.ReadString(1505), StringPool.ReadString(92667), StringPool.ReadString(92667), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 11, StringPool.ReadString(1526), StringPool.ReadString(92672), StringPool.ReadString(92672), 0, "", true, 10, "");
                    dt.WriteMergedHeader(1, 12, StringPool.ReadString(64263), StringPool.ReadString(92677), StringPool.ReadString(92677), 0, "", true, 10, "");
                    int j;
                    for (j = 0; j < SalesDetailGrid.RowCount; j++)
                    {
                        dt.WriteCellWithFormat(j + 2, 1, SalesDetailGrid.Rows[j].Cells[0].Value.ToString(), StringPool.ReadString(92804) + (j + 2).ToString(), StringPool.ReadString(92804) + (j + 2).ToString(), "");
                        dt.WriteCellWithFormat(j + 2, 2, SalesDetailGrid.Rows[j].Cells[2].Value.ToString(), StringPool.ReadString(92807) + (j + 2).ToString(), StringPool.ReadString(92807) + (j + 2).ToString(), StringPool.ReadString(6739));
                        dt.WriteCellWithFormat(j + 2, 3, SalesDetailGrid.Rows[j].Cells[3].Value.ToString(), StringPool.ReadString(92810) + (j + 2).ToString(), StringPool.ReadString(92810) + (j + 2).ToString(), "");
                        dt.WriteCellWithFormat(j + 2, 4, SalesDetailGrid.Rows[j].Cells[4].Value.ToString(), StringPool.ReadString(92813) + (j + 2).ToString(), StringPool.ReadString(92813) + (j + 2).ToString(), "");
                        // Unlike the first branch, grid cell 5 is exported, so sheet columns 5 to
                        // 11 take grid cells 5 to 11 in order.
                        dt.WriteCellWithFormat(j + 2, 5, SalesDetailGrid.Rows[j].Cells[5].Value.ToString(), StringPool.ReadString(92816) + (j + 2).ToString(), StringPool.ReadString(92816) + (j + 2).ToString(), "");
                        dt.WriteCellWithFormat(j + 2, 6, SalesDetailGrid.Rows[j].Cells[6].Value.ToString(), StringPool.ReadString(61840) + (j + 2).ToString(), StringPool.ReadString(61840) + (j + 2).ToString(), "");
                        dt.WriteCellWithFormat(j + 2, 7, SalesDetailGrid.Rows[j].Cells[7].Value.ToString(), StringPool.ReadString(92819) + (j + 2).ToString(), StringPool.ReadString(92819) + (j + 2).ToString(), "");
                        dt.WriteCellWithFormat(j + 2, 8, SalesDetailGrid.Rows[j].Cells[8].Value.ToString(), StringPool.ReadString(92822) + (j + 2).ToString(), StringPool.ReadString(92822) + (j + 2).ToString(), StringPool.ReadString(93041));
                        dt.WriteCellWithFormat(j + 2, 9, SalesDetailGrid.Rows[j].Cells[9].Value.ToString(), StringPool.ReadString(92825) + (j + 2).ToString(), StringPool.ReadString(92825) + (j + 2).ToString(), StringPool.ReadString(93041));
                        dt.WriteCellWithFormat(j + 2, 10, SalesDetailGrid.Rows[j].Cells[10].Value.ToString(), StringPool.ReadString(92828) + (j + 2).ToString(), StringPool.ReadString(92828) + (j + 2).ToString(), StringPool.ReadString(93041));
                        dt.WriteCellWithFormat(j + 2, 11, SalesDetailGrid.Rows[j].Cells[11].Value.ToString(), StringPool.ReadString(92831) + (j + 2).ToString(), StringPool.ReadString(92831) + (j + 2).ToString(), StringPool.ReadString(93041));
                        // Grid cell 17 lands in column 12 with an empty last argument, while
                        // columns 8 to 11 carry the numeric one.
                        dt.WriteCellWithFormat(j + 2, 12, SalesDetailGrid.Rows[j].Cells[17].Value.ToString(), StringPool.ReadString(92834) + (j + 2).ToString(), StringPool.ReadString(92834) + (j + 2).ToString(), "");
                    }
                    // The total pair moves to columns 9 and 10 because the data block is one
                    // column wider than in the first branch.
                    dt.WriteCellWithFormat(SalesDetailGrid.RowCount + 4, 9, StringPool.ReadString(1922), StringPool.ReadString(92825) + (SalesDetailGrid.RowCount + 4).ToString(), StringPool.ReadString(92825) + (SalesDetailGrid.RowCount + 4).ToString(), "");
                    dt.WriteCellWithFormat(SalesDetailGrid.RowCount + 4, 10, codeTextBox2.Text, StringPool.ReadString(92828) + (SalesDetailGrid.RowCount + 4).ToString(), StringPool.ReadString(92828) + (SalesDetailGrid.RowCount + 4).ToString(), StringPool.ReadString(93041));
                    // Two more label/value pairs follow on consecutive rows. With 5 grid rows they
                    // land on rows 10 and 11, with values from balanceBox and nameTextBox.
                    dt.WriteCellWithFormat(SalesDetailGrid.RowCount + 5, 9, StringPool.ReadString(13183), StringPool.ReadString(92825) + (SalesDetailGrid.RowCount + 5).ToString(), StringPool.ReadString(92825) + (SalesDetailGrid.RowCount + 5).ToString(), "");
                    dt.WriteCellWithFormat(SalesDetailGrid.RowCount + 5, 10, balanceBox.Text, StringPool.ReadString(92828) + (SalesDetailGrid.RowCount + 5).ToString(), StringPool.ReadString(92828) + (SalesDetailGrid.RowCount + 5).ToString(), StringPool.ReadString(93041));
                    dt.WriteCellWithFormat(SalesDetailGrid.RowCount + 6, 9, StringPool.ReadString(100118), StringPool.ReadString(92825) + (SalesDetailGrid.RowCount + 6).ToString(), StringPool.ReadString(92825) + (SalesDetailGrid.RowCount + 6).ToString(), "");
                    dt.WriteCellWithFormat(SalesDetailGrid.RowCount + 6, 10, nameTextBox.Text, StringPool.ReadString(92828) + (SalesDetailGrid.RowCount + 6).ToString(), StringPool.ReadString(92828) + (SalesDetailGrid.RowCount + 6).ToString(), StringPool.ReadString(93041));
                    dt.ShowExcel();
                    dt.SaveWorkbook(saveFileDialog.FileName);
                    // The COM objects are released only after the save, in the same order as the
                    // first branch.
                    dt.ReleaseComObjects();
                }
            }
        }

        // The statistics screens' "Xuất Excel": the report grid as shown (its visible columns), then its total.
        private void ExportReportGrid(object sender, System.EventArgs e)
        {
            // reportGrid4 and totalTextBox are the defaults, used when the sender is none of the
            // listed buttons and the combo-box test also fails.
            DataGridView grid = reportGrid4;
            Control total = totalTextBox;
            // Each button maps to one grid and one control whose Text becomes the total. The final
            // else-if checks cb_thongkeCommand only when the sender matched no button.
            if (sender == btnRevenueExcel) { grid = reportGrid; total = totalTextBox3; }
            else if (sender == btnStatsCustomerExcel) { grid = dgvSummary; total = txtSummaryTotal; }
            else if (sender == btnStatsProductExcel) { grid = dgvDetail; total = txtDetailTotal; }
            else if (sender == btnStatsStaffExcel) { grid = dataGridView4; total = label161; }
            else if (sender == btnProfitProductExcel) { grid = reportGrid2; total = totalTextBox5; }
            else if (sender == btnProfitCustomerExcel) { grid = typeResultGrid; total = typeTotalBox; }
            else if (sender == btnProfitStaffExcel) { grid = resultGrid; total = totalBox; }
            else if (cb_thongkeCommand.SelectedIndex == 2) { grid = dgv_thongke; total = lbl_thongke_tongtien; }
            // An empty grid shows a message and returns before the save dialog opens, so no file
            // is deleted or created.
            if (grid.RowCount == 0)
            {
                ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                return;
            }
            // Cancelling the dialog skips the export entirely; nothing has been changed on disk at
            // that point.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Any existing file at the chosen path is removed before the workbook is built and
                // saved there.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(saveFileDialog.FileName);
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }
                Resources.ExcelReport dt = new Resources.ExcelReport();
                dt.HideExcel();
                // c counts the visible columns written so far and doubles as the 1-based sheet
                // column. cell keeps the letter of the last visible column, which the total row
                // reuses after the loop.
                int c = 0;
                string cell = "";
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    // Hidden columns take no sheet column or letter, so the sheet holds the
                    // visible columns packed together in the order of grid.Columns.
                    if (!column.Visible)
                    {
                        continue;
                    }
                    // The letter is taken before c is incremented. If column 0 is hidden and
                    // columns 1 and 2 are visible, they become letters A and B in sheet columns 1
                    // and 2.
                    cell = ((char)('A' + c)).ToString();
                    c++;
                    // The header text is the grid's own HeaderText, written at row 1 of the
                    // column's letter.
                    dt.WriteMergedHeader(1, c, column.HeaderText, cell + "1", cell + "1", 0, "", true, 15, "");
                    for (int j = 0; j < grid.RowCount; j++)
                    {
                        // FormattedValue exports the text as the grid displays it.
                        // Convert.ToString turns a null formatted value into an empty string, so
                        // empty cells do not throw here.
                        dt.WriteCellWithFormat(j + 2, c, System.Convert.ToString(grid.Rows[j].Cells[column.Index].FormattedValue), cell + (j + 2).ToString(), cell + (j + 2).ToString(), "");
                    }
                }
                // The label goes one column left of the last visible column, in row RowCount + 3.
                // With 4 visible columns and 10 rows, c is 4, the label cell is C13 and the total
                // cell is D13. Data ends on row 11, and row 12 stays blank.
                string label = ((char)('A' + c - 2)).ToString() + (grid.RowCount + 3).ToString();
                // Writing the label in column c - 1 keeps it directly beside the total value in
                // column c.
                dt.WriteCellWithFormat(grid.RowCount + 3, c - 1, StringPool.ReadString(1922), label, label, "");
                // total.Text is written as shown in the control, using the same last argument that
                // ExportToFile uses for its numeric columns.
                dt.WriteCellWithFormat(grid.RowCount + 3, c, total.Text, cell + (grid.RowCount + 3).ToString(), cell + (grid.RowCount + 3).ToString(), StringPool.ReadString(93041));
                dt.ShowExcel();
                dt.SaveWorkbook(saveFileDialog.FileName);
                // COM objects are released after the save, as in ExportToFile, so the workbook is
                // fully written before the Excel references are dropped.
                dt.ReleaseComObjects();
            }
        }
    }
}
