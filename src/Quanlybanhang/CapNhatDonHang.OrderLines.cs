/*
 * Manages the line items of an order: a product grid (OrderGrid) feeds a cart grid (ItemGrid)
 * whose rows hold code, name, quantity, unit price, line total, note and, when promotions are on,
 * a promotion value. A product cell handler loads the product's name, note and price from the
 * database into form fields. A second handler adds one unit of that product, while CommitItem
 * writes the quantity and price typed into priceTextBox2 and priceTextBox into a matching or new
 * cart row. Shared fields such as OrderTable, productName, productNote, discountRate and rowFound
 * carry state between handlers, so product details must be loaded before an add for the name and
 * note to be current. Key, combo and button handlers route Enter through Form1 settings to either
 * commit the line or move focus to the price or promotion box, and every successful cart change
 * ends in RecalculateTotals.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Resources;
namespace Quanlybanhang
{
    public partial class CapNhatDonHang : Form
    {
        #region Thoát form
        /// <summary>
        /// Closes the form.
        /// </summary>
        private void OnCloseClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
        #region Lấy thông tin mã hàng
        /// <summary>
        /// Loads the product in OrderGrid's current row by its column 0 code and puts a price into
        /// priceTextBox. The column depends on documentType and priceLevel: with an empty
        /// documentType, priceLevel 2 reads column 5, 1 reads column 3 and anything else reads
        /// column 2; any other documentType reads column 8.
        /// </summary>
        private void LoadProductDetails(object sender, DataGridViewCellEventArgs e)
        {
            #region Kiểm tra rỗng
            // With an empty search box it only shows a notification and returns, so nothing is
            // loaded and focus stays where it was.
            if (searchTextBox.Text == "")
            {
                ShowNotification(StringPool.ReadString(72527), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                return;
            }
            #endregion
            try
            {
                // Any failure here, such as there being no current row, is swallowed, and
                // productName, productNote and the price box keep their previous values.
                OrderTable = dataAccess.ExecuteQuery(StringPool.ReadString(6427) + EscapeSqlValue(OrderGrid.CurrentRow.Cells[0].Value.ToString()) + StringPool.ReadString(1627));
                if (OrderTable.Rows.Count > 0)
                {
                    // Column 9 is kept as the note and column 1 as the name; both are used later
                    // when AddOrUpdateItem or CommitItem adds a new cart row.
                    productNote = OrderTable.Rows[0][9].ToString();
                    productName = OrderTable.Rows[0][1].ToString();
                    if (documentType == "")
                    {
                        if (priceLevel == 2)
                        { priceTextBox.Text = FormatCurrency(OrderTable.Rows[0][5].ToString()); }
                        else if (priceLevel == 1)
                        { priceTextBox.Text = FormatCurrency(OrderTable.Rows[0][3].ToString()); }
                        else
                        { priceTextBox.Text = FormatCurrency(OrderTable.Rows[0][2].ToString()); }
                    }
                    else { priceTextBox.Text = FormatCurrency(OrderTable.Rows[0][8].ToString()); }
                }
            }
            catch { }
            #region Clean fill
            try
            {
                // Clearing the cart selection makes CommitItem take its code from OrderGrid
                // instead of a cart row. The try covers ItemGrid having no current row.
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch { }
            #endregion
            #region Focus vào sl hàng
            // Moves the caret to the quantity box so the user can type the quantity right away.
            priceTextBox2.Focus();
            priceTextBox2.SelectAll();
            #endregion
        }
        #endregion
        #region Tìm thông tin mã hàng bên dưới
        /// <summary>
        /// Adds one unit of the sender grid's current product to the cart. For example, a product
        /// already in the cart with quantity 2 and priceTextBox at 15000 becomes quantity 3 with a
        /// line total of 45000. A product not yet in the cart starts at 0 and becomes 1.
        /// discountRate serves here as the line total; RecalculateTotals later overwrites it with
        /// the cart sum.
        /// </summary>
        private void AddOrUpdateItem(object sender, DataGridViewCellEventArgs e)
        {
            // Reset so that when no cart row matches, the quantity starts from 0.
            itemQuantity = 0;
            int i;
            try
            {
                #region FOR lấy số lượng
                for (i = 0; i < ItemGrid.Rows.Count; i++)
                {
                    // Rows are matched by the code in column 0; the sender must be a DataGridView.
                    // The text returned by StringPool.ReadString(1765) is stripped before parsing.
                    if (ItemGrid.Rows[i].Cells[0].Value.ToString() == ((DataGridView)sender).CurrentRow.Cells[0].Value.ToString())
                    {
                        //Lấy thông tin hàng đang ấn
                        itemQuantity = Convert.ToDouble(ItemGrid.Rows[i].Cells[2].Value.ToString().Replace(StringPool.ReadString(1765), ""));
                        break;
                    }
                }
                #endregion
            }
            catch { }
            itemQuantity = itemQuantity + 1;
            #region tinhtien
            try
            {
                // If the price box is empty or unparsable, the line total becomes 0, but the row
                // is still written with its new quantity.
                discountRate = itemQuantity * Convert.ToDouble(priceTextBox.Text.Replace(StringPool.ReadString(1765), ""));
            }
            catch { discountRate = 0; }
            #endregion
            rowFound = false;
            #region FOR Fill thông tin
            for (i = 0; i < ItemGrid.Rows.Count; i++)
            {
                //Nếu mã hàng trùng
                if (ItemGrid.Rows[i].Cells[0].Value.ToString() == ((DataGridView)sender).CurrentRow.Cells[0].Value.ToString())
                {
                    rowFound = true;
                    // An existing row is updated in place: quantity, the current price text and
                    // the new line total.
                    ItemGrid.Rows[i].Cells[2].Value = FormatCurrency(itemQuantity.ToString());
                    ItemGrid.Rows[i].Cells[3].Value = priceTextBox.Text;
                    ItemGrid.Rows[i].Cells[4].Value = FormatCurrency(discountRate.ToString());
                    break;
                }
            }
            #endregion
            #region Thêm các mã hàng mới nếu chưa tồn tại
            if (!rowFound)
            {
                // A new row takes its code from OrderGrid's current row, not from the sender, and
                // its name and note from the last product lookup. It has six cells, so no
                // promotion value is written.
                ItemGrid.Rows.Add(OrderGrid.CurrentRow.Cells[0].Value.ToString(), productName, FormatCurrency(itemQuantity.ToString()), priceTextBox.Text.Replace(StringPool.ReadString(1627), ""), FormatCurrency(discountRate.ToString()), productNote);
            }
            #endregion
            #region Clean fill
            try
            {
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                OrderGrid.ClearSelection();
                OrderGrid.CurrentRow.Selected = false;
            }
            catch { }
            #endregion
            // Both input boxes are emptied after the add, so the next product starts from a blank
            // price and quantity.
            priceTextBox2.Text = "";
            priceTextBox.Text = "";
            RecalculateTotals();
        }
        #endregion
        #region Cập nhật hàng vào giỏ
        /// <summary>
        /// Commits the typed quantity and price for one product. The code comes from the selected
        /// cart row first, otherwise from the selected product row. The line total is quantity
        /// times price, for example 3 × 12000 = 36000. The price is parsed with Convert.ToInt64, so
        /// a price that is not a whole number throws; in that case focus returns to the quantity
        /// box and nothing in the cart changes.
        /// </summary>
        private void CommitItem()
        {
            // addressLine holds the product code for this commit; it stays empty when neither grid
            // has a selected current row.
            addressLine = "";
            try
            {
                if (ItemGrid.CurrentRow.Selected)
                {
                    addressLine = ItemGrid.CurrentRow.Cells[0].Value.ToString();
                }
            }
            catch { }
            // The product grid is consulted only when no cart row supplied a code.
            if (addressLine == "")
            {
                try
                {
                    if (OrderGrid.CurrentRow.Selected)
                    {
                        addressLine = OrderGrid.CurrentRow.Cells[0].Value.ToString();
                    }
                }
                catch { }
            }
            #region Kiểm tra rỗng
            if (addressLine == "")
            {
                ShowNotification(StringPool.ReadString(80498), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                return;
            }
            // The quantity box is rejected when it is empty or equals the
            // StringPool.ReadString(1377) text.
            if (priceTextBox2.Text == StringPool.ReadString(1377) || priceTextBox2.Text == "")
            {
                ShowNotification(StringPool.ReadString(80527), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                priceTextBox2.Focus();
                return;
            }
            if (priceTextBox.Text == "")
            {
                ShowNotification(StringPool.ReadString(80556), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                priceTextBox.Focus();
                return;
            }
            #endregion
            try
            {
                lineTotal = Convert.ToDouble(priceTextBox2.Text.Replace(StringPool.ReadString(1765), "")) * Convert.ToInt64(priceTextBox.Text.Replace(StringPool.ReadString(1765), ""));
            }
            catch { priceTextBox2.Focus(); priceTextBox2.SelectAll(); return; }
            // A matching cart row has its quantity, price, total and column 6 promotion value
            // overwritten rather than added to.
            rowFound = false;
            for (int i = 0; i < ItemGrid.Rows.Count; i++)
            {
                if (ItemGrid.Rows[i].Cells[0].Value.ToString() == addressLine)
                {
                    rowFound = true;
                    ItemGrid.Rows[i].Cells[2].Value = priceTextBox2.Text;
                    ItemGrid.Rows[i].Cells[3].Value = priceTextBox.Text;
                    ItemGrid.Rows[i].Cells[4].Value = FormatCurrency(lineTotal.ToString());
                    ItemGrid.Rows[i].Cells[6].Value = PromotionTextBox.Text;
                    break;
                }
            }
            if (!rowFound)
            {
                // isImport picks which Form1 promotion flag applies; when it is set, the promotion
                // text is added as a seventh cell.
                if (!(isImport ? Form1.bool_KhuyenMai_NhapHang : Form1.bool_KhuyenMai_BanHang))
                {
                    ItemGrid.Rows.Add(addressLine, productName, priceTextBox2.Text, priceTextBox.Text, FormatCurrency(lineTotal.ToString()), productNote);
                }
                else
                {
                    ItemGrid.Rows.Add(addressLine, productName, priceTextBox2.Text, priceTextBox.Text, FormatCurrency(lineTotal.ToString()), productNote, PromotionTextBox.Text);
                }
            }
            #region Lưu số lượng đã nhập
            // When the Form1 flag for this document type is set, the quantity is stored for this
            // documentType and the current user. The saved-quantity combo is then reloaded while
            // the connection is still open.
            if ((Form1.bool_luusoluong && documentType == "") ||
                (Form1.bool_luusoluong_NhapHang && documentType == StringPool.ReadString(3352)))
            {
                dataAccess.OpenConnection();
                searchText = string.Concat(StringPool.ReadString(124211), EscapeSqlValue(documentType), StringPool.ReadString(118818), EscapeSqlValue(priceTextBox2.Text.Replace(StringPool.ReadString(1765), "")), StringPool.ReadString(2853), EscapeSqlValue(Form1.static_str_user), StringPool.ReadString(5471));
                dataAccess.ExecuteUpdateRepairOnly(searchText);
                LoadProductCombo();
                dataAccess.CloseConnection();
            }
            #endregion
            #region Clean fill
            // Both selections are cleared so the next commit cannot reuse a stale row's code.
            try
            {
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                OrderGrid.ClearSelection();
                OrderGrid.CurrentRow.Selected = false;
            }
            catch { }
            #endregion
            // Closes the dropdown, empties the inputs and recalculates the totals, then moves
            // focus to the search box for the next product.
            comboBoxStatus.DroppedDown = false;
            priceTextBox2.Text = "";
            priceTextBox.Text = "";
            PromotionTextBox.Text = "";
            RecalculateTotals();
            #region Focus sang ô tìm hàng
            SearchTextBox.Focus();
            SearchTextBox.SelectAll();
            #endregion
        }
        #endregion
        #region Tính tổng tiền
        /// <summary>
        /// Sums column 4 of every cart row, with the StringPool.ReadString(1765) text removed, as
        /// whole numbers. For example, rows of 36000 and 45000 give 81000. With no discount entered
        /// the balance equals this sum; otherwise CalculateDiscount derives it.
        /// </summary>
        private void RecalculateTotals()
        {
            discountRate = 0;
            for (int i = 0; i < ItemGrid.Rows.Count; i++)
            {
                discountRate += Convert.ToInt64(ItemGrid.Rows[i].Cells[4].Value.ToString().Replace(StringPool.ReadString(1765), ""));
            }
            originalAmountTextBox.Text = FormatCurrency(discountRate.ToString());
            if (discountTextBox.Text == "")
            {
                balanceTextBox.Text = FormatCurrency(discountRate.ToString());
            }
            else CalculateDiscount();
        }
        #endregion
        #region Lấy danh sách số lượng đã lưu
        /// <summary>
        /// Refills the saved-quantity combo from the database for the current documentType and
        /// user, formatting each value as currency; an empty result leaves the combo empty.
        /// </summary>
        private void LoadProductCombo()
        {
            comboBoxStatus.Items.Clear();
            OrderTable = dataAccess.QueryTable(string.Concat(StringPool.ReadString(124262), EscapeSqlValue(documentType), StringPool.ReadString(124335), EscapeSqlValue(Form1.static_str_user), StringPool.ReadString(80852)));
            if (OrderTable.Rows.Count > 0)
            {
                for (int i = 0; i < OrderTable.Rows.Count; i++)
                {
                    comboBoxStatus.Items.Add(FormatCurrency(OrderTable.Rows[i][0].ToString()));
                }
            }
        }
        #endregion
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, so a'b
        /// becomes a''b; null is returned as null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// The add button takes the same path as pressing Enter when no price or promotion step is
        /// configured.
        /// </summary>
        private void OnAddClick(object sender, EventArgs e)
        {
            CommitItem();
        }
        #region Chọn hàng trong giỏ
        /// <summary>
        /// Loads the clicked cart row's quantity, price and promotion value into the edit boxes for
        /// changing. Deselecting OrderGrid makes CommitItem use this cart row's code. The promotion
        /// cell is read inside a try because rows added without promotions have no seventh cell.
        /// </summary>
        private void OnProductCellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                OrderGrid.ClearSelection();
                OrderGrid.CurrentRow.Selected = false;
            }
            catch { }
            priceTextBox2.Text = ItemGrid.CurrentRow.Cells[2].Value.ToString();
            priceTextBox.Text = ItemGrid.CurrentRow.Cells[3].Value.ToString();
            try
            {
                PromotionTextBox.Text = ItemGrid.CurrentRow.Cells[6].Value.ToString();
            }
            catch { }
            priceTextBox2.Focus();
            priceTextBox2.SelectAll();
        }
        #endregion
        #region Chuột phải trên giỏ hàng
        /// <summary>
        /// On a right-click, the row under the pointer becomes current and selected, and its price
        /// is copied. Without this, the context menu would act on whichever row was current before.
        /// Header clicks give a negative row index, which throws and is swallowed.
        /// </summary>
        private void OnCartMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    priceTextBox.Text = ItemGrid.Rows[e.RowIndex].Cells[3].Value.ToString();
                    ItemGrid.CurrentCell = ItemGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    ItemGrid.Rows[e.RowIndex].Selected = true;
                    ItemGrid.Focus();
                }
            }
            catch { }
        }

        /// <summary>
        /// The context menu opens only when the current cart row is selected; no current row also
        /// cancels it.
        /// </summary>
        private void OnContextMenuOpening(object sender, CancelEventArgs e)
        {
            try
            {
                if (!ItemGrid.CurrentRow.Selected)
                {
                    e.Cancel = true;
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clears the cart selection when the menu closes so a later commit does not pick up that
        /// row's code.
        /// </summary>
        private void OnDropDownClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch { }
        }
        #endregion
        #region Xóa bỏ hàng
        /// <summary>
        /// Removes the current cart row and recomputes the totals.
        /// </summary>
        private void OnRemoveItemClick(object sender, EventArgs e)
        {
            ItemGrid.Rows.RemoveAt(ItemGrid.CurrentRow.Index);
            RecalculateTotals();
        }
        #endregion
        #region Lấy danh sách đơn hàng
        /// <summary>
        /// Opens the saved-quantity dropdown when saving is enabled for this document type and the
        /// list is not empty, while keeping the quantity text selected. The return stops the second
        /// check from running.
        /// </summary>
        private void OnProductComboEnter(object sender, EventArgs e)
        {
            if ((Form1.bool_luusoluong) && (documentType == ""))
            {
                if (comboBoxStatus.Items.Count > 0)
                {
                    comboBoxStatus.DroppedDown = true;
                    priceTextBox2.Select();
                    priceTextBox2.SelectAll();
                    return;
                }
            }
            if ((Form1.bool_luusoluong_NhapHang) && documentType == StringPool.ReadString(3352))
            {
                if (comboBoxStatus.Items.Count > 0)
                {
                    comboBoxStatus.DroppedDown = true;
                    priceTextBox2.Select();
                    priceTextBox2.SelectAll();
                }
            }
        }
        #endregion
        #region Lấy các trường hợp select (key down và click)
        /// <summary>
        /// Enter routing: if unit-price editing is allowed, focus moves to the price box.
        /// Otherwise, with promotions on, focus moves to the promotion box, and without them the
        /// line is committed. isImport picks which set of Form1 flags is read.
        /// </summary>
        private void OnProductComboKeyDown(object sender, KeyEventArgs e)
        {
            comboBoxStatus.DroppedDown = false;
            if (e.KeyCode == Keys.Return)
            {
                if (!isImport)
                {
                    if (!Form1.bool_chinhsuadongia)
                    {
                        if (!Form1.bool_KhuyenMai_BanHang)
                        { CommitItem(); }
                        else { PromotionTextBox.Focus(); }
                    }
                    else { priceTextBox.Focus(); }
                }
                else
                {
                    if (!Form1.bool_chinhsuadongia_NhapHang)
                    {
                        if (!Form1.bool_KhuyenMai_NhapHang)
                        { CommitItem(); }
                        else { PromotionTextBox.Focus(); }
                    }
                    else { priceTextBox.Focus(); }
                }
            }
        }

        private void OnProductComboKeyPress(object sender, KeyPressEventArgs e)
        {
            RestrictToNumericKey(sender, e);
        }

        /// <summary>
        /// Formats the quantity box as money when it gains focus.
        /// </summary>
        private void OnPriceEnter(object sender, EventArgs e)
        {
            FormatMoneyText(priceTextBox2);
        }

        /// <summary>
        /// Copies the chosen saved quantity into the quantity box, then follows the same routing as
        /// Enter in the combo.
        /// </summary>
        private void OnProductSelected(object sender, EventArgs e)
        {
            priceTextBox2.Text = comboBoxStatus.Text;
            comboBoxStatus.DroppedDown = false;
            if (!isImport)
            {
                if (!Form1.bool_chinhsuadongia)
                {
                    if (!Form1.bool_KhuyenMai_BanHang)
                    {
                        CommitItem();
                    }
                    else { PromotionTextBox.Focus(); }
                }
                else
                {
                    priceTextBox.Focus();
                }
            }
            else
            {
                if (!Form1.bool_chinhsuadongia_NhapHang)
                {
                    if (!Form1.bool_KhuyenMai_NhapHang)
                    {
                        CommitItem();
                    }
                    else { PromotionTextBox.Focus(); }
                }
                else
                {
                    priceTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Enter here skips the price-editing step: the line is committed unless promotions are on,
        /// in which case the promotion box takes focus.
        /// </summary>
        private void OnDiscountKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!isImport)
                {
                    if (!Form1.bool_KhuyenMai_BanHang)
                    {
                        CommitItem();
                    }
                    else { PromotionTextBox.Focus(); }
                }
                else
                {
                    if (!Form1.bool_KhuyenMai_NhapHang)
                    {
                        CommitItem();
                    }
                    else { PromotionTextBox.Focus(); }
                }
            }
        }
        #endregion
        #region KeyPress (chỉ chấp nhận số)
        /// <summary>
        /// Accepts only digits and backspace (char 8). Every other key, including signs and
        /// separators, is marked handled and never reaches the box.
        /// </summary>
        private void OnDigitOnlyKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(char.IsDigit(e.KeyChar)))
            {
                if (e.KeyChar != (char)8)//allow backspace 
                {
                    e.Handled = true;
                }
            }
        }
        #endregion
        /// <summary>
        /// Strips leading zeros from the box being entered.
        /// </summary>
        private void OnQuantityEnter(object sender, EventArgs e)
        {
            TrimLeadingZeros((TextBox)sender);
        }

        /// <summary>
        /// Once the form is loaded, hands off to SaveOrder.
        /// </summary>
        private void OnFormLoaded(object sender, EventArgs e)
        {
            SaveOrder();
        }
    }
}
