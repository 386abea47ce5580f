/*
 * Runs the main form's top menu. Paint handlers draw WhiteSmoke borders on the tab labels, and
 * mouse handlers swap each tab's active and inactive labels. The Show…Screen handlers switch the
 * visible work area. Each one first checks its own permission flag; if the flag is false, it shows
 * a message dialog and changes nothing else. Otherwise it shows its panel and tab control, hides
 * the other screens, disables its own tab label, re-enables the other tab labels and sets
 * currentMode. The shared fromDatePicker and toDatePicker are moved into whichever screen needs
 * them, because a WinForms control has only one parent at a time.
 */
using System;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Form1
    {
        private void PaintControlBorder(object s, PaintEventArgs e)
        {
            // Always outlines Panel_Limit's client area with a solid WhiteSmoke line, whatever
            // control raised the event, so the same handler draws the same frame for any sender.
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, Panel_Limit.ClientRectangle, System.Drawing.Color.WhiteSmoke, System.Windows.Forms.ButtonBorderStyle.Solid);
        }
        private void PaintLabelBorderWithoutBottom(System.Windows.Forms.Label label, object a, PaintEventArgs e)
        {
            // ControlPaint.DrawBorder takes its sides in the order left, top, right, bottom.
            // Widths 1, 1, 1, 0 draw three sides and leave the bottom open, so the label looks
            // like a tab joined to the area below it.
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, label.ClientRectangle, System.Drawing.Color.WhiteSmoke, 1, System.Windows.Forms.ButtonBorderStyle.Solid, System.Drawing.Color.WhiteSmoke, 1, System.Windows.Forms.ButtonBorderStyle.Solid, System.Drawing.Color.WhiteSmoke, 1, System.Windows.Forms.ButtonBorderStyle.Solid, System.Drawing.Color.WhiteSmoke, 0, System.Windows.Forms.ButtonBorderStyle.None);
        }
        private void PaintLabelBottomBorder(System.Windows.Forms.Label label, object a, PaintEventArgs e)
        {
            // This uses the same side order as the method above, but the widths are 0, 0, 0, 1, so
            // only a one-pixel bottom line is drawn. This is the underline used for the inactive
            // label of each tab pair.
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, label.ClientRectangle, System.Drawing.Color.WhiteSmoke, 0, System.Windows.Forms.ButtonBorderStyle.Solid, System.Drawing.Color.WhiteSmoke, 0, System.Windows.Forms.ButtonBorderStyle.Solid, System.Drawing.Color.WhiteSmoke, 0, System.Windows.Forms.ButtonBorderStyle.Solid, System.Drawing.Color.WhiteSmoke, 1, System.Windows.Forms.ButtonBorderStyle.Solid);
        }
        private void PaintSalesTabBorder2(object s, PaintEventArgs e)
        {
            // This handler and the three below each pass one fixed active tab label to the
            // open-bottom border painter; the sender is ignored.
            PaintLabelBorderWithoutBottom(lblSalesTab, s, e);
        }
        private void PaintImportTabBorder(object s, PaintEventArgs e)
        {
            PaintLabelBorderWithoutBottom(lblImportTab, s, e);
        }
        private void PaintGoodsTabBorder(object s, PaintEventArgs e)
        {
            PaintLabelBorderWithoutBottom(lblGoodsTab, s, e);
        }
        private void PaintStaffTabBorder(object s, PaintEventArgs e)
        {
            PaintLabelBorderWithoutBottom(lblEmployeeTab, s, e);
        }
        private void PaintReportTabBottomBorder(object s, PaintEventArgs e)
        {
            // This handler and the other bottom-border handlers each underline one fixed inactive
            // label, whatever the event's sender is.
            PaintLabelBottomBorder(lblEmployeeTabInactive, s, e);
        }
        private void SwitchToReportView(object s, EventArgs e)
        {
            // The handlers taking plain EventArgs show the inactive label and hide the active one;
            // the MouseEventArgs handlers do the reverse for the same pair. Together they toggle
            // which label of a tab pair is visible.
            lblEmployeeTabInactive.Show();
            lblEmployeeTab.Hide();
        }
        private void SwitchToStaffView(object s, MouseEventArgs e)
        {
            lblEmployeeTab.Show();
            lblEmployeeTabInactive.Hide();
        }
        private void SwitchToGoodsView(object s, MouseEventArgs e)
        {
            lblGoodsTab.Show();
            lblGoodsTabInactive.Hide();
        }
        private void SwitchToCashFlowView(object s, EventArgs e)
        {
            lblGoodsTabInactive.Show();
            lblGoodsTab.Hide();
        }
        private void PaintCashFlowTabBottomBorder(object s, PaintEventArgs e)
        {
            PaintLabelBottomBorder(lblGoodsTabInactive, s, e);
        }
        private void PaintWarrantyTabBottomBorder(object s, PaintEventArgs e)
        {
            PaintLabelBottomBorder(lblImportTabInactive, s, e);
        }
        private void SwitchToImportView(object s, MouseEventArgs e)
        {
            lblImportTab.Show();
            lblImportTabInactive.Hide();
        }
        private void SwitchToWarrantyView(object s, EventArgs e)
        {
            lblImportTabInactive.Show();
            lblImportTab.Hide();
        }
        private void PaintEmployeeTabBottomBorder(object s, PaintEventArgs e)
        {
            PaintLabelBottomBorder(lblSalesTabInactive, s, e);
        }
        private void SwitchToSalesView(object s, MouseEventArgs e)
        {
            lblSalesTab.Show();
            lblSalesTabInactive.Hide();
        }
        private void SwitchToEmployeeView(object s, EventArgs e)
        {
            lblSalesTabInactive.Show();
            lblSalesTab.Hide();
        }
        private void ShowSalesScreen(object a, EventArgs e)
        {
            if (!bool_ManHinh_BanHang)
            {
                // Every Show…Screen handler uses this dialog call with the same two pooled strings
                // and a 450 by 147 size when its permission flag is false. The early return leaves
                // the current screen, the labels and currentMode unchanged.
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }

            panelSales.Show();
            panelImport.Hide();
            panelGoods.Hide();
            panelEmployee.Hide();
            // The tab of the screen being opened is disabled and its inactive label hidden. The
            // other tab labels are re-enabled below and their inactive labels shown, so only the
            // current tab stands apart.
            lblSalesTab.Enabled = false;
            lblSalesTabInactive.Hide();
            tabSales.Show();
            // Adding the pickers here moves them out of any warranty or statistics panel they were
            // placed in earlier, so both date fields appear on the sales screen.
            panel04.Controls.Add(fromDatePicker);
            panel04.Controls.Add(toDatePicker);
            tabImport.Hide();
            tabGoods.Hide();
            tabEmployee.Hide();
            lblImportTabInactive.Show();
            lblImportTab.Enabled = true;
            lblGoodsTabInactive.Show();
            lblGoodsTab.Enabled = true;
            lblEmployeeTabInactive.Show();
            lblEmployeeTab.Enabled = true;
            lblStatusOff.Enabled = true;
            lblStatusOn.Show();
            tabSub.Hide();
            panelStatistics.Hide();
            lblExpenseTab.Enabled = true;
            lblIncomeTab.Show();
            tabMain.Hide();
            panelCashFlow.Hide();
            panelWarranty.Hide();
            tabControl01.Hide();
            // The warranty tab labels are touched only when bool_CheDoBaohanh is true; otherwise
            // they keep whatever state they already had.
            if (bool_CheDoBaohanh)
            {
                lblWarrantyTabInactive.Show();
                lblWarrantyTab.Enabled = true;
            }
            // currentMode is 1 only when the sales tab control is on its first page, for example
            // SelectedIndex 0 gives 1 and SelectedIndex 2 gives 0.
            currentMode = 0;
            if (tabSales.SelectedIndex == 0)
            {
                currentMode = 1;
            }
        }

        private void ShowImportScreen(object a, EventArgs e)
        {
            if (!bool_ManHinh_NhapHang)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            panelSales.Hide();
            panelImport.Show();
            panelGoods.Hide();
            panelEmployee.Hide();
            lblImportTab.Enabled = false;
            lblImportTabInactive.Hide();
            tabImport.Show();
            tabSales.Hide();
            tabGoods.Hide();
            tabEmployee.Hide();
            lblSalesTabInactive.Show();
            lblSalesTab.Enabled = true;
            lblGoodsTabInactive.Show();
            lblGoodsTab.Enabled = true;
            lblEmployeeTabInactive.Show();
            lblEmployeeTab.Enabled = true;
            lblStatusOff.Enabled = true;
            lblStatusOn.Show();
            tabSub.Hide();
            panelStatistics.Hide();
            panelWarranty.Hide();
            tabControl01.Hide();
            lblExpenseTab.Enabled = true;
            lblIncomeTab.Show();
            tabMain.Hide();
            panelCashFlow.Hide();
            if (bool_CheDoBaohanh)
            {
                lblWarrantyTabInactive.Show();
                lblWarrantyTab.Enabled = true;
            }
            currentMode = 0;
            if (tabImport.SelectedIndex == 0)
            {
                // This is the import counterpart of the sales rule: the first page gives 2 and any
                // other page leaves 0.
                currentMode = 2;
            }
        }

        private void ShowGoodsScreen(object a, EventArgs e)
        {
            if (!bool_ManHinh_HangHoa)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            // Here currentMode is reset before the panels change, and no page check follows, so
            // the goods screen always leaves it at 0. The pickers are not moved here, so they stay
            // in the last panel they were placed in.
            currentMode = 0;
            panelSales.Hide();
            panelImport.Hide();
            panelGoods.Show();
            panelEmployee.Hide();
            lblGoodsTab.Enabled = false;
            lblGoodsTabInactive.Hide();
            tabGoods.Show();
            tabImport.Hide();
            tabSales.Hide();
            tabEmployee.Hide();
            lblImportTabInactive.Show();
            lblImportTab.Enabled = true;
            lblSalesTabInactive.Show();
            lblSalesTab.Enabled = true;
            lblEmployeeTabInactive.Show();
            lblEmployeeTab.Enabled = true;
            lblStatusOff.Enabled = true;
            lblStatusOn.Show();
            tabSub.Hide();
            panelStatistics.Hide();
            lblExpenseTab.Enabled = true;
            lblIncomeTab.Show();
            tabMain.Hide();
            panelCashFlow.Hide();
            panelWarranty.Hide();
            tabControl01.Hide();
            if (bool_CheDoBaohanh)
            {
                lblWarrantyTabInactive.Show();
                lblWarrantyTab.Enabled = true;
            }
        }

        private void ShowWarrantyScreen(object a, EventArgs e)
        {
            if (!bool_ManHinh_BaoHanh)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            panelSales.Hide();
            panelImport.Hide();
            panelGoods.Hide();
            panelEmployee.Hide();
            panelStatistics.Hide();
            panelWarranty.Show();
            tabControl01.Show();
            // This runs after tabControl01 is shown, so the pickers land on the panel of the page
            // currently selected in it.
            PlaceWarrantyDates(a, e);
            tabSub.Hide();
            tabEmployee.Hide();
            tabImport.Hide();
            tabGoods.Hide();
            tabSales.Hide();
            // This handler disables the warranty tab without checking bool_CheDoBaohanh, unlike
            // the other screen handlers, which re-enable it only when that flag is true.
            lblWarrantyTab.Enabled = false;
            lblWarrantyTabInactive.Hide();
            lblStatusOff.Enabled = true;
            lblStatusOn.Show();
            lblEmployeeTab.Enabled = true;
            lblEmployeeTabInactive.Show();
            lblImportTabInactive.Show();
            lblImportTab.Enabled = true;
            lblGoodsTabInactive.Show();
            lblGoodsTab.Enabled = true;
            lblSalesTabInactive.Show();
            lblSalesTab.Enabled = true;
            lblExpenseTab.Enabled = true;
            lblIncomeTab.Show();
            tabMain.Hide();
            panelCashFlow.Hide();
            currentMode = 0;
            // Both tab controls must agree for a mode to be set. Both at index 0 give 3 and both
            // at index 1 give 4; a mix such as 1 and 0 leaves currentMode at 0.
            if (tabControl01.SelectedIndex == 0)
            {
                if (tabControl03.SelectedIndex == 0)
                {
                    currentMode = 3;
                }
            }
            if (tabControl01.SelectedIndex == 1)
            {
                if (tabControl03.SelectedIndex == 1)
                {
                    currentMode = 4;
                }
            }
        }

        // The warranty ticket list reads fromDatePicker, the stock list both pickers: the page shown holds them.
        private void PlaceWarrantyDates(object a, EventArgs e)
        {
            // On the ticket page only fromDatePicker is moved, so toDatePicker stays in whichever
            // parent last held it.
            bool stock = tabControl01.SelectedTab == tabPageWarrantyStock;
            (stock ? pnlWStockDates : pnlWTicketDates).Controls.Add(fromDatePicker);
            if (stock)
            {
                pnlWStockDates.Controls.Add(toDatePicker);
            }
        }

        private void ShowCashFlowScreen(object a, EventArgs e)
        {
            if (!bool_ManHinh_ThuChi)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            // The cash flow screen uses lblExpenseTab and lblIncomeTab as its tab pair and tabMain
            // as its tab control. The other screens re-enable and show that pair when they open.
            currentMode = 0;
            panelSales.Hide();
            panelImport.Hide();
            panelGoods.Hide();
            panelCashFlow.Show();
            lblExpenseTab.Enabled = false;
            lblIncomeTab.Hide();
            tabMain.Show();
            tabImport.Hide();
            tabGoods.Hide();
            tabSales.Hide();
            lblImportTabInactive.Show();
            lblImportTab.Enabled = true;
            lblGoodsTabInactive.Show();
            lblGoodsTab.Enabled = true;
            lblSalesTabInactive.Show();
            lblSalesTab.Enabled = true;
            lblStatusOff.Enabled = true;
            lblStatusOn.Show();
            tabSub.Hide();
            panelStatistics.Hide();
            lblEmployeeTab.Enabled = true;
            lblEmployeeTabInactive.Show();
            tabEmployee.Hide();
            panelEmployee.Hide();
            if (bool_CheDoBaohanh)
            {
                lblWarrantyTabInactive.Show();
                lblWarrantyTab.Enabled = true;
            }
            panelWarranty.Hide();
            tabControl01.Hide();
        }

        private void ShowEmployeeScreen(object a, EventArgs e)
        {
            if (!bool_ManHinh_NhanVien)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            // The employee screen follows the same pattern as the goods screen: currentMode is
            // always 0 and neither picker is moved.
            currentMode = 0;
            panelSales.Hide();
            panelImport.Hide();
            panelGoods.Hide();
            panelEmployee.Show();
            lblEmployeeTab.Enabled = false;
            lblEmployeeTabInactive.Hide();
            tabEmployee.Show();
            tabImport.Hide();
            tabGoods.Hide();
            tabSales.Hide();
            lblImportTabInactive.Show();
            lblImportTab.Enabled = true;
            lblGoodsTabInactive.Show();
            lblGoodsTab.Enabled = true;
            lblSalesTabInactive.Show();
            lblSalesTab.Enabled = true;
            lblStatusOff.Enabled = true;
            lblStatusOn.Show();
            tabSub.Hide();
            panelStatistics.Hide();
            lblExpenseTab.Enabled = true;
            lblIncomeTab.Show();
            tabMain.Hide();
            panelCashFlow.Hide();
            if (bool_CheDoBaohanh)
            {
                lblWarrantyTabInactive.Show();
                lblWarrantyTab.Enabled = true;
            }
            panelWarranty.Hide();
            tabControl01.Hide();
        }

        private void ShowStatisticsScreen(object a, EventArgs e)
        {
            if (!bool_ManHinh_ThongKe)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            currentMode = 0;
            panelSales.Hide();
            panelImport.Hide();
            panelGoods.Hide();
            panelEmployee.Hide();
            panelStatistics.Show();
            tabSub.Show();
            // Only toDatePicker is moved into pnlMode1; fromDatePicker stays in the panel that
            // last held it.
            pnlMode1.Controls.Add(toDatePicker);
            tabEmployee.Hide();
            tabImport.Hide();
            tabGoods.Hide();
            tabSales.Hide();
            // The statistics screen treats lblStatusOff and lblStatusOn as its active and inactive
            // tab labels, which every other screen re-enables and shows.
            lblStatusOff.Enabled = false;
            lblStatusOn.Hide();
            lblEmployeeTab.Enabled = true;
            lblEmployeeTabInactive.Show();
            lblImportTabInactive.Show();
            lblImportTab.Enabled = true;
            lblGoodsTabInactive.Show();
            lblGoodsTab.Enabled = true;
            lblSalesTabInactive.Show();
            lblSalesTab.Enabled = true;
            lblExpenseTab.Enabled = true;
            lblIncomeTab.Show();
            tabMain.Hide();
            panelCashFlow.Hide();
            if (bool_CheDoBaohanh)
            {
                lblWarrantyTabInactive.Show();
                lblWarrantyTab.Enabled = true;
            }
            panelWarranty.Hide();
            tabControl01.Hide();
        }

        private void ShowSalesDetailScreen(object a, EventArgs e)
        {
            // This uses its own permission flag, separate from the one checked when the whole
            // sales screen is opened.
            if (!bool_ManHinh_BanHang_BanHang)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            currentMode = 1;
            // This selects the first sales page directly and sets mode 1, matching the value
            // ShowSalesScreen derives when that page is already selected.
            tabSales.SelectedIndex = 0;
            labelSalesMainActive.Enabled = false;
            labelSalesMain.Hide();
            label11.Enabled = true;
            label14.Show();
            label30.Enabled = true;
            label29.Show();
            // The two comparisons are independent. A match on the first pooled string reveals
            // label15 and enables label12; a match on the second also reveals label13 and enables
            // label10. With no match, these four labels keep their current state.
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
    }
}
