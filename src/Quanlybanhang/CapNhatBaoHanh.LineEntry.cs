/*
 * Manages entry of one record on a form: checks the input fields, and offers a type-ahead list of
 * codes drawn from gridDataTable. ValidateInputs stops at the first field whose text contains a
 * pooled marker string, focuses that field and returns; only when every check passes does it call
 * SearchWarrantyByCode. Typing in codeTextBox rebuilds codeComboBox through RefreshCodeList, which
 * lists column 0 of every row whose column 1 contains the typed text, optionally narrowed by
 * itemComboBox. The shared isDragging flag is set around assignments the code makes to
 * codeTextBox.Text, so that OnSearchTextChanged skips the rebuild while it is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class CapNhatBaoHanh : Form
    {
        private void ValidateInputs(object sender, EventArgs e)
        {
            // The checks run in a fixed order, and each failure returns at once, so only the first
            // problem found is reported and focused.
            if (nameTextBox.Text.Contains(Resources.StringPool.ReadString(1627)))
            { ShowNotification(Resources.StringPool.ReadString(93303), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false); nameTextBox.Focus(); return; }
            else if(customerComboBox.Items.Count == 0)
            {
                // With no entries in customerComboBox, fallbackTextBox is checked instead of the
                // combo's own text.
                if(fallbackTextBox.Text.Contains(Resources.StringPool.ReadString(1627)))
                { ShowNotification(Resources.StringPool.ReadString(93362), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false); fallbackTextBox.Focus(); return; }
            }
            else if(customerComboBox.Text.Contains(Resources.StringPool.ReadString(1627)))
            { ShowNotification(Resources.StringPool.ReadString(93362), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false); customerComboBox.Focus(); return; }
            
            if (codeTextBox2.Text.Contains(Resources.StringPool.ReadString(1627)))
            { ShowNotification(Resources.StringPool.ReadString(5140), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false); codeTextBox2.Focus(); return; }
            else if (quantityTextBox.Text.Contains(Resources.StringPool.ReadString(1627)))
            { ShowNotification(Resources.StringPool.ReadString(93425), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false); quantityTextBox.Focus(); return; }

            // Reached only when no checked field contains the marker string.
            SearchWarrantyByCode();
        }
        private void ResetForm()
        {
            // The flag stays set while the list is rebuilt and codeTextBox is refocused, so the
            // text-change handler does not rebuild the list a second time.
            isDragging = true;
            codeTextBox.Text = "";
            try
            {
                codeComboBox.Items.Clear();
                for (int i = 0; i < gridDataTable.Rows.Count; i++)
                {
                    // codeTextBox was just emptied, and Contains("") is true for every row, so
                    // every row passes this test; only the itemComboBox filter can drop rows.
                    if (gridDataTable.Rows[i][1].ToString().Contains(RemoveAccents(codeTextBox.Text).ToLower()))
                    {
                        // Index 0 of itemComboBox means no filter on column 2; any other selection
                        // keeps only rows whose column 2 equals its text exactly.
                        if (itemComboBox.SelectedIndex == 0)
                        {
                            codeComboBox.Items.Add(gridDataTable.Rows[i][0].ToString());
                        }
                        else if (gridDataTable.Rows[i][2].ToString() == itemComboBox.Text)
                        {
                            codeComboBox.Items.Add(gridDataTable.Rows[i][0].ToString());
                        }
                    }
                }
                if (codeComboBox.Items.Count == 0)
                {
                    // A pooled placeholder stands in for an empty result, and other handlers
                    // compare Items[0] against the same string to tell it from a real code.
                    codeComboBox.Items.Add(Resources.StringPool.ReadString(72041));
                    // Unlike RefreshCodeList, this path never opens the list, so a reset does not
                    // drop it down in front of the user.
                    codeComboBox.DroppedDown = false;
                }
                else
                {
                    AdjustDropDownWidth(codeComboBox);
                }
            }
            catch
            {
            }
            codeTextBox.Focus();
            isDragging = false;
            nameTextBox.Text = "";
            fallbackTextBox.Text = "";
            dateTextBox.Text = "";
            try
            {
                // The default amount comes from a static field on Form1; if reading it throws, the
                // field is set to an empty string.
                amountTextBox.Text = Form1.str_Gia_SuaChuaBaoHanh;
            }
            catch
            {
                Form1.str_Gia_SuaChuaBaoHanh = "";
            }
            codeTextBox2.Text = "";
            try
            {
                // When no row is current, CurrentRow is null and the next line throws, which the
                // empty catch absorbs after the selection has already been cleared.
                recordsGrid.ClearSelection();
                recordsGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
        }
        private void OnComboKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                // Down moves focus into the list only when it holds real codes, not the
                // placeholder.
                if (codeComboBox.Items.Count > 0 && codeComboBox.Items[0].ToString() != Resources.StringPool.ReadString(72041))
                {
                    codeComboBox.Focus();
                    codeComboBox.SelectedIndex = 0;
                }
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // Enter takes the first row in table order whose column 1 contains the normalized
                // text. This path ignores the itemComboBox filter, so it can pick a code the list
                // did not show.
                for (int i = 0; i < gridDataTable.Rows.Count; i++)
                {
                    if (gridDataTable.Rows[i][1].ToString().Contains(RemoveAccents(codeTextBox.Text).ToLower()))
                    {
                        codeTextBox.Text = gridDataTable.Rows[i][0].ToString();
                        codeComboBox.DroppedDown = false;
                        nameTextBox.Focus();
                        return;
                    }
                }
                // Reached only when no row matched the text.
                ShowNotification(Resources.StringPool.ReadString(98997), "", "", "", "", "", Resources.StringPool.ReadString(2203), 300, 147, false);
            }
        }
        private void OnSearchBoxEnter(object sender, EventArgs e)
        {
            try
            {
                codeTextBox.Focus();
                codeTextBox.SelectAll();

                // An empty item list makes Items[0] throw, which the catch absorbs.
                if (codeComboBox.Items[0].ToString() != Resources.StringPool.ReadString(72041)) codeComboBox.DroppedDown = true;
            }
            catch { }

        }
        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            if (!isDragging)
            {
                RefreshCodeList();
            }
        }

        /// <summary>
        /// Only the typed text is stripped of accents and lowercased, while column 1 is compared as
        /// stored. For example, typing "Abc" matches a row whose column 1 holds "xabcx" but not
        /// "xAbcx".
        /// </summary>
        private void RefreshCodeList()
        {
            try
            {
                codeComboBox.Items.Clear();
                for (int i = 0; i < gridDataTable.Rows.Count; i++)
                {
                    if (gridDataTable.Rows[i][1].ToString().Contains(RemoveAccents(codeTextBox.Text).ToLower()))
                    {
                        if (itemComboBox.SelectedIndex == 0)
                        {
                            codeComboBox.Items.Add(gridDataTable.Rows[i][0].ToString());
                        }
                        else
                        {
                            if (gridDataTable.Rows[i][2].ToString() == itemComboBox.Text)
                            {
                                codeComboBox.Items.Add(gridDataTable.Rows[i][0].ToString());
                            }
                        }
                    }

                }
                if (codeComboBox.Items.Count == 0)
                {
                    codeComboBox.Items.Add(Resources.StringPool.ReadString(72041));
                    codeComboBox.DroppedDown = false;
                }
                else
                {
                    AdjustDropDownWidth(codeComboBox);

                    // Unlike ResetForm, a non-empty result opens the list at once so the matches
                    // show while the user types.
                    codeComboBox.DroppedDown = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Grows DropDownWidth to the widest measured item and never shrinks it, so a list that
        /// once held a long code stays wide.
        /// </summary>
        private void AdjustDropDownWidth(ComboBox myCombo)
        {
            ComboBox senderComboBox = myCombo;
            int width = senderComboBox.DropDownWidth;
            Graphics g = senderComboBox.CreateGraphics();
            Font font = senderComboBox.Font;
            // Extra room for the scroll bar is added only when the list has more items than it
            // shows at once. For example, 10 items with MaxDropDownItems 8 adds the system
            // scroll-bar width.
            int vertScrollBarWidth =
                (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
                ? SystemInformation.VerticalScrollBarWidth : 0;

            int newWidth;
            // The foreach casts each item to string, so a non-string item would throw here;
            // callers wrap this call in a catch.
            foreach (string s in myCombo.Items)
            {
                newWidth = (int)g.MeasureString(s, font).Width + vertScrollBarWidth;
                if (width < newWidth)
                {
                    width = newWidth;
                }
            }
            senderComboBox.DropDownWidth = width;
        }
        /// <summary>
        /// Owner-draw handler that draws each item's text in the combo's own font and colour,
        /// switching to the highlight colour when the item is selected.
        /// </summary>
        private void OnComboDrawItem2(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                // Always draw the background
                e.DrawBackground();

                // Drawing one of the items?
                if (e.Index >= 0)
                {
                    // Set the string alignment.  Choices are Center, Near and Far
                    StringFormat sf = new StringFormat();
                    sf.LineAlignment = StringAlignment.Near;
                    sf.Alignment = StringAlignment.Near;

                    // Set the Brush to ComboBox ForeColor to maintain any ComboBox color settings
                    // Assumes Brush is solid
                    Brush brush = new SolidBrush(combo.ForeColor);

                    // If drawing highlighted selection, change brush
                    if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                        brush = SystemBrushes.HighlightText;

                    // Draw the string
                    e.Graphics.DrawString(combo.Items[e.Index].ToString(), combo.Font, brush, e.Bounds, sf);
                }
            }
        }
        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Setting the flag stops the text assignment from reopening the list through
                // OnSearchTextChanged.
                isDragging = true;
                codeTextBox.Text = codeComboBox.Text;
                nameTextBox.Focus();
                nameTextBox.SelectAll();
                isDragging = false;
            }
        }
        private void OnComboItemSelected(object sender, EventArgs e)
        {
            // Same guard as OnSearchKeyDown: the chosen code is copied into codeTextBox without a
            // list rebuild, then focus moves on to nameTextBox.
            isDragging = true;
            codeTextBox.Text = codeComboBox.Text;
            nameTextBox.Focus();
            nameTextBox.SelectAll();
            isDragging = false;

        }
        /// <summary>
        /// Return moves focus to codeTextBox2 and selects its text, so typing replaces the old
        /// value.
        /// </summary>
        private void OnFieldKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                codeTextBox2.Focus();
                codeTextBox2.SelectAll();
            }
        }
        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit Dispose; the base class is called in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
