/*
 * Rebuilds the form's product and code lookup lists and tables from two database queries, and
 * copies a header checkbox's state into every row of four grids. ReloadAllLists clears twelve
 * combo boxes and the CodeTable and ProductTable, then refills them. It pads codes through
 * FormatCode and widens four drop-downs through FitDropDownWidth. Finally it calls
 * FillFilteredRows and ReloadCustomerGrid. The rowIndex field is a loop counter shared by every
 * method here, so these methods must not run inside one another's loops.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Microsoft.Reporting.WinForms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.OleDb;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        private void SaveFourthGridChecks(object sender, EventArgs e)
        {
            // The checkbox is found by name anywhere under the grid's Controls; if none exists,
            // indexing [0] throws. Its Checked value is written into column 1 of every row.
            rowIndex = 0;
            while (rowIndex < FourthCheckGrid.RowCount)
            {
                FourthCheckGrid[1, rowIndex].Value = ((CheckBox)FourthCheckGrid.Controls.Find(StringPool.ReadString(65958), true)[0]).Checked;
                rowIndex++;
            }
            // EndEdit commits the cell being edited, so the new check values are not left pending
            // in an open editor.
            FourthCheckGrid.EndEdit();
        }

        private void SaveFirstGridChecks(object sender, EventArgs e)
        {
            rowIndex = 0;
            while (rowIndex < customerGrid.RowCount)
            {
                // Same pattern as the fourth grid, except the checkbox value goes into column 0.
                customerGrid[0, rowIndex].Value = ((CheckBox)customerGrid.Controls.Find(StringPool.ReadString(64872), true)[0]).Checked;
                rowIndex++;
            }
            customerGrid.EndEdit();
        }

        private void SaveThirdGridChecks(object sender, EventArgs e)
        {
            rowIndex = 0;
            while (rowIndex < ThirdCheckGrid.RowCount)
            {
                // Column 0 of every row takes the state of the checkbox found under this grid's
                // controls.
                ThirdCheckGrid[0, rowIndex].Value = ((CheckBox)ThirdCheckGrid.Controls.Find(StringPool.ReadString(65558), true)[0]).Checked;
                rowIndex++;
            }
            ThirdCheckGrid.EndEdit();
        }


        private void SaveSecondGridChecks(object sender, EventArgs e)
        {
            rowIndex = 0;
            while (rowIndex < SecondCheckGrid.RowCount)
            {
                // A missing checkbox throws here, before any row is changed.
                SecondCheckGrid[0, rowIndex].Value = ((CheckBox)SecondCheckGrid.Controls.Find(StringPool.ReadString(66645), true)[0]).Checked;
                rowIndex++;
            }
            SecondCheckGrid.EndEdit();
        }


        private string FormatCode(string code)
        {
            // Codes of length 1 to 4 get a pooled prefix picked by their length, for example a
            // 2-character code takes the 66699 string. Empty codes and codes longer than 4 return
            // unchanged, and a null code throws on Length.
            if (code.Length == 1)
            {
                return StringPool.ReadString(66690) + code;
            }
            if (code.Length == 2)
            {
                return StringPool.ReadString(66699) + code;
            }
            if (code.Length == 3)
            {
                return StringPool.ReadString(66706) + code;
            }
            if (code.Length == 4)
            {
                return StringPool.ReadString(1377) + code;
            }
            return code;
        }

        private void FitDropDownWidth(ComboBox target)
        {
            ComboBox comboBox = target;

            // Starts from the current DropDownWidth, so the width can only grow across calls,
            // never shrink.
            int width = comboBox.DropDownWidth;
            Graphics g = comboBox.CreateGraphics();
            Font font = comboBox.Font;

            // Room for a scrollbar is added only when the drop-down must scroll. For example, 12
            // items with MaxDropDownItems of 8 add SystemInformation.VerticalScrollBarWidth, while
            // 5 items add 0.
            int vertScrollBarWidth =
                (comboBox.Items.Count > comboBox.MaxDropDownItems)
                ? SystemInformation.VerticalScrollBarWidth : 0;

            int newWidth;

            // Each item is cast to string, so any item that is not a string throws
            // InvalidCastException.
            foreach (string s in target.Items)
            {
                // Text width is measured in the combo's own font, so the widest item decides the
                // result.
                newWidth = (int)g.MeasureString(s, font).Width
                    + vertScrollBarWidth;
                if (width < newWidth)
                {
                    width = newWidth;
                }
            }
            comboBox.DropDownWidth = width;
        }

        private void ReloadAllLists()
        {
            // Every target list and table is emptied first, so items from an earlier load are not
            // duplicated.
            codeComboBox.Items.Clear();
            NameComboBox.Items.Clear();
            PrimaryDetailCombo.Items.Clear();
            SecondaryNameCombo.Items.Clear();
            SecondaryCodeCombo.Items.Clear();
            SecondaryDetailCombo.Items.Clear();
            ComboBoxCode.Items.Clear();
            ComboBoxProductName.Items.Clear();
            ColorComboBox.Items.Clear();
            cboProductName.Items.Clear();
            cboProductCode.Items.Clear();
            cboCategory.Items.Clear();
            ProductTable.Clear();
            CodeTable.Clear();
            try
            {
                // The first query supplies codes. Column 0 is padded by FormatCode and added to
                // four combos. CodeTable gets columns 0, 1, 3, 5 and 2 in that order.
                resultTable = this.dataAccess.QueryTable(StringPool.ReadString(66711));
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    this.NameComboBox.Items.Add(this.FormatCode(resultTable.Rows[rowIndex][0].ToString()));
                    this.cboProductCode.Items.Add(this.FormatCode(resultTable.Rows[rowIndex][0].ToString()));
                    this.SecondaryCodeCombo.Items.Add(this.FormatCode(resultTable.Rows[rowIndex][0].ToString()));
                    this.ComboBoxProductName.Items.Add(this.FormatCode(resultTable.Rows[rowIndex][0].ToString()));
                    this.CodeTable.Rows.Add(new object[]
                    {
                        this.FormatCode(resultTable.Rows[rowIndex][0].ToString()),
                        resultTable.Rows[rowIndex][1].ToString(),
                        resultTable.Rows[rowIndex][3].ToString(),
                        resultTable.Rows[rowIndex][5].ToString(),
                        resultTable.Rows[rowIndex][2].ToString()
                    });
                }
            }
            catch
            {
            }
            // This runs in its own try, so it still runs if the code query failed; any exception
            // inside either block ends that block silently and leaves it partly filled.
            try
            {
                resultTable = this.dataAccess.QueryTable(StringPool.ReadString(66802));
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    // Each ProductTable row holds the padded code, source columns 1 to 13 as
                    // strings with column 2 lower-cased, then a combined search key.
                    this.ProductTable.Rows.Add(new object[]
                    {
                        this.FormatCode(resultTable.Rows[rowIndex][0].ToString()),
                        resultTable.Rows[rowIndex][1].ToString(),
                        resultTable.Rows[rowIndex][2].ToString().ToLower(),
                        resultTable.Rows[rowIndex][3].ToString(),
                        resultTable.Rows[rowIndex][4].ToString(),
                        resultTable.Rows[rowIndex][5].ToString(),
                        resultTable.Rows[rowIndex][6].ToString(),
                        resultTable.Rows[rowIndex][7].ToString(),
                        resultTable.Rows[rowIndex][8].ToString(),
                        resultTable.Rows[rowIndex][9].ToString(),
                        resultTable.Rows[rowIndex][10].ToString(),
                        resultTable.Rows[rowIndex][11].ToString(),
                        resultTable.Rows[rowIndex][12].ToString(),
                        resultTable.Rows[rowIndex][13].ToString(),
                        resultTable.Rows[rowIndex][2].ToString().ToLower() + StringPool.ReadString(1964) + resultTable.Rows[rowIndex][3].ToString().ToLower() + StringPool.ReadString(1964) + this.RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][3].ToString()).ToLower() + StringPool.ReadString(1964) + resultTable.Rows[rowIndex][4].ToString().ToLower() + StringPool.ReadString(1964) + this.RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][4].ToString()).ToLower() + StringPool.ReadString(1964) + resultTable.Rows[rowIndex][7].ToString().ToLower() + StringPool.ReadString(1964) + this.RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][7].ToString()).ToLower() + StringPool.ReadString(1964) + resultTable.Rows[rowIndex][8].ToString().ToLower() + StringPool.ReadString(1964) + this.RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][8].ToString()).ToLower() + StringPool.ReadString(1964) + resultTable.Rows[rowIndex][9].ToString().ToLower() + StringPool.ReadString(1964) + this.RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][9].ToString()).ToLower() + StringPool.ReadString(1964) + resultTable.Rows[rowIndex][10].ToString().ToLower() + StringPool.ReadString(1964) + this.RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][10].ToString()).ToLower() + StringPool.ReadString(1964) + resultTable.Rows[rowIndex][11].ToString().ToLower() + StringPool.ReadString(1964) + this.RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][11].ToString()).ToLower() + StringPool.ReadString(1964) + resultTable.Rows[rowIndex][12].ToString().ToLower() + StringPool.ReadString(1964) + this.RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][12].ToString()).ToLower() + StringPool.ReadString(1964) + resultTable.Rows[rowIndex][13].ToString().ToLower() + StringPool.ReadString(1964) + this.RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][13].ToString()).ToLower()
                    });
                }
                // The combos are filled from ProductTable, not resultTable, so they list the
                // stored values in the same row order.
                for (int i = 0; i < this.ProductTable.Rows.Count; i++)
                {
                    this.codeComboBox.Items.Add(this.ProductTable.Rows[i][1]);
                    this.SecondaryNameCombo.Items.Add(this.ProductTable.Rows[i][1]);
                    this.ComboBoxCode.Items.Add(this.ProductTable.Rows[i][1]);
                    this.cboProductName.Items.Add(this.ProductTable.Rows[i][1]);
                    // An error on one row is swallowed by this inner try, so the remaining rows
                    // are still added.
                    try
                    {
                        // Rows with an empty column 3 are skipped for the four detail combos, but
                        // their column 1 is still added above.
                        if (this.ProductTable.Rows[i][3].ToString() != "")
                        {
                            this.PrimaryDetailCombo.Items.Add(this.ProductTable.Rows[i][3]);
                            this.SecondaryDetailCombo.Items.Add(this.ProductTable.Rows[i][3]);
                            this.ColorComboBox.Items.Add(this.ProductTable.Rows[i][3]);
                            this.cboCategory.Items.Add(this.ProductTable.Rows[i][3]);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            // Widths are fitted only after the combos are filled, because FitDropDownWidth
            // measures the current items.
            this.FitDropDownWidth(this.SecondaryNameCombo);
            this.FitDropDownWidth(this.codeComboBox);
            this.FitDropDownWidth(this.ComboBoxCode);
            this.FitDropDownWidth(this.cboProductName);
            // These two calls come last, after both tables and all combos have been rebuilt.
            this.FillFilteredRows();
            this.ReloadCustomerGrid();
        }
    }
}
