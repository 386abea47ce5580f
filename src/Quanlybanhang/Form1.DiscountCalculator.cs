/*
 * Event handlers for a WinForms sales form that swap paired controls on hover, switch tab pages,
 * draw control borders, gate two tab layouts behind a user-group check, and run two discount
 * calculators. Each hover pair works the same way: a MouseEnter handler shows the highlighted
 * control and hides the plain one, and the matching leave handler reverses this. Each calculator
 * keeps three fields in step: a base amount, a discount amount and a percent, with a resulting
 * total written to a fourth field. Both calculators write the shared scratch fields orderNumber
 * and discountValue, so their values are only meaningful just after a calculation.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Reporting.WinForms;
using Resources;
namespace Quanlybanhang
{
    public partial class Form1: Form
    {
        /// <summary>
        /// Selects page 1 of tabControl02, disables the detail button for the page now shown and
        /// enables the other one; ResetFourthPanel and SetFifthPanelMode do the same for
        /// tabControl04.
        /// </summary>
        private void SwitchToPageOne(object sender, EventArgs e)
        {
            tabControl02.SelectedIndex = 1;
            secondaryDetailButton.Enabled = true;
            tertiaryDetailButton.Enabled = false;
            secondaryButton.Show();
            tertiaryButton.Hide();
        }

        /// <summary>
        /// Leave handler that undoes the hover swap, making tertiaryButton visible again and hiding
        /// tertiaryDetailButton.
        /// </summary>
        private void ReturnToMainPanel2(object sender, EventArgs e)
        {
            tertiaryButton.Show();
            tertiaryDetailButton.Hide();
        }

        /// <summary>
        /// Outlines tertiaryDetailButton's client area in solid gray each time it paints.
        /// </summary>
        private void DrawGrayBorderPanelOne(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, tertiaryDetailButton.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Hover swap: label30 is shown over label29, and HideSecondPanel reverses it.
        /// </summary>
        private void ShowSecondPanel(object sender, MouseEventArgs e)
        {
            label30.Show();
            label29.Hide();
        }

        private void SetupByPermissions(object sender, EventArgs e)
        {
            // Any group other than the pooled value gets the warning, and the method returns
            // before any tab, label or currentMode changes.
            if (static_str_user_nhom != StringPool.ReadString(6514))
            {
                ShowMessageDialog("Admin đã khóa mở tất cả bạn phải chuyển quyền mở bàn mới có thể mở bàn", "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }

            currentMode = 0;
            tabSales.SelectedIndex = 5;
            labelSalesMainActive.Enabled = true;
            label11.Enabled = true;
            labelSalesMain.Show();
            label14.Show();
            label30.Enabled = false;
            label29.Hide();

            // The two edition checks are separate ifs rather than else-if, so each check that
            // matches adds its labels independently.
            if (str_quanlybanhang == "QuanLyBanHang")
            {
                label15.Show();
                label12.Enabled = true;
            }

            if (str_quanlybanhang == StringPool.ReadString(1377))
            {
                label13.Show();
                label10.Enabled = true;
                label15.Show();
                label12.Enabled = true;
            }
        }

        private void HideSecondPanel(object sender, EventArgs e)
        {
            label29.Show();
            label30.Hide();
        }

        private void DrawWhiteBorderPanelTwo(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, label30.ClientRectangle, Color.WhiteSmoke, ButtonBorderStyle.Solid);
        }

        private void ShowThirdPanel(object sender, MouseEventArgs e)
        {
            label32.Show();
            label31.Hide();
        }

        /// <summary>
        /// Uses the same group gate as SetupByPermissions, then opens page 4 of tabImport and
        /// enables its three import labels.
        /// </summary>
        private void EnableThirdPanelControls(object sender, EventArgs e)
        {
            if (static_str_user_nhom != StringPool.ReadString(6514))
            {
                ShowMessageDialog("Admin đã khóa mở tất cả bạn phải chuyển quyền mở bàn mới có thể mở bàn", "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }

            currentMode = 0;
            tabImport.SelectedIndex = 4;
            labelImportMainActive.Enabled = true;
            labelImportListActive.Enabled = true;
            labelImportSupplierActive.Enabled = true;
            labelImportMain.Show();
            labelImportList.Show();
            labelImportSupplier.Show();
            label32.Enabled = false;
            label31.Hide();

            // Only the edition that matches pooled string 1377 also gets label16 and label17.
            if (str_quanlybanhang == StringPool.ReadString(1377))
            {
                label16.Show();
                label17.Enabled = true;
            }
        }

        private void HideThirdPanel(object sender, EventArgs e)
        {
            label31.Show();
            label32.Hide();
        }

        private void DrawBorderThirdPanel(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, label32.ClientRectangle, Color.WhiteSmoke, ButtonBorderStyle.Solid);
        }

        private void ShowFourthPanel(object sender, MouseEventArgs e)
        {
            quaternaryDetailButton.Show();
            quaternaryButton.Hide();
        }

        /// <summary>
        /// Selects page 0 of tabControl04, disables quaternaryDetailButton and enables
        /// quinaryDetailButton; SetFifthPanelMode is the mirror for page 1.
        /// </summary>
        private void ResetFourthPanel(object sender, EventArgs e)
        {
            tabControl04.SelectedIndex = 0;
            quaternaryDetailButton.Enabled = false;
            quinaryDetailButton.Enabled = true;
            quaternaryButton.Hide();
            quinaryButton.Show();
        }

        private void HideFourthPanel(object sender, EventArgs e)
        {
            quaternaryButton.Show();
            quaternaryDetailButton.Hide();
        }

        private void DrawBorderFourthPanel(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, quaternaryDetailButton.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }

        private void ShowFifthPanel(object sender, MouseEventArgs e)
        {
            quinaryDetailButton.Show();
            quinaryButton.Hide();
        }

        private void SetFifthPanelMode(object sender, EventArgs e)
        {
            tabControl04.SelectedIndex = 1;
            quaternaryDetailButton.Enabled = true;
            quinaryDetailButton.Enabled = false;
            quaternaryButton.Show();
            quinaryButton.Hide();
        }

        private void HideFifthPanel(object sender, EventArgs e)
        {
            quinaryButton.Show();
            quinaryDetailButton.Hide();
        }

        private void DrawBorderFifthPanel(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, quinaryDetailButton.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Marks any typed character other than a digit or backspace (char 8) as handled, so it
        /// never reaches the box. Commas and the percent sign therefore come only from code. Pasted
        /// text is not filtered here.
        /// </summary>
        private void FilterDiscountKeys(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar != 8) {
                    e.Handled = true;
                }
            }
        }

        private void SelectAllOnFocus(object sender, EventArgs e)
        {
            FormatCurrencyInput(stockQuantityTextBox);
        }

        /// <summary>
        /// The pooled string 1765 is stripped from the box and the result is assigned to
        /// Str_KiemTraSoLuongTonKho before Update_TenPhieuIn() builds the statement. Any exception
        /// empties the box and is not reported.
        /// </summary>
        private void SaveStockQuantity(object sender, EventArgs e)
        {
            try
            {
                Str_KiemTraSoLuongTonKho = stockQuantityTextBox.Text.Replace(StringPool.ReadString(1765), "");

                dataAccess.ExecuteUpdateWithCount(Update_TenPhieuIn());
            }
            catch
            {
                stockQuantityTextBox.Text = "";
            }
        }

        /// <summary>
        /// Enter moves focus to nextInputControl; other keys pass through untouched.
        /// </summary>
        private void FocusOnEnter(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) {
                nextInputControl.Focus();
            }
        }

        private void OpenStockCheckDialog(object sender, EventArgs e)
        {
            var f = new KiemTraSoLuongTonKho();
            f.ShowDialog();
        }

        private void OpenTransferCustomerDialog(object sender, EventArgs e)
        {
            // Passes cells 14 and 15 of the selected sales-detail row to ChuyenKhachHang and
            // blocks until that dialog closes.
            var f = new ChuyenKhachHang(SalesDetailGrid.CurrentRow.Cells[14].Value.ToString(), SalesDetailGrid.CurrentRow.Cells[15].Value.ToString());
            f.ShowDialog();
            if (bool_refresh)
            {
                if (str_quanlybanhang == StringPool.ReadString(1377))
                {
                    BuildReport3();
                }
                else if (str_quanlybanhang == StringPool.ReadString(1867) || str_quanlybanhang == StringPool.ReadString(1870))
                {
                    RunReportQuery();
                }
            }

            // Cleared on every path, so a later dialog that doesn't set the flag won't trigger a
            // stale reload.
            bool_refresh = false;
        }

        private void CalculateOnEnter(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) {
                CalculateDiscountAmount();
            }
        }

        /// <summary>
        /// Works from an amount: ReferenceTextBox is the base and RemainTextBox the discount. The
        /// total goes to DescriptionTextBox and the percent to CategoryComboBox. A
        /// discountTypeComboBox index of 0 subtracts the amount; any other index adds it.
        /// </summary>
        private void CalculateDiscountAmount()
        {
            try
            {
                // The amount may exceed the base only when adding. If either box fails to parse,
                // the empty catch skips the check.
                if (Convert.ToInt64(RemainTextBox.Text.Replace(",", "")) > Convert.ToInt64(ReferenceTextBox.Text.Replace(",", "")))
                {
                    if (discountTypeComboBox.SelectedIndex == 0)
                    {
                        ShowMessageDialog("giảm giá quá giá trị hóa đơn", "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                        RemainTextBox.Text = "";
                    }
                }
            }
            catch
            {
            }

            // An empty amount, or one equal to pooled string 1377, resets the percent and sets the
            // total to the base. The next block then fails to parse the empty text, so these
            // values stay.
            if (RemainTextBox.Text == "" || RemainTextBox.Text == StringPool.ReadString(1377))
            {
                CategoryComboBox.Text = "";
                RemainTextBox.Text = "";
                DescriptionTextBox.Text = ReferenceTextBox.Text;
            }

            try
            {
                if (discountTypeComboBox.SelectedIndex == 0) {
                    // Example: base 200,000 and amount 50,000 give 150,000. With any other index,
                    // the sum is 250,000.
                    orderNumber = Convert.ToInt64(ReferenceTextBox.Text.Replace(",", "")) - Convert.ToInt64(RemainTextBox.Text.Replace(",", ""));
                } else {
                    orderNumber = Convert.ToInt64(ReferenceTextBox.Text.Replace(",", "")) + Convert.ToInt64(RemainTextBox.Text.Replace(",", ""));
                }

                DescriptionTextBox.Text = FormatAmount(orderNumber.ToString());
                // The percent is derived from the total: 150,000·100/200,000 = 75 gives 25%, and
                // 250,000 gives 125, which shows as "-25%". A zero base yields NaN or infinity, so
                // Convert.ToInt32 throws. The percent is then left unchanged, but the total has
                // already been written.
                orderNumber = orderNumber * 100.0 / Convert.ToInt64(ReferenceTextBox.Text.Replace(",", ""));
                orderNumber = 100.0 - orderNumber;
                // Convert.ToInt32 on a floating-point value rounds to nearest with ties to even,
                // so 12.5 shows as 12%.
                CategoryComboBox.Text = Convert.ToInt32(orderNumber).ToString().Replace(" ", "") + "%";
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works from a percent in CategoryComboBox instead of an amount. It fills RemainTextBox
        /// with the discount and DescriptionTextBox with the total, using the same add or subtract
        /// rule as CalculateDiscountAmount.
        /// </summary>
        private void CalculatePercentAmount()
        {
            try
            {
                // The 100% cap applies only when subtracting. Non-numeric text falls into the
                // empty catch.
                if (Convert.ToInt64(CategoryComboBox.Text.Replace("%", "")) > 100)
                {
                    if (discountTypeComboBox.SelectedIndex == 0)
                    {
                        ShowMessageDialog("không thể giảm giá > 100%", "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                        CategoryComboBox.Text = "";
                    }
                }
            }
            catch
            {
            }

            // After a reset this turns an empty box into "%". The next parse of that text then
            // fails, so both boxes are cleared.
            if (!CategoryComboBox.Text.Contains("%")) {
                CategoryComboBox.Text = CategoryComboBox.Text + "%";
            }

            try
            {
                discountValue = 0L;
                // Integer division truncates: 199,999 × 15 / 100 = 29,999, not 29,999.85.
                discountValue = Convert.ToInt64(ReferenceTextBox.Text.Replace(",", "")) * Convert.ToInt64(CategoryComboBox.Text.Replace("%", "")) / 100L;
                RemainTextBox.Text = FormatAmount(checked(discountValue.ToString()));
            }
            catch
            {
                // An unparsable base or percent clears both fields. The next block then reads the
                // empty amount as 0, so the total equals the base.
                CategoryComboBox.Text = "";
                RemainTextBox.Text = "";
            }

            try
            {
                try
                {
                    // Re-reads the amount from the displayed text, so the total always agrees with
                    // RemainTextBox, including the empty case that counts as 0.
                    discountValue = Convert.ToInt64(RemainTextBox.Text.Replace(",", ""));
                }
                catch
                {
                    discountValue = 0L;
                }

                if (discountTypeComboBox.SelectedIndex == 0) {
                    orderNumber = Convert.ToInt64(ReferenceTextBox.Text.Replace(",", "")) - discountValue;
                } else {
                    orderNumber = Convert.ToInt64(ReferenceTextBox.Text.Replace(",", "")) + discountValue;
                }

                DescriptionTextBox.Text = FormatAmount(orderNumber.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same digit-and-backspace filter as FilterDiscountKeys.
        /// </summary>
        private void FilterPriceKeys(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar != 8) {
                    e.Handled = true;
                }
            }
        }

        private void SelectPriceTextOnFocus(object sender, EventArgs e)
        {
            FormatCurrencyInput(RemainTextBox);
        }

        /// <summary>
        /// A button click runs the same amount-based calculation as pressing Enter.
        /// </summary>
        private void CalculateOnButtonClick(object sender, EventArgs e)
        {
            CalculateDiscountAmount();
        }

        /// <summary>
        /// Same algorithm as CalculateDiscountAmount over a second set of controls: WarrantyTextBox
        /// is the base, ReturnReasonTextBox the amount, BarcodeTextBox the total and
        /// SupplierComboBox the percent. DiscountTypeComboBox, a separate control from
        /// discountTypeComboBox, picks subtract or add.
        /// </summary>
        private void CalculateSecondDiscount()
        {
            try
            {
                if (Convert.ToInt64(ReturnReasonTextBox.Text.Replace(",", "")) > Convert.ToInt64(WarrantyTextBox.Text.Replace(",", "")))
                {
                    if (DiscountTypeComboBox.SelectedIndex == 0)
                    {
                        ShowMessageDialog("giảm giá quá giá trị hóa đơn", "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                        ReturnReasonTextBox.Text = "";
                    }
                }
            }
            catch
            {
            }

            // The same empty or pooled-string reset applies: the total falls back to the base and
            // the percent is cleared.
            if (ReturnReasonTextBox.Text == "" || ReturnReasonTextBox.Text == StringPool.ReadString(1377))
            {
                SupplierComboBox.Text = "";
                ReturnReasonTextBox.Text = "";
                BarcodeTextBox.Text = WarrantyTextBox.Text;
            }

            try
            {
                if (DiscountTypeComboBox.SelectedIndex == 0) {
                    orderNumber = Convert.ToInt64(WarrantyTextBox.Text.Replace(",", "")) - Convert.ToInt64(ReturnReasonTextBox.Text.Replace(",", ""));
                } else {
                    orderNumber = Convert.ToInt64(WarrantyTextBox.Text.Replace(",", "")) + Convert.ToInt64(ReturnReasonTextBox.Text.Replace(",", ""));
                }

                BarcodeTextBox.Text = FormatAmount(orderNumber.ToString());
                // Example: base 80,000 and amount 20,000 with index 0 give 60,000, then 75, shown
                // as 25%.
                orderNumber = orderNumber * 100.0 / Convert.ToInt64(WarrantyTextBox.Text.Replace(",", ""));
                orderNumber = 100.0 - orderNumber;
                SupplierComboBox.Text = Convert.ToInt32(orderNumber).ToString().Replace(" ", "") + "%";
            }
            catch
            {
            }
        }

        private void CalculateSecondOnEnter(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) {
                CalculateSecondDiscount();
            }
        }

        /// <summary>
        /// Same digit-and-backspace filter, attached to the second calculator's input.
        /// </summary>
        private void FilterPercentKeys(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar != 8) {
                    e.Handled = true;
                }
            }
        }

        private void CalculateSecondOnClick(object sender, EventArgs e)
        {
            CalculateSecondDiscount();
        }

        /// <summary>
        /// On focus, hands ReturnReasonTextBox to FormatCurrencyInput, as the other focus handlers
        /// do for RemainTextBox and stockQuantityTextBox.
        /// </summary>
        private void SelectSecondTextOnFocus(object sender, EventArgs e)
        {
            FormatCurrencyInput(ReturnReasonTextBox);
        }
    }
}
