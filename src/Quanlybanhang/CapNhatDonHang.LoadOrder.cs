/*
 * Backs the order-update form with keyboard shortcuts, a modal notification helper, amount
 * formatting and the loading of order data into its controls. Amount text is formatted with
 * patterns read from StringPool, and FormatAmount uses them when filling order rows.
 * LoadComboBoxItems and LoadOrderRows both overwrite the shared OrderTable field with their own
 * query result. Promotion controls are shown or hidden from static flags on Form1, chosen by
 * whether the form is in import mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Drawing.Printing;
using Resources;


namespace Quanlybanhang
{
	public partial class CapNhatDonHang : Form
	{
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// 0x100 is the Windows WM_KEYDOWN message, so only key-down presses trigger the
			// shortcuts, and returning true marks the key as handled.
			if (msg.Msg == 0x100)
			{
				// Ctrl + L: luu don hang
				if (keyData == (Keys.L | Keys.Control))
				{
					SaveOrder();
					return true;
				}
				// Ctrl + T: chuyen den o tim kiem
				else if (keyData == (Keys.T | Keys.Control))
				{
					SearchTextBox.Focus();
					return true;
				}
			}
			return false;
		}

		#region for Component functions
		private bool ShowNotification(string message, string line2, string line3, string line4, string line5, string button1Text, string button2Text, int width, int height, bool isQuestion)
		{
			// The answer comes back through this shared static flag once the modal dialog closes,
			// so it is cleared first to avoid returning an earlier dialog's answer.
			Form1.bool_ok = false;
			ThongBao thongBao = new ThongBao(message, line2, line3, line4, line5, button1Text, button2Text, width, height, isQuestion);
			thongBao.ShowDialog();
			return Form1.bool_ok;
		}

		/// <summary>
		/// Dinh Dang Tien Khi nhap vao
		/// </summary>
		private string FormatCurrency(string str_tinh_tien)
		{
			try
			{
				// Text of three characters or fewer is returned as given, and text that fails to
				// parse is also returned unchanged because the exception is swallowed.
				if (str_tinh_tien.Length > 3)
				{
					str_tinh_tien = string.Format(StringPool.ReadString(1359), decimal.Parse(str_tinh_tien));
				}
			}
			catch
			{
			}
			return str_tinh_tien;
		}

		/// <summary>
		/// Dinh dang so tien de hien thi
		/// </summary>
		private string FormatAmount(string str_payment)
		{
			if (str_payment.Contains(StringPool.ReadString(1374)))
			{
				// The length of the part after '.' picks the pattern: one digit (with a special
				// pooled case), two digits, or more.
				AmountParts = str_payment.Split('.');
				if (AmountParts[1].Length == 1 && AmountParts[1] == StringPool.ReadString(1377))
				{
					str_payment = string.Format(StringPool.ReadString(1359), decimal.Parse(str_payment));
				}
				else if (AmountParts[1].Length == 1)
				{
					str_payment = string.Format(StringPool.ReadString(1380), double.Parse(str_payment));
				}
				else if (AmountParts[1].Length == 2)
				{
					str_payment = string.Format(StringPool.ReadString(1403), double.Parse(str_payment));
				}
				else
				{
					str_payment = string.Format(StringPool.ReadString(1428), double.Parse(str_payment));
				}
			}
			// xoa cac so 0 o dau
			else
			{
				try
				{
					// Removes leading zeros but keeps at least one character, e.g. "0045" becomes
					// "45" and "000" becomes "0".
					for (; str_payment[0] == '0' && str_payment.Length > 1; str_payment = str_payment.Remove(0, 1))
					{
					}
					if (str_payment.Length > 3)
					{
						str_payment = string.Format(StringPool.ReadString(1359), decimal.Parse(str_payment));
					}
				}
				catch
				{
				}
			}
			return str_payment;
		}

		private void LoadComboBoxItems()
		{
			this.OptionComboBox.Items.Clear();
			// A fixed pooled entry comes first, then the first column of each row, so index 0
			// always selects the fixed entry.
			this.OptionComboBox.Items.Add(StringPool.ReadString(66525));
			try
			{
				this.OrderTable = this.dataAccess.QueryTable(StringPool.ReadString(6322));
				int i = 0;
				while (i < this.OrderTable.Rows.Count)
				{
					this.OptionComboBox.Items.Add(this.OrderTable.Rows[i][0].ToString());
					i++;
				}
			}
			catch
			{
			}
			try
			{
				this.OptionComboBox.SelectedIndex = 0;
			}
			catch
			{
			}
		}

		private void LoadOrderRows()
		{
			try
			{
				this.DisplayTable.Rows.Clear();
				this.OrderTable = this.dataAccess.QueryTable(StringPool.ReadString(68695));
				for (int i = 0; i < this.OrderTable.Rows.Count; i++)
				{
					// Column 7 goes through double and back to text before formatting. An
					// exception ends the loop and keeps the rows added so far.
					this.Amount = Convert.ToDouble(this.OrderTable.Rows[i][7].ToString());
					this.OrderGrid.Rows.Add(new object[]
					{
					this.OrderTable.Rows[i][0].ToString(),
					this.OrderTable.Rows[i][1].ToString(),
					this.FormatAmount(this.Amount.ToString())
					});
					// Besides the three grid values, this keeps columns 6 and 12 lowercased and
					// joined by a pooled separator, plus column 10.
					this.DisplayTable.Rows.Add(new object[]
					{
					this.OrderTable.Rows[i][0].ToString(),
					this.OrderTable.Rows[i][1].ToString(),
					this.FormatAmount(this.Amount.ToString()),
					this.OrderTable.Rows[i][6].ToString().ToLower() + StringPool.ReadString(1964) + this.OrderTable.Rows[i][12].ToString().ToLower(),
					this.OrderTable.Rows[i][10].ToString()
					});
				}
			}
			catch
			{
			}
			try
			{
				this.OrderGrid.ClearSelection();
				// CurrentRow can be null when the grid is empty, and the catch absorbs that.
				this.OrderGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
		}

		private void UpdatePromotionVisibility()
		{
			// Import mode reads the purchase promotion flag, otherwise the sales flag; hiding
			// promotion also moves ActionButton up into the freed space.
			if (!this.isImport)
			{
				if (Form1.bool_KhuyenMai_BanHang)
				{
					this.PromotionTextBox.Show();
					this.PromotionLabel.Show();
					this.ItemGrid.Columns[6].Visible = true;
				}
				else
				{
					this.PromotionTextBox.Hide();
					this.PromotionLabel.Hide();
					if (Form1.str_quanlybanhang == StringPool.ReadString(1870))
					{
						this.ActionButton.Location = new System.Drawing.Point(307, 37);
					}
					else
					{
						this.ActionButton.Location = new System.Drawing.Point(307, 124);
					}
					this.ItemGrid.Columns[6].Visible = false;
				}
			}
			else if (Form1.bool_KhuyenMai_NhapHang)
			{
				this.PromotionTextBox.Show();
				this.PromotionLabel.Show();
				this.ItemGrid.Columns[6].Visible = true;
			}
			else
			{
				this.PromotionTextBox.Hide();
				this.PromotionLabel.Hide();
				this.ActionButton.Location = new System.Drawing.Point(307, 124);
				this.ItemGrid.Columns[6].Visible = false;
			}
		}
		#endregion
	}
}
