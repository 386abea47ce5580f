/*
 * Manages a customer list grid and a report total on the main form. RefreshGrid copies rows from
 * DetailTable into ThirdCheckGrid, filtered by the search box and the current category row. The
 * edit, double-click and delete handlers act on that grid and reload combo data afterwards.
 * BuildReport walks ImportOrdersGrid, collects customer/amount rows into reportTable, and writes
 * their sum to balanceTextBox. RefreshGrid and BuildReport both use the shared rowIndex field as
 * their loop counter. Database calls are wrapped in OpenConnection/CloseConnection pairs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Requires the edit permission flag, and a current row that is also selected. Opens
		/// KhachHang_Form with the key from column 1. After the dialog closes, combo data is
		/// reloaded if bool_refresh is set, and the flag is cleared so the next edit starts false.
		/// </summary>
		private void OnEditClick(object sender, EventArgs e)
		{
			if (!bool_ManHinh_NhapHang_KhachHang_Sua)
			{
				ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
				return;
			}
			if (ThirdCheckGrid.CurrentRow != null && ThirdCheckGrid.CurrentRow.Selected)
			{
				try
				{
					// A null key cell throws here and shows the same message as having no
					// selection.
					KhachHang_Form khachHang_Form = new KhachHang_Form(ThirdCheckGrid.CurrentRow.Cells[1].Value.ToString(), true);
					khachHang_Form.ShowDialog();
				}
				catch
				{
					ShowMessageDialog(StringPool.ReadString(67696), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
				}
			}
			else
			{
				ShowMessageDialog(StringPool.ReadString(67696), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
			}
			if (bool_refresh)
			{
				dataAccess.OpenConnection();
				LoadComboData();
				dataAccess.CloseConnection();
			}
			bool_refresh = false;
		}

		/// <summary>
		/// Needs the delete permission flag, at least one checked row and a confirmed dialog. Every
		/// row's column 0 must hold a bool, or the cast throws out of the handler.
		/// </summary>
		private void OnDeleteClick(object sender, EventArgs e)
		{
			if (!bool_ManHinh_NhapHang_KhachHang_Xoa)
			{
				ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
				return;
			}
			bool flag2 = false;
			for (int num = ThirdCheckGrid.RowCount - 1; num >= 0; num--)
			{
				if ((bool)ThirdCheckGrid.Rows[num].Cells[0].Value)
				{
					flag2 = true;
				}
			}
			if (!flag2)
			{
				ShowMessageDialog(StringPool.ReadString(67696), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
				return;
			}
			// The dialog returns true only when the user confirms; otherwise nothing is deleted.
			if (ShowMessageDialog(StringPool.ReadString(67729), StringPool.ReadString(67818), StringPool.ReadString(67833), "", "", StringPool.ReadString(67896), StringPool.ReadString(67901), 450, 200, true))
			{
				// Resetting deletePrompted sends the first checked row through
				// ExecuteUpdateRepairOnly. If that returns false, the connection is closed and the
				// handler returns before any later row is processed. Later rows run both
				// statements through ExecuteUpdateCounted.
				deletePrompted = false;
				dataAccess.OpenConnection();
				// Runs from last row to first. A row whose statements throw is skipped silently
				// and the loop continues.
				for (int num2 = ThirdCheckGrid.RowCount - 1; num2 >= 0; num2--)
				{
					if (!(bool)ThirdCheckGrid.Rows[num2].Cells[0].Value)
					{
						continue;
					}
					try
					{
						if (!deletePrompted)
						{
							if (!dataAccess.ExecuteUpdateRepairOnly(StringPool.ReadString(77721) + ThirdCheckGrid.Rows[num2].Cells[1].Value.ToString()))
							{
								dataAccess.CloseConnection();
								ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
								return;
							}
							dataAccess.ExecuteUpdateCounted(StringPool.ReadString(77814) + ThirdCheckGrid.Rows[num2].Cells[1].Value.ToString());
							deletePrompted = true;
						}
						else
						{
							dataAccess.ExecuteUpdateCounted(StringPool.ReadString(77721) + ThirdCheckGrid.Rows[num2].Cells[1].Value.ToString());
							dataAccess.ExecuteUpdateCounted(StringPool.ReadString(77814) + ThirdCheckGrid.Rows[num2].Cells[1].Value.ToString());
						}
					}
					catch
					{
					}
				}
				// Runs while the connection opened above is still open.
				LoadComboData();
				dataAccess.CloseConnection();
			}
		}

		/// <summary>
		/// Rebuilds the grid from scratch. The search text has diacritics removed and is
		/// lowercased, then matched by case-sensitive Contains against DetailTable column 14. An
		/// empty search box matches every row.
		/// </summary>
		private void RefreshGrid()
		{
			// The fourth grid column is filled with this empty value for every row.
			currentStatus = "";
			ThirdCheckGrid.Rows.Clear();
			rowIndex = 0;
			while (rowIndex < DetailTable.Rows.Count)
			{
				if (DetailTable.Rows[rowIndex][14].ToString().Contains(RemoveVietnameseDiacritics(searchTextBox6.Text).ToLower()))
				{
					try
					{
						// When the current category equals pooled string 66525, every search match
						// is added. Otherwise only rows whose column 6 equals the category are
						// added. With no current category row this line throws, and the catch adds
						// the row unfiltered.
						if (categoryGrid.CurrentRow.Cells[0].Value.ToString() == StringPool.ReadString(66525))
						{
							// Grid columns are: unchecked box, source columns 0 and 1, status, 3,
							// 7, 4, then 8 through 13.
							ThirdCheckGrid.Rows.Add(false, DetailTable.Rows[rowIndex][0].ToString(), DetailTable.Rows[rowIndex][1].ToString(), currentStatus, DetailTable.Rows[rowIndex][3].ToString(), DetailTable.Rows[rowIndex][7].ToString(), DetailTable.Rows[rowIndex][4].ToString(), DetailTable.Rows[rowIndex][8].ToString(), DetailTable.Rows[rowIndex][9].ToString(), DetailTable.Rows[rowIndex][10].ToString(), DetailTable.Rows[rowIndex][11].ToString(), DetailTable.Rows[rowIndex][12].ToString(), DetailTable.Rows[rowIndex][13].ToString());
						}
						else if (DetailTable.Rows[rowIndex][6].ToString() == categoryGrid.CurrentRow.Cells[0].Value.ToString())
						{
							ThirdCheckGrid.Rows.Add(false, DetailTable.Rows[rowIndex][0].ToString(), DetailTable.Rows[rowIndex][1].ToString(), currentStatus, DetailTable.Rows[rowIndex][3].ToString(), DetailTable.Rows[rowIndex][7].ToString(), DetailTable.Rows[rowIndex][4].ToString(), DetailTable.Rows[rowIndex][8].ToString(), DetailTable.Rows[rowIndex][9].ToString(), DetailTable.Rows[rowIndex][10].ToString(), DetailTable.Rows[rowIndex][11].ToString(), DetailTable.Rows[rowIndex][12].ToString(), DetailTable.Rows[rowIndex][13].ToString());
						}
					}
					catch
					{
						ThirdCheckGrid.Rows.Add(false, DetailTable.Rows[rowIndex][0].ToString(), DetailTable.Rows[rowIndex][1].ToString(), currentStatus, DetailTable.Rows[rowIndex][3].ToString(), DetailTable.Rows[rowIndex][7].ToString(), DetailTable.Rows[rowIndex][4].ToString(), DetailTable.Rows[rowIndex][8].ToString(), DetailTable.Rows[rowIndex][9].ToString(), DetailTable.Rows[rowIndex][10].ToString(), DetailTable.Rows[rowIndex][11].ToString(), DetailTable.Rows[rowIndex][12].ToString(), DetailTable.Rows[rowIndex][13].ToString());
					}
				}
				rowIndex++;
			}
			// Leaves nothing selected, so OnEditClick refuses until the user selects a row. A null
			// CurrentRow throws and is ignored.
			try
			{
				ThirdCheckGrid.ClearSelection();
				ThirdCheckGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
		}

		private void OnFilterChanged(object sender, EventArgs e)
		{
			RefreshGrid();
		}

		/// <summary>
		/// Flips whichever cell is current. A cell whose value is not a bool throws and is left
		/// unchanged.
		/// </summary>
		private void OnCheckCellClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (!(bool)ThirdCheckGrid.CurrentCell.Value)
				{
					ThirdCheckGrid.CurrentCell.Value = true;
				}
				else
				{
					ThirdCheckGrid.CurrentCell.Value = false;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// A header double-click gives RowIndex -1 and is ignored. Unlike OnEditClick, this opens
		/// the dialog without a selection check or catch.
		/// </summary>
		private void OnRowDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0)
			{
				return;
			}
			if (!bool_ManHinh_NhapHang_KhachHang_Sua)
			{
				ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
				return;
			}
			KhachHang_Form khachHang_Form = new KhachHang_Form(ThirdCheckGrid.Rows[e.RowIndex].Cells[1].Value.ToString(), true);
			khachHang_Form.ShowDialog();
			if (bool_refresh)
			{
				dataAccess.OpenConnection();
				LoadComboData();
				dataAccess.CloseConnection();
			}
			bool_refresh = false;
		}

		private void OnCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					// Right-click makes the clicked row current and selected, so OnEditClick's
					// selection test passes for it. Header clicks have index -1, throw, and are
					// ignored.
					ThirdCheckGrid.CurrentCell = ThirdCheckGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
					ThirdCheckGrid.Rows[e.RowIndex].Selected = true;
					ThirdCheckGrid.Focus();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Marks select-all as checked, swaps the label image, then rebuilds via RefreshReport3.
		/// </summary>
		private void OnSelectAllClick(object sender, EventArgs e)
		{
			selectAllChecked = true;
			checkboxLabel.Image = ImageResources.Checked_Checkbox_256;
			RefreshReport3();
		}

		/// <summary>
		/// Only ImportOrdersGrid rows whose column 13 equals pooled string 2031 contribute. Each
		/// reportTable row is (customer, amount, marker) and is added only when IsKeyAvailable
		/// returns true for that customer. Any failure inside a grid row skips the rest of that
		/// row.
		/// </summary>
		private void BuildReport()
		{
			dataAccess.OpenConnection();
			string customer = "";
			string value = "";
			string details = "";
			reportTable = new DataTable();
			reportTable.Columns.Add(StringPool.ReadString(72852));
			reportTable.Columns.Add(StringPool.ReadString(72861));
			reportTable.Columns.Add(StringPool.ReadString(73079));
			rowIndex = 0;
			while (rowIndex < ImportOrdersGrid.RowCount)
			{
				if (ImportOrdersGrid.Rows[rowIndex].Cells[13].Value.ToString() == StringPool.ReadString(2031))
				{
					customer = ImportOrdersGrid.Rows[rowIndex].Cells[4].Value.ToString();
					try
					{
						// Column 12 is split on '#'; the first part, with two pooled strings
						// removed, is the amount.
						splitParts = ImportOrdersGrid.Rows[rowIndex].Cells[12].Value.ToString().Split(new char[1] { '#' });
						if (ImportOrdersGrid.Rows[rowIndex].Cells[15].Value.ToString() == StringPool.ReadString(63473))
						{
							value = splitParts[0].ToString().Replace(StringPool.ReadString(1765), "").Replace(StringPool.ReadString(1768), "");
							if (IsKeyAvailable(customer))
							{
								reportTable.Rows.Add(customer, value, "");
							}
						}
						else if (ImportOrdersGrid.Rows[rowIndex].Cells[15].Value.ToString() == StringPool.ReadString(71907))
						{
							value = splitParts[0].ToString().Replace(StringPool.ReadString(1765), "").Replace(StringPool.ReadString(1768), "");
							if (IsKeyAvailable(customer))
							{
								// Prefixes the amount with the second removed string.
								reportTable.Rows.Add(customer, StringPool.ReadString(1768) + value, "");
							}
						}
						else
						{
							// Single quotes are doubled before the name is concatenated. An empty
							// result makes Rows[0] throw, skipping this grid row.
							sqlQuery = StringPool.ReadString(77907) + customer.Replace("'", "''") + StringPool.ReadString(1627);
							resultTable = dataAccess.QueryTable(sqlQuery);
							if (ImportOrdersGrid.Rows[rowIndex].Cells[15].Value.ToString() == StringPool.ReadString(71904))
							{
								// The first five characters of column 2 are dropped, then the text
								// is split into 5-field records (field 1 customer, field 2
								// amount). An 11-element array gives i = 0, 5, 10; the record at
								// 10 throws and is skipped.
								string[] array = resultTable.Rows[0][2].ToString().Substring(5).Split(new string[1] { StringPool.ReadString(1856) }, StringSplitOptions.None);
								for (int i = 0; i < array.Length; i += 5)
								{
									try
									{
										customer = array[i + 1].ToString();
										value = array[i + 2].ToString().Replace(StringPool.ReadString(1765), "");
										// When this setting is 0, rows get the 73079 marker so the
										// total excludes them; otherwise DeleteKey is called for
										// the customer.
										if (int_NhapHang_BaoCao_CuMoi == 0)
										{
											if (IsKeyAvailable(customer))
											{
												reportTable.Rows.Add(customer, value, StringPool.ReadString(73079));
											}
										}
										else
										{
											DeleteKey(customer);
										}
									}
									catch
									{
									}
								}
							}
							// Restores the customer, which the loop above overwrote.
							customer = ImportOrdersGrid.Rows[rowIndex].Cells[4].Value.ToString();
							details = resultTable.Rows[0][0].ToString();
							value = resultTable.Rows[0][1].ToString().Replace(StringPool.ReadString(1765), "");
							if (details == "")
							{
								if (IsKeyAvailable(customer))
								{
									reportTable.Rows.Add(customer, value, "");
								}
							}
							else
							{
								// These records also have 5 fields, but here field 4 is the
								// customer and field 1 the amount.
								string[] array2 = details.Split(new string[1] { StringPool.ReadString(1856) }, StringSplitOptions.None);
								for (int j = 0; j < array2.Length; j += 5)
								{
									try
									{
										customer = array2[j + 4].ToString();
										value = array2[j + 1].ToString().Replace(StringPool.ReadString(1765), "");
										if (IsKeyAvailable(customer))
										{
											reportTable.Rows.Add(customer, value, "");
										}
									}
									catch
									{
									}
								}
							}
						}
					}
					catch
					{
					}
				}
				rowIndex++;
			}
			// Sums column 1 of rows without the marker; non-numeric amounts are skipped. Rows
			// 1200, 300 (marked) and 500 total 1700.
			long num = 0L;
			rowIndex = 0;
			while (rowIndex < reportTable.Rows.Count)
			{
				try
				{
					if (reportTable.Rows[rowIndex][2].ToString() != StringPool.ReadString(73079))
					{
						num += Convert.ToInt64(reportTable.Rows[rowIndex][1].ToString());
					}
				}
				catch
				{
				}
				rowIndex++;
			}
			balanceTextBox.Text = FormatAmount(num.ToString());
			dataAccess.CloseConnection();
		}
	}
}
