/*
 * Saves changes to an existing order from this form. It checks the form, rebuilds the order's item
 * list from the grid rows, updates the order record and writes a log row. It then adjusts stock in
 * HangHoa by the difference between the grid quantities and the quantities held in
 * dataTableDetails. An empty documentType takes the BangHoaDon path, which first checks each row
 * against stock and deducts the quantities. Any other value takes the BangHoaDon_NhapHang path,
 * which skips the stock check, adds the quantities and overwrites GiaMua. Several form fields are
 * reused as scratch values, so their names do not describe what they hold here.
 */
using System;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class CapNhatDonHang : Form
	{
		/// <summary>
		/// Expects orderCode to identify the order and dataTableDetails to hold product codes in
		/// column 0 and quantities in column 1, because the stock passes below reverse those
		/// quantities.
		/// </summary>
		private void SaveOrder()
		{
			// Refuses the save while textBoxDate contains pool string 1627 and puts focus back
			// there before any database work.
			if (textBoxDate.Text.Contains(Resources.StringPool.ReadString(1627)))
			{
				ShowNotification(Resources.StringPool.ReadString(5140), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				textBoxDate.Focus();
				return;
			}
			// An order with no grid rows is refused, which also means at least one row is appended
			// to the item list before characters are cut from its end.
			if (ItemGrid.RowCount == 0)
			{
				ShowNotification(Resources.StringPool.ReadString(81319), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
				SearchTextBox.Focus();
				return;
			}
			// The connection is opened once here. Each early return after this point closes it
			// itself, because those returns leave the try without reaching the close at the end.
			dataAccess.OpenConnection();
			try
			{
				// These fields act as scratch space: discountCode collects the item list,
				// phoneNumber holds a formatted GiaMua, subtotal holds stock on hand and
				// shippingFee holds a row quantity. Resetting them keeps values from an earlier
				// call out of this one.
				discountCode = "";
				phoneNumber = "";
				subtotal = 0.0;
				shippingFee = 0.0;
				object[] sqlValues;
				if (documentType == "")
				{
					for (int row = 0; row < ItemGrid.RowCount; row++)
					{
						DataGridViewRow gridRow = ItemGrid.Rows[row];
						// Reads the product's GiaMua and current SoLuong by the code in column 0,
						// and the result replaces OrderTable on each pass.
						OrderTable = dataAccess.QueryTable("SELECT GiaMua, SoLuong FROM HangHoa WHERE Ma = ?", gridRow.Cells[0].Value.ToString());
						if (OrderTable.Rows.Count > 0)
						{
							phoneNumber = FormatCurrency(OrderTable.Rows[0][0].ToString());
							subtotal = Convert.ToDouble(OrderTable.Rows[0][1].ToString());
							// The row quantity is column 2 with pool string 1765 removed, plus
							// column 6 when it parses. The empty catch makes an unparsable or null
							// column 6 add nothing. Example: column 2 = 8 and column 6 = 4 give
							// 12.
							shippingFee = Convert.ToDouble(gridRow.Cells[2].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
							try
							{
								shippingFee += Convert.ToDouble(gridRow.Cells[6].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
							}
							catch
							{
							}
							rowFound = false;
							// Looks for the same product code in the held details. When it is
							// found, grandTotal is the extra quantity this save needs, because the
							// held quantity goes back to stock below. Example: 12 requested with 5
							// held gives 7.
							for (int detail = 0; detail < dataTableDetails.Rows.Count; detail++)
							{
								if (dataTableDetails.Rows[detail][0].ToString() == gridRow.Cells[0].Value.ToString())
								{
									rowFound = true;
									grandTotal = shippingFee - Convert.ToDouble(dataTableDetails.Rows[detail][1].ToString());
									break;
								}
							}
							// With Form1.bool_KiemTraSoLuongTrongKho set, a shortage only asks for
							// confirmation (last argument true), and the save stops only if the
							// user declines. Only the message text differs between the
							// Form1.bool_KhuyenMai_BanHang cases.
							if (Form1.bool_KiemTraSoLuongTrongKho)
							{
								// A product that was not held before is compared by its full
								// quantity, so 12 against 10 on hand prompts. A held product is
								// compared by grandTotal, the net increase, instead.
								if (!rowFound)
								{
									if (shippingFee > subtotal)
									{
										if (!Form1.bool_KhuyenMai_BanHang)
										{
											if (!ShowNotification(Resources.StringPool.ReadString(81869), Resources.StringPool.ReadString(81986) + gridRow.Cells[0].Value.ToString(), Resources.StringPool.ReadString(82019) + shippingFee.ToString(), Resources.StringPool.ReadString(82052) + subtotal.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 500, 250, true))
											{
												dataAccess.CloseConnection();
												return;
											}
										}
										else if (!ShowNotification(Resources.StringPool.ReadString(81869), Resources.StringPool.ReadString(81986) + gridRow.Cells[0].Value.ToString(), Resources.StringPool.ReadString(82093) + shippingFee.ToString(), Resources.StringPool.ReadString(82052) + subtotal.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 500, 250, true))
										{
											dataAccess.CloseConnection();
											return;
										}
									}
								}
								else if (grandTotal > subtotal && !ShowNotification(Resources.StringPool.ReadString(81869), Resources.StringPool.ReadString(81986) + gridRow.Cells[0].Value.ToString(), Resources.StringPool.ReadString(124380) + grandTotal.ToString(), Resources.StringPool.ReadString(82052) + subtotal.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 500, 250, true))
								{
									dataAccess.CloseConnection();
									return;
								}
							}
							else if (!rowFound)
							{
								// Without that setting, the same comparisons end the save with a
								// notice that asks nothing. The connection is closed before the
								// notice is shown.
								if (shippingFee > subtotal)
								{
									if (!Form1.bool_KhuyenMai_BanHang)
									{
										dataAccess.CloseConnection();
										ShowNotification(Resources.StringPool.ReadString(82154), Resources.StringPool.ReadString(81986) + gridRow.Cells[0].Value.ToString(), Resources.StringPool.ReadString(82019) + shippingFee.ToString(), Resources.StringPool.ReadString(82052) + subtotal.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 400, 220, false);
										return;
									}
									dataAccess.CloseConnection();
									ShowNotification(Resources.StringPool.ReadString(82154), Resources.StringPool.ReadString(81986) + gridRow.Cells[0].Value.ToString(), Resources.StringPool.ReadString(82093) + shippingFee.ToString(), Resources.StringPool.ReadString(82052) + subtotal.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 400, 220, false);
									return;
								}
							}
							else if (grandTotal > subtotal)
							{
								dataAccess.CloseConnection();
								ShowNotification(Resources.StringPool.ReadString(82154), Resources.StringPool.ReadString(81986) + gridRow.Cells[0].Value.ToString(), Resources.StringPool.ReadString(124380) + grandTotal.ToString(), Resources.StringPool.ReadString(82052) + subtotal.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 400, 220, false);
								return;
							}
						}
						else
						{
							// A grid code missing from HangHoa stops the whole save before
							// anything has been written.
							ShowNotification(Resources.StringPool.ReadString(82225), Resources.StringPool.ReadString(82272) + gridRow.Cells[0].Value.ToString(), "", "", "", "", Resources.StringPool.ReadString(2203), 370, 147, false);
							dataAccess.CloseConnection();
							return;
						}
						try
						{
							// Each row is appended as a prefix followed by columns 0 to 3, the
							// formatted GiaMua and column 5, each followed by pool string 1856.
							// The prefix is pool string 82301 when column 6 is empty and the
							// column 6 text otherwise.
							if (gridRow.Cells[6].Value.ToString() == "")
							{
								discountCode = discountCode + Resources.StringPool.ReadString(82301) + gridRow.Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[1].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[2].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[3].Value.ToString() + Resources.StringPool.ReadString(1856) + phoneNumber + Resources.StringPool.ReadString(1856) + gridRow.Cells[5].Value.ToString() + Resources.StringPool.ReadString(1856);
							}
							else
							{
								discountCode = discountCode + gridRow.Cells[6].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[1].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[2].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[3].Value.ToString() + Resources.StringPool.ReadString(1856) + phoneNumber + Resources.StringPool.ReadString(1856) + gridRow.Cells[5].Value.ToString() + Resources.StringPool.ReadString(1856);
							}
						}
						catch
						{
							// A null column 6 makes ToString throw, so such rows fall back to the
							// same prefix as an empty column 6.
							discountCode = discountCode + Resources.StringPool.ReadString(82301) + gridRow.Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[1].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[2].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[3].Value.ToString() + Resources.StringPool.ReadString(1856) + phoneNumber + Resources.StringPool.ReadString(1856) + gridRow.Cells[5].Value.ToString() + Resources.StringPool.ReadString(1856);
						}
						// productName2 collects each row code after pool string 1964, and the log
						// insert stores it without diacritics and in lowercase.
						productName2 = productName2 + Resources.StringPool.ReadString(1964) + gridRow.Cells[0].Value.ToString();
					}
					// Five characters are cut from the end of the finished list before it is
					// written to the HangHoa column and copied to employeeCode for the log.
					discountCode = discountCode.Remove(discountCode.Length - 5);
					employeeCode = discountCode;
					// Index 0 of comboBoxPaymentMethod also sets DaTra to the same amount as
					// TongTien, while other indexes leave DaTra unchanged. Nonempty customer text
					// adds a ChietKhau value joined by pool string 2580 and sets paymentMethod to
					// the same parts joined by 5562.
					if (comboBoxPaymentMethod.SelectedIndex == 0)
					{
						if (comboBoxCustomer.Text != "")
						{
							paymentMethod = comboBoxEmployee.SelectedIndex.ToString() + Resources.StringPool.ReadString(5562) + comboBoxCustomer.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(5562) + discountTextBox.Text + Resources.StringPool.ReadString(5562) + originalAmountTextBox.Text;
							searchText = "UPDATE BangHoaDon SET TongTien = ?, MaNV = ?, DaTra = ?, HangHoa = ?, GhiChu = ?, TimKiem = ?, ChietKhau = ? WHERE Ma = ?";
							// Values are positional and must follow the order of the ?
							// placeholders in searchText, with orderCode last for the WHERE
							// clause.
							sqlValues = new object[] { balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), comboBoxUnit.Text, balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), discountCode, textBoxDate.Text, textBoxDate.Text + Resources.StringPool.ReadString(1964) + RemoveDiacritics(textBoxDate.Text), comboBoxEmployee.SelectedIndex.ToString() + Resources.StringPool.ReadString(2580) + comboBoxCustomer.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(2580) + discountTextBox.Text + Resources.StringPool.ReadString(2580) + originalAmountTextBox.Text, orderCode };
						}
						else
						{
							// With no customer text, ChietKhau is cleared in the SQL and
							// paymentMethod falls back to pool string 124169.
							searchText = "UPDATE BangHoaDon SET TongTien = ?, MaNV = ?, DaTra = ?, HangHoa = ?, GhiChu = ?, TimKiem = ?, ChietKhau = '' WHERE Ma = ?";
							sqlValues = new object[] { balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), comboBoxUnit.Text, balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), discountCode, textBoxDate.Text, textBoxDate.Text + Resources.StringPool.ReadString(1964) + RemoveDiacritics(textBoxDate.Text), orderCode };
							paymentMethod = Resources.StringPool.ReadString(124169);
						}
					}
					else if (comboBoxCustomer.Text != "")
					{
						paymentMethod = comboBoxEmployee.SelectedIndex.ToString() + Resources.StringPool.ReadString(5562) + comboBoxCustomer.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(5562) + discountTextBox.Text + Resources.StringPool.ReadString(5562) + originalAmountTextBox.Text;
						searchText = "UPDATE BangHoaDon SET TongTien = ?, MaNV = ?, HangHoa = ?, GhiChu = ?, TimKiem = ?, ChietKhau = ? WHERE Ma = ?";
						sqlValues = new object[] { balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), comboBoxUnit.Text, discountCode, textBoxDate.Text, textBoxDate.Text + Resources.StringPool.ReadString(1964) + RemoveDiacritics(textBoxDate.Text), comboBoxEmployee.SelectedIndex.ToString() + Resources.StringPool.ReadString(2580) + comboBoxCustomer.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(2580) + discountTextBox.Text + Resources.StringPool.ReadString(2580) + originalAmountTextBox.Text, orderCode };
					}
					else
					{
						paymentMethod = Resources.StringPool.ReadString(124169);
						searchText = "UPDATE BangHoaDon SET TongTien = ?, MaNV = ?, HangHoa = ?, GhiChu = ?, TimKiem = ?, ChietKhau = '' WHERE Ma = ?";
						sqlValues = new object[] { balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), comboBoxUnit.Text, discountCode, textBoxDate.Text, textBoxDate.Text + Resources.StringPool.ReadString(1964) + RemoveDiacritics(textBoxDate.Text), orderCode };
					}
					// If the order update fails, nothing more is written: there is no log row and
					// no stock change, and the form stays open.
					if (!dataAccess.ExecuteUpdateRepairOnly(searchText, sqlValues))
					{
						dataAccess.CloseConnection();
						ShowNotification(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
						return;
					}
					// The log summary joins searchKeyword, the balance text, unitName and
					// paymentMethod, each followed by pool string 5562.
					oldOrderCode = searchKeyword + Resources.StringPool.ReadString(5562) + balanceTextBox.Text + Resources.StringPool.ReadString(5562) + unitName + Resources.StringPool.ReadString(5562) + paymentMethod + Resources.StringPool.ReadString(5562);
					// The log key combines the customer name text, the current user and the
					// current time formatted with pool string 5569.
					string logEntryId = textBoxCustomerName.Text + Form1.static_str_user + string.Format(Resources.StringPool.ReadString(5569), DateTime.Now);
					// Nine parameters fill the first nine columns in order and the tenth is fixed
					// at '0'. The save goes on whatever this call returns.
					dataAccess.ExecuteUpdateRepairOnly("INSERT INTO NhatKyBanHang VALUES (?,?,?,?,?,?,?,?,?,'0')", logEntryId, Form1.static_str_user, searchTextBox.Text, oldOrderCode, string.Format(Resources.StringPool.ReadString(2865), DateTime.Now), oldCustomerCode, employeeCode, RemoveDiacritics(textBoxPrice.Text).ToLower(), RemoveDiacritics(productName2).ToLower());
					// Stock is reconciled in two passes: each grid quantity is subtracted, then
					// each held quantity is added back. Example: held 5 and new 12 give -12 then
					// +5, a net change of -7.
					for (int row = 0; row < ItemGrid.RowCount; row++)
					{
						shippingFee = Convert.ToDouble(ItemGrid.Rows[row].Cells[2].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
						try
						{
							shippingFee += Convert.ToDouble(ItemGrid.Rows[row].Cells[6].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
						}
						catch
						{
						}
						// The quantity goes into the SQL text instead of a parameter, so the
						// database parses the string that double's ToString produces.
						searchText = "UPDATE HangHoa SET SoLuong = SoLuong - (" + shippingFee + ") WHERE Ma = ?";
						dataAccess.ExecuteUpdateRepairOnly(searchText, ItemGrid.Rows[row].Cells[0].Value.ToString());
					}
					for (int detail = 0; detail < dataTableDetails.Rows.Count; detail++)
					{
						shippingFee = Convert.ToDouble(dataTableDetails.Rows[detail][1].ToString());
						searchText = "UPDATE HangHoa SET SoLuong = SoLuong + (" + shippingFee + ") WHERE Ma = ?";
						dataAccess.ExecuteUpdateRepairOnly(searchText, dataTableDetails.Rows[detail][0].ToString());
					}
				}
				else
				{
					// This path builds the same item list but skips the HangHoa lookup and the
					// stock check. phoneNumber stays empty from the reset, so the price slot in
					// each row entry is blank.
					for (int row = 0; row < ItemGrid.RowCount; row++)
					{
						DataGridViewRow gridRow = ItemGrid.Rows[row];
						try
						{
							if (gridRow.Cells[6].Value.ToString() == "")
							{
								discountCode = discountCode + Resources.StringPool.ReadString(82301) + gridRow.Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[1].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[2].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[3].Value.ToString() + Resources.StringPool.ReadString(1856) + phoneNumber + Resources.StringPool.ReadString(1856) + gridRow.Cells[5].Value.ToString() + Resources.StringPool.ReadString(1856);
							}
							else
							{
								discountCode = discountCode + gridRow.Cells[6].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[1].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[2].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[3].Value.ToString() + Resources.StringPool.ReadString(1856) + phoneNumber + Resources.StringPool.ReadString(1856) + gridRow.Cells[5].Value.ToString() + Resources.StringPool.ReadString(1856);
							}
						}
						catch
						{
							discountCode = discountCode + Resources.StringPool.ReadString(82301) + gridRow.Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[1].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[2].Value.ToString() + Resources.StringPool.ReadString(1856) + gridRow.Cells[3].Value.ToString() + Resources.StringPool.ReadString(1856) + phoneNumber + Resources.StringPool.ReadString(1856) + gridRow.Cells[5].Value.ToString() + Resources.StringPool.ReadString(1856);
						}
						productName2 = productName2 + Resources.StringPool.ReadString(1964) + gridRow.Cells[0].Value.ToString();
					}
					discountCode = discountCode.Remove(discountCode.Length - 5);
					employeeCode = discountCode;
					if (comboBoxPaymentMethod.SelectedIndex == 0)
					{
						if (comboBoxCustomer.Text != "")
						{
							paymentMethod = comboBoxEmployee.SelectedIndex.ToString() + Resources.StringPool.ReadString(5562) + comboBoxCustomer.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(5562) + discountTextBox.Text + Resources.StringPool.ReadString(5562) + originalAmountTextBox.Text;
							searchText = "UPDATE BangHoaDon_NhapHang SET TongTien = ?, MaNV = ?, DaTra = ?, HangHoa = ?, GhiChu = ?, TimKiem = ?, ChietKhau = ? WHERE Ma = ?";
							sqlValues = new object[] { balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), comboBoxUnit.Text, balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), discountCode, textBoxDate.Text, textBoxDate.Text + Resources.StringPool.ReadString(1964) + RemoveDiacritics(textBoxDate.Text), comboBoxEmployee.SelectedIndex.ToString() + Resources.StringPool.ReadString(2580) + comboBoxCustomer.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(2580) + discountTextBox.Text + Resources.StringPool.ReadString(2580) + originalAmountTextBox.Text, orderCode };
						}
						else
						{
							// Unlike the BangHoaDon path, empty customer text leaves ChietKhau
							// unchanged here.
							searchText = "UPDATE BangHoaDon_NhapHang SET TongTien = ?, MaNV = ?, DaTra = ?, HangHoa = ?, GhiChu = ?, TimKiem = ? WHERE Ma = ?";
							sqlValues = new object[] { balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), comboBoxUnit.Text, balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), discountCode, textBoxDate.Text, textBoxDate.Text + Resources.StringPool.ReadString(1964) + RemoveDiacritics(textBoxDate.Text), orderCode };
							paymentMethod = Resources.StringPool.ReadString(124169);
						}
					}
					else if (comboBoxCustomer.Text != "")
					{
						paymentMethod = comboBoxEmployee.SelectedIndex.ToString() + Resources.StringPool.ReadString(5562) + comboBoxCustomer.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(5562) + discountTextBox.Text + Resources.StringPool.ReadString(5562) + originalAmountTextBox.Text;
						searchText = "UPDATE BangHoaDon_NhapHang SET TongTien = ?, MaNV = ?, HangHoa = ?, GhiChu = ?, TimKiem = ?, ChietKhau = ? WHERE Ma = ?";
						sqlValues = new object[] { balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), comboBoxUnit.Text, discountCode, textBoxDate.Text, textBoxDate.Text + Resources.StringPool.ReadString(1964) + RemoveDiacritics(textBoxDate.Text), comboBoxEmployee.SelectedIndex.ToString() + Resources.StringPool.ReadString(2580) + comboBoxCustomer.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(2580) + discountTextBox.Text + Resources.StringPool.ReadString(2580) + originalAmountTextBox.Text, orderCode };
					}
					else
					{
						searchText = "UPDATE BangHoaDon_NhapHang SET TongTien = ?, MaNV = ?, HangHoa = ?, GhiChu = ?, TimKiem = ? WHERE Ma = ?";
						sqlValues = new object[] { balanceTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), comboBoxUnit.Text, discountCode, textBoxDate.Text, textBoxDate.Text + Resources.StringPool.ReadString(1964) + RemoveDiacritics(textBoxDate.Text), orderCode };
						paymentMethod = Resources.StringPool.ReadString(124169);
					}
					if (!dataAccess.ExecuteUpdateRepairOnly(searchText, sqlValues))
					{
						dataAccess.CloseConnection();
						ShowNotification(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
						return;
					}
					oldOrderCode = searchKeyword + Resources.StringPool.ReadString(5562) + balanceTextBox.Text + Resources.StringPool.ReadString(5562) + unitName + Resources.StringPool.ReadString(5562) + paymentMethod + Resources.StringPool.ReadString(5562);
					string logEntryId = textBoxCustomerName.Text + Form1.static_str_user + string.Format(Resources.StringPool.ReadString(5569), DateTime.Now);
					// Uses the same log layout as the other path, written to
					// NhatKyBanHang_NhapHang.
					dataAccess.ExecuteUpdateRepairOnly("INSERT INTO NhatKyBanHang_NhapHang VALUES (?,?,?,?,?,?,?,?,?,'0')", logEntryId, Form1.static_str_user, searchTextBox.Text, oldOrderCode, string.Format(Resources.StringPool.ReadString(2865), DateTime.Now), oldCustomerCode, employeeCode, RemoveDiacritics(textBoxPrice.Text).ToLower(), RemoveDiacritics(productName2).ToLower());
					// Stock moves the opposite way from the other path. Grid quantities are added
					// and each product's GiaMua is set from column 3 with pool string 1765
					// removed, then the held quantities are subtracted. Example: held 5 and new 12
					// give +12 then -5, net +7.
					for (int row = 0; row < ItemGrid.RowCount; row++)
					{
						shippingFee = Convert.ToDouble(ItemGrid.Rows[row].Cells[2].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
						try
						{
							shippingFee += Convert.ToDouble(ItemGrid.Rows[row].Cells[6].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
						}
						catch
						{
						}
						searchText = "UPDATE HangHoa SET SoLuong = SoLuong + (" + shippingFee + "), GiaMua = (?) WHERE Ma = ?";
						dataAccess.ExecuteUpdateRepairOnly(searchText, ItemGrid.Rows[row].Cells[3].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""), ItemGrid.Rows[row].Cells[0].Value.ToString());
					}
					for (int detail = 0; detail < dataTableDetails.Rows.Count; detail++)
					{
						shippingFee = Convert.ToDouble(dataTableDetails.Rows[detail][1].ToString());
						searchText = "UPDATE HangHoa SET SoLuong = SoLuong - (" + shippingFee + ") WHERE Ma = ?";
						dataAccess.ExecuteUpdateRepairOnly(searchText, dataTableDetails.Rows[detail][0].ToString());
					}
				}
				// After a successful save the user is asked (last argument true) whether to print.
				// Declining skips the print dialog, but the form still closes below.
				if (ShowNotification(Resources.StringPool.ReadString(82611), "", "", "", "", Resources.StringPool.ReadString(6652), Resources.StringPool.ReadString(2203), 400, 150, true))
				{
					dataAccess.CloseConnection();
					// Print gets the order code, and the extra true argument is passed only on the
					// non-empty documentType path.
					if (documentType == "")
					{
						Print print = new Print(orderCode);
						print.ShowDialog();
					}
					else
					{
						Print print = new Print(orderCode, true);
						print.ShowDialog();
					}
				}
			}
			catch
			{
			}
			dataAccess.CloseConnection();
			Form1.bool_refresh = true;
			Close();
		}
	}
}
