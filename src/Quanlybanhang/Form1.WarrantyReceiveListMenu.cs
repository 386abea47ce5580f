/*
 * Event handlers on Form1 for a warranty screen built around two grids: resultGrid2, whose rows
 * are toggled, edited, printed, annotated or deleted through a context menu, and ReturnGrid, whose
 * rows can be removed. Every database reload here is wrapped in dataAccess.OpenConnection and
 * CloseConnection around RunReport or LoadSelectionResults. Child dialogs such as CapNhatBaoHanh
 * and GhiChu report changes through the shared bool_refresh field, which is read after ShowDialog
 * returns and then set back to false. Each context menu depends on its right-click handler
 * selecting a row first, because opening is cancelled unless the current row is selected and
 * closing clears the selection again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Net.NetworkInformation;
namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Turning the box on is allowed only when ReturnGrid has at least one row and
        /// LocationTextBox is neither empty nor equal to one pooled string; otherwise the box is
        /// unchecked and a message explains why. If the checks pass, rowCheckBox is unchecked. If
        /// this handler is attached to IsActiveCheckBox, the reset to false raises it again, and
        /// that second call does nothing because Checked is then false.
        /// </summary>
        private void WarrantyCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if (IsActiveCheckBox.Checked)
            {
                if (ReturnGrid.Rows.Count == 0)
                {
                    IsActiveCheckBox.Checked = false;
                    ShowMessageDialog(Resources.StringPool.ReadString(96932), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                    return;
                }
                if (LocationTextBox.Text == Resources.StringPool.ReadString(93486) || LocationTextBox.Text == "")
                {
                    IsActiveCheckBox.Checked = false;
                    ShowMessageDialog(Resources.StringPool.ReadString(96979), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                    return;
                }
                rowCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Does the same as ReloadDataButtonClick. RunReport is called only while the connection
        /// opened here is still open.
        /// </summary>
        private void ReloadDataClick(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            RunReport();
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// Index 5 is refused with a message and reset to 0, and the standard panel is shown.
        /// Indices 1 to 4 show panelFiltered; every other index shows panelStandard. For example,
        /// choosing 3 hides panelStandard.
        /// </summary>
        private void FilterComboChanged(object sender, EventArgs e)
        {
            if (filterComboBox3.SelectedIndex == 5)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(91725), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                filterComboBox3.SelectedIndex = 0;
                panelStandard.Show();
                panelFiltered.Hide();
                return;
            }
            if (filterComboBox3.SelectedIndex == 1 || (filterComboBox3.SelectedIndex == 2 || filterComboBox3.SelectedIndex == 3 || filterComboBox3.SelectedIndex == 4))
            {
                panelStandard.Hide();
                panelFiltered.Show();
                return;
            }
            panelStandard.Show();
            panelFiltered.Hide();
        }

        private void ReloadDataButtonClick(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            RunReport();
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// Selection is cleared first so the row's own back colour can be seen instead of the
        /// selection highlight; if there is no current row, the exception is swallowed.
        /// </summary>
        private void WarrantyGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                resultGrid2.ClearSelection();
                resultGrid2.CurrentRow.Selected = false;
            }
            catch
            {
            }
            try
            {
                // Column 16 toggles between two pooled strings. If it holds the first string, it
                // is switched to the second, the column 1 image shows the checked box and the row
                // turns blue on white. Any other non-empty value is set to the first string with
                // an unchecked image and plain colours. An empty value only resets the colours. A
                // null cell makes ToString throw, and the catch then leaves the row as it was.
                if (resultGrid2.CurrentRow.Cells[16].Value.ToString() != "")
                {
                    if (resultGrid2.CurrentRow.Cells[16].Value.ToString() == Resources.StringPool.ReadString(73104))
                    {
                        resultGrid2.CurrentRow.Cells[16].Value = Resources.StringPool.ReadString(2031);
                        resultGrid2.CurrentRow.Cells[1].Value = Resources.ImageResources.Checked_Checkbox_256;
                        resultGrid2.CurrentRow.DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                        resultGrid2.CurrentRow.DefaultCellStyle.ForeColor = Color.White;
                    }
                    else
                    {
                        resultGrid2.CurrentRow.Cells[16].Value = Resources.StringPool.ReadString(73104);
                        resultGrid2.CurrentRow.Cells[1].Value = Resources.ImageResources.Unchecked_Checkbox_256;
                        resultGrid2.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                        resultGrid2.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                    }
                }
                else
                {
                    resultGrid2.CurrentRow.DefaultCellStyle.BackColor = Color.White;
                    resultGrid2.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only a right click selects the clicked cell and row, which makes WarrantyMenuOpening let
        /// the menu open. On a header, RowIndex or ColumnIndex is -1, the indexer throws, and the
        /// catch ignores it.
        /// </summary>
        private void WarrantyGridRightClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                try
                {
                    resultGrid2.CurrentCell = resultGrid2.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    resultGrid2.Rows[e.RowIndex].Selected = true;
                    resultGrid2.Focus();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The menu opens only when a current row exists and is selected; a null CurrentRow throws
        /// and also cancels.
        /// </summary>
        private void WarrantyMenuOpening(object sender, CancelEventArgs e)
        {
            try
            {
                if (!resultGrid2.CurrentRow.Selected)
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
        /// Clears the selection left by the right click so that the row stops looking selected
        /// after the menu closes.
        /// </summary>
        private void WarrantyMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                resultGrid2.ClearSelection();
                resultGrid2.CurrentRow.Selected = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The permission flag is checked first. Then rows whose column 18 matches either of two
        /// pooled strings are refused before the dialog is built.
        /// </summary>
        private void EditWarrantyClick(object sender, EventArgs e)
        {
            if (!bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            if (resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(63473) || resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(71904))
            {
                ShowMessageDialog(Resources.StringPool.ReadString(97062), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            try
            {
                // bool_refresh is cleared before the dialog opens, so only CapNhatBaoHanh can set
                // it; when it is true, both the report and the selection results reload. The
                // column 17 value is the key handed to the dialog.
                bool_refresh = false;
                CapNhatBaoHanh editForm = new CapNhatBaoHanh(resultGrid2.CurrentRow.Cells[17].Value.ToString());
                editForm.ShowDialog();
                if (bool_refresh)
                {
                    dataAccess.OpenConnection();
                    RunReport();
                    LoadSelectionResults();
                    dataAccess.CloseConnection();
                }
                bool_refresh = false;
            }
            catch
            {
                // Any exception from building the dialog or from the reload lands here and shows
                // one generic message.
                ShowMessageDialog(Resources.StringPool.ReadString(70380), "", "", "", "", "", Resources.StringPool.ReadString(2203), 200, 147, false);
            }
        }

        /// <summary>
        /// Opens Print_PhieuBaoHanh for the current row's column 17 key with mode 1.
        /// </summary>
        private void PrintWarrantyClick(object sender, EventArgs e)
        {
            Print_PhieuBaoHanh printForm = new Print_PhieuBaoHanh(resultGrid2.CurrentRow.Cells[17].Value.ToString(), 1);
            printForm.ShowDialog();
        }

        /// <summary>
        /// Column 18 chooses the print mode. A match with any of four pooled strings blocks
        /// printing with a message. A fifth pooled string or the literal "9" prints with mode 5,
        /// and any other value prints with mode 2. For example, a value of "9" goes to mode 5.
        /// </summary>
        private void PrintSlipClick(object sender, EventArgs e)
        {
            if (resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(1377) || (resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(1867) || (resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(1870) || resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(1943))))
            {
                ShowMessageDialog(Resources.StringPool.ReadString(97151), "", "", "", "", "", Resources.StringPool.ReadString(2203), 550, 147, false);
                return;
            }
            Print_PhieuBaoHanh printForm;
            if (resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(1946) || resultGrid2.CurrentRow.Cells[18].Value.ToString() == "9")
            {
                printForm = new Print_PhieuBaoHanh(resultGrid2.CurrentRow.Cells[17].Value.ToString(), 5);
                printForm.ShowDialog();
                return;
            }
            Print_PhieuBaoHanh slipForm = new Print_PhieuBaoHanh(resultGrid2.CurrentRow.Cells[17].Value.ToString(), 2);
            slipForm.ShowDialog();
        }

        /// <summary>
        /// Same gate as WarrantyMenuOpening, applied to ReturnGrid.
        /// </summary>
        private void DetailMenuOpening(object sender, CancelEventArgs e)
        {
            try
            {
                if (!ReturnGrid.CurrentRow.Selected)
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
        /// Clears ReturnGrid's selection when its menu closes; a null CurrentRow is ignored.
        /// </summary>
        private void DetailMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                ReturnGrid.ClearSelection();
                ReturnGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// CurrentRow is non-null here because the menu opens only over a selected current row.
        /// Totals are recalculated after the removal so they match the remaining rows.
        /// </summary>
        private void RemoveDetailRowClick(object sender, EventArgs e)
        {
            ReturnGrid.Rows.RemoveAt(ReturnGrid.CurrentRow.Index);
            CalculateTotalAmount();
        }

        /// <summary>
        /// Like WarrantyGridRightClick, except that the button test sits inside the try.
        /// </summary>
        private void DetailGridRightClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    ReturnGrid.CurrentCell = ReturnGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    ReturnGrid.Rows[e.RowIndex].Selected = true;
                    ReturnGrid.Focus();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Drawing is passed on to DrawComboItem2 unchanged.
        /// </summary>
        private void DrawMenuItem(object sender, DrawItemEventArgs e)
        {
            DrawComboItem2(sender, e);
        }

        /// <summary>
        /// Clearing the text and refilling runs the search with an empty term.
        /// </summary>
        private void ClearSearchClick(object sender, EventArgs e)
        {
            searchTextBox4.Text = "";
            searchTextBox4.Focus();
            FillSearchResults();
        }

        /// <summary>
        /// Enter only moves focus to button31; it does not click it.
        /// </summary>
        private void SearchKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                button31.Select();
            }
        }

        /// <summary>
        /// The delete permission flag is checked before any query or connection work.
        /// </summary>
        private void DeleteWarrantyLabelClick(object sender, EventArgs e)
        {
            if (!bool_ManHinh_BaoHanh_XoaNhanBaoHanh)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            dataAccess.OpenConnection();
            // Row 0 of this lookup supplies two values: column 1 is formatted as the date shown in
            // the prompt, and column 0 is the key for the next query, whose first cell becomes the
            // details text.
            resultTable = dataAccess.QueryTable(Resources.StringPool.ReadString(97270) + EscapeSqlText(resultGrid2.CurrentRow.Cells[17].Value.ToString()) + Resources.StringPool.ReadString(1627));
            dateText = string.Format(Resources.StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
            resultTable = dataAccess.QueryTable(Resources.StringPool.ReadString(73596) + resultTable.Rows[0][0].ToString());
            string details = resultTable.Rows[0][0].ToString();
            // The confirmation dialog shows the date, the details and the column 17 key. Nothing
            // changes unless the user confirms, and the connection is closed at the end in either
            // case.
            if (ShowMessageDialog(Resources.StringPool.ReadString(74755), Resources.StringPool.ReadString(74828) + dateText, Resources.StringPool.ReadString(74853) + details, Resources.StringPool.ReadString(74876) + resultGrid2.CurrentRow.Cells[17].Value.ToString(), Resources.StringPool.ReadString(1964), Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 500, 200, true))
            {
                // This result is kept in resultTable because the fallback branch below splits its
                // first cell, so it must be read before the update runs.
                sqlQuery = Resources.StringPool.ReadString(97408) + EscapeSqlText(resultGrid2.CurrentRow.Cells[17].Value.ToString()) + Resources.StringPool.ReadString(1627);
                resultTable = dataAccess.QueryTable(sqlQuery);
                sqlQuery = Resources.StringPool.ReadString(97517) + EscapeSqlText(resultGrid2.CurrentRow.Cells[17].Value.ToString()) + Resources.StringPool.ReadString(1627);
                // If the update fails, the connection is closed and the method returns without any
                // follow-up updates or reload.
                if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                {
                    dataAccess.CloseConnection();
                    ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                    return;
                }
                // Rows whose column 18 matches either of two pooled strings skip every follow-up
                // update and go straight to the reload.
                if (!(resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(63473)))
                {
                    if (!(resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(71904)))
                    {
                        // For four column 18 values, the follow-up updates come from the grid
                        // itself. Every row sharing the current row's column 17 key is visited,
                        // including the current row.
                        if (resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(1377) || (resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(1867) || (resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(1870) || resultGrid2.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(1943))))
                        {
                            rowIndex = 0;
                            while (rowIndex < resultGrid2.RowCount)
                            {
                                if (resultGrid2.CurrentRow.Cells[17].Value.ToString() == resultGrid2.Rows[rowIndex].Cells[17].Value.ToString())
                                {
                                    // Rows with an empty column 6 are skipped. For the others, the
                                    // column 9 text has a pooled substring removed and is parsed
                                    // as Int64, then built into an update with the escaped column
                                    // 6 text.
                                    if (resultGrid2.Rows[rowIndex].Cells[6].Value.ToString() != "")
                                    {
                                        sqlQuery = string.Concat(new object[]
                                        {
                                            Resources.StringPool.ReadString(73910),
                                            Convert.ToInt64(resultGrid2.Rows[rowIndex].Cells[9].Value.ToString().Replace(Resources.StringPool.ReadString(1765), "")),
                                            Resources.StringPool.ReadString(73780),
                                            EscapeSqlText(resultGrid2.Rows[rowIndex].Cells[6].Value.ToString()),
                                            Resources.StringPool.ReadString(1627)
                                        });
                                        dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                    }
                                }
                                rowIndex++;
                            }
                        }
                        else
                        {
                            // The stored text is split on a pooled separator into groups of 12
                            // fields: field 0 is the name, field 3 the value and field 8 a flag.
                            // For example, 24 parts give groups at i = 0 and i = 12. Only groups
                            // whose flag equals a pooled string produce an update.
                            entryParts = resultTable.Rows[0][0].ToString().Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                            for (int i = 0; i < entryParts.Length; i += 12)
                            {
                                itemName = entryParts[i].ToString();
                                currentValue = entryParts[i + 3].ToString();
                                if (entryParts[i + 8].ToString() == Resources.StringPool.ReadString(73104))
                                {
                                    sqlQuery = string.Concat(new string[]
                                    {
                                        Resources.StringPool.ReadString(73910),
                                        currentValue.Replace(Resources.StringPool.ReadString(1765), ""),
                                        Resources.StringPool.ReadString(73780),
                                        EscapeSqlText(itemName),
                                        Resources.StringPool.ReadString(1627)
                                    });
                                    dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                }
                            }
                        }
                    }
                }
                // Both reloads run while the connection is still open and before it is closed
                // below.
                RunReport();
                LoadSelectionResults();
            }
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// GhiChu is opened with mode 2 for the column 17 key; the report reloads only if
        /// bool_refresh is true when the dialog returns.
        /// </summary>
        private void OpenNotesClick(object sender, EventArgs e)
        {
            GhiChu notesForm = new GhiChu(resultGrid2.CurrentRow.Cells[17].Value.ToString(), 2);
            notesForm.ShowDialog();
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                RunReport();
                dataAccess.CloseConnection();
            }
            // Resetting the flag keeps a true value from causing a reload after a later dialog.
            bool_refresh = false;
        }

        /// <summary>
        /// Clears the selection in dgvResults when its menu closes; a null CurrentRow is ignored.
        /// </summary>
        private void HistoryMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                dgvResults.ClearSelection();
                dgvResults.CurrentRow.Selected = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reloads only the selection results, inside its own open and close of the connection.
        /// </summary>
        private void ReloadAfterChange(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            LoadSelectionResults();
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// Each cell click reloads the selection results, opening and closing the connection around
        /// the call.
        /// </summary>
        private void RefreshOnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            dataAccess.OpenConnection();
            LoadSelectionResults();
            dataAccess.CloseConnection();
        }
	}
}
