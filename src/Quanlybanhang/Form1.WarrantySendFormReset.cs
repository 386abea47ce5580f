/*
 * Clears the entry fields and rebuilds the CategoryCombo choices from NameTable rows, filtered by
 * the selection in categoryComboBox. It then clears the grid selection and refocuses CodeTextBox.
 * IsLoaded stays true while the list is rebuilt.
 */
using System;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Resources;

namespace Quanlybanhang
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private void ResetInputs()
        {
            IsLoaded = true;
            CodeTextBox.Text = "";

            try
            {
                CategoryCombo.Items.Clear();
                rowIndex = 0;

                for (; rowIndex < NameTable.Rows.Count; rowIndex++)
                {
                    // CodeTextBox was just emptied, so the search text is empty and Contains is
                    // true for every row; only the category test narrows the list.
                    if (NameTable.Rows[rowIndex][1].ToString().Contains(RemoveVietnameseDiacritics(CodeTextBox.Text).ToLower()))
                    {
                        switch (categoryComboBox.SelectedIndex)
                        {
                            // Index 0 adds every row's column 0, and any other index keeps rows
                            // whose column 2 equals the selected category text.
                            case 0:
                                {
                                    CategoryCombo.Items.Add(NameTable.Rows[rowIndex][0].ToString());
                                    break;
                                }

                            default:
                                {
                                    if (NameTable.Rows[rowIndex][2].ToString() == categoryComboBox.Text)
                                        CategoryCombo.Items.Add(NameTable.Rows[rowIndex][0].ToString());
                                    break;
                                }
                        }
                    }
                }

                if (CategoryCombo.Items.Count == 0)
                {
                    // With no match, one placeholder entry is shown and the list is kept closed.
                    CategoryCombo.Items.Add(Resources.StringPool.ReadString(72041));
                    CategoryCombo.DroppedDown = false;
                }
                else
                {
                    FitDropDownWidth(CategoryCombo);
                }
            }
            catch
            {
            }

            IsLoaded = false;
            NameTextBox2.Text = "";
            TypeTextBox.Text = "";
            PriceTextBox2.Text = "";
            NoteTextBox2.Text = "";

            try
            {
                itemsGrid.ClearSelection();
                // CurrentRow may be null, and the empty catch lets focus still move.
                itemsGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }

            CodeTextBox.Focus();
        }
    }
}
