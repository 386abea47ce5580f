/*
 * Event handlers for the warranty screen of the main form. One handler deletes the warranty slips
 * marked in resultGrid2, first taking each slip's item quantities back off HangHoa.SoLuongGiu. The
 * others switch paired buttons between normal and detail states, pick tab pages by the
 * int_GiaoDienBaoHanh layout setting, draw borders and move keyboard focus through an entry row.
 * The handlers share form fields such as rowIndex, currentMode and IsLoaded instead of locals, so
 * two of them must not run interleaved.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using System.Resources;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Management;
using Excel=Microsoft.Office.Interop.Excel;

namespace Quanlybanhang
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region "Sub"
		#region "Các nút điều khiển màn hình"
		/// <summary>
		/// Needs the delete permission flag. Column 16 of resultGrid2 holds the mark, column 17 the
		/// slip code and column 18 the status.
		/// </summary>
		private void SyncWarrantyData(object sender, EventArgs e) 
		{
			if (!bool_ManHinh_BaoHanh_XoaNhanBaoHanh)
			{
				ShowMessageDialog("Quyền hạn của admin bị giới hạn", "", "", "", "", "", "TRALOI", 450, 147, false); return;
			}
			string str_Kiemtra = "";

			bool bool_KiemTra_CoXoa = false;
			rowIndex = 0;
			// First pass only checks whether any row is marked and stops at the first one; a row
			// whose cell value is null throws and the empty catch skips it.
			while (rowIndex < resultGrid2.RowCount)
			{
				try
				{
					if (resultGrid2.Rows[rowIndex].Cells[16].Value.ToString() == Resources.StringPool.ReadString(2031))
					{
						bool_KiemTra_CoXoa = true;
						break;
					}
				}
				catch { }
				rowIndex += 1;
			}

			if (!bool_KiemTra_CoXoa)
			{
				ShowMessageDialog("Ca bảo hành chưa chọn phiếu bảo hành nào", "", "", "", "", "", "TRALOI", 270, 147, false); return;
			}
			

			// Nothing is changed unless the user accepts the confirmation dialog; all later steps
			// share one open connection.
			if (ShowMessageDialog("Phiếu bảo hành đã chọn sẽ chuyển thành tra cứu... Bạn chấp nhận chuyển chứ", "", "", "", "", "CHAPNHAN", "TRALOI", 500, 150, true))
			{
				// deletePrompted is reset once per click, not per row: only the first UPDATE of
				// the whole run is checked, and if it fails the connection is closed and the
				// handler returns; later UPDATEs run unchecked.
				deletePrompted = false;
				dataAccess.OpenConnection();
				
				rowIndex = 0;
				while (rowIndex < resultGrid2.RowCount)
				{
					try
					{
						if (resultGrid2.Rows[rowIndex].Cells[16].Value.ToString() == Resources.StringPool.ReadString(2031))
						{
							// For a status equal to any of these four pooled strings, every item
							// in the slip has its quantity subtracted.
							if (resultGrid2.Rows[rowIndex].Cells[18].Value.ToString() == Resources.StringPool.ReadString(1377) || resultGrid2.Rows[rowIndex].Cells[18].Value.ToString() == Resources.StringPool.ReadString(1867) || resultGrid2.Rows[rowIndex].Cells[18].Value.ToString() == Resources.StringPool.ReadString(1870) || resultGrid2.Rows[rowIndex].Cells[18].Value.ToString() == Resources.StringPool.ReadString(1943))
							{
								try
								{
									itemTable = new DataTable();
									itemTable.Columns.Add("Mabaohanh");
									itemTable.Columns.Add("Trigia");
									sqlQuery = "SELECT HangHoa FROM BaoHanh WHERE Ma = '" + resultGrid2.Rows[rowIndex].Cells[17].Value.ToString().Replace("'", "''") + "'";
									resultTable = dataAccess.ExecuteQuery(sqlQuery);
									// The stored item list is one flat string split by a pooled
									// separator into groups of 12 fields: field 0 is used as the
									// HangHoa code and field 3 as the quantity. For example, 24
									// parts give items at indexes 0 and 12. A length that is not a
									// multiple of 12 throws on partIndex + 3; the inner catch
									// rethrows, so the outer catch skips the whole row, including
									// its DELETE.
									entryParts = resultTable.Rows[0][0].ToString().Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);

									for (int partIndex = 0; partIndex < entryParts.Length; partIndex += 12)
									{
										itemName = entryParts[partIndex].ToString();
										currentValue = entryParts[partIndex + 3].ToString();
										itemTable.Rows.Add(new object[] { itemName, currentValue });
									}

									for (int row = 0; row < itemTable.Rows.Count; row++)
									{
										// Commas are stripped before Convert.ToInt64, so "1,200"
										// becomes 1200; a non-numeric value throws and skips the
										// row as above.
										sqlQuery = "UPDATE HangHoa SET SoLuongGiu = SoLuongGiu - (" + Convert.ToInt64(itemTable.Rows[row][1].ToString().Replace(",", "")) + ") WHERE Ma = '" + itemTable.Rows[row][0].ToString().Replace("'", "''") + "'";
										if (!deletePrompted)
										{
											if (!dataAccess.ExecuteUpdateWithCount(sqlQuery))
											{
												dataAccess.CloseConnection();
												ShowMessageDialog("Dữ liệu UPDATE chưa đúng", "", "", "", "", "", "TRALOI", 400, 147, false);
												return;
											}
											else
											{
												deletePrompted = true;
											}
										}
										else
										{
											dataAccess.ExecuteUpdateWithCount(sqlQuery);
										}
									}
								}
								catch { throw; }
							}
							else if (resultGrid2.Rows[rowIndex].Cells[18].Value.ToString() == Resources.StringPool.ReadString(1946) || resultGrid2.Rows[rowIndex].Cells[18].Value.ToString() == "9")
							{
								// For this status, pooled 1946 or the literal "9", only items
								// whose field 8 equals pooled string 73104 are subtracted, and the
								// update results are not checked.
								sqlQuery = "SELECT HangHoa FROM BaoHanh WHERE Ma = '" + resultGrid2.Rows[rowIndex].Cells[17].Value.ToString().Replace("'", "''") + "'";
								resultTable = dataAccess.ExecuteQuery(sqlQuery);
								entryParts = resultTable.Rows[0][0].ToString().Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);

								for (int partIndex = 0; partIndex < entryParts.Length; partIndex += 12)
								{
									itemName = entryParts[partIndex].ToString();
									currentValue = entryParts[partIndex + 3].ToString();
									if (entryParts[partIndex + 8].ToString() == Resources.StringPool.ReadString(73104))
									{
										sqlQuery = "UPDATE HangHoa SET SoLuongGiu = SoLuongGiu - (" + Convert.ToInt64(currentValue.Replace(",", "")) + ") WHERE Ma = '" + itemName.Replace("'", "''") + "'";
										dataAccess.ExecuteUpdateWithCount(sqlQuery);
									}
								}
							}
							
							// The DELETE runs for every marked row that got this far, whatever its
							// status; a status matching neither branch deletes the slip with no
							// stock change.
							str_Kiemtra = "DELETE FROM BaoHanh WHERE Ma = '" + resultGrid2.Rows[rowIndex].Cells[17].Value.ToString().Replace("'", "''") + "'";
							dataAccess.ExecuteUpdateWithCount(str_Kiemtra);
						}
					}
					catch { }
					rowIndex += 1;
				}
				
				// Reports and selections are reloaded once after all rows, before the connection
				// is closed.
				RunReport();
				LoadSelectionResults();
				dataAccess.CloseConnection();
			}
		}
		/// <summary>
		/// Hover swaps in the detail variant; ReturnToMainPanel swaps it back.
		/// </summary>
		private void SwitchToWarrantyPanel2(object sender, MouseEventArgs e) 
		{
			cbPhieuBaoHanhChitiet.Show();
			cbTheoDoiPhieuBH.Hide();
		}
		private void OpenInventoryScreen2(object sender, EventArgs e) 
		{
			if (!bool_ManHinh_BaoHanh_TonKho)
			{
				ShowMessageDialog("Quyền hạn của admin bị giới hạn", "", "", "", "", "", "TRALOI", 450, 147, false); return;
			}
			// Layout 0 shows page 3 of tabControl01, any other value shows page 2.
			currentMode = 0;
			if (int_GiaoDienBaoHanh == 0)
			{
				tabControl01.SelectedIndex = 3;
			}
			else
			{
				tabControl01.SelectedIndex = 2;
			}
			panelBHoverLabel.Enabled = true;
			warrantyHoverLabel.Enabled = true;
			cbPhieuBaoHanhChitiet.Enabled = false;
			warrantyToolbar.Enabled = true;
			panelBLabel.Show();
			warrantyLabel.Show();
			warrantyContentPanel.Show();
			cbTheoDoiPhieuBH.Hide();
		}
		private void ReturnToMainPanel(object sender, EventArgs e) 
		{
			cbTheoDoiPhieuBH.Show();
			cbPhieuBaoHanhChitiet.Hide();
		}
		private void PaintWhiteBorder(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, cbPhieuBaoHanhChitiet.ClientRectangle, Color.WhiteSmoke, ButtonBorderStyle.Solid);
		}
		private void ShowSecondaryPanel(object sender, MouseEventArgs e)
		{
			secondaryDetailButton.Show();
			secondaryButton.Hide();
		}
		private void ResetSecondaryPanel(object sender, EventArgs e)
		{
			// Sets currentMode to 3 and selects page 0 of tabControl03 or tabControl02 by layout.
			// It disables its own detail button and enables the tertiary one, so it and
			// SetSecondaryIndexOne act as a two-way toggle.
			currentMode = 3;
			if (int_GiaoDienBaoHanh == 0)
			{
				tabControl03.SelectedIndex = 0;
			}
			else
			{
				tabControl02.SelectedIndex = 0;
			}
			secondaryDetailButton.Enabled = false;
			tertiaryDetailButton.Enabled = true;
			secondaryButton.Hide();
			tertiaryButton.Show();
		}
		private void PaintSecondaryBorder(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, secondaryDetailButton.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}
		private void ReturnFromSecondaryPanel(object sender, EventArgs e)
		{
			secondaryButton.Show();
			secondaryDetailButton.Hide();
		}
		private void ShowTertiaryPanel(object sender, MouseEventArgs e)
		{
			tertiaryDetailButton.Show();
			tertiaryButton.Hide();
		}
		private void SetSecondaryIndexOne(object sender, EventArgs e)
		{
			// Opposite of ResetSecondaryPanel: mode 0, page 1, and the enabled and visible button
			// states are reversed.
			currentMode = 0;
			if (int_GiaoDienBaoHanh == 0)
			{
				tabControl03.SelectedIndex = 1;
			}
			else
			{
				tabControl02.SelectedIndex = 1;
			}
			secondaryDetailButton.Enabled = true;
			tertiaryDetailButton.Enabled = false;
			secondaryButton.Show();
			tertiaryButton.Hide();
		}
		private void ReturnToTertiaryPanel(object sender, EventArgs e)
		{
			tertiaryButton.Show();
			tertiaryDetailButton.Hide();
		}
		private void PaintTertiaryBorder(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, tertiaryDetailButton.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}
		/// <summary>
		/// Empty handler; the panel keeps its default painting.
		/// </summary>
		private void PaintEmptyPanel(object sender, PaintEventArgs e)
		{
		}
		private void ShowQuaternaryPanel(object sender, MouseEventArgs e)
		{
			quaternaryDetailButton.Show();
			quaternaryButton.Hide();
		}
		/// <summary>
		/// Sets mode 4 and page 0; pairs with ExitQuaternaryMode, which sets mode 0 and page 1 and
		/// reverses the button states.
		/// </summary>
		private void EnterQuaternaryMode(object sender, EventArgs e)
		{
			currentMode = 4;
			tabControl04.SelectedIndex = 0;
			quaternaryDetailButton.Enabled = false;
			quinaryDetailButton.Enabled = true;
			quaternaryButton.Hide();
			quinaryButton.Show();
		}
		private void ReturnFromQuaternaryPanel(object sender, EventArgs e)
		{
			quaternaryButton.Show();
			quaternaryDetailButton.Hide();
		}
		private void PaintQuaternaryBorder(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, quaternaryDetailButton.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}
		private void ShowQuinaryPanel(object sender, MouseEventArgs e)
		{
			quinaryDetailButton.Show();
			quinaryButton.Hide();
		}
		private void ExitQuaternaryMode(object sender, EventArgs e)
		{
			currentMode = 0;
			tabControl04.SelectedIndex = 1;
			quaternaryDetailButton.Enabled = true;
			quinaryDetailButton.Enabled = false;
			quaternaryButton.Show();
			quinaryButton.Hide();
		}
		private void ReturnFromQuinaryPanel(object sender, EventArgs e)
		{
			quinaryButton.Show();
			quinaryDetailButton.Hide();
		}
		private void PaintQuinaryBorder(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, quinaryDetailButton.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}
		/// <summary>
		/// Delegates all drawing to DrawComboItem2.
		/// </summary>
		private void DrawComboItem(object sender, DrawItemEventArgs e)
		{
			DrawComboItem2(sender, e);
		}
		#endregion
		#region "Các sự kiện tìm kiếm mặt hàng trong lưới"
		/// <summary>
		/// Clears the code box, keeps the cursor there and refills the filter results for the empty
		/// text.
		/// </summary>
		private void ClearSearchBox(object sender, EventArgs e)
		{
			CodeTextBox.Text = "";
			CodeTextBox.Focus();
			FillFilterResults();
		}
		private void RefreshSearchResults(object sender, EventArgs e)
		{
			ResetDebtForm();
		}
		private void SearchOnEnterKey(object sender, KeyEventArgs e)
		{
			// Enter runs the same lookup as SearchRowsByText.
			if (e.KeyCode == Keys.Return)
			{
				// IsLoaded stays true while CodeTextBox and PriceTextBox2 are rewritten and is
				// reset at the end.
				IsLoaded = true;
				CodeTextBox.Text = CategoryCombo.Text;
				rowIndex = 0;
				while (rowIndex < NameTable.Rows.Count)
				{
					// Column 1 is compared with the lowercased box text, so only values stored in
					// lowercase can match. Each match overwrites PriceTextBox2, so the last match
					// wins: with rows "ao" and "ao khoac" and text "ao", the later row's price is
					// shown.
					if (NameTable.Rows[rowIndex][1].ToString().Contains(CodeTextBox.Text.ToLower()))
					{
						PriceTextBox2.Text = FormatAmount(NameTable.Rows[rowIndex][3].ToString());
					}
					rowIndex++;
				}
				NameTextBox2.Focus();
				NameTextBox2.SelectAll();
				IsLoaded = false;
			}
		}
		private void SearchRowsByText(object sender, EventArgs e)
		{
			IsLoaded = true;
			CodeTextBox.Text = CategoryCombo.Text;
			rowIndex = 0;
			while (rowIndex < NameTable.Rows.Count)
			{
				if (NameTable.Rows[rowIndex][1].ToString().Contains(CodeTextBox.Text.ToLower()))
				{
					PriceTextBox2.Text = FormatAmount(NameTable.Rows[rowIndex][3].ToString());
				}
				rowIndex++;
			}
			NameTextBox2.Focus();
			NameTextBox2.SelectAll();
			IsLoaded = false;
		}
		private void MoveFocusOnEnter(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// With no entries in TypeCombo, focus goes to the free-text type box instead.
				if (TypeCombo.Items.Count == 0)
				{
					TypeTextBox.Focus();
					TypeTextBox.SelectAll();
				}
				else
				{
					TypeCombo.Focus();
				}
			}
		}
		/// <summary>
		/// Enter moves focus along the entry row: this handler goes to the note box,
		/// FocusResultOnEnter to the price box and SelectOnEnterKey2 to button32.
		/// </summary>
		private void FocusOnEnterKey(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				NoteTextBox2.Focus();
				NoteTextBox2.SelectAll();
			}
		}
		private void FocusResultOnEnter(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				PriceTextBox2.Focus();
				PriceTextBox2.SelectAll();
			}
		}
		private void SelectOnEnterKey2(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				button32.Select();
			}
		}
		#endregion
		#endregion
	}
}
