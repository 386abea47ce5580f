/*
 * Exports the rows of a data grid to a spreadsheet file through ExcelReport, for one of two grids
 * and its matching form totals. Each export asks for a target path and deletes any file already
 * there. It then writes a header row in row 1 and one sheet row per grid row from row 2 down.
 * Summary label/value pairs taken from text boxes go below the data after a two-row gap. The sheet
 * is hidden while it is filled and shown before saving, and COM objects are released last. The
 * click handler runs only the item export.
 */
using System.Windows.Forms;
using System.IO;
using Resources;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Writes ImportOrdersGrid to a 12-column sheet, followed by three summary rows built from
		/// creditTextBox, balanceTextBox and amountPaidBox.
		/// </summary>
		private void ExportInvoice()
		{
			// If the dialog is cancelled or closed, nothing is created, deleted or written.
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				FileInfo fileInfo = new FileInfo(saveFileDialog.FileName);
				// The existing file is removed before the workbook is built, so SaveWorkbook
				// writes to a free path. This happens before any Excel work, so a failed export
				// can still leave the old file deleted.
				if (fileInfo.Exists)
				{
					fileInfo.Delete();
				}
				// A new ExcelReport is made per export, and it is released at the end of this
				// block.
				ExcelReport createExcel = new ExcelReport();
				// The workbook stays hidden while cells are filled, and ShowExcel is only called
				// once every cell has been written.
				createExcel.HideExcel();
				// Row 1 gets one header per sheet column, 1 to 12, each text read from StringPool.
				// The two cell-reference arguments are the same pool string, so each header covers
				// a single cell.
				createExcel.WriteMergedHeader(1, 1, StringPool.ReadString(61376), StringPool.ReadString(92582), StringPool.ReadString(92582), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 2, StringPool.ReadString(1967), StringPool.ReadString(92587), StringPool.ReadString(92587), 0, "", true, 15, "");
				createExcel.WriteMergedHeader(1, 3, StringPool.ReadString(12254), StringPool.ReadString(92592), StringPool.ReadString(92592), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 4, StringPool.ReadString(1976), StringPool.ReadString(92612), StringPool.ReadString(92612), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 5, StringPool.ReadString(18313), StringPool.ReadString(92617), StringPool.ReadString(92617), 0, "", true, 30, "");
				createExcel.WriteMergedHeader(1, 6, StringPool.ReadString(1455), StringPool.ReadString(92622), StringPool.ReadString(92622), 0, "", true, 30, "");
				createExcel.WriteMergedHeader(1, 7, StringPool.ReadString(1472), StringPool.ReadString(92627), StringPool.ReadString(92627), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 8, StringPool.ReadString(17067), StringPool.ReadString(92632), StringPool.ReadString(92632), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 9, StringPool.ReadString(1490), StringPool.ReadString(92637), StringPool.ReadString(92637), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 10, StringPool.ReadString(1505), StringPool.ReadString(92667), StringPool.ReadString(92667), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 11, StringPool.ReadString(1526), StringPool.ReadString(92672), StringPool.ReadString(92672), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 12, StringPool.ReadString(64263), StringPool.ReadString(92677), StringPool.ReadString(92677), 0, "", true, 10, "");
				// Sheet row = grid row index + 2, because row 1 holds the headers. Grid row 0 goes
				// to sheet row 2, and with RowCount 3 the data fills rows 2–4.
				for (int i = 0; i < ImportOrdersGrid.RowCount; i++)
				{
					// The cell reference is a pool prefix with the sheet row number appended, and
					// the same text is passed twice. Each copied grid cell must hold a non-null
					// Value, because ToString is called on it directly.
					createExcel.WriteCellWithFormat(i + 2, 1, ImportOrdersGrid.Rows[i].Cells[0].Value.ToString(), StringPool.ReadString(92804) + (i + 2).ToString(), StringPool.ReadString(92804) + (i + 2).ToString(), "");
					// Grid column 1 is skipped, so sheet column 2 reads grid column 2. Only sheet
					// columns 2 and 8–11 pass a non-empty pool string as the last argument; the
					// other columns pass "".
					createExcel.WriteCellWithFormat(i + 2, 2, ImportOrdersGrid.Rows[i].Cells[2].Value.ToString(), StringPool.ReadString(92807) + (i + 2).ToString(), StringPool.ReadString(92807) + (i + 2).ToString(), StringPool.ReadString(6739));
					createExcel.WriteCellWithFormat(i + 2, 3, ImportOrdersGrid.Rows[i].Cells[3].Value.ToString(), StringPool.ReadString(92810) + (i + 2).ToString(), StringPool.ReadString(92810) + (i + 2).ToString(), "");
					createExcel.WriteCellWithFormat(i + 2, 4, ImportOrdersGrid.Rows[i].Cells[4].Value.ToString(), StringPool.ReadString(92813) + (i + 2).ToString(), StringPool.ReadString(92813) + (i + 2).ToString(), "");
					createExcel.WriteCellWithFormat(i + 2, 5, ImportOrdersGrid.Rows[i].Cells[5].Value.ToString(), StringPool.ReadString(92816) + (i + 2).ToString(), StringPool.ReadString(92816) + (i + 2).ToString(), "");
					createExcel.WriteCellWithFormat(i + 2, 6, ImportOrdersGrid.Rows[i].Cells[6].Value.ToString(), StringPool.ReadString(61840) + (i + 2).ToString(), StringPool.ReadString(61840) + (i + 2).ToString(), "");
					createExcel.WriteCellWithFormat(i + 2, 7, ImportOrdersGrid.Rows[i].Cells[7].Value.ToString(), StringPool.ReadString(92819) + (i + 2).ToString(), StringPool.ReadString(92819) + (i + 2).ToString(), "");
					createExcel.WriteCellWithFormat(i + 2, 8, ImportOrdersGrid.Rows[i].Cells[8].Value.ToString(), StringPool.ReadString(92822) + (i + 2).ToString(), StringPool.ReadString(92822) + (i + 2).ToString(), StringPool.ReadString(93041));
					createExcel.WriteCellWithFormat(i + 2, 9, ImportOrdersGrid.Rows[i].Cells[9].Value.ToString(), StringPool.ReadString(92825) + (i + 2).ToString(), StringPool.ReadString(92825) + (i + 2).ToString(), StringPool.ReadString(93041));
					createExcel.WriteCellWithFormat(i + 2, 10, ImportOrdersGrid.Rows[i].Cells[10].Value.ToString(), StringPool.ReadString(92828) + (i + 2).ToString(), StringPool.ReadString(92828) + (i + 2).ToString(), StringPool.ReadString(93041));
					createExcel.WriteCellWithFormat(i + 2, 11, ImportOrdersGrid.Rows[i].Cells[11].Value.ToString(), StringPool.ReadString(92831) + (i + 2).ToString(), StringPool.ReadString(92831) + (i + 2).ToString(), StringPool.ReadString(93041));
					// The last sheet column reads grid column 17, not 12, so grid columns 12–16
					// are left out of the export.
					createExcel.WriteCellWithFormat(i + 2, 12, ImportOrdersGrid.Rows[i].Cells[17].Value.ToString(), StringPool.ReadString(92834) + (i + 2).ToString(), StringPool.ReadString(92834) + (i + 2).ToString(), "");
				}
				// The summary starts at RowCount + 4, leaving two empty rows after the last data
				// row (RowCount + 1). With RowCount 3, data ends at row 4, rows 5–6 stay empty,
				// and the summary uses rows 7, 8 and 9.
				createExcel.WriteCellWithFormat(ImportOrdersGrid.RowCount + 4, 9, StringPool.ReadString(1922), StringPool.ReadString(92825) + (ImportOrdersGrid.RowCount + 4).ToString(), StringPool.ReadString(92825) + (ImportOrdersGrid.RowCount + 4).ToString(), "");
				// Text box values are written as typed, with no parsing. They use the same last
				// argument as data columns 8–11, and labels sit in column 9 with values in column
				// 10.
				createExcel.WriteCellWithFormat(ImportOrdersGrid.RowCount + 4, 10, this.creditTextBox.Text, StringPool.ReadString(92828) + (ImportOrdersGrid.RowCount + 4).ToString(), StringPool.ReadString(92828) + (ImportOrdersGrid.RowCount + 4).ToString(), StringPool.ReadString(93041));
				createExcel.WriteCellWithFormat(ImportOrdersGrid.RowCount + 5, 9, StringPool.ReadString(13183), StringPool.ReadString(92825) + (ImportOrdersGrid.RowCount + 5).ToString(), StringPool.ReadString(92825) + (ImportOrdersGrid.RowCount + 5).ToString(), "");
				createExcel.WriteCellWithFormat(ImportOrdersGrid.RowCount + 5, 10, this.balanceTextBox.Text, StringPool.ReadString(92828) + (ImportOrdersGrid.RowCount + 5).ToString(), StringPool.ReadString(92828) + (ImportOrdersGrid.RowCount + 5).ToString(), StringPool.ReadString(93041));
				createExcel.WriteCellWithFormat(ImportOrdersGrid.RowCount + 6, 9, StringPool.ReadString(100118), StringPool.ReadString(92825) + (ImportOrdersGrid.RowCount + 6).ToString(), StringPool.ReadString(92825) + (ImportOrdersGrid.RowCount + 6).ToString(), "");
				createExcel.WriteCellWithFormat(ImportOrdersGrid.RowCount + 6, 10, this.amountPaidBox.Text, StringPool.ReadString(92828) + (ImportOrdersGrid.RowCount + 6).ToString(), StringPool.ReadString(92828) + (ImportOrdersGrid.RowCount + 6).ToString(), StringPool.ReadString(93041));
				// ShowExcel comes before SaveWorkbook, so the user sees the workbook before it is
				// saved to the chosen path.
				createExcel.ShowExcel();
				createExcel.SaveWorkbook(saveFileDialog.FileName);
				// This must run after the save so the Excel objects held by this ExcelReport are
				// let go. Any call on createExcel after this point is outside the rules this
				// method keeps.
				createExcel.ReleaseComObjects();
			}
		}

		/// <summary>
		/// Same flow as ExportInvoice, but for orderGrid: 11 sheet columns and one summary row
		/// taken from amountBox.
		/// </summary>
		private void ExportItems()
		{
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				FileInfo fileInfo = new FileInfo(saveFileDialog.FileName);
				if (fileInfo.Exists)
				{
					fileInfo.Delete();
				}
				ExcelReport createExcel = new ExcelReport();
				createExcel.HideExcel();
				// The headers match ExportInvoice except that its column-5 header (pool entry
				// 18313) is left out. The later headers move one column left, and the width-style
				// number 30 moves with them to column 5.
				createExcel.WriteMergedHeader(1, 1, StringPool.ReadString(61376), StringPool.ReadString(92582), StringPool.ReadString(92582), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 2, StringPool.ReadString(1967), StringPool.ReadString(92587), StringPool.ReadString(92587), 0, "", true, 15, "");
				createExcel.WriteMergedHeader(1, 3, StringPool.ReadString(12254), StringPool.ReadString(92592), StringPool.ReadString(92592), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 4, StringPool.ReadString(1976), StringPool.ReadString(92612), StringPool.ReadString(92612), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 5, StringPool.ReadString(1455), StringPool.ReadString(92617), StringPool.ReadString(92617), 0, "", true, 30, "");
				createExcel.WriteMergedHeader(1, 6, StringPool.ReadString(1472), StringPool.ReadString(92622), StringPool.ReadString(92622), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 7, StringPool.ReadString(17067), StringPool.ReadString(92627), StringPool.ReadString(92627), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 8, StringPool.ReadString(1490), StringPool.ReadString(92632), StringPool.ReadString(92632), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 9, StringPool.ReadString(1505), StringPool.ReadString(92637), StringPool.ReadString(92637), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 10, StringPool.ReadString(1526), StringPool.ReadString(92667), StringPool.ReadString(92667), 0, "", true, 10, "");
				createExcel.WriteMergedHeader(1, 11, StringPool.ReadString(64263), StringPool.ReadString(92672), StringPool.ReadString(92672), 0, "", true, 10, "");
				// As in ExportInvoice, grid row i goes to sheet row i + 2.
				for (int i = 0; i < orderGrid.RowCount; i++)
				{
					createExcel.WriteCellWithFormat(i + 2, 1, orderGrid.Rows[i].Cells[0].Value.ToString(), StringPool.ReadString(92804) + (i + 2).ToString(), StringPool.ReadString(92804) + (i + 2).ToString(), "");
					// Grid column 1 is skipped here as well. In this method, sheet columns 2 and
					// 7–10 pass a non-empty pool string as the last argument.
					createExcel.WriteCellWithFormat(i + 2, 2, orderGrid.Rows[i].Cells[2].Value.ToString(), StringPool.ReadString(92807) + (i + 2).ToString(), StringPool.ReadString(92807) + (i + 2).ToString(), StringPool.ReadString(6739));
					createExcel.WriteCellWithFormat(i + 2, 3, orderGrid.Rows[i].Cells[3].Value.ToString(), StringPool.ReadString(92810) + (i + 2).ToString(), StringPool.ReadString(92810) + (i + 2).ToString(), "");
					createExcel.WriteCellWithFormat(i + 2, 4, orderGrid.Rows[i].Cells[4].Value.ToString(), StringPool.ReadString(92813) + (i + 2).ToString(), StringPool.ReadString(92813) + (i + 2).ToString(), "");
					createExcel.WriteCellWithFormat(i + 2, 5, orderGrid.Rows[i].Cells[5].Value.ToString(), StringPool.ReadString(92816) + (i + 2).ToString(), StringPool.ReadString(92816) + (i + 2).ToString(), "");
					createExcel.WriteCellWithFormat(i + 2, 6, orderGrid.Rows[i].Cells[6].Value.ToString(), StringPool.ReadString(61840) + (i + 2).ToString(), StringPool.ReadString(61840) + (i + 2).ToString(), "");
					createExcel.WriteCellWithFormat(i + 2, 7, orderGrid.Rows[i].Cells[7].Value.ToString(), StringPool.ReadString(92819) + (i + 2).ToString(), StringPool.ReadString(92819) + (i + 2).ToString(), StringPool.ReadString(93041));
					createExcel.WriteCellWithFormat(i + 2, 8, orderGrid.Rows[i].Cells[8].Value.ToString(), StringPool.ReadString(92822) + (i + 2).ToString(), StringPool.ReadString(92822) + (i + 2).ToString(), StringPool.ReadString(93041));
					createExcel.WriteCellWithFormat(i + 2, 9, orderGrid.Rows[i].Cells[9].Value.ToString(), StringPool.ReadString(92825) + (i + 2).ToString(), StringPool.ReadString(92825) + (i + 2).ToString(), StringPool.ReadString(93041));
					createExcel.WriteCellWithFormat(i + 2, 10, orderGrid.Rows[i].Cells[10].Value.ToString(), StringPool.ReadString(92828) + (i + 2).ToString(), StringPool.ReadString(92828) + (i + 2).ToString(), StringPool.ReadString(93041));
					// Sheet column 11 reads grid column 16, so grid columns 11–15 are not
					// exported.
					createExcel.WriteCellWithFormat(i + 2, 11, orderGrid.Rows[i].Cells[16].Value.ToString(), StringPool.ReadString(92831) + (i + 2).ToString(), StringPool.ReadString(92831) + (i + 2).ToString(), "");
				}
				// There is a single summary pair at row RowCount + 4, with the label in column 8
				// and amountBox's text in column 9. With RowCount 5, data fills rows 2–6 and the
				// pair goes in row 9.
				createExcel.WriteCellWithFormat(orderGrid.RowCount + 4, 8, StringPool.ReadString(100118), StringPool.ReadString(92822) + (orderGrid.RowCount + 4).ToString(), StringPool.ReadString(92822) + (orderGrid.RowCount + 4).ToString(), "");
				createExcel.WriteCellWithFormat(orderGrid.RowCount + 4, 9, this.amountBox.Text, StringPool.ReadString(92825) + (orderGrid.RowCount + 4).ToString(), StringPool.ReadString(92825) + (orderGrid.RowCount + 4).ToString(), StringPool.ReadString(93041));
				createExcel.ShowExcel();
				createExcel.SaveWorkbook(saveFileDialog.FileName);
				createExcel.ReleaseComObjects();
			}
		}

		/// <summary>
		/// The click handler runs ExportItems, so the orderGrid export is the one that runs here.
		/// </summary>
		private void OnSalesDebtExportClick(object sender, System.EventArgs e)
		{
			ExportItems();
		}
	}
}
