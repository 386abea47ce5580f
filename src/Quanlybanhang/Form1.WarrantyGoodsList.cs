/*
 * Two loaders fill a result grid from the highlighted rows of a pick list, then rebuild the
 * product suggestion list. Each one gathers the selected codes into itemTable. If a selected entry
 * contains the pooled marker text, or nothing is selected, it runs one query; otherwise it runs
 * one query per code. Each returned row goes into the grid, and its second column is added to
 * totalAmount. Both then refill NameTable with a lowercase search key per product and copy the
 * matching names into CategoryCombo, using CodeTextBox and categoryComboBox. The edit handler
 * opens a product dialog for the current grid row and reloads sales data when bool_refresh is set.
 */
using System;
using System.Data;
using System.Management;
using System.Windows.Forms;
using Resources;
namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        ////Khai báo Table
        //Tìm kiếm mặt hàng
        private void LoadSelectionResults()
        {
            // Each call starts fresh: the total, the grid and the flag are reset, and itemTable is
            // replaced so codes from an earlier call are not reused.
            totalAmount = 0;
            dgvResults.Rows.Clear();
            ItemExists = false;
            itemTable = new System.Data.DataTable();
            itemTable.Columns.Add(StringPool.ReadString(68792));
            //Đi tìm danh sách Mã hàng được chọn
            //Kiểm tra có chọn Tất cả không, nếu có thì lấy danh sách tất cả mã hàng
            for (rowIndex = 0; rowIndex < dgvSelectedLines.RowCount; rowIndex++)
            {
                // Only highlighted rows count, and the first cell of each must hold a non-null
                // value, since its ToString is called outside any try.
                if (dgvSelectedLines.Rows[rowIndex].Selected)
                {
                    //Nếu lọc mặt hàng Tất cả thì bật cờ chạy tìm kiếm tất cả
                    if (dgvSelectedLines.Rows[rowIndex].Cells[0].Value.ToString().Contains(StringPool.ReadString(68809)))
                    {
                        // Stopping at the first marker row means any codes collected before it are
                        // ignored, because the flag sends control to the single-query branch
                        // below.
                        ItemExists = true;
                        break;
                    }
                    itemTable.Rows.Add(dgvSelectedLines.Rows[rowIndex].Cells[0].Value.ToString());
                }
            }
            //Nếu bật cờ tìm kiếm tất cả hoặc chưa chọn hàng nào
            if (ItemExists || itemTable.Rows.Count == 0)
            {

                try
                {
                    // Each result row goes to the grid as column 0, column 7, the parsed amount
                    // and column 3, in that order. An empty or failing query leaves the grid empty
                    // and the total at zero, because the catch swallows the error.
                    resultTable = dataAccess.QueryTable(StringPool.ReadString(68822));
                    for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                    {
                        // The amount is parsed from text. If a value is not a whole number,
                        // Convert throws and the catch ends this loop, but the rows and total
                        // added so far stay. Example: amounts "3" and "5" give a total of 8.
                        currentAmount = Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString());
                        totalAmount = totalAmount + currentAmount;
                        dgvResults.Rows.Add(resultTable.Rows[rowIndex][0].ToString(), resultTable.Rows[rowIndex][7].ToString(), currentAmount, resultTable.Rows[rowIndex][3].ToString());
                    }
                }
                catch { }
            }
            else
            {
                // A local k drives the outer loop because the inner loop reuses the shared
                // rowIndex field.
                for (int k = 0; k < itemTable.Rows.Count; k++)
                {
                    try
                    {
                        // Each code has its apostrophes doubled before it is joined between the
                        // two pooled text pieces. Each code also gets its own try, so one failing
                        // query skips only that code.
                        resultTable = dataAccess.QueryTable(StringPool.ReadString(68972) + itemTable.Rows[k][0].ToString().Replace("'", "''") + StringPool.ReadString(69069));
                        for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                        {
                            currentAmount = Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString());
                            totalAmount = totalAmount + currentAmount;
                            dgvResults.Rows.Add(resultTable.Rows[rowIndex][0].ToString(), resultTable.Rows[rowIndex][7].ToString(), currentAmount, resultTable.Rows[rowIndex][3].ToString());
                        }
                    }
                    catch { }
                }
            }
            // FormatAmount receives the total as text, for example "8" from the case above, and
            // its result is shown in txtTotal.
            txtTotal.Text = FormatAmount(totalAmount.ToString());
            //Đánh dấu chưa chọn dòng nào
            try
            {
                dgvResults.ClearSelection();
                // When the grid has no current row, CurrentRow is null and the catch absorbs the
                // exception.
                dgvResults.CurrentRow.Selected = false;
            }
            catch { }
            //##########################################
            //Lọc danh sách mặt hàng
            //##########################################  
            NameTable.Rows.Clear();
            try
            {
                resultTable = dataAccess.QueryTable(StringPool.ReadString(69156));
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    // Column 1 is the search key. It joins, without separators, the lowercased
                    // name, the lowercased text from RemoveVietnameseDiacritics on the name, and
                    // lowercased result columns 1 and 2. A search text can therefore match any of
                    // these parts, or a run that spans two of them. Column 2 holds the category
                    // compared below.
                    NameTable.Rows.Add(resultTable.Rows[rowIndex][0].ToString(), resultTable.Rows[rowIndex][0].ToString().ToLower() + RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][0].ToString()).ToLower() + resultTable.Rows[rowIndex][1].ToString().ToLower() + resultTable.Rows[rowIndex][2].ToString().ToLower(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][4].ToString());
                }
            }
            catch
            {

            }
            try
            {
                CategoryCombo.Items.Clear();
                for (rowIndex = 0; rowIndex < NameTable.Rows.Count; rowIndex++)
                {
                    // The typed text goes through the same RemoveVietnameseDiacritics call and is
                    // lowercased, then checked as a substring of the key built above.
                    if (NameTable.Rows[rowIndex][1].ToString().Contains(RemoveVietnameseDiacritics(CodeTextBox.Text).ToLower()))
                    {
                        // Index 0 of categoryComboBox takes every matching name; any other index
                        // keeps only names whose category text equals the combo text exactly.
                        if (categoryComboBox.SelectedIndex == 0)
                        {
                            CategoryCombo.Items.Add(NameTable.Rows[rowIndex][0].ToString());
                        }
                        else if (NameTable.Rows[rowIndex][2].ToString() == categoryComboBox.Text)
                        {
                            CategoryCombo.Items.Add(NameTable.Rows[rowIndex][0].ToString());
                        }

                    }
                }

                // FitDropDownWidth runs only when at least one name was added.
                if (CategoryCombo.Items.Count != 0)
                {
                    FitDropDownWidth(CategoryCombo);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Follows the same steps as LoadSelectionResults, but reads the selection from
        /// dgvSelectedReturns, fills dgvShortResults and uses its own pooled query texts.
        /// </summary>
        private void LoadShortSelectionResults()
        {
            totalAmount = 0;
            dgvShortResults.Rows.Clear();
            ItemExists = false;
            itemTable = new System.Data.DataTable();
            itemTable.Columns.Add(StringPool.ReadString(68792));
            //Đi tìm danh sách Mã hàng được chọn
            //Kiểm tra có chọn Tất cả không, nếu có thì lấy danh sách tất cả mã hàng
            for (rowIndex = 0; rowIndex < dgvSelectedReturns.RowCount; rowIndex++)
            {
                if (dgvSelectedReturns.Rows[rowIndex].Selected)
                {
                    //Nếu lọc mặt hàng Tất cả thì bật cờ chạy tìm kiếm tất cả
                    if (dgvSelectedReturns.Rows[rowIndex].Cells[0].Value.ToString().Contains(StringPool.ReadString(68809)))
                    {
                        ItemExists = true;
                        break;
                    }
                    itemTable.Rows.Add(dgvSelectedReturns.Rows[rowIndex].Cells[0].Value.ToString());
                }
            }
            //Nếu bật cờ tìm kiếm tất cả hoặc chưa chọn hàng nào
            if (ItemExists || itemTable.Rows.Count == 0)
            {

                try
                {
                    resultTable = dataAccess.QueryTable(StringPool.ReadString(69428));
                    for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                    {
                        currentAmount = Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString());
                        totalAmount = totalAmount + currentAmount;
                        // Here the grid takes column 2, column 0 and the amount parsed from column
                        // 1, in that order, as three cells instead of four.
                        dgvShortResults.Rows.Add(resultTable.Rows[rowIndex][2].ToString(), resultTable.Rows[rowIndex][0].ToString(), currentAmount);
                    }
                }
                catch { }
            }
            else
            {
                for (int k = 0; k < itemTable.Rows.Count; k++)
                {
                    try
                    {
                        // Each per-code query ends with the same pooled closing text as in the
                        // longer loader.
                        resultTable = dataAccess.QueryTable(StringPool.ReadString(69586) + itemTable.Rows[k][0].ToString().Replace("'", "''") + StringPool.ReadString(69069));
                        for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                        {
                            currentAmount = Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString());
                            totalAmount = totalAmount + currentAmount;
                            dgvShortResults.Rows.Add(resultTable.Rows[rowIndex][2].ToString(), resultTable.Rows[rowIndex][0].ToString(), currentAmount);
                        }
                    }
                    catch { }
                }
            }
            // The total goes to txtSummary instead of txtTotal.
            txtSummary.Text = FormatAmount(totalAmount.ToString());
            //Đánh dấu chưa chọn dòng nào
            try
            {
                dgvShortResults.ClearSelection();
                dgvShortResults.CurrentRow.Selected = false;
            }
            catch { }
            //##########################################
            //Lọc danh sách mặt hàng
            //##########################################  
            NameTable.Rows.Clear();
            try
            {
                resultTable = dataAccess.QueryTable(StringPool.ReadString(69691));
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    // The search key here holds only the two lowercased forms of the name. Result
                    // columns 1 and 2 fill the category column and the last NameTable column.
                    NameTable.Rows.Add(resultTable.Rows[rowIndex][0].ToString(), resultTable.Rows[rowIndex][0].ToString().ToLower() + RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][0].ToString()).ToLower(), resultTable.Rows[rowIndex][1].ToString(), resultTable.Rows[rowIndex][2].ToString());
                }
            }
            catch
            {

            }
            try
            {
                CategoryCombo.Items.Clear();
                for (rowIndex = 0; rowIndex < NameTable.Rows.Count; rowIndex++)
                {
                    if (NameTable.Rows[rowIndex][1].ToString().Contains(RemoveVietnameseDiacritics(CodeTextBox.Text).ToLower()))
                    {
                        if (categoryComboBox.SelectedIndex == 0)
                        {
                            CategoryCombo.Items.Add(NameTable.Rows[rowIndex][0].ToString());
                        }
                        else if (NameTable.Rows[rowIndex][2].ToString() == categoryComboBox.Text)
                        {
                            CategoryCombo.Items.Add(NameTable.Rows[rowIndex][0].ToString());
                        }

                    }
                }

                if (CategoryCombo.Items.Count != 0)
                {
                    FitDropDownWidth(CategoryCombo);
                }
            }
            catch
            {

            }
        }
        private void EditProduct_Click(object sender, EventArgs e)
        {
            // Without the edit permission flag, a message is shown and nothing else runs,
            // including the reload check below.
            if (!bool_ManHinh_HangHoa_SuaHangHoa)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            // Kiểm tra dòng có được chọn hay không
            if (productGrid.CurrentRow != null && productGrid.CurrentRow.Selected)
            {
                try
                {
                    // The dialog type depends on str_quanlybanhang and bool_CheDoBaohanh. A match
                    // with the pooled text, or warranty mode set to true, opens SanPham; otherwise
                    // SanPham_NullBaoHanh opens. Either dialog gets the second cell of the current
                    // row.
                    if (str_quanlybanhang == StringPool.ReadString(1870))
                    {
                        SanPham SanPham_f = new SanPham(productGrid.CurrentRow.Cells[1].Value.ToString());
                        SanPham_f.ShowDialog();
                    }
                    else if (bool_CheDoBaohanh == false)
                    {
                        SanPham_NullBaoHanh SanPham_NullBaoHanh_f = new SanPham_NullBaoHanh(productGrid.CurrentRow.Cells[1].Value.ToString());
                        SanPham_NullBaoHanh_f.ShowDialog();
                    }
                    else
                    {
                        SanPham SanPham_f = new SanPham(productGrid.CurrentRow.Cells[1].Value.ToString());
                        SanPham_f.ShowDialog();
                    }
                }
                catch
                {
                    // Any exception while building or showing the dialog, such as a null cell
                    // value, shows the same message as having no selected row.
                    ShowMessageDialog(StringPool.ReadString(69907), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                }
            }
            else
            {
                ShowMessageDialog(StringPool.ReadString(69907), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }
            // The reload check runs after both the dialog path and the no-selection path. The
            // connection is opened before LoadSalesData and closed after it.
            if (bool_refresh == true)//Load lại data
            {
                dataAccess.OpenConnection();
                LoadSalesData();
                dataAccess.CloseConnection();
            }
            // Clearing the flag here means a reload happens at most once each time the flag is
            // set.
            bool_refresh = false;
        }
        private void ToggleCellChecked(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Flips the current cell between true and false. A null or non-boolean value makes
                // the cast throw, and the catch leaves the cell unchanged.
                if ((bool)(productGrid.CurrentCell.Value) == false)
                {
                    productGrid.CurrentCell.Value = true;
                }
                else
                {
                    productGrid.CurrentCell.Value = false;
                }
            }
            catch { }
        }
    }
}
