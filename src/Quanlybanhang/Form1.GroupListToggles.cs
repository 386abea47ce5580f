/*
 * Event handlers on the main form that switch the sales and import screens between a grouped-list
 * layout and a dropdown filter, save those choices, and drive the product entry fields. A group
 * checkbox toggle stores a flag, collapses or expands the splitter's first panel, moves and
 * resizes the splitter by a fixed offset, then runs Update_CauHinh() through dataAccess. The
 * product name, code and category handlers scan DetailTable or customerListTable with the shared
 * rowIndex field. They copy the matching row into the name, code, category and unit boxes and make
 * those boxes read-only. Hover and paint handlers swap hint labels and draw gray borders.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Quanlybanhang
{
    public partial class Form1 : Form
	{
        private void OnSalesMenuGroupToggled(object sender, EventArgs e)
        {
            // Checked shows the group list in splitSales Panel1 and hides the dropdown filter;
            // unchecked does the reverse.
            if (this.chkSalesMenuGroup.Checked)
            {
                bool_NhomThucDon_BanHang = true;
                this.cboMenuGroup.Hide();
                this.lblMenuGroup.Hide();
                // The splitter moves from y=39 up to y=5, 34 pixels, and grows by the same 34 so
                // its bottom edge stays put; a height of 400 becomes 434 here and returns to 400
                // when unchecked.
                this.splitSales.Location = new Point(0, 5);
                this.splitSales.Size = new Size(this.splitSales.Size.Width, this.splitSales.Size.Height + 34);
                this.splitSales.Panel1Collapsed = false;
            }
            else
            {
                bool_NhomThucDon_BanHang = false;
                // The panel is collapsed before the dropdown and label reappear in the 34-pixel
                // strip the splitter gives back below.
                this.splitSales.Panel1Collapsed = true;
                this.cboMenuGroup.Show();
                this.lblMenuGroup.Show();
                this.splitSales.Location = new Point(0, 39);
                this.splitSales.Size = new Size(this.splitSales.Size.Width, this.splitSales.Size.Height - 34);
            }
            // Runs the statement that Update_CauHinh() returns after the flag is assigned; the
            // returned count is not used.
            this.dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        private void OnSalesSplitterMoved(object sender, SplitterEventArgs e)
        {
            this.isLoggedIn = true;
        }

        private void OnProductCellClicked(object sender, DataGridViewCellEventArgs e)
        {
           this.RefreshPurchaseGrid();
		}

		private void OnImportProductGroupToggled(object sender, EventArgs e)
		{
			// Mirrors the sales toggle for the import screen, moving splitImport between y=37 and
			// y=5 and changing its height by 30 in each direction so repeated toggles return to
			// the starting size.
			if (this.chkImportProductGroup.Checked)
			{
				bool_NhomSanPham_NhapHang = true;
				this.cboProductGroup.Hide();
				this.lblProductGroup.Hide();
				this.splitImport.Location = new Point(0, 5);
				this.splitImport.Size = new Size(this.splitImport.Size.Width, this.splitImport.Size.Height + 30);
				this.splitImport.Panel1Collapsed = false;
			}
			else
			{
				bool_NhomSanPham_NhapHang = false;
				this.splitImport.Panel1Collapsed = true;
				this.cboProductGroup.Show();
				this.lblProductGroup.Show();
				this.splitImport.Location = new Point(0, 37);
				this.splitImport.Size = new Size(this.splitImport.Size.Width, this.splitImport.Size.Height - 30);
			}
			this.dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void OnImportSplitterMoved(object sender, SplitterEventArgs e)
		{
			this.isLoggedIn = true;
		}

        private void OnSalesTableChanged(object sender, EventArgs e)
		{
			// Stores the raw SelectedIndex, which is -1 when nothing is selected, and saves it at
			// once.
			int_BanHang_SoTo = this.cboSalesTable.SelectedIndex;
			this.dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void OnImportTableChanged(object sender, EventArgs e)
		{
			int_NhapHang_SoTo = this.cboImportTable.SelectedIndex;
			this.dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void OnHintPanelMouseEnter(object sender, MouseEventArgs e)
		{
			this.lblHoverPanel.Show();
			this.lblDefaultHint.Hide();
		}

		private void OnEnterEditMode(object sender, EventArgs e)
		{
			// Mode 3 marks edit mode; OnExitEditMode sets it back to 0, and the two hint panels
			// swap which one is enabled.
			this.currentMode = 3;
			this.tabEntry.Show();
			this.tabEntry.Hide();
			this.lblHoverPanel.Enabled = false;
			this.lblSecondaryPanel.Enabled = true;
			this.lblDefaultHint.Hide();
			this.lblSecondaryHint.Show();
		}

		private void OnHintPanelMouseLeave(object sender, EventArgs e)
		{
			this.lblDefaultHint.Show();
			this.lblHoverPanel.Hide();
		}

		private void OnHintPanelPaint(object sender, PaintEventArgs e)
		{
			// Draws a one-pixel solid gray border around the whole client area of the hover panel
			// on each repaint.
			ControlPaint.DrawBorder(e.Graphics, this.lblHoverPanel.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}

		private void OnSecondaryHintMouseLeave(object sender, MouseEventArgs e)
		{
			this.lblSecondaryPanel.Show();
			this.lblSecondaryHint.Hide();
		}

		private void OnExitEditMode(object sender, EventArgs e)
		{
			this.currentMode = 0;
			this.tabEntry.Hide();
			this.tabEntry.Show();
			this.lblHoverPanel.Enabled = true;
			this.lblSecondaryPanel.Enabled = false;
			this.lblDefaultHint.Show();
			this.lblSecondaryHint.Hide();
		}

		private void OnSecondaryHintMouseEnter(object sender, EventArgs e)
		{
			this.lblSecondaryHint.Show();
			this.lblSecondaryPanel.Hide();
		}

		private void OnSecondaryPanelPaint(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, this.lblSecondaryPanel.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}

		private void OnProductNameEnter2(object sender, EventArgs e)
		{
			try
			{
				// Focus and selection apply only while the field is editable, so typing replaces
				// the old text.
				if (!this.txtProductName.ReadOnly)
				{
					this.txtProductName.Focus();
					this.txtProductName.SelectAll();
				}
				// The list is opened only when its first item is not the no-match marker that
				// OnProductNameTextChanged inserts. If the list is empty, Items[0] throws, the
				// empty catch swallows it, and nothing opens.
				if (!this.txtProductName.ReadOnly && this.cboProductName.Items[0].ToString() != Resources.StringPool.ReadString(72041))
				{
					this.cboProductName.DroppedDown = true;
				}
			}
			catch
			{
			}
		}

		private void OnProductNameKeyDown(object sender, KeyEventArgs e)
		{
			// The Down key passes control to SelectFirstMatch with the no-match marker; any key
			// other than Down or Return is ignored.
			if (e.KeyCode == Keys.Down)
			{
				SelectFirstMatch(this.cboProductName, Resources.StringPool.ReadString(72041));
				return;
			}
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			this.rowIndex = 0;
			while (this.rowIndex < this.DetailTable.Rows.Count)
			{
				// Column 2 is compared with the typed text after diacritics are removed and it is
				// lowercased, so typed accents and case don't matter. The first row that contains
				// it wins. For example, "Cà phê" becomes "ca phe" and matches a row whose column 2
				// holds "ca phe sua".
				if (this.DetailTable.Rows[this.rowIndex][2].ToString().Contains(this.RemoveVietnameseDiacritics(this.txtProductName.Text).ToLower()))
				{
					// The boxes are made read-only before their text is set. The !ReadOnly guard
					// in OnProductNameTextChanged then skips the rebuild if that handler fires
					// from these assignments.
					this.txtProductName.ReadOnly = true;
					this.txtProductCode.ReadOnly = true;
					this.txtCategory.ReadOnly = true;
					this.txtUnit.ReadOnly = true;
					// In DetailTable, column 0 holds the code, 1 the display name, 3 the category
					// and 4 the unit.
					this.txtProductName.Text = this.DetailTable.Rows[this.rowIndex][1].ToString();
					this.txtCategory.Text = this.DetailTable.Rows[this.rowIndex][3].ToString();
					this.txtUnit.Text = this.DetailTable.Rows[this.rowIndex][4].ToString();
					this.txtProductCode.Text = this.DetailTable.Rows[this.rowIndex][0].ToString();
					this.cboProductName.DroppedDown = false;
					this.btnConfirm.Focus();
					return;
				}
				this.rowIndex++;
			}
			// This message is shown only when no row matches, and the fields stay editable.
			this.ShowMessageDialog(Resources.StringPool.ReadString(98881), "", "", "", "", "", Resources.StringPool.ReadString(2203), 300, 147, false);
		}

		private void OnProductNameTextChanged(object sender, EventArgs e)
		{
			if (!this.txtProductName.ReadOnly)
			{
				try
				{
					// The dropdown is rebuilt from scratch on each edit, keeping every row whose
					// column 2 contains the normalized text. An empty box matches every row.
					this.cboProductName.Items.Clear();
					this.rowIndex = 0;
					while (this.rowIndex < this.DetailTable.Rows.Count)
					{
						if (this.DetailTable.Rows[this.rowIndex][2].ToString().Contains(this.RemoveVietnameseDiacritics(this.txtProductName.Text).ToLower()))
						{
							this.cboProductName.Items.Add(this.DetailTable.Rows[this.rowIndex][1].ToString());
						}
						this.rowIndex++;
					}
					if (this.cboProductName.Items.Count == 0)
					{
						// With no matches, a single marker item is added and the list stays
						// closed; the Enter handlers check for this item before opening the list.
						this.cboProductName.Items.Add(Resources.StringPool.ReadString(72041));
						this.cboProductName.DroppedDown = false;
					}
					else
					{
						this.FitDropDownWidth(this.cboProductName);
						this.cboProductName.DroppedDown = true;
					}
				}
				catch
				{
				}
			}
		}

		private void OnProductNameSelected(object sender, EventArgs e)
		{
			try
			{
				this.txtProductName.ReadOnly = true;
				this.txtProductCode.ReadOnly = true;
				this.txtCategory.ReadOnly = true;
				this.txtUnit.ReadOnly = true;
				this.txtProductName.Text = this.cboProductName.Text;
				this.rowIndex = 0;
				while (this.rowIndex < this.DetailTable.Rows.Count)
				{
					// An exact match on the display name fills the other boxes from the first such
					// row. If no row matches, only the name box changes, but all four boxes are
					// still locked.
					if (this.DetailTable.Rows[this.rowIndex][1].ToString() == this.cboProductName.Text)
					{
						this.txtCategory.Text = this.DetailTable.Rows[this.rowIndex][3].ToString();
						this.txtUnit.Text = this.DetailTable.Rows[this.rowIndex][4].ToString();
						this.txtProductCode.Text = this.DetailTable.Rows[this.rowIndex][0].ToString();
						break;
					}
					this.rowIndex++;
				}
				this.btnConfirm.Focus();
			}
			catch
			{
			}
		}

		private void OnProductCodeEnter2(object sender, EventArgs e)
		{
			try
			{
				if (!this.txtProductCode.ReadOnly)
				{
					this.txtProductCode.Focus();
					this.txtProductCode.SelectAll();
				}
				if (!this.txtProductCode.ReadOnly && this.cboProductCode.Items[0].ToString() != Resources.StringPool.ReadString(72041))
				{
					this.cboProductCode.DroppedDown = true;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Works like the name handler, but in customerListTable, where column 0 holds the code, 1
		/// the name, 2 the category and 3 the unit. The match is a plain case-sensitive substring
		/// test on the code.
		/// </summary>
		private void OnProductCodeKeyDown2(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Down)
			{
				SelectFirstMatch(this.cboProductCode, Resources.StringPool.ReadString(72041));
				return;
			}
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			this.rowIndex = 0;
			while (this.rowIndex < this.customerListTable.Rows.Count)
			{
				if (this.customerListTable.Rows[this.rowIndex][0].ToString().Contains(this.txtProductCode.Text))
				{
					this.txtProductName.ReadOnly = true;
					this.txtProductCode.ReadOnly = true;
					this.txtCategory.ReadOnly = true;
					this.txtUnit.ReadOnly = true;
					this.txtProductName.Text = this.customerListTable.Rows[this.rowIndex][1].ToString();
					this.txtCategory.Text = this.customerListTable.Rows[this.rowIndex][2].ToString();
					this.txtUnit.Text = this.customerListTable.Rows[this.rowIndex][3].ToString();
					this.txtProductCode.Text = this.customerListTable.Rows[this.rowIndex][0].ToString();
					this.cboProductCode.DroppedDown = false;
					this.btnConfirm.Focus();
					return;
				}
				this.rowIndex++;
			}
			this.ShowMessageDialog(Resources.StringPool.ReadString(98824), "", "", "", "", "", Resources.StringPool.ReadString(2203), 300, 147, false);
		}

		private void OnProductCodeTextChanged(object sender, EventArgs e)
		{
			if (!this.txtProductCode.ReadOnly)
			{
				try
				{
					this.cboProductCode.Items.Clear();
					this.rowIndex = 0;
					while (this.rowIndex < this.customerListTable.Rows.Count)
					{
						// The suggestions list the codes, not the names, of every row whose code
						// contains the typed text.
						if (this.customerListTable.Rows[this.rowIndex][0].ToString().Contains(this.txtProductCode.Text))
						{
							this.cboProductCode.Items.Add(this.customerListTable.Rows[this.rowIndex][0].ToString());
						}
						this.rowIndex++;
					}
					if (this.cboProductCode.Items.Count == 0)
					{
						this.cboProductCode.Items.Add(Resources.StringPool.ReadString(72041));
						this.cboProductCode.DroppedDown = false;
					}
					else
					{
						this.FitDropDownWidth(this.cboProductCode);
						this.cboProductCode.DroppedDown = true;
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Fills the other boxes from the first DetailTable row whose category, column 3, equals
		/// the chosen text. When several products share a category, only the earliest row is used.
		/// </summary>
		private void OnCategorySelectionChanged(object sender, EventArgs e)
		{
			try
			{
				this.txtProductName.ReadOnly = true;
				this.txtProductCode.ReadOnly = true;
				this.txtCategory.ReadOnly = true;
				this.txtUnit.ReadOnly = true;
				// Assigning this text can itself raise the box's TextChanged event. The equality
				// loop below then finds the same row, so the result does not change.
				this.txtCategory.Text = this.cboCategory.Text;
				this.rowIndex = 0;
				while (this.rowIndex < this.DetailTable.Rows.Count)
				{
					if (this.DetailTable.Rows[this.rowIndex][3].ToString() == this.cboCategory.Text)
					{
						this.txtProductName.Text = this.DetailTable.Rows[this.rowIndex][1].ToString();
						this.txtUnit.Text = this.DetailTable.Rows[this.rowIndex][4].ToString();
						this.txtProductCode.Text = this.DetailTable.Rows[this.rowIndex][0].ToString();
						break;
					}
					this.rowIndex++;
				}
				this.btnConfirm.Focus();
			}
			catch
			{
			}
		}

		private void OnCategoryEnter(object sender, EventArgs e)
		{
			try
			{
				if (!this.txtCategory.ReadOnly)
				{
					this.txtCategory.Focus();
					this.txtCategory.SelectAll();
				}
				if (!this.txtCategory.ReadOnly && this.cboCategory.Items[0].ToString() != Resources.StringPool.ReadString(72041))
				{
					this.cboCategory.DroppedDown = true;
				}
			}
			catch
			{
			}
		}

		private void OnCategoryTextChanged(object sender, EventArgs e)
		{
			try
			{
				this.txtProductName.ReadOnly = true;
				this.txtProductCode.ReadOnly = true;
				this.txtCategory.ReadOnly = true;
				this.txtUnit.ReadOnly = true;
				// The handler does the same work as OnCategorySelectionChanged and locks all four
				// boxes, so editing the category box also ends free entry.
				this.txtCategory.Text = this.cboCategory.Text;
				this.rowIndex = 0;
				while (this.rowIndex < this.DetailTable.Rows.Count)
				{
					if (this.DetailTable.Rows[this.rowIndex][3].ToString() == this.cboCategory.Text)
					{
						this.txtProductName.Text = this.DetailTable.Rows[this.rowIndex][1].ToString();
						this.txtUnit.Text = this.DetailTable.Rows[this.rowIndex][4].ToString();
						this.txtProductCode.Text = this.DetailTable.Rows[this.rowIndex][0].ToString();
						break;
					}
					this.rowIndex++;
				}
				this.btnConfirm.Focus();
			}
			catch
			{
			}
		}

		private void OnRefreshRequested(object sender, EventArgs e)
		{
			// Reloads the summary grid through LoadSummaryGrid; the event arguments are not used.
			this.LoadSummaryGrid();
		}
    }
}
