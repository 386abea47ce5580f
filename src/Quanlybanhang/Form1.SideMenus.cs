    /*
     * Handles the side-menu entries of the sales, import, goods and employee sections of the main
     * form. Each Open handler first checks a bool_ManHinh flag or the user group string. If the
     * check fails, it calls ShowMessageDialog with two pooled strings at 450 by 147 and returns
     * without changing any state. Otherwise it sets currentMode and selects a page of the
     * section's tab control. It then re-offers the menu labels for the other pages and disables
     * and hides the pair for the chosen page. Paired Show handlers swap which label of a pair is
     * visible, and Paint handlers outline a label in WhiteSmoke.
     */
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    namespace Quanlybanhang
    {
        public partial class Form1 : Form
    	{
    		#region 13 - Btn_QuanLyBanHang
    		/// <summary>
    		/// Opens page 1 of tabSales. The sales menu labels work in pairs: labelSalesMainActive
    		/// with labelSalesMain, label12 with label15, label11 with label14, and label10 with
    		/// label13. For each pair, a handler either enables the first label and shows the
    		/// second to offer that page again, or disables the first and hides the second to mark
    		/// it as the current page.
    		/// </summary>
    		private void OpenSalesCustomers(object sender, System.EventArgs e)
    		{
    			// The refusal path returns before any assignment, so the selected tab and every
    			// label keep their previous state.
    			if (!bool_ManHinh_BanHang_KhachHang)
    			{
    				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    				return;
    			}
    			currentMode = 0;
    			tabSales.SelectedIndex = 1;
    			labelSalesMainActive.Enabled = true;
    			// label12 is disabled and its partner label15 hidden, marking this pair as the
    			// page in use. The main and label11/label14 pairs are re-offered.
    			label12.Enabled = false;
    			label11.Enabled = true;
    			labelSalesMain.Show();
    			label15.Hide();
    			label14.Show();
    			// label30 is enabled and label29 shown on every successful open in this region,
    			// whichever page was chosen.
    			label30.Enabled = true;
    			label29.Show();
    			// label13 and label10 are re-offered only when str_quanlybanhang equals pooled
    			// string 1377. For any other value, that pair keeps whatever state an earlier
    			// handler left it in.
    			if (str_quanlybanhang == Resources.StringPool.ReadString(1377))
    			{
    				label13.Show();
    				label10.Enabled = true;
    			}
    		}
    
    		private void OpenSalesReports(object sender, System.EventArgs e)
    		{
    			if (!bool_ManHinh_BanHang_BaoCao)
    			{
    				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    				return;
    			}
    			currentMode = 0;
    			tabSales.SelectedIndex = 2;
    			labelSalesMainActive.Enabled = true;
    			// Here label11 and label14 mark the chosen page. Unlike the other two sales
    			// handlers, this one touches label12/label15 only inside the conditions below.
    			label11.Enabled = false;
    			labelSalesMain.Show();
    			label14.Hide();
    			label30.Enabled = true;
    			label29.Show();
    			// These are two separate checks, not else-if. Matching string 1867 re-offers only
    			// label12/label15, while matching string 1377 re-offers both label13/label10 and
    			// label15/label12.
    			if (str_quanlybanhang == Resources.StringPool.ReadString(1867))
    			{
    				label15.Show();
    				label12.Enabled = true;
    			}
    			if (str_quanlybanhang == Resources.StringPool.ReadString(1377))
    			{
    				label13.Show();
    				label10.Enabled = true;
    				label15.Show();
    				label12.Enabled = true;
    			}
    		}
    
    		private void OpenSalesDebts(object sender, System.EventArgs e)
    		{
    			if (!bool_ManHinh_BanHang_CongNo)
    			{
    				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    				return;
    			}
    			// No str_quanlybanhang check here: the main, label12/label15 and label11/label14
    			// pairs are re-offered unconditionally, and label10/label13 marks the chosen page.
    			currentMode = 0;
    			tabSales.SelectedIndex = 3;
    			labelSalesMainActive.Enabled = true;
    			label12.Enabled = true;
    			label11.Enabled = true;
    			label10.Enabled = false;
    			labelSalesMain.Show();
    			label15.Show();
    			label14.Show();
    			label13.Hide();
    			label30.Enabled = true;
    			label29.Show();
    		}
    
    		/// <summary>
    		/// The MouseEventArgs handler shows labelSalesMainActive and hides labelSalesMain, and
    		/// ShowSalesListPanel undoes it. The same show-one, hide-the-other pattern repeats for
    		/// every pair below, and visibility is the only state these handlers change.
    		/// </summary>
    		private void ShowSalesMainPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			labelSalesMainActive.Show();
    			labelSalesMain.Hide();
    		}
    
    		private void ShowSalesListPanel(object sender, System.EventArgs e)
    		{
    			labelSalesMain.Show();
    			labelSalesMainActive.Hide();
    		}
    
    		/// <summary>
    		/// Despite their names, this handler and ShowSalesDebtPanel act on the same
    		/// label15/label12 pair, in opposite directions.
    		/// </summary>
    		private void ShowSalesReportPanel(object sender, System.EventArgs e)
    		{
    			label15.Show();
    			label12.Hide();
    		}
    
    		private void ShowSalesDebtPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			label12.Show();
    			label15.Hide();
    		}
    
    		/// <summary>
    		/// ShowSalesCustomerPanel and ShowSalesSearchPanel likewise swap label14 and label11,
    		/// and the last two sales handlers swap label13 and label10.
    		/// </summary>
    		private void ShowSalesCustomerPanel(object sender, System.EventArgs e)
    		{
    			label14.Show();
    			label11.Hide();
    		}
    
    		private void ShowSalesSearchPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			label11.Show();
    			label14.Hide();
    		}
    
    		private void ShowSalesSummaryPanel(object sender, System.EventArgs e)
    		{
    			label13.Show();
    			label10.Hide();
    		}
    
    		private void ShowSalesDetailPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			label10.Show();
    			label13.Hide();
    		}
    
    		/// <summary>
    		/// Draws a solid WhiteSmoke border around labelSalesMainActive's client rectangle on
    		/// the Graphics of the Paint event. The rectangle comes from that named label rather
    		/// than from sender, so it is placed in the coordinates of whatever control raises this
    		/// Paint event.
    		/// </summary>
    		private void PaintSalesMainBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, labelSalesMainActive.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    
    		private void PaintSalesReportBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, label12.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    
    		private void PaintSalesCustomerBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, label11.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    
    		private void PaintSalesSummaryBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, label10.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    		#endregion
    
    		#region 15 - Btn_QuanLyNhapHang
    		/// <summary>
    		/// Opens page 0 of tabImport and, unlike every other Open handler here, sets
    		/// currentMode to 2 rather than 0. The import pairs are
    		/// labelImportMainActive/labelImportMain, labelImportListActive/labelImportList,
    		/// labelImportSupplierActive/labelImportSupplier and label17/label16. Every successful
    		/// import open also enables label32 and shows label31.
    		/// </summary>
    		private void OpenImportGoods(object sender, System.EventArgs e)
    		{
    			if (!bool_ManHinh_NhapHang_NhapHang)
    			{
    				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    				return;
    			}
    			currentMode = 2;
    			tabImport.SelectedIndex = 0;
    			labelImportMainActive.Enabled = false;
    			labelImportListActive.Enabled = true;
    			labelImportSupplierActive.Enabled = true;
    			labelImportMain.Hide();
    			labelImportList.Show();
    			labelImportSupplier.Show();
    			label32.Enabled = true;
    			label31.Show();
    			// label16 is shown and label17 enabled only when str_quanlybanhang equals pooled
    			// string 1377, the same condition the sales handlers use.
    			if (str_quanlybanhang == Resources.StringPool.ReadString(1377))
    			{
    				label16.Show();
    				label17.Enabled = true;
    			}
    		}
    
    		private void OpenImportSuppliers(object sender, System.EventArgs e)
    		{
    			if (!bool_ManHinh_NhapHang_KhachHang)
    			{
    				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    				return;
    			}
    			// Page 1: the list pair is disabled and hidden to mark the current page, and the
    			// main and supplier pairs are re-offered.
    			currentMode = 0;
    			tabImport.SelectedIndex = 1;
    			labelImportMainActive.Enabled = true;
    			labelImportListActive.Enabled = false;
    			labelImportSupplierActive.Enabled = true;
    			labelImportMain.Show();
    			labelImportList.Hide();
    			labelImportSupplier.Show();
    			label32.Enabled = true;
    			label31.Show();
    			if (str_quanlybanhang == Resources.StringPool.ReadString(1377))
    			{
    				label16.Show();
    				label17.Enabled = true;
    			}
    		}
    
    		private void OpenImportReports(object sender, System.EventArgs e)
    		{
    			if (!bool_ManHinh_NhapHang_BaoCao)
    			{
    				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    				return;
    			}
    			// Page 2: the supplier pair marks the current page, and the main and list pairs
    			// are re-offered.
    			currentMode = 0;
    			tabImport.SelectedIndex = 2;
    			labelImportListActive.Enabled = true;
    			labelImportSupplierActive.Enabled = false;
    			labelImportMainActive.Enabled = true;
    			labelImportMain.Show();
    			labelImportList.Show();
    			labelImportSupplier.Hide();
    			label32.Enabled = true;
    			label31.Show();
    			if (str_quanlybanhang == Resources.StringPool.ReadString(1377))
    			{
    				label16.Show();
    				label17.Enabled = true;
    			}
    		}
    
    		private void OpenImportDebts(object sender, System.EventArgs e)
    		{
    			if (!bool_ManHinh_NhapHang_CongNo)
    			{
    				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    				return;
    			}
    			// The debts page re-offers all three named import pairs without any
    			// str_quanlybanhang check and marks label17/label16 as current.
    			currentMode = 0;
    			tabImport.SelectedIndex = 3;
    			labelImportMainActive.Enabled = true;
    			labelImportListActive.Enabled = true;
    			labelImportSupplierActive.Enabled = true;
    			label17.Enabled = false;
    			labelImportMain.Show();
    			labelImportList.Show();
    			labelImportSupplier.Show();
    			label16.Hide();
    			label32.Enabled = true;
    			label31.Show();
    		}
    
    		/// <summary>
    		/// Same border drawing as the sales region, using the import labels' client rectangles.
    		/// </summary>
    		private void PaintImportMainBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, labelImportMainActive.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    
    		private void PaintImportListBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, labelImportListActive.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    
    		private void PaintImportSupplierBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, labelImportSupplierActive.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    
    		private void PaintImportDebtBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, label17.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    
    		/// <summary>
    		/// The eight handlers below form four pairs: the EventArgs ones show the plain label
    		/// and hide the Active or numbered one, and the MouseEventArgs ones do the reverse.
    		/// Despite the names, ShowImportReportPanel pairs with ShowImportOrderPanel and
    		/// ShowImportDebtPanel pairs with ShowImportSummaryPanel.
    		/// </summary>
    		private void ShowImportMainPanel(object sender, System.EventArgs e)
    		{
    			labelImportMain.Show();
    			labelImportMainActive.Hide();
    		}
    
    		private void ShowImportListPanel(object sender, System.EventArgs e)
    		{
    			labelImportList.Show();
    			labelImportListActive.Hide();
    		}
    
    		private void ShowImportReportPanel(object sender, System.EventArgs e)
    		{
    			labelImportSupplier.Show();
    			labelImportSupplierActive.Hide();
    		}
    
    		private void ShowImportDebtPanel(object sender, System.EventArgs e)
    		{
    			label16.Show();
    			label17.Hide();
    		}
    
    		/// <summary>
    		/// Reverses ShowImportMainPanel, and ShowImportDetailPanel reverses
    		/// ShowImportListPanel.
    		/// </summary>
    		private void ShowImportSupplierPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			labelImportMainActive.Show();
    			labelImportMain.Hide();
    		}
    
    		private void ShowImportDetailPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			labelImportListActive.Show();
    			labelImportList.Hide();
    		}
    
    		private void ShowImportSummaryPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			label17.Show();
    			label16.Hide();
    		}
    
    		private void ShowImportOrderPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			labelImportSupplierActive.Show();
    			labelImportSupplier.Hide();
    		}
    		#endregion
    
    		#region 18 - Btn_HangHoa
    		/// <summary>
    		/// Outlines labelProductMainActive and labelProductListActive the same way as the other
    		/// regions do.
    		/// </summary>
    		private void PaintProductMainBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, labelProductMainActive.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    
    		private void PaintProductListBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, labelProductListActive.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    
    		/// <summary>
    		/// ShowProductPanel undoes ShowProductMainPanel, and ShowProductListPanel undoes
    		/// ShowProductReportPanel.
    		/// </summary>
    		private void ShowProductPanel(object sender, System.EventArgs e)
    		{
    			labelProductMain.Show();
    			labelProductMainActive.Hide();
    		}
    
    		private void ShowProductListPanel(object sender, System.EventArgs e)
    		{
    			labelProductList.Show();
    			labelProductListActive.Hide();
    		}
    
    		private void ShowProductMainPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			labelProductMainActive.Show();
    			labelProductMain.Hide();
    		}
    
    		private void ShowProductReportPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			labelProductListActive.Show();
    			labelProductList.Hide();
    		}
    
    		/// <summary>
    		/// Opens page 0 of tabGoods. The labelProductExtraActive/labelProductExtra pair is
    		/// always re-offered. The list pair is offered only when static_str_user_nhom equals
    		/// pooled string 6514, which is also the only group value OpenProductCategories
    		/// accepts.
    		/// </summary>
    		private void OpenProductGoods(object sender, System.EventArgs e)
    		{
    			if (!bool_ManHinh_HangHoa_HangHoa)
    			{
    				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    				return;
    			}
    			currentMode = 0;
    			tabGoods.SelectedIndex = 0;
    			labelProductMainActive.Enabled = false;
    			labelProductExtraActive.Enabled = true;
    			labelProductMain.Hide();
    			labelProductExtra.Show();
    			if (static_str_user_nhom == Resources.StringPool.ReadString(6514))
    			{
    				labelProductList.Show();
    				labelProductListActive.Enabled = true;
    			}
    		}
    
    		private void OpenProductCategories(object sender, System.EventArgs e)
    		{
    			// This page is gated by the group string itself rather than by a bool_ManHinh
    			// flag, and any other group value gets the refusal dialog.
    			if (static_str_user_nhom != Resources.StringPool.ReadString(6514))
    			{
    				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    				return;
    			}
    			currentMode = 0;
    			tabGoods.SelectedIndex = 1;
    			// Page 1 marks the list pair as current and re-offers the main and extra pairs.
    			labelProductMainActive.Enabled = true;
    			labelProductListActive.Enabled = false;
    			labelProductExtraActive.Enabled = true;
    			labelProductMain.Show();
    			labelProductList.Hide();
    			labelProductExtra.Show();
    		}
    		#endregion
    
    		#region 21 - Btn_NhanVien
    		/// <summary>
    		/// Outlines the two employee Active labels in WhiteSmoke, as in the other regions.
    		/// </summary>
    		private void PaintEmployeeMainBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, labelEmployeeMainActive.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    
    		private void PaintEmployeeListBorder(object sender, System.Windows.Forms.PaintEventArgs e)
    		{
    			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, labelEmployeeListActive.ClientRectangle, Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
    		}
    
    		/// <summary>
    		/// The EventArgs handlers restore the plain employee labels, and
    		/// ShowEmployeeSearchPanel and ShowEmployeeDetailPanel show the Active ones instead.
    		/// </summary>
    		private void ShowEmployeeMainPanel(object sender, System.EventArgs e)
    		{
    			labelEmployeeMain.Show();
    			labelEmployeeMainActive.Hide();
    		}
    
    		private void ShowEmployeeListPanel(object sender, System.EventArgs e)
    		{
    			labelEmployeeList.Show();
    			labelEmployeeListActive.Hide();
    		}
    
    		private void ShowEmployeeSearchPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			labelEmployeeMainActive.Show();
    			labelEmployeeMain.Hide();
    		}
    
    		private void ShowEmployeeDetailPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    		{
    			labelEmployeeListActive.Show();
    			labelEmployeeList.Hide();
    		}
    
    		/// <summary>
    		/// Opens page 0 of tabEmployee and touches only the two employee pairs. When the group
    		/// string does not match 6514, the list pair is left in its previous state.
    		/// </summary>
    		private void OpenEmployees(object sender, System.EventArgs e)
    		{
    			if (!bool_ManHinh_NhanVien_NhanVien)
    			{
    				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    				return;
    			}
    			currentMode = 0;
    			tabEmployee.SelectedIndex = 0;
    			labelEmployeeMainActive.Enabled = false;
    			labelEmployeeMain.Hide();
    			if (static_str_user_nhom == Resources.StringPool.ReadString(6514))
    			{
    				labelEmployeeListActive.Enabled = true;
    				labelEmployeeList.Show();
    			}
    		}

    		private void OpenEmployeeLog(object sender, System.EventArgs e)
    		{
    			// Like OpenProductCategories, this handler admits only the 6514 group value and
    			// needs no bool_ManHinh flag.
    			if (static_str_user_nhom != Resources.StringPool.ReadString(6514))
    			{
    				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    				return;
    			}
    			currentMode = 0;
    			tabEmployee.SelectedIndex = 1;
    			labelEmployeeMainActive.Enabled = true;
    			labelEmployeeListActive.Enabled = false;
    			labelEmployeeMain.Show();
    			labelEmployeeList.Hide();
    		}

    		/// <summary>
    		/// Keeps textSearchCategory aligned with ProductGrid's first column by setting its
    		/// width to that column's width minus 2, so a 120-pixel column gives a 118-pixel box.
    		/// It reads column 0 no matter which column raised the event.
    		/// </summary>
    		private void AdjustProductGridWidth(object sender, System.Windows.Forms.DataGridViewColumnEventArgs e)
    		{
    			textSearchCategory.Width = ProductGrid.Columns[0].Width - 2;
    		}
    		/// <summary>
    		/// Applies the same sizing to textSearchKeyword against ItemGrid's first column, so a
    		/// 95-pixel column yields a 93-pixel box.
    		/// </summary>
    		private void AdjustEmployeeGridWidth(object sender, System.Windows.Forms.DataGridViewColumnEventArgs e)
    		{
    			textSearchKeyword.Width = ItemGrid.Columns[0].Width - 2;
    		}
    		#endregion
    	}
    }
