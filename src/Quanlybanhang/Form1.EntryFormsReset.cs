/*
 * Handles the form's sale, return, debt and receipt entry panels: adding a selected product to the
 * sale cart, and returning each panel to a blank, editable state. AddProductToCart bumps an
 * existing cart row's quantity or appends a new row, then calls UpdateSaleTotals. Each reset
 * method clears its grid, refills its lookup combo boxes from ProductTable or DetailTable, and
 * empties its text fields. All of them use the shared rowIndex field as their loop counter, so
 * none of them can run inside another's loop.
 */
using System;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Cart cells hold 0 product code, 2 quantity, 3 unit price and 4 line total. Cells 2 and 4
		/// are stored formatted, so they are parsed back after removing GroupSeparator().
		/// </summary>
		private void AddProductToCart(object sender, DataGridViewCellEventArgs e)
		{
			// runningTotal ends up as the row's current quantity, or 0 if the product is not in
			// the cart. It is 0 also when a cell value fails to parse, because the catch below
			// swallows the error.
			this.runningTotal = 0.0;
			try
			{
				this.rowIndex = 0;
				while (this.rowIndex < this.CartGrid.Rows.Count)
				{
					if (this.CartGrid.Rows[this.rowIndex].Cells[0].Value.ToString() == this.ProductGrid.CurrentRow.Cells[0].Value.ToString())
					{
						this.runningTotal = Convert.ToInt64(this.CartGrid.Rows[this.rowIndex].Cells[2].Value.ToString().Replace(GroupSeparator(), ""));
						break;
					}
					this.rowIndex++;
				}
			}
			catch
			{
			}
			// The new quantity is one more than the old one. For example, an existing quantity of
			// 2 becomes 3, and a product not yet in the cart gets 1.
			this.runningTotal += 1.0;
			try
			{
				// Line total is quantity times the typed price. For example, 3 × 15000 = 45000. An
				// empty or unparsable price gives 0.
				this.orderNumber = this.runningTotal * Convert.ToInt64(this.PriceTextBox.Text.Replace(GroupSeparator(), ""));
			}
			catch
			{
				this.orderNumber = 0.0;
			}
			this.ItemExists = false;
			this.rowIndex = 0;
			while (this.rowIndex < this.CartGrid.Rows.Count)
			{
				if (this.CartGrid.Rows[this.rowIndex].Cells[0].Value.ToString() == this.ProductGrid.CurrentRow.Cells[0].Value.ToString())
				{
					this.ItemExists = true;
					this.CartGrid.Rows[this.rowIndex].Cells[2].Value = this.FormatAmount(this.runningTotal.ToString());
					// When the stored unit price is the literal "20", only the quantity is
					// updated; the price and line total cells keep their old values.
					if (this.CartGrid.Rows[this.rowIndex].Cells[3].Value.ToString() == "20")
					{
						break;
					}
					this.CartGrid.Rows[this.rowIndex].Cells[3].Value = this.PriceTextBox.Text;
					this.CartGrid.Rows[this.rowIndex].Cells[4].Value = this.FormatAmount(this.orderNumber.ToString());
					break;
				}
				else
				{
					this.rowIndex++;
				}
			}
			if (!this.ItemExists)
			{
				// A new row is added in the six-column order the cart grid expects. It is filled
				// from the employee and staff fields, and "." is removed from the price text.
				DataGridViewRowCollection rows = this.CartGrid.Rows;
				object[] values = new object[6];
				values[0] = this.ProductGrid.CurrentRow.Cells[0].Value.ToString();
				values[1] = this.EmployeeName;
				values[2] = this.FormatAmount(this.runningTotal.ToString());
				values[3] = this.PriceTextBox.Text.Replace(".", "");
				values[4] = this.FormatAmount(this.orderNumber.ToString());
				values[5] = this.StaffCode;
				rows.Add(values);
			}
			// Clearing the selection can throw when the grid has no current row, so the error is
			// ignored.
			try
			{
				this.CartGrid.ClearSelection();
				this.CartGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
			try
			{
				this.ProductGrid.ClearSelection();
				this.ProductGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
			this.NameTextBox.Text = "";
			this.PriceTextBox.Text = "";
			// Totals are recalculated only after the cart has changed.
			UpdateSaleTotals();
		}
		/// <summary>
		/// The return panel's combo boxes are rebuilt from ProductTable. Columns 0 and 1 are always
		/// added, and column 3 only when it is non-empty, so blank values are not listed. The
		/// fields finish editable and ResetInputFields runs last.
		/// </summary>
		private void ResetReturnForm()
		{
			try
			{
				this.ReturnGrid.Rows.Clear();
			}
			catch
			{
			}
			this.TextBoxBarcode.ReadOnly = true;
			this.ColorTextBox.ReadOnly = true;
			this.ModelTextBox.ReadOnly = true;
			this.ComboBoxProductName.Items.Clear();
			this.ComboBoxCode.Items.Clear();
			this.ColorComboBox.Items.Clear();
			this.rowIndex = 0;
			while (this.rowIndex < this.ProductTable.Rows.Count)
			{
				this.ComboBoxProductName.Items.Add(this.ProductTable.Rows[this.rowIndex][0].ToString());
				this.ComboBoxCode.Items.Add(this.ProductTable.Rows[this.rowIndex][1].ToString());
				if (this.ProductTable.Rows[this.rowIndex][3].ToString() != "")
				{
					this.ColorComboBox.Items.Add(this.ProductTable.Rows[this.rowIndex][3].ToString());
				}
				this.rowIndex++;
			}
			this.TextBoxBarcode.Text = "";
			this.ColorTextBox.Text = "";
			this.ModelTextBox.Text = "";
			this.ImportPriceTextBox.Text = "";
			this.LocationTextBox.Text = "";
			this.SearchTextBox.Text = "";
			this.TextBoxBarcode.ReadOnly = false;
			this.ColorTextBox.ReadOnly = false;
			this.ModelTextBox.ReadOnly = false;
			this.ImportPriceTextBox.ReadOnly = false;
			this.IsActiveCheckBox.Checked = false;
			this.ResetInputFields();
		}
		/// <summary>
		/// Works like ResetReturnForm, but for the debt panel. It draws from DetailTable and
		/// finishes with ResetInputs.
		/// </summary>
		private void ResetDebtForm()
		{
			try
			{
				this.itemsGrid.Rows.Clear();
			}
			catch
			{
			}
			this.DebtAmountTextBox.ReadOnly = true;
			this.OriginTextBox.ReadOnly = true;
			this.SalePriceTextBox.ReadOnly = true;
			this.ComboBoxSupplier.Items.Clear();
			this.ComboBoxSearchCode.Items.Clear();
			this.StatusComboBox.Items.Clear();
			this.rowIndex = 0;
			while (this.rowIndex < this.DetailTable.Rows.Count)
			{
				this.ComboBoxSupplier.Items.Add(this.DetailTable.Rows[this.rowIndex][0].ToString());
				this.ComboBoxSearchCode.Items.Add(this.DetailTable.Rows[this.rowIndex][1].ToString());
				if (this.DetailTable.Rows[this.rowIndex][3].ToString() != "")
				{
					this.StatusComboBox.Items.Add(this.DetailTable.Rows[this.rowIndex][3].ToString());
				}
				this.rowIndex++;
			}
			this.DebtAmountTextBox.Text = "";
			this.OriginTextBox.Text = "";
			this.SalePriceTextBox.Text = "";
			this.PaidTextBox.Text = "";
			this.DebtAmountTextBox.ReadOnly = false;
			this.OriginTextBox.ReadOnly = false;
			this.SalePriceTextBox.ReadOnly = false;
			this.ResetInputs();
		}
		/// <summary>
		/// Selection clearing on each grid is in its own try block, so a grid with no current row
		/// does not stop the remaining grids from being cleared.
		/// </summary>
		private void ResetSaleForm()
		{
			try
			{
				this.OrderGrid.ClearSelection();
				this.OrderGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
			try
			{
				this.ProductGrid.ClearSelection();
				this.ProductGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
			try
			{
				this.CustomerGrid.ClearSelection();
				this.CustomerGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
			this.CartGrid.Rows.Clear();
			this.ProductCodeTextBox.ReadOnly = true;
			this.ProductNameTextBox.ReadOnly = true;
			this.UnitTextBox.ReadOnly = true;
			this.DiscountTextBox.ReadOnly = true;
			this.NameComboBox.Items.Clear();
			this.codeComboBox.Items.Clear();
			this.PrimaryDetailCombo.Items.Clear();
			this.rowIndex = 0;
			while (this.rowIndex < this.ProductTable.Rows.Count)
			{
				this.NameComboBox.Items.Add(this.ProductTable.Rows[this.rowIndex][0].ToString());
				this.codeComboBox.Items.Add(this.ProductTable.Rows[this.rowIndex][1].ToString());
				if (this.ProductTable.Rows[this.rowIndex][3].ToString() != "")
				{
					this.PrimaryDetailCombo.Items.Add(this.ProductTable.Rows[this.rowIndex][3].ToString());
				}
				this.rowIndex++;
			}
			this.PriceTextBox.Text = "";
			this.NameTextBox.Text = "";
			this.DescriptionTextBox.Text = "";
			this.ProductCodeTextBox.Text = "";
			// In "Garan" mode the product name field is prefilled with "DV". Otherwise it is left
			// empty.
			if (Form1.str_quanlybanhang == "Garan")
			{
				this.ProductNameTextBox.Text = "DV";
			}
			else
			{
				this.ProductNameTextBox.Text = "";
			}
			this.UnitTextBox.Text = "";
			this.AddressTextBox.Text = "";
			this.DiscountTextBox.Text = "";
			this.BrandTextBox.Text = "";
			this.CategoryComboBox.Text = "";
			this.RemainTextBox.Text = "";
			this.ReferenceTextBox.Text = "";
			this.IsProductSelected = false;
			this.ProductCodeTextBox.ReadOnly = false;
			this.ProductNameTextBox.ReadOnly = false;
			this.UnitTextBox.ReadOnly = false;
			this.DiscountTextBox.ReadOnly = false;
			// The customer type returns to the default int_LoaiKhachHang only when the name field
			// was left empty, which means outside "Garan" mode.
			if (this.ProductNameTextBox.Text == "")
			{
				this.CurrentCustomerType = Form1.int_LoaiKhachHang;
			}
			this.CustomerCodeTextBox.Focus();
		}
		/// <summary>
		/// Resets the receipt panel from DetailTable. It then puts the cursor in the receipt number
		/// field.
		/// </summary>
		private void ResetReceiptForm()
		{
			try
			{
				this.SearchGrid.ClearSelection();
				this.SearchGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
			// ItemGrid and SupplierGrid share one try block. If clearing ItemGrid throws,
			// SupplierGrid keeps its selection.
			try
			{
				this.ItemGrid.ClearSelection();
				this.ItemGrid.CurrentRow.Selected = false;
				this.SupplierGrid.ClearSelection();
				this.SupplierGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
			this.ReceiptGrid.Rows.Clear();
			this.SaleCodeTextBox.ReadOnly = true;
			this.StockTextBox.ReadOnly = true;
			this.QuantityTextBox.ReadOnly = true;
			this.ExpiryTextBox.ReadOnly = true;
			this.BrandComboBox.Items.Clear();
			this.ModelComboBox.Items.Clear();
			this.GroupComboBox.Items.Clear();
			this.rowIndex = 0;
			while (this.rowIndex < this.DetailTable.Rows.Count)
			{
				this.BrandComboBox.Items.Add(this.DetailTable.Rows[this.rowIndex][0].ToString());
				this.ModelComboBox.Items.Add(this.DetailTable.Rows[this.rowIndex][1].ToString());
				if (this.DetailTable.Rows[this.rowIndex][3].ToString() != "")
				{
					this.GroupComboBox.Items.Add(this.DetailTable.Rows[this.rowIndex][3].ToString());
				}
				this.rowIndex++;
			}
			this.CustomerNameTextBox.Text = "";
			this.EmailTextBox.Text = "";
			this.BarcodeTextBox.Text = "";
			this.SaleCodeTextBox.Text = "";
			this.StockTextBox.Text = "";
			this.QuantityTextBox.Text = "";
			this.PhoneTextBox.Text = "";
			this.ExpiryTextBox.Text = "";
			this.NoteTextBox.Text = "";
			this.SupplierComboBox.Text = "";
			this.ReturnReasonTextBox.Text = "";
			this.WarrantyTextBox.Text = "";
			this.IsOrderSaved = false;
			this.SaleCodeTextBox.ReadOnly = false;
			this.StockTextBox.ReadOnly = false;
			this.QuantityTextBox.ReadOnly = false;
			this.ExpiryTextBox.ReadOnly = false;
			this.ReceiptNoTextBox.Focus();
		}
		/// <summary>
		/// The button clears the whole sale panel.
		/// </summary>
		private void OnResetClick2(object sender, EventArgs e)
		{
			this.ResetSaleForm();
		}
		/// <summary>
		/// Despite the handler's name, this button runs checkout and invoice printing.
		/// </summary>
		private void OnRefreshClick5(object sender, EventArgs e)
		{
			this.CheckoutAndPrintInvoice();
		}
	}
}
