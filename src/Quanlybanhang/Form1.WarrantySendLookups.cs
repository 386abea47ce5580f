/*
 * Runs two type-ahead lookups on the form. One is keyed by OriginTextBox and one by
 * SalePriceTextBox, and each has a combo box whose items are rebuilt from substring matches
 * against an in-memory table. A match, made either by pressing Enter or by picking an item, copies
 * that row's columns into OriginTextBox, DebtAmountTextBox, SalePriceTextBox and PaidTextBox,
 * marks all four read-only and moves focus to btnWSendSave. Every scan uses the form field
 * rowIndex as its loop counter, so that counter is shared across handlers. The rest forwards
 * owner-draw and refresh events to helpers, clears grid selections, and runs a confirmed, logged
 * database sequence for the current OrderGrid row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Down hands off to SelectFirstMatch with the placeholder text; Enter searches
        /// customerListTable for the first row whose column 0 contains OriginTextBox.Text.
        /// </summary>
        private void OnCustomerIdKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                SelectFirstMatch(ComboBoxSupplier, "Trống");
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // This is a substring match, not equality: typing 09 against rows 0901 and 1209
                // picks 0901 because it comes first, and empty text matches row 0. Since rowIndex
                // is a field, after a miss it equals the row count.
                for (rowIndex = 0; rowIndex < customerListTable.Rows.Count; rowIndex++)
                {
                    if (customerListTable.Rows[rowIndex][0].ToString().Contains(OriginTextBox.Text))
                    {
                        // Making all four boxes read-only stops PopulateCustomerIdList and
                        // PopulatePhoneList from rebuilding their lists while the chosen row is
                        // shown.
                        DebtAmountTextBox.ReadOnly = true;
                        OriginTextBox.ReadOnly = true;
                        SalePriceTextBox.ReadOnly = true;
                        PaidTextBox.ReadOnly = true;
                        DebtAmountTextBox.Text = customerListTable.Rows[rowIndex][1].ToString();
                        SalePriceTextBox.Text = customerListTable.Rows[rowIndex][2].ToString();
                        PaidTextBox.Text = customerListTable.Rows[rowIndex][3].ToString();
                        // Replaces the partial text the user typed with the full column 0 value.
                        OriginTextBox.Text = customerListTable.Rows[rowIndex][0].ToString();
                        ComboBoxSupplier.DroppedDown = false;
                        btnWSendSave.Focus();
                        return;
                    }
                }

                // Reached only when no row contains the typed text; the boxes stay editable so the
                // user can try again.
                ShowMessageDialog("Không tồn tại số điện thoại bạn nhập", "", "", "", "", "", "OK", 300, 147, false);
            }
        }

        /// <summary>
        /// Rebuilds ComboBoxSupplier from every customerListTable row whose column 0 contains the
        /// current text, and does nothing once OriginTextBox is read-only.
        /// </summary>
        private void PopulateCustomerIdList(object sender, EventArgs e)
        {
            if (!OriginTextBox.ReadOnly)
            {
                try
                {
                    ComboBoxSupplier.Items.Clear();
                    for (rowIndex = 0; rowIndex < customerListTable.Rows.Count; rowIndex++)
                    {
                        if (customerListTable.Rows[rowIndex][0].ToString().Contains(OriginTextBox.Text))
                        {
                            ComboBoxSupplier.Items.Add(customerListTable.Rows[rowIndex][0].ToString());
                        }
                    }

                    // With no match, a single placeholder item is added and the list stays closed;
                    // the key-down handlers pass this same placeholder text to SelectFirstMatch.
                    if (ComboBoxSupplier.Items.Count == 0)
                    {
                        ComboBoxSupplier.Items.Add("Trống");
                        ComboBoxSupplier.DroppedDown = false;
                    }
                    else
                    {
                        FitDropDownWidth(ComboBoxSupplier);
                        ComboBoxSupplier.DroppedDown = true;
                    }
                }
                catch
                {

                }

            }
        }

        /// <summary>
        /// Handles a pick from ComboBoxSupplier: the chosen text goes into OriginTextBox, and the
        /// other three boxes are filled from the DetailTable row whose column 0 equals it.
        /// </summary>
        private void OnCustomerIdSelected(object sender, EventArgs e)
        {
            try
            {
                DebtAmountTextBox.ReadOnly = true;
                OriginTextBox.ReadOnly = true;
                SalePriceTextBox.ReadOnly = true;
                PaidTextBox.ReadOnly = true;

                OriginTextBox.Text = ComboBoxSupplier.Text;
                // This is an exact match, unlike the substring scans. If no row is equal, the
                // other three boxes keep their old text but are still read-only.
                for (rowIndex = 0; rowIndex < DetailTable.Rows.Count; rowIndex++)
                {
                    if (DetailTable.Rows[rowIndex][0].ToString() == ComboBoxSupplier.Text)
                    {
                        // DetailTable columns map 0 to OriginTextBox, 1 to DebtAmountTextBox, 3 to
                        // SalePriceTextBox and 4 to PaidTextBox; column 2 is not read.
                        SalePriceTextBox.Text = DetailTable.Rows[rowIndex][3].ToString();
                        PaidTextBox.Text = DetailTable.Rows[rowIndex][4].ToString();
                        DebtAmountTextBox.Text = DetailTable.Rows[rowIndex][1].ToString();
                        break;
                    }
                }
                btnWSendSave.Focus();
            }
            catch
            {

            }
        }

        /// <summary>
        /// While SalePriceTextBox is editable, selects all its text and opens StatusComboBox unless
        /// its first item is the placeholder.
        /// </summary>
        private void OnPhoneEnter(object sender, EventArgs e)
        {
            try
            {
                if (!SalePriceTextBox.ReadOnly)
                {
                    SalePriceTextBox.Focus();
                    SalePriceTextBox.SelectAll();
                }

                if (!SalePriceTextBox.ReadOnly)
                {
                    // Items[0] throws when the list is empty; the empty catch swallows that
                    // exception, so the drop-down simply stays closed.
                    if (StatusComboBox.Items[0].ToString() != "Trống")
                    {
                        StatusComboBox.DroppedDown = true;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same key handling as OnCustomerIdKeyDown, but for the second lookup, matching against
        /// DetailTable column 3.
        /// </summary>
        private void OnPhoneKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                SelectFirstMatch(StatusComboBox, "Trống");
            }
            else if (e.KeyCode == Keys.Enter)
            {
                try
                {
                    for (rowIndex = 0; rowIndex < DetailTable.Rows.Count; rowIndex++)
                    {
                        // The first row whose column 3 contains the text wins, so empty text takes
                        // row 0.
                        if (DetailTable.Rows[rowIndex][3].ToString().Contains(SalePriceTextBox.Text))
                        {
                            DebtAmountTextBox.ReadOnly = true;
                            OriginTextBox.ReadOnly = true;
                            SalePriceTextBox.ReadOnly = true;
                            PaidTextBox.ReadOnly = true;
                            OriginTextBox.Text = DetailTable.Rows[rowIndex][0].ToString();
                            SalePriceTextBox.Text = DetailTable.Rows[rowIndex][3].ToString();
                            PaidTextBox.Text = DetailTable.Rows[rowIndex][4].ToString();
                            DebtAmountTextBox.Text = DetailTable.Rows[rowIndex][1].ToString();
                            StatusComboBox.DroppedDown = false;
                            btnWSendSave.Focus();
                            return;
                        }
                    }
                    ShowMessageDialog("Không tồn tại mã hàng hóa bạn nhập", "", "", "", "", "", "OK", 300, 147, false);
                }
                catch
                {

                }
            }
        }


        /// <summary>
        /// Same rebuild as PopulateCustomerIdList, listing the column 3 values of matching
        /// DetailTable rows in StatusComboBox; repeated values are each added again.
        /// </summary>
        private void PopulatePhoneList(object sender, EventArgs e)
        {
            if (!SalePriceTextBox.ReadOnly)
            {
                try
                {
                    StatusComboBox.Items.Clear();
                    for (rowIndex = 0; rowIndex < DetailTable.Rows.Count; rowIndex++)
                    {
                        if (DetailTable.Rows[rowIndex][3].ToString().Contains(SalePriceTextBox.Text))
                        {
                            StatusComboBox.Items.Add(DetailTable.Rows[rowIndex][3].ToString());
                        }
                    }

                    if (StatusComboBox.Items.Count == 0)
                    {
                        StatusComboBox.Items.Add("Trống");
                        StatusComboBox.DroppedDown = false;
                    }
                    else
                    {
                        FitDropDownWidth(StatusComboBox);
                        StatusComboBox.DroppedDown = true;
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Pick handler for StatusComboBox: finds the row whose column 3 exactly equals the chosen
        /// text and fills the other three boxes from it.
        /// </summary>
        private void OnPhoneSelected(object sender, EventArgs e)
        {
            try
            {
                DebtAmountTextBox.ReadOnly = true;
                OriginTextBox.ReadOnly = true;
                SalePriceTextBox.ReadOnly = true;
                PaidTextBox.ReadOnly = true;
                SalePriceTextBox.Text = StatusComboBox.Text;
                for (rowIndex = 0; rowIndex < DetailTable.Rows.Count; rowIndex++)
                {
                    if (DetailTable.Rows[rowIndex][3].ToString() == StatusComboBox.Text)
                    {
                        DebtAmountTextBox.Text = DetailTable.Rows[rowIndex][1].ToString();
                        PaidTextBox.Text = DetailTable.Rows[rowIndex][4].ToString();
                        OriginTextBox.Text = DetailTable.Rows[rowIndex][0].ToString();
                        break;
                    }
                }
                btnWSendSave.Focus();
            }
            catch
            {

            }
        }

        /// <summary>
        /// The owner-draw handlers in this file all route to DrawComboItem2.
        /// </summary>
        private void OnCustomerIdDrawItem(object sender, DrawItemEventArgs e)
        {
            DrawComboItem2(sender, e);
        }

        private void OnRefreshClick6(object sender, EventArgs e)
        {
            FillFilteredRows();
        }

        private void OnPhoneDrawItem(object sender, DrawItemEventArgs e)
        {
            DrawComboItem2(sender, e);
        }

        private void OnSearchReset(object sender, EventArgs e)
        {
            RefreshSalesGrid();
        }

        /// <summary>
        /// Paints one owner-drawn combo item: the background first, then the item text aligned to
        /// the top-left of its bounds.
        /// </summary>
        private void DrawComboItem2(object sender, DrawItemEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return;
            }

            e.DrawBackground();
            // Index is -1 when there is no item to draw, and then only the background is painted.
            if (e.Index >= 0)
            {
                StringFormat format = new StringFormat();
                format.LineAlignment = StringAlignment.Near;
                format.Alignment = StringAlignment.Near;

                Brush brush = new SolidBrush(comboBox.ForeColor);
                // Selected items use the system highlight-text brush so the text stays readable on
                // the highlight background painted by DrawBackground.
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    brush = SystemBrushes.HighlightText;
                }

                e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, format);
            }
        }

        private void OnGridDrawItem(object sender, DrawItemEventArgs e)
        {
            DrawComboItem2(sender, e);
        }

        private void OnComboDrawItem(object sender, DrawItemEventArgs e)
        {
            DrawComboItem2(sender, e);
        }

        private void OnReloadClick3(object sender, EventArgs e)
        {
            FillFilteredSecondRows();
        }

        private void OnRefreshGridClick(object sender, EventArgs e)
        {
            RefreshPurchaseGrid();
        }

        /// <summary>
        /// Reloads sales data between OpenConnection and CloseConnection, then clears the selection
        /// in three grids and empties PriceTextBox and NameTextBox.
        /// </summary>
        private void OnResetClick(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            LoadSalesData();
            dataAccess.CloseConnection();
            try
            {
                CartGrid.ClearSelection();

                // When a grid has no current row, CurrentRow is null and this line throws; the
                // catch swallows it so the remaining grids are still cleared.
                CartGrid.CurrentRow.Selected = false;
            }
            catch
            {

            }
            try
            {
                OrderGrid.ClearSelection();

                OrderGrid.CurrentRow.Selected = false;
            }
            catch
            {

            }
            try
            {
                ProductGrid.ClearSelection();

                ProductGrid.CurrentRow.Selected = false;
            }
            catch
            {

            }

            PriceTextBox.Text = "";
            NameTextBox.Text = "";
        }

        /// <summary>
        /// Clears OrderGrid's selection whenever the drop-down closes, using the same guard for a
        /// null current row.
        /// </summary>
        private void OnDropDownClosed(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                OrderGrid.ClearSelection();
                OrderGrid.CurrentRow.Selected = false;
            }
            catch
            {

            }
        }

        /// <summary>
        /// ReloadAllLists is wrapped in OpenConnection and CloseConnection, the same way
        /// OnSaveOrderClick calls it.
        /// </summary>
        private void OnReloadData(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            ReloadAllLists();
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// Acts on the current OrderGrid row: checks the permission flag, asks for confirmation,
        /// reads the record by its column 1 code, writes a log row, then runs two statements keyed
        /// by that code and reloads the lists.
        /// </summary>
        private void OnSaveOrderClick(object sender, EventArgs e)
        {
            if (!bool_ManHinh_BanHang_KhachHang_Xoa)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", "OK", 450, 147, false);
                return;
            }

            // With no current row there is nothing to act on, so it returns before showing any
            // dialog.
            if (OrderGrid.CurrentRow == null)
            {
                return;
            }

            // The dialog shows column 1, which is the code used below, and column 0 of the current
            // row; its bool result gates every step that follows.
            bool confirmed = ShowMessageDialog(
                StringPool.ReadString(67729),
                StringPool.ReadString(74899) + OrderGrid.CurrentRow.Cells[1].Value.ToString(),
                StringPool.ReadString(74924) + OrderGrid.CurrentRow.Cells[0].Value.ToString(),
                StringPool.ReadString(67818),
                StringPool.ReadString(67833),
                StringPool.ReadString(67896),
                StringPool.ReadString(67901),
                600, 200, true);
            if (!confirmed)
            {
                return;
            }

            string orderCode = OrderGrid.CurrentRow.Cells[1].Value.ToString();

            // The connection stays open through the remaining statements and is closed on both
            // exit paths.
            dataAccess.OpenConnection();
            sqlQuery = StringPool.ReadString(67912) + orderCode;
            resultTable = dataAccess.QueryTable(sqlQuery);

            // Only row 0 is read, so the query must return at least one row. Its column 1 is
            // mapped to statusText by three separate checks, and a value matching none leaves
            // statusText unchanged.
            string statusValue = resultTable.Rows[0][1].ToString();
            if (statusValue == StringPool.ReadString(1377))
            {
                statusText = StringPool.ReadString(15389);
            }
            if (statusValue == StringPool.ReadString(1867))
            {
                statusText = StringPool.ReadString(15402);
            }
            if (statusValue == StringPool.ReadString(1870))
            {
                statusText = StringPool.ReadString(15415);
            }

            // rowData holds column 0, statusText, then columns 2 through 11, each followed by the
            // separator. With separator s it reads c0 s status s c2 s … c11 s: twelve fields with
            // a trailing separator.
            string fieldSeparator = StringPool.ReadString(5562);
            string rowData = resultTable.Rows[0][0].ToString() + fieldSeparator + statusText + fieldSeparator;
            for (int column = 2; column <= 11; column++)
            {
                rowData += resultTable.Rows[0][column].ToString() + fieldSeparator;
            }

            // logEntry joins logPrefix, the current user and the current time formatted by a
            // pooled format string.
            logEntry = logPrefix + static_str_user + string.Format(StringPool.ReadString(5569), DateTime.Now);

            // The eight placeholders are bound in order below, and the ninth value is the literal
            // '2'. rowData fills two consecutive parameters, and the last one is column 2 with
            // diacritics removed, then lowercased.
            string logQuery = "INSERT INTO NhatKyKhachHang VALUES (?,?,?,?,?,?,?,?,'2')";
            dataAccess.ExecuteUpdateRepairOnly(logQuery,
                logEntry,
                static_str_user,
                orderCode,
                resultTable.Rows[0][2].ToString(),
                string.Format(StringPool.ReadString(2865), DateTime.Now),
                rowData,
                rowData,
                RemoveVietnameseDiacritics(resultTable.Rows[0][2].ToString()).ToLower());

            // Runs after the log insert. A false result closes the connection, shows a message,
            // and skips the final statement and the reload.
            sqlQuery = StringPool.ReadString(68290) + orderCode;
            if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
            {
                dataAccess.CloseConnection();
                ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", "OK", 400, 147, false);
                return;
            }

            // The result of this last statement is not checked; the lists are reloaded before the
            // connection closes.
            sqlQuery = StringPool.ReadString(68365) + orderCode;
            dataAccess.ExecuteUpdateCounted(sqlQuery);
            ReloadAllLists();
            dataAccess.CloseConnection();
        }
    }
}
