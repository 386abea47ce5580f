/*
 * Context-menu handlers for the form's order grid (orderGrid) and cart grid (CartGrid). Each menu
 * opens only when the grid's current row is selected, and closing the menu clears that selection.
 * A right-click on a cart cell selects its row, so the cart menu will open. The order-grid actions
 * open dialogs keyed on cells 13 and 14 of the current row, then reload the report through
 * LoadReport2 when bool_refresh is set after the dialog closes. The print action totals the marked
 * rows.
 */
using System;
using System.ComponentModel;
using System.Media;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		private void OnPaymentClick2(object sender, EventArgs e)
		{
			// Without the update permission flag the handler only shows a message and opens no
			// dialog.
			if (!bool_ManHinh_BanHang_CapNhatCongNo)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				return;
			}
			try
			{
				// An empty cell 17, or one matching the pooled string, blocks payment. A null
				// current row or cell throws and lands in the catch below.
				if (orderGrid.CurrentRow.Cells[17].Value.ToString() == "" || orderGrid.CurrentRow.Cells[17].Value.ToString() == Resources.StringPool.ReadString(1377))
				{
					ShowMessageDialog(Resources.StringPool.ReadString(70416), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
				}
				else
				{
					ThanhToan thanhToan = new ThanhToan(orderGrid.CurrentRow.Cells[13].Value.ToString(), orderGrid.CurrentRow.Cells[14].Value.ToString());
					thanhToan.ShowDialog();
					if (bool_refresh)
					{
						LoadReport2();
					}
					// The flag is reset after every dialog, so a later dialog does not trigger a
					// stale reload.
					bool_refresh = false;
				}
			}
			catch
			{
				ShowMessageDialog(Resources.StringPool.ReadString(70380), "", "", "", "", "", Resources.StringPool.ReadString(2203), 200, 147, false);
			}
		}

		private void OnNoteClick(object sender, EventArgs e)
		{
			GhiChu ghiChu = new GhiChu(orderGrid.CurrentRow.Cells[13].Value.ToString(), 0);
			ghiChu.ShowDialog();
			if (bool_refresh)
			{
				LoadReport2();
			}
			bool_refresh = false;
		}

		private void OnPrintReportClick(object sender, EventArgs e)
		{
			bool useComputedTotal = false;
			string orderId = "";
			int num = 0;
			long num2 = 0L;
			long num3 = 0L;
			// rowIndex and splitParts are form fields that this loop reuses as scratch state.
			rowIndex = 0;
			while (rowIndex < orderGrid.RowCount)
			{
				try
				{
					if (orderGrid.Rows[rowIndex].Cells[12].Value.ToString() == Resources.StringPool.ReadString(2031))
					{
						splitParts = orderGrid.Rows[rowIndex].Cells[11].Value.ToString().Split('#');
						orderId = orderGrid.Rows[rowIndex].Cells[13].Value.ToString();
						// The row is counted before its amount is parsed, so a row that fails
						// parsing still counts but adds nothing to num2.
						num++;
						try
						{
							string status = orderGrid.Rows[rowIndex].Cells[14].Value.ToString();
							if (status == Resources.StringPool.ReadString(63473))
							{
								useComputedTotal = true;
							}
							else if (status == Resources.StringPool.ReadString(71907))
							{
								num2 -= Convert.ToInt64(splitParts[0].ToString().Replace(Resources.StringPool.ReadString(1765), ""));
							}
							else
							{
								// Example: first '#' parts of 500 and 300 are added and 200 on a
								// subtracting status is removed, giving num2 = 600.
								num2 += Convert.ToInt64(splitParts[0].ToString().Replace(Resources.StringPool.ReadString(1765), ""));
							}
						}
						catch
						{
						}
					}
				}
				catch
				{
				}
				rowIndex++;
			}
			if (num == 0)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(70380), "", "", "", "", "", Resources.StringPool.ReadString(2203), 200, 147, false);
				return;
			}
			// With exactly one marked row, orderId holds that row's id, and a single-order print
			// replaces the summary.
			if (num == 1)
			{
				Print print = new Print(orderId.Replace(Resources.StringPool.ReadString(2580), ""));
				print.ShowDialog();
				return;
			}
			if (useComputedTotal)
			{
				num3 = ComputeTotal();
			}
			else
			{
				// Continuing the example, an amountBox value of 100 gives num3 = 600 - 100 = 500.
				num3 = num2 - Convert.ToInt64(amountBox.Text.Replace(Resources.StringPool.ReadString(1765), ""));
			}
			Print print2 = new Print(amountTextBox.Text, orderGrid, FormatAmount(num2.ToString()), FormatAmount(num3.ToString()), amountBox.Text);
			print2.ShowDialog();
		}

		private void OnSalesGridMenuOpening(object sender, CancelEventArgs e)
		{
			try
			{
				if (!orderGrid.CurrentRow.Selected)
				{
					e.Cancel = true;
				}
			}
			catch
			{
				e.Cancel = true;
			}
		}

		private void OnSalesGridMenuClosed(object sender, ToolStripDropDownClosingEventArgs e)
		{
			try
			{
				orderGrid.ClearSelection();
				orderGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
		}

		private void OnItemGridCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					// Selecting the right-clicked row here lets OnItemGridMenuOpening pass its
					// selected-row check.
					PriceTextBox.Text = CartGrid.Rows[e.RowIndex].Cells[3].Value.ToString();
					CartGrid.CurrentCell = CartGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
					CartGrid.Rows[e.RowIndex].Selected = true;
					CartGrid.Focus();
				}
			}
			catch
			{
			}
		}

		private void OnItemGridMenuOpening(object sender, CancelEventArgs e)
		{
			try
			{
				if (!CartGrid.CurrentRow.Selected)
				{
					e.Cancel = true;
				}
			}
			catch
			{
				e.Cancel = true;
			}
		}

		private void OnItemGridMenuClosed(object sender, ToolStripDropDownClosingEventArgs e)
		{
			try
			{
				CartGrid.ClearSelection();
				CartGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
		}
	}
}
