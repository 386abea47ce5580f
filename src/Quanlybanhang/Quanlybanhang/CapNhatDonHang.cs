using System;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class CapNhatDonHang : Form
	{
		private void SaveOrder()
		{
			if (textBoxDate.Text.Contains(ResourceStrings.ReadString(1627)))
			{
				ShowNotification(ResourceStrings.ReadString(5140), "", "", "", "", "", ResourceStrings.ReadString(2203), 450, 147, false);
				textBoxDate.Focus();
				return;
			}
			if (ItemGrid.RowCount == 0)
			{
				ShowNotification(ResourceStrings.ReadString(81319), "", "", "", "", "", ResourceStrings.ReadString(2203), 250, 147, false);
				SearchTextBox.Focus();
				return;
			}
			dataAccess.OpenConnection();
			try
			{
				discountCode = "";
				phoneNumber = "";
				subtotal = 0.0;
				shippingFee = 0.0;
				if (documentType == "")
				{
					for (int row = 0; row < ItemGrid.RowCount; row++)
					{
						DataGridViewRow gridRow = ItemGrid.Rows[row];
						OrderTable = dataAccess.QueryTable(ResourceStrings.ReadString(81737) + gridRow.Cells[0].Value.ToString() + ResourceStrings.ReadString(1627));
						if (OrderTable.Rows.Count > 0)
						{
							phoneNumber = FormatCurrency(OrderTable.Rows[0][0].ToString());
							subtotal = Convert.ToDouble(OrderTable.Rows[0][1].ToString());
							shippingFee = Convert.ToDouble(gridRow.Cells[2].Value.ToString().Replace(ResourceStrings.ReadString(1765), ""));
							try
							{
								shippingFee += Convert.ToDouble(gridRow.Cells[6].Value.ToString().Replace(ResourceStrings.ReadString(1765), ""));
							}
							catch
							{
							}
							rowFound = false;
							for (int detail = 0; detail < dataTableDetails.Rows.Count; detail++)
							{
								if (dataTableDetails.Rows[detail][0].ToString() == gridRow.Cells[0].Value.ToString())
								{
									rowFound = true;
									grandTotal = shippingFee - Convert.ToDouble(dataTableDetails.Rows[detail][1].ToString());
									break;
								}
							}
							if (Form1.bool_KiemTraSoLuongTrongKho)
							{
								if (!rowFound)
								{
									if (shippingFee > subtotal)
									{
										if (!Form1.bool_KhuyenMai_BanHang)
										{
											if (!ShowNotification(ResourceStrings.ReadString(81869), ResourceStrings.ReadString(81986) + gridRow.Cells[0].Value.ToString(), ResourceStrings.ReadString(82019) + shippingFee.ToString(), ResourceStrings.ReadString(82052) + subtotal.ToString(), "", ResourceStrings.ReadString(67896), ResourceStrings.ReadString(67901), 500, 250, true))
											{
												dataAccess.CloseConnection();
												return;
											}
										}
										else if (!ShowNotification(ResourceStrings.ReadString(81869), ResourceStrings.ReadString(81986) + gridRow.Cells[0].Value.ToString(), ResourceStrings.ReadString(82093) + shippingFee.ToString(), ResourceStrings.ReadString(82052) + subtotal.ToString(), "", ResourceStrings.ReadString(67896), ResourceStrings.ReadString(67901), 500, 250, true))
										{
											dataAccess.CloseConnection();
											return;
										}
									}
								}
								else if (grandTotal > subtotal && !ShowNotification(ResourceStrings.ReadString(81869), ResourceStrings.ReadString(81986) + gridRow.Cells[0].Value.ToString(), ResourceStrings.ReadString(124380) + grandTotal.ToString(), ResourceStrings.ReadString(82052) + subtotal.ToString(), "", ResourceStrings.ReadString(67896), ResourceStrings.ReadString(67901), 500, 250, true))
								{
									dataAccess.CloseConnection();
									return;
								}
							}
							else if (!rowFound)
							{
								if (shippingFee > subtotal)
								{
									if (!Form1.bool_KhuyenMai_BanHang)
									{
										dataAccess.CloseConnection();
										ShowNotification(ResourceStrings.ReadString(82154), ResourceStrings.ReadString(81986) + gridRow.Cells[0].Value.ToString(), ResourceStrings.ReadString(82019) + shippingFee.ToString(), ResourceStrings.ReadString(82052) + subtotal.ToString(), "", ResourceStrings.ReadString(67896), ResourceStrings.ReadString(67901), 400, 220, false);
										return;
									}
									dataAccess.CloseConnection();
									ShowNotification(ResourceStrings.ReadString(82154), ResourceStrings.ReadString(81986) + gridRow.Cells[0].Value.ToString(), ResourceStrings.ReadString(82093) + shippingFee.ToString(), ResourceStrings.ReadString(82052) + subtotal.ToString(), "", ResourceStrings.ReadString(67896), ResourceStrings.ReadString(67901), 400, 220, false);
									return;
								}
							}
							else if (grandTotal > subtotal)
							{
								dataAccess.CloseConnection();
								ShowNotification(ResourceStrings.ReadString(82154), ResourceStrings.ReadString(81986) + gridRow.Cells[0].Value.ToString(), ResourceStrings.ReadString(124380) + grandTotal.ToString(), ResourceStrings.ReadString(82052) + subtotal.ToString(), "", ResourceStrings.ReadString(67896), ResourceStrings.ReadString(67901), 400, 220, false);
								return;
							}
						}
						else
						{
							ShowNotification(ResourceStrings.ReadString(82225), ResourceStrings.ReadString(82272) + gridRow.Cells[0].Value.ToString(), "", "", "", "", ResourceStrings.ReadString(2203), 370, 147, false);
							dataAccess.CloseConnection();
							return;
						}
						try
						{
							if (gridRow.Cells[6].Value.ToString() == "")
							{
								discountCode = discountCode + ResourceStrings.ReadString(82301) + gridRow.Cells[0].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[1].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[2].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[3].Value.ToString() + ResourceStrings.ReadString(1856) + phoneNumber + ResourceStrings.ReadString(1856) + gridRow.Cells[5].Value.ToString() + ResourceStrings.ReadString(1856);
							}
							else
							{
								discountCode = discountCode + gridRow.Cells[6].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[0].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[1].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[2].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[3].Value.ToString() + ResourceStrings.ReadString(1856) + phoneNumber + ResourceStrings.ReadString(1856) + gridRow.Cells[5].Value.ToString() + ResourceStrings.ReadString(1856);
							}
						}
						catch
						{
							discountCode = discountCode + ResourceStrings.ReadString(82301) + gridRow.Cells[0].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[1].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[2].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[3].Value.ToString() + ResourceStrings.ReadString(1856) + phoneNumber + ResourceStrings.ReadString(1856) + gridRow.Cells[5].Value.ToString() + ResourceStrings.ReadString(1856);
						}
						productName2 = productName2 + ResourceStrings.ReadString(1964) + gridRow.Cells[0].Value.ToString();
					}
					discountCode = discountCode.Remove(discountCode.Length - 5);
					employeeCode = discountCode;
					if (comboBoxPaymentMethod.SelectedIndex == 0)
					{
						if (comboBoxCustomer.Text != "")
						{
							paymentMethod = comboBoxEmployee.SelectedIndex.ToString() + ResourceStrings.ReadString(5562) + comboBoxCustomer.Text.Replace(ResourceStrings.ReadString(82494), "") + ResourceStrings.ReadString(5562) + discountTextBox.Text + ResourceStrings.ReadString(5562) + originalAmountTextBox.Text;
							searchText = ResourceStrings.ReadString(124415) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(124488) + comboBoxUnit.Text + ResourceStrings.ReadString(124511) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(5779) + discountCode + ResourceStrings.ReadString(122907) + textBoxDate.Text + ResourceStrings.ReadString(122936) + textBoxDate.Text + ResourceStrings.ReadString(1964) + RemoveDiacritics(textBoxDate.Text) + ResourceStrings.ReadString(124544) + comboBoxEmployee.SelectedIndex.ToString() + ResourceStrings.ReadString(2580) + comboBoxCustomer.Text.Replace(ResourceStrings.ReadString(82494), "") + ResourceStrings.ReadString(2580) + discountTextBox.Text + ResourceStrings.ReadString(2580) + originalAmountTextBox.Text + ResourceStrings.ReadString(74383) + orderCode + ResourceStrings.ReadString(1627);
						}
						else
						{
							searchText = ResourceStrings.ReadString(124415) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(124488) + comboBoxUnit.Text + ResourceStrings.ReadString(124511) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(5779) + discountCode + ResourceStrings.ReadString(122907) + textBoxDate.Text + ResourceStrings.ReadString(122936) + textBoxDate.Text + ResourceStrings.ReadString(1964) + RemoveDiacritics(textBoxDate.Text) + ResourceStrings.ReadString(124577) + orderCode + ResourceStrings.ReadString(1627);
							paymentMethod = ResourceStrings.ReadString(124169);
						}
					}
					else if (comboBoxCustomer.Text != "")
					{
						paymentMethod = comboBoxEmployee.SelectedIndex.ToString() + ResourceStrings.ReadString(5562) + comboBoxCustomer.Text.Replace(ResourceStrings.ReadString(82494), "") + ResourceStrings.ReadString(5562) + discountTextBox.Text + ResourceStrings.ReadString(5562) + originalAmountTextBox.Text;
						searchText = ResourceStrings.ReadString(124415) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(124488) + comboBoxUnit.Text + ResourceStrings.ReadString(124654) + discountCode + ResourceStrings.ReadString(122907) + textBoxDate.Text + ResourceStrings.ReadString(122936) + textBoxDate.Text + ResourceStrings.ReadString(1964) + RemoveDiacritics(textBoxDate.Text) + ResourceStrings.ReadString(124544) + comboBoxEmployee.SelectedIndex.ToString() + ResourceStrings.ReadString(2580) + comboBoxCustomer.Text.Replace(ResourceStrings.ReadString(82494), "") + ResourceStrings.ReadString(2580) + discountTextBox.Text + ResourceStrings.ReadString(2580) + originalAmountTextBox.Text + ResourceStrings.ReadString(74383) + orderCode + ResourceStrings.ReadString(1627);
					}
					else
					{
						paymentMethod = ResourceStrings.ReadString(124169);
						searchText = ResourceStrings.ReadString(124415) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(124488) + comboBoxUnit.Text + ResourceStrings.ReadString(124654) + discountCode + ResourceStrings.ReadString(122907) + textBoxDate.Text + ResourceStrings.ReadString(122936) + textBoxDate.Text + ResourceStrings.ReadString(1964) + RemoveDiacritics(textBoxDate.Text) + ResourceStrings.ReadString(124577) + orderCode + ResourceStrings.ReadString(1627);
					}
					if (!dataAccess.ExecuteUpdateRepairOnly(searchText))
					{
						dataAccess.CloseConnection();
						ShowNotification(ResourceStrings.ReadString(2949), "", "", "", "", "", ResourceStrings.ReadString(2203), 400, 147, false);
						return;
					}
					oldOrderCode = searchKeyword + ResourceStrings.ReadString(5562) + balanceTextBox.Text + ResourceStrings.ReadString(5562) + unitName + ResourceStrings.ReadString(5562) + paymentMethod + ResourceStrings.ReadString(5562);
					string logEntryId = textBoxCustomerName.Text + Form1.static_str_user + string.Format(ResourceStrings.ReadString(5569), DateTime.Now);
					dataAccess.ExecuteUpdateRepairOnly(ResourceStrings.ReadString(74428) + logEntryId + ResourceStrings.ReadString(2858) + Form1.static_str_user + ResourceStrings.ReadString(2858) + searchTextBox.Text + ResourceStrings.ReadString(2858) + oldOrderCode + ResourceStrings.ReadString(2858) + string.Format(ResourceStrings.ReadString(2865), DateTime.Now) + ResourceStrings.ReadString(2858) + oldCustomerCode + ResourceStrings.ReadString(2858) + employeeCode + ResourceStrings.ReadString(2858) + RemoveDiacritics(textBoxPrice.Text).ToLower() + ResourceStrings.ReadString(2858) + RemoveDiacritics(productName2).ToLower() + ResourceStrings.ReadString(5699));
					for (int row = 0; row < ItemGrid.RowCount; row++)
					{
						shippingFee = Convert.ToDouble(ItemGrid.Rows[row].Cells[2].Value.ToString().Replace(ResourceStrings.ReadString(1765), ""));
						try
						{
							shippingFee += Convert.ToDouble(ItemGrid.Rows[row].Cells[6].Value.ToString().Replace(ResourceStrings.ReadString(1765), ""));
						}
						catch
						{
						}
						searchText = ResourceStrings.ReadString(73689) + shippingFee + ResourceStrings.ReadString(73780) + ItemGrid.Rows[row].Cells[0].Value.ToString() + ResourceStrings.ReadString(1627);
						dataAccess.ExecuteUpdateRepairOnly(searchText);
					}
					for (int detail = 0; detail < dataTableDetails.Rows.Count; detail++)
					{
						shippingFee = Convert.ToDouble(dataTableDetails.Rows[detail][1].ToString());
						searchText = ResourceStrings.ReadString(73819) + shippingFee + ResourceStrings.ReadString(73780) + dataTableDetails.Rows[detail][0].ToString() + ResourceStrings.ReadString(1627);
						dataAccess.ExecuteUpdateRepairOnly(searchText);
					}
				}
				else
				{
					for (int row = 0; row < ItemGrid.RowCount; row++)
					{
						DataGridViewRow gridRow = ItemGrid.Rows[row];
						try
						{
							if (gridRow.Cells[6].Value.ToString() == "")
							{
								discountCode = discountCode + ResourceStrings.ReadString(82301) + gridRow.Cells[0].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[1].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[2].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[3].Value.ToString() + ResourceStrings.ReadString(1856) + phoneNumber + ResourceStrings.ReadString(1856) + gridRow.Cells[5].Value.ToString() + ResourceStrings.ReadString(1856);
							}
							else
							{
								discountCode = discountCode + gridRow.Cells[6].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[0].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[1].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[2].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[3].Value.ToString() + ResourceStrings.ReadString(1856) + phoneNumber + ResourceStrings.ReadString(1856) + gridRow.Cells[5].Value.ToString() + ResourceStrings.ReadString(1856);
							}
						}
						catch
						{
							discountCode = discountCode + ResourceStrings.ReadString(82301) + gridRow.Cells[0].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[1].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[2].Value.ToString() + ResourceStrings.ReadString(1856) + gridRow.Cells[3].Value.ToString() + ResourceStrings.ReadString(1856) + phoneNumber + ResourceStrings.ReadString(1856) + gridRow.Cells[5].Value.ToString() + ResourceStrings.ReadString(1856);
						}
						productName2 = productName2 + ResourceStrings.ReadString(1964) + gridRow.Cells[0].Value.ToString();
					}
					discountCode = discountCode.Remove(discountCode.Length - 5);
					employeeCode = discountCode;
					if (comboBoxPaymentMethod.SelectedIndex == 0)
					{
						if (comboBoxCustomer.Text != "")
						{
							paymentMethod = comboBoxEmployee.SelectedIndex.ToString() + ResourceStrings.ReadString(5562) + comboBoxCustomer.Text.Replace(ResourceStrings.ReadString(82494), "") + ResourceStrings.ReadString(5562) + discountTextBox.Text + ResourceStrings.ReadString(5562) + originalAmountTextBox.Text;
							searchText = ResourceStrings.ReadString(124743) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(124488) + comboBoxUnit.Text + ResourceStrings.ReadString(124511) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(5779) + discountCode + ResourceStrings.ReadString(122907) + textBoxDate.Text + ResourceStrings.ReadString(122936) + textBoxDate.Text + ResourceStrings.ReadString(1964) + RemoveDiacritics(textBoxDate.Text) + ResourceStrings.ReadString(124544) + comboBoxEmployee.SelectedIndex.ToString() + ResourceStrings.ReadString(2580) + comboBoxCustomer.Text.Replace(ResourceStrings.ReadString(82494), "") + ResourceStrings.ReadString(2580) + discountTextBox.Text + ResourceStrings.ReadString(2580) + originalAmountTextBox.Text + ResourceStrings.ReadString(74383) + orderCode + ResourceStrings.ReadString(1627);
						}
						else
						{
							searchText = ResourceStrings.ReadString(124743) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(124488) + comboBoxUnit.Text + ResourceStrings.ReadString(124511) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(5779) + discountCode + ResourceStrings.ReadString(122907) + textBoxDate.Text + ResourceStrings.ReadString(122936) + textBoxDate.Text + ResourceStrings.ReadString(1964) + RemoveDiacritics(textBoxDate.Text) + ResourceStrings.ReadString(74383) + orderCode + ResourceStrings.ReadString(1627);
							paymentMethod = ResourceStrings.ReadString(124169);
						}
					}
					else if (comboBoxCustomer.Text != "")
					{
						paymentMethod = comboBoxEmployee.SelectedIndex.ToString() + ResourceStrings.ReadString(5562) + comboBoxCustomer.Text.Replace(ResourceStrings.ReadString(82494), "") + ResourceStrings.ReadString(5562) + discountTextBox.Text + ResourceStrings.ReadString(5562) + originalAmountTextBox.Text;
						searchText = ResourceStrings.ReadString(124743) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(124488) + comboBoxUnit.Text + ResourceStrings.ReadString(124654) + discountCode + ResourceStrings.ReadString(122907) + textBoxDate.Text + ResourceStrings.ReadString(122936) + textBoxDate.Text + ResourceStrings.ReadString(1964) + RemoveDiacritics(textBoxDate.Text) + ResourceStrings.ReadString(124544) + comboBoxEmployee.SelectedIndex.ToString() + ResourceStrings.ReadString(2580) + comboBoxCustomer.Text.Replace(ResourceStrings.ReadString(82494), "") + ResourceStrings.ReadString(2580) + discountTextBox.Text + ResourceStrings.ReadString(2580) + originalAmountTextBox.Text + ResourceStrings.ReadString(74383) + orderCode + ResourceStrings.ReadString(1627);
					}
					else
					{
						searchText = ResourceStrings.ReadString(124743) + balanceTextBox.Text.Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(124488) + comboBoxUnit.Text + ResourceStrings.ReadString(124654) + discountCode + ResourceStrings.ReadString(122907) + textBoxDate.Text + ResourceStrings.ReadString(122936) + textBoxDate.Text + ResourceStrings.ReadString(1964) + RemoveDiacritics(textBoxDate.Text) + ResourceStrings.ReadString(74383) + orderCode + ResourceStrings.ReadString(1627);
						paymentMethod = ResourceStrings.ReadString(124169);
					}
					if (!dataAccess.ExecuteUpdateRepairOnly(searchText))
					{
						dataAccess.CloseConnection();
						ShowNotification(ResourceStrings.ReadString(2949), "", "", "", "", "", ResourceStrings.ReadString(2203), 400, 147, false);
						return;
					}
					oldOrderCode = searchKeyword + ResourceStrings.ReadString(5562) + balanceTextBox.Text + ResourceStrings.ReadString(5562) + unitName + ResourceStrings.ReadString(5562) + paymentMethod + ResourceStrings.ReadString(5562);
					string logEntryId = textBoxCustomerName.Text + Form1.static_str_user + string.Format(ResourceStrings.ReadString(5569), DateTime.Now);
					dataAccess.ExecuteUpdateRepairOnly(ResourceStrings.ReadString(78847) + logEntryId + ResourceStrings.ReadString(2858) + Form1.static_str_user + ResourceStrings.ReadString(2858) + searchTextBox.Text + ResourceStrings.ReadString(2858) + oldOrderCode + ResourceStrings.ReadString(2858) + string.Format(ResourceStrings.ReadString(2865), DateTime.Now) + ResourceStrings.ReadString(2858) + oldCustomerCode + ResourceStrings.ReadString(2858) + employeeCode + ResourceStrings.ReadString(2858) + RemoveDiacritics(textBoxPrice.Text).ToLower() + ResourceStrings.ReadString(2858) + RemoveDiacritics(productName2).ToLower() + ResourceStrings.ReadString(5699));
					for (int row = 0; row < ItemGrid.RowCount; row++)
					{
						shippingFee = Convert.ToDouble(ItemGrid.Rows[row].Cells[2].Value.ToString().Replace(ResourceStrings.ReadString(1765), ""));
						try
						{
							shippingFee += Convert.ToDouble(ItemGrid.Rows[row].Cells[6].Value.ToString().Replace(ResourceStrings.ReadString(1765), ""));
						}
						catch
						{
						}
						searchText = ResourceStrings.ReadString(73819) + shippingFee + ResourceStrings.ReadString(5873) + ItemGrid.Rows[row].Cells[3].Value.ToString().Replace(ResourceStrings.ReadString(1765), "") + ResourceStrings.ReadString(73780) + ItemGrid.Rows[row].Cells[0].Value.ToString() + ResourceStrings.ReadString(1627);
						dataAccess.ExecuteUpdateRepairOnly(searchText);
					}
					for (int detail = 0; detail < dataTableDetails.Rows.Count; detail++)
					{
						shippingFee = Convert.ToDouble(dataTableDetails.Rows[detail][1].ToString());
						searchText = ResourceStrings.ReadString(73689) + shippingFee + ResourceStrings.ReadString(73780) + dataTableDetails.Rows[detail][0].ToString() + ResourceStrings.ReadString(1627);
						dataAccess.ExecuteUpdateRepairOnly(searchText);
					}
				}
				if (ShowNotification(ResourceStrings.ReadString(82611), "", "", "", "", ResourceStrings.ReadString(6652), ResourceStrings.ReadString(2203), 400, 150, true))
				{
					dataAccess.CloseConnection();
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
