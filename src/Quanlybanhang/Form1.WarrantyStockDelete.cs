/*
 * Handles grid events on the form: running a confirm-then-update sequence for one warranty stock
 * row or for every checked row, toggling a select-all marker, opening a note dialog, routing draw
 * and Enter-key events, and saving two display options. Both row paths read a stored text for the
 * row's id from column 10, run a second statement for that id, then split the text into name/value
 * pairs and run two statements per pair, with the statement prefixes chosen by column 11. The
 * select-all toggle and the batch path both use column 9 of exportGrid, which holds a pooled
 * marker on checked rows. Working values such as rowIndex, sqlQuery, resultTable, entryParts,
 * itemName and currentValue are form fields shared by these methods, not locals. Database work
 * sits between OpenConnection and CloseConnection, and the grids are reloaded only when a run is
 * not cut short by a checked statement failing.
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
        /// Runs the sequence for exportGrid.CurrentRow only, after a confirmation that shows that
        /// row's column 10 id. Unlike the batch version, only the second statement's result is
        /// checked; the per-pair statements run without checking their results.
        /// </summary>
        private void ProcessSelectedWarranty(object sender, EventArgs e)
        {
            // The whole action is gated on this flag; without it the user only gets the message in
            // the else branch.
            if (bool_ManHinh_BaoHanh_TonKho_Xoa)
            {
                // Nothing touches the database unless the dialog returns true.
                if (ShowMessageDialog(StringPool.ReadString(74755), StringPool.ReadString(74876) + exportGrid.CurrentRow.Cells[10].Value.ToString(), "", "", StringPool.ReadString(1964), StringPool.ReadString(67896), StringPool.ReadString(67901), 500, 150, true) == true)
                {
                    dataAccess.OpenConnection();
                    // The read runs before the statement at the next step, so resultTable already
                    // holds the row's stored text when the per-pair statements are built from it.
                    sqlQuery = StringPool.ReadString(99657) + EscapeSqlValue(exportGrid.CurrentRow.Cells[10].Value.ToString()) + StringPool.ReadString(1627);
                    resultTable = dataAccess.QueryTable(sqlQuery);
                    sqlQuery = StringPool.ReadString(99791) + EscapeSqlValue(exportGrid.CurrentRow.Cells[10].Value.ToString()) + StringPool.ReadString(1627);
                    // On failure the connection is closed here, because the else branch, which
                    // holds the reload calls and the normal close, is skipped.
                    if (dataAccess.ExecuteUpdateRepairOnly(sqlQuery) == false)
                    {
                        dataAccess.CloseConnection();
                        ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                    }
                    else
                    {
                        // Column 11 compared with a pooled value picks which pair of statement
                        // prefixes is used; the pair parsing and the shared suffix are the same in
                        // both branches.
                        if (exportGrid.CurrentRow.Cells[11].Value.ToString() == StringPool.ReadString(1377))
                        {
                            // Only the first cell of the first result row is used.
                            // StringSplitOptions.None keeps empty entries, so names stay at even
                            // positions and values at odd ones. Example: four parts [n1, v1, n2,
                            // v2] run the loop with i = 0 and i = 2, giving two pairs and four
                            // statements.
                            entryParts = resultTable.Rows[0][0].ToString().Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                            for (int i = 0; i < entryParts.Length; i += 2)
                            {
                                itemName = entryParts[i].ToString();
                                currentValue = entryParts[i + 1].ToString();
                                // A pooled substring is stripped from the value before escaping,
                                // and both statements are keyed by the item name through the same
                                // middle and end fragments.
                                sqlQuery = StringPool.ReadString(73910) + EscapeSqlValue(currentValue.Replace(StringPool.ReadString(1765), "")) + StringPool.ReadString(73780) + EscapeSqlValue(itemName) + StringPool.ReadString(1627);
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                sqlQuery = StringPool.ReadString(73819) + EscapeSqlValue(currentValue.Replace(StringPool.ReadString(1765), "")) + StringPool.ReadString(73780) + EscapeSqlValue(itemName) + StringPool.ReadString(1627);
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }
                        }
                        else
                        {
                            // Same pair layout as above; only the two statement prefixes differ.
                            entryParts = resultTable.Rows[0][0].ToString().Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                            for (int i = 0; i < entryParts.Length; i += 2)
                            {
                                itemName = entryParts[i].ToString();
                                currentValue = entryParts[i + 1].ToString();
                                sqlQuery = StringPool.ReadString(94295) + EscapeSqlValue(currentValue.Replace(StringPool.ReadString(1765), "")) + StringPool.ReadString(73780) + EscapeSqlValue(itemName) + StringPool.ReadString(1627);
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                sqlQuery = StringPool.ReadString(73689) + EscapeSqlValue(currentValue.Replace(StringPool.ReadString(1765), "")) + StringPool.ReadString(73780) + EscapeSqlValue(itemName) + StringPool.ReadString(1627);
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }
                        }
                        // The three loaders run while the connection is still open; it is closed
                        // only afterwards.
                        LoadInventoryRows();
                        LoadSalesData();
                        LoadSelectionResults();
                        dataAccess.CloseConnection();
                    }
                }
                return;
            }
            else
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
            }
        }

        /// <summary>
        /// Flips allRowsSelected and rewrites every eligible row of exportGrid to match, updating
        /// the header icon, the column 9 marker, the column 1 checkbox image and the row colours
        /// together.
        /// </summary>
        private void ToggleSelectAll3(object sender, EventArgs e)
        {
            if (allRowsSelected == false)
            {
                allRowsSelected = true;
                selectAllIcon.Image = ImageResources.Checked_Checkbox_256;
                for (rowIndex = 0; rowIndex < exportGrid.RowCount; rowIndex++)
                {
                    // A row whose column 9 Value is null throws on ToString, and the empty catch
                    // skips that row. Rows whose column 9 text is empty are left unchanged, so
                    // only rows that already carry a status are toggled.
                    try
                    {
                        if (exportGrid.Rows[rowIndex].Cells[9].Value.ToString() != "")
                        {
                            // This pooled value is the marker ProcessCheckedWarranty scans for, so
                            // setting it here is what makes a row count as checked.
                            exportGrid.Rows[rowIndex].Cells[9].Value = StringPool.ReadString(2031);
                            exportGrid.Rows[rowIndex].Cells[1].Value = ImageResources.Checked_Checkbox_256;
                            exportGrid.Rows[rowIndex].DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                            exportGrid.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.White;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                allRowsSelected = false;
                selectAllIcon.Image = ImageResources.Unchecked_Checkbox_256;
                for (rowIndex = 0; rowIndex < exportGrid.RowCount; rowIndex++)
                {
                    try
                    {
                        if (exportGrid.Rows[rowIndex].Cells[9].Value.ToString() != "")
                        {
                            // Unchecking writes a different pooled value, which the batch path
                            // does not treat as checked.
                            exportGrid.Rows[rowIndex].Cells[9].Value = StringPool.ReadString(73104);
                            exportGrid.Rows[rowIndex].Cells[1].Value = ImageResources.Unchecked_Checkbox_256;
                            exportGrid.Rows[rowIndex].DefaultCellStyle.BackColor = Color.White;
                            exportGrid.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.Black;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same sequence as ProcessSelectedWarranty for every row whose column 9 holds the
        /// checked marker, after one confirmation for the whole batch.
        /// </summary>
        private void ProcessCheckedWarranty(object sender, EventArgs e)
        {
            if (bool_ManHinh_BaoHanh_TonKho_Xoa)
            {
                bool bEmpty = false;
                // Pre-scan only: bEmpty becomes true once a marked row is found, and the loop
                // stops at the first match. If it stays false, the user is told and nothing runs.
                for (rowIndex = 0; rowIndex < exportGrid.RowCount; rowIndex++)
                {
                    try
                    {
                        if (exportGrid.Rows[rowIndex].Cells[9].Value.ToString() == StringPool.ReadString(2031))
                        {
                            bEmpty = true;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
                if (bEmpty == false)
                {
                    ShowMessageDialog(StringPool.ReadString(73115), "", "", "", "", "", StringPool.ReadString(2203), 270, 147, false);
                }
                else
                {
                    if (ShowMessageDialog(StringPool.ReadString(73160), "", "", "", "", StringPool.ReadString(67896), StringPool.ReadString(67901), 500, 150, true) == true)
                    {
                        // deletePrompted is reset once per batch, not per row, so only the very
                        // first per-pair statement of the batch is checked. Example: three marked
                        // rows with two pairs each give six first statements; only the first is
                        // checked, and the rest run unchecked.
                        deletePrompted = false;
                        dataAccess.OpenConnection();
                        for (rowIndex = 0; rowIndex < exportGrid.RowCount; rowIndex++)
                        {
                            // Each row has its own try: an exception shows the error message, and
                            // the loop goes on with the next row. The reload at the end still
                            // runs.
                            try
                            {
                                if (exportGrid.Rows[rowIndex].Cells[9].Value.ToString() == StringPool.ReadString(2031))
                                {
                                    sqlQuery = StringPool.ReadString(99657) + EscapeSqlValue(exportGrid.Rows[rowIndex].Cells[10].Value.ToString()) + StringPool.ReadString(1627);
                                    resultTable = dataAccess.QueryTable(sqlQuery);
                                    sqlQuery = StringPool.ReadString(99791) + EscapeSqlValue(exportGrid.Rows[rowIndex].Cells[10].Value.ToString()) + StringPool.ReadString(1627);
                                    // A failure here closes the connection and returns, so the
                                    // remaining rows and the reload calls are skipped.
                                    if (dataAccess.ExecuteUpdateRepairOnly(sqlQuery) == false)
                                    {
                                        dataAccess.CloseConnection();
                                        ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                                        return;
                                    }
                                    if (exportGrid.Rows[rowIndex].Cells[11].Value.ToString() == StringPool.ReadString(1377))
                                    {
                                        entryParts = resultTable.Rows[0][0].ToString().Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                                        for (int i = 0; i < entryParts.Length; i += 2)
                                        {
                                            itemName = entryParts[i].ToString();
                                            currentValue = entryParts[i + 1].ToString();
                                            sqlQuery = StringPool.ReadString(73910) + EscapeSqlValue(currentValue.Replace(StringPool.ReadString(1765), "")) + StringPool.ReadString(73780) + EscapeSqlValue(itemName) + StringPool.ReadString(1627);
                                            // While deletePrompted is false, a failed statement
                                            // aborts the batch the same way. A success sets the
                                            // flag, so later statements take the unchecked branch.
                                            if (deletePrompted == false)
                                            {
                                                if (dataAccess.ExecuteUpdateRepairOnly(sqlQuery) == false)
                                                {
                                                    dataAccess.CloseConnection();
                                                    ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                                                    return;
                                                }
                                                else
                                                {
                                                    deletePrompted = true;
                                                }
                                            }
                                            else
                                            {
                                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                            }
                                            // The second statement of each pair is never checked,
                                            // on either branch.
                                            sqlQuery = StringPool.ReadString(73819) + EscapeSqlValue(currentValue.Replace(StringPool.ReadString(1765), "")) + StringPool.ReadString(73780) + EscapeSqlValue(itemName) + StringPool.ReadString(1627);
                                            dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                        }
                                    }
                                    else
                                    {
                                        entryParts = resultTable.Rows[0][0].ToString().Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                                        for (int i = 0; i < entryParts.Length; i += 2)
                                        {
                                            itemName = entryParts[i].ToString();
                                            currentValue = entryParts[i + 1].ToString();
                                            sqlQuery = StringPool.ReadString(94295) + EscapeSqlValue(currentValue.Replace(StringPool.ReadString(1765), "")) + StringPool.ReadString(73780) + EscapeSqlValue(itemName) + StringPool.ReadString(1627);
                                            if (deletePrompted == false)
                                            {
                                                if (dataAccess.ExecuteUpdateRepairOnly(sqlQuery) == false)
                                                {
                                                    dataAccess.CloseConnection();
                                                    ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                                                    return;
                                                }
                                                else
                                                {
                                                    deletePrompted = true;
                                                }
                                            }
                                            else
                                            {
                                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                            }
                                            sqlQuery = StringPool.ReadString(73689) + EscapeSqlValue(currentValue.Replace(StringPool.ReadString(1765), "")) + StringPool.ReadString(73780) + EscapeSqlValue(itemName) + StringPool.ReadString(1627);
                                            dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                            }
                        }
                        // Reached after the loop whether or not some rows hit the catch, so the
                        // grids reflect whatever was applied.
                        LoadInventoryRows();
                        LoadSalesData();
                        LoadSelectionResults();
                        dataAccess.CloseConnection();
                    }
                }
            }
            else
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
            }
        }

        /// <summary>
        /// Opens GhiChu modally with the current row's column 10 value and the number 4; the code
        /// continues only after the dialog closes.
        /// </summary>
        private void OpenNoteDialog(object sender, EventArgs e)
        {
            GhiChu GhiChu = new GhiChu(exportGrid.CurrentRow.Cells[10].Value.ToString(), 4);
            GhiChu.ShowDialog();
            // bool_refresh is read after the modal returns, and only inventory rows are reloaded,
            // inside their own open/close pair.
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                LoadInventoryRows();
                dataAccess.CloseConnection();
            }
            // Reset unconditionally, so a later open of the dialog starts with the flag cleared.
            bool_refresh = false;
        }

        /// <summary>
        /// Both tab draw events go to DrawComboItem2, so changing that method changes the drawing
        /// of both.
        /// </summary>
        private void OnTabDrawItemPrimary(object sender, DrawItemEventArgs e)
        {
            DrawComboItem2(sender, e);
        }

        private void OnTabDrawItemSecondary(object sender, DrawItemEventArgs e)
        {
            DrawComboItem2(sender, e);
        }

        /// <summary>
        /// Enter moves focus to searchBox2 and selects its text, so the next typing replaces it.
        /// </summary>
        private void OnSearchBoxKeyDown2(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                searchBox2.Focus();
                searchBox2.SelectAll();
            }
        }

        /// <summary>
        /// Same Enter-to-next-field behaviour, this time moving to NoteTextBox2.
        /// </summary>
        private void OnSecondSearchBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                NoteTextBox2.Focus();
                NoteTextBox2.SelectAll();
            }
        }

        /// <summary>
        /// Keeps bool_NhanBaoHanh_TraHang and the visibility of resultGrid2 column 20 in step with
        /// the checkbox. The statement from Update_CauHinh then runs on every change, so the
        /// setting is stored at each toggle.
        /// </summary>
        private void OnReceiveWarrantyCheckedChanged(object sender, EventArgs e)
        {
            if (receiveWarrantyCheckBox.Checked)
            {
                bool_NhanBaoHanh_TraHang = true;
                resultGrid2.Columns[20].Visible = true;
            }
            else
            {
                bool_NhanBaoHanh_TraHang = false;
                resultGrid2.Columns[20].Visible = false;
            }
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// Same pattern for bool_GuiBaoHanh_TraHang and warrantyGrid column 17, also followed by
        /// the Update_CauHinh statement on every change.
        /// </summary>
        private void OnSendWarrantyCheckedChanged(object sender, EventArgs e)
        {
            if (sendWarrantyCheckBox.Checked)
            {
                bool_GuiBaoHanh_TraHang = true;
                warrantyGrid.Columns[17].Visible = true;
            }
            else
            {
                bool_GuiBaoHanh_TraHang = false;
                warrantyGrid.Columns[17].Visible = false;
            }
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b. A null input returns null instead of throwing.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
