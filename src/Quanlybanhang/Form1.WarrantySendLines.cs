/*
 * Manages a temporary list of item lines in a grid on the form, filled from the input boxes and
 * read back into them. ValidateInputs rejects single quotes in the name, type and extra boxes
 * before calling SaveItem. SaveItem checks the code and looks up its unit through dataAccess, then
 * updates or adds a grid row and resets the inputs. Clicking a row copies it back into the boxes
 * for editing. Right-click selection, the menu's open guard and its close handler work together so
 * DeleteSelectedRow acts on the row the user right-clicked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Linq;
using Resources;
namespace Quanlybanhang
{
    public partial class Form1 : Form
    {

        private void SaveItem()
        {
            #region Themvaogiohang
            #endregion Themvaogiohang

            #region KiemtraDanhsach
            // An empty code stops the save before any database query runs.
            if (CodeTextBox.Text == "")
            {
                ShowMessageDialog(Resources.StringPool.ReadString(93122), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                CodeTextBox.Focus();
                CodeTextBox.Select();
                return;
            }

            itemUnit = "";
            // Single quotes in the code are doubled before it is joined between two pooled query
            // fragments; the first column of the first result row becomes the unit.
            resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(93151) + CodeTextBox.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
            if (resultTable.Rows.Count > 0)
            {
                itemUnit = resultTable.Rows[0][0].ToString();
            }
            else
            {
                // The code is kept in statusText so the message can show it after the box is
                // selected for retyping.
                statusText = CodeTextBox.Text;
                CodeTextBox.Focus();
                CodeTextBox.SelectAll();
                ShowMessageDialog(Resources.StringPool.ReadString(93254), "Mã hàng: " + statusText, "", "", "", "", Resources.StringPool.ReadString(2203), 450, 167, false);
                return;
            }
            #endregion KiemtraDanhsach

            #region KiemtraSoluong
            // The value is refused when blank or when it equals one pooled string.
            if (PriceTextBox2.Text == "" || PriceTextBox2.Text == Resources.StringPool.ReadString(1377))
            {
                ShowMessageDialog(Resources.StringPool.ReadString(80527), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                PriceTextBox2.Focus();
                PriceTextBox2.Select();
                return;
            }
            #endregion KiemtraSoluong

            #region Ghivaodanhsachtam
            // Rows are matched on column 0 against the code as typed, so saving code "A1" twice
            // edits the existing "A1" line instead of adding a second one.
            ItemExists = false;
            rowIndex = 0;
            while (rowIndex < itemsGrid.Rows.Count)
            {
                if (itemsGrid.Rows[rowIndex].Cells[0].Value.ToString() == CodeTextBox.Text)
                {
                    ItemExists = true;
                    itemsGrid.Rows[rowIndex].Cells[1].Value = NameTextBox2.Text;
                    if (TypeCombo.Items.Count == 0)
                    {
                        itemsGrid.Rows[rowIndex].Cells[2].Value = TypeTextBox.Text;
                    }
                    else
                    {
                        itemsGrid.Rows[rowIndex].Cells[2].Value = TypeCombo.Text;
                    }
        
                    // Column 5, the unit, is left as it was on an existing row; only a new row
                    // takes the freshly looked-up unit.
                    itemsGrid.Rows[rowIndex].Cells[3].Value = PriceTextBox2.Text;
                    itemsGrid.Rows[rowIndex].Cells[4].Value = NoteTextBox2.Text;
                    break;
                }
                rowIndex++;
            }
            if (!ItemExists)
            {
                // The type comes from TypeTextBox when the combo has no items, otherwise from the
                // combo's text, matching the choice made when updating.
                if (TypeCombo.Items.Count == 0)
                {
                    itemsGrid.Rows.Add(new object[] { CodeTextBox.Text, NameTextBox2.Text, TypeTextBox.Text, PriceTextBox2.Text, NoteTextBox2.Text, itemUnit });
                }
                else
                {
                    itemsGrid.Rows.Add(new object[] { CodeTextBox.Text, NameTextBox2.Text, TypeCombo.Text, PriceTextBox2.Text, NoteTextBox2.Text, itemUnit });
                }
            }
            #endregion Ghivaodanhsachtam
            ResetInputs();
        }

        private void ValidateInputs(object sender, EventArgs e)
        {
            // Checks run in order name, type, extra, and the first box holding a single quote gets
            // focus and stops the save.
            if (NameTextBox2.Text.Contains("'"))
            {
                ShowMessageDialog(Resources.StringPool.ReadString(93303), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                NameTextBox2.Focus();
                return;
            }
            if (TypeCombo.Items.Count == 0)
            {
                if (TypeTextBox.Text.Contains("'"))
                {
                    ShowMessageDialog(Resources.StringPool.ReadString(93362), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                    TypeTextBox.Focus();
                    return;
                }
            }
            else if (TypeCombo.Text.Contains("'"))
            {
                ShowMessageDialog(Resources.StringPool.ReadString(93362), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                TypeCombo.Focus();
                return;
            }
            if (ExtraTextBox.Text.Contains("'"))
            {
                ShowMessageDialog(Resources.StringPool.ReadString(5140), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                ExtraTextBox.Focus();
                return;
            }
            SaveItem();
        }

        private void FillInputsFromRow(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // IsLoaded is set only while the boxes are filled from the row.
                IsLoaded = true;
                CodeTextBox.Text = itemsGrid.CurrentRow.Cells[0].Value.ToString();
                NameTextBox2.Text = itemsGrid.CurrentRow.Cells[1].Value.ToString();
                // Column 2 is written to both type inputs, so whichever one is in use shows the
                // row's type.
                TypeTextBox.Text = itemsGrid.CurrentRow.Cells[2].Value.ToString();
                TypeCombo.Text = itemsGrid.CurrentRow.Cells[2].Value.ToString();
                PriceTextBox2.Text = itemsGrid.CurrentRow.Cells[3].Value.ToString();
                NoteTextBox2.Text = itemsGrid.CurrentRow.Cells[4].Value.ToString();
                IsLoaded = false;
            }
            catch
            {
            }
        }

        private void SelectRowOnRightClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {

                    // Making the right-clicked cell current and its row selected lets the menu
                    // guard accept the open and the delete act on that row; a header click has
                    // index -1, throws, and is ignored.
                    itemsGrid.CurrentCell = itemsGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    itemsGrid.Rows[e.RowIndex].Selected = true;
                    this.itemsGrid.Focus();
                }
            }
            catch
            {
            }
        }

        private void GuardSelectionChange(object sender, CancelEventArgs e)
        {
            try
            {
                // The open is cancelled unless the current row is selected, and also when reading
                // CurrentRow throws, for example with no current row.
                if (!itemsGrid.CurrentRow.Selected)
                {
                    e.Cancel = true;
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private void ClearRowSelection(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                // Clearing selection on close means the next open is cancelled again unless
                // another right-click selects a row.
                itemsGrid.ClearSelection();
                itemsGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
        }

        private void DeleteSelectedRow(object sender, EventArgs e)
        {
            // Removes the current row, which the right-click handler set before the menu opened.
            itemsGrid.Rows.RemoveAt(itemsGrid.CurrentRow.Index);
        }

    }
}
