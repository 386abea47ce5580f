using System;
using System.Drawing;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    // The handlers and helpers of CapNhatDonHang that its InitializeComponent and SaveOrder call.
    public partial class CapNhatDonHang : Form
    {
        #region Khung form
        private void DragWindow(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch { } // user32 is missing under Mono: EntryPointNotFoundException
        }

        private void OnPaintBorder(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.DimGray, ButtonBorderStyle.Solid);
        }
        #endregion

        #region Tìm hàng (nhóm, ô tìm, gợi ý)
        private void DrawComboItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                e.Graphics.DrawString(OptionComboBox.Items[e.Index].ToString(), OptionComboBox.Font,
                    (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : Brushes.Black, e.Bounds);
            }
        }

        private void OnFilterChanged(object sender, EventArgs e)
        {
            OrderGrid.Rows.Clear();
            for (int i = 0; i < DisplayTable.Rows.Count; i++)
            {
                if (DisplayTable.Rows[i][3].ToString().Contains(RemoveDiacritics(SearchTextBox.Text).ToLower())
                    && (OptionComboBox.SelectedIndex <= 0 || DisplayTable.Rows[i][4].ToString() == OptionComboBox.Text))
                {
                    OrderGrid.Rows.Add(DisplayTable.Rows[i][0].ToString(), DisplayTable.Rows[i][1].ToString(), DisplayTable.Rows[i][2].ToString());
                }
            }
            try
            {
                OrderGrid.ClearSelection();
                OrderGrid.CurrentRow.Selected = false;
            }
            catch { }
        }

        private void FocusSearchBox(object sender, EventArgs e)
        {
            SearchTextBox.Select();
        }

        private void HideHint(object sender, EventArgs e)
        {
            hintLabel.Hide();
        }

        private void ShowHintIfEmpty(object sender, EventArgs e)
        {
            if (SearchTextBox.Text == "")
            {
                hintLabel.Show();
            }
        }

        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || (e.KeyCode == Keys.Return && OrderGrid.RowCount == 1))
            {
                try
                {
                    OrderGrid.Focus();
                    OrderGrid.CurrentCell = OrderGrid.Rows[0].Cells[0];
                    OrderGrid.Rows[0].Selected = true;
                    OnProductGridKeyDown(OrderGrid, e);
                }
                catch { }
            }
        }

        private void OnProductGridKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && OrderGrid.CurrentRow != null)
            {
                e.SuppressKeyPress = true;
                LoadProductDetails(sender, null);
                priceTextBox2.Text = "1";
                priceTextBox2.SelectAll();
            }
        }

        private void OnGridColumnResized(object sender, DataGridViewColumnEventArgs e)
        {
            SearchTextBox.Width = OrderGrid.Columns[0].Width - 2;
        }

        private string RemoveDiacritics(string text)
        {
            string from = StringPool.ReadString(4197), to = StringPool.ReadString(4467);
            int i;
            while ((i = text.IndexOfAny(from.ToCharArray())) != -1)
            {
                text = text.Replace(text[i], to[from.IndexOf(text[i])]);
            }
            return text;
        }
        #endregion

        #region Khuyến mãi
        private void OnPriceKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                CommitItem();
            }
        }
        #endregion

        #region Chiết khấu hóa đơn (loại: comboBoxEmployee, %: comboBoxCustomer, tiền: discountTextBox)
        private void CalculateDiscount()
        {
            try
            {
                long total = Convert.ToInt64(originalAmountTextBox.Text.Replace(StringPool.ReadString(1765), ""));
                long percent = comboBoxCustomer.Text.Replace("%", "") == "" ? 0 : Convert.ToInt64(comboBoxCustomer.Text.Replace("%", ""));
                if (percent > 100 && comboBoxEmployee.SelectedIndex == 0)
                {
                    ShowNotification("Không thể giảm giá quá 100%", "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                    percent = 0;
                }
                discountValue = total * percent / 100;
                comboBoxCustomer.Text = percent == 0 ? "" : percent + "%";
                discountTextBox.Text = percent == 0 ? "" : FormatCurrency(discountValue.ToString());
                balanceTextBox.Text = FormatCurrency((comboBoxEmployee.SelectedIndex == 0 ? total - discountValue : total + discountValue).ToString());
            }
            catch { }
        }

        private void OnOperationChanged(object sender, EventArgs e)
        {
            if (canCalculate)
            {
                CalculateDiscount();
            }
        }

        private void OnPercentComboClick(object sender, EventArgs e)
        {
            comboBoxCustomer.DroppedDown = true;
        }

        private void OnPercentKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                comboBoxCustomer.DroppedDown = false;
                CalculateDiscount();
            }
        }

        private void OnDiscountLeave(object sender, EventArgs e)
        {
            if (!canCalculate)
            {
                return;
            }
            canCalculate = false;
            try
            {
                long total = Convert.ToInt64(originalAmountTextBox.Text.Replace(StringPool.ReadString(1765), ""));
                discountValue = discountTextBox.Text == "" ? 0 : Convert.ToInt64(discountTextBox.Text.Replace(StringPool.ReadString(1765), ""));
                if (discountValue > total && comboBoxEmployee.SelectedIndex == 0)
                {
                    ShowNotification("Giảm giá quá giá trị hóa đơn", "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                    discountValue = 0;
                }
                discountTextBox.Text = discountValue == 0 ? "" : FormatCurrency(discountValue.ToString());
                comboBoxCustomer.Text = discountValue == 0 ? "" : Math.Round(discountValue * 100.0 / total) + "%";
                balanceTextBox.Text = FormatCurrency((comboBoxEmployee.SelectedIndex == 0 ? total - discountValue : total + discountValue).ToString());
            }
            catch { }
            canCalculate = true;
        }

        private void OnDiscountKeyDown2(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OnDiscountLeave(sender, e);
            }
        }
        #endregion
    }
}
