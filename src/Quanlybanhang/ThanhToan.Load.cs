/*
 * Fills the payment form's grids and amount boxes when it opens, in one of two ways chosen by
 * orderMode. With orderMode 0 it reads one stored row by invoiceCode and looks up the customer
 * from that row's column 6. It then unpacks delimiter-joined text from columns 8, 9 and 13 into
 * ProductGrid and BillGrid. Any other orderMode builds ProductGrid rows from gridSource for
 * customerCode instead. Both paths fill the amount textboxes and then call CalculateChange when
 * the amount is fully settled, or CalculateRefund when it is not. Last, both combo boxes are
 * filled from a query and set to Form1.static_str_user, and the shared fields resultTable,
 * searchText, lastSearchKeyword, itemNames and isLoading are all overwritten along the way.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class ThanhToan : Form
    {
        /// <summary>
        /// Runs once per load, and the order of the steps matters: the amount textboxes must be
        /// filled before CalculateChange or CalculateRefund reads them, and isLoading must be
        /// settled by the item loop before the closing step decides whether column 5 stays visible.
        /// </summary>
        private void HandleFormLoad(object sender, EventArgs e)
        {
            // When Form1.bool_NhanVienBanHang is false, both combo boxes are disabled and hidden
            // here, but they are still filled and given text further down.
            if (!Form1.bool_NhanVienBanHang)
            {
                comboPaymentMethod.Enabled = false;
                comboPaymentMethod.Hide();
                comboEmployee.Enabled = false;
                comboEmployee.Hide();
            }
            // BillGrid stays hidden unless the stored row carries text in column 9.
            BillGrid.Hide();
            StartPosition = FormStartPosition.CenterScreen;


            // tongtien holds the stored row's column 1 as Int64 and is shown again in the last
            // summary row under the column 13 details; in the other mode it stays 0.
            long tongtien = 0;
            if (orderMode == 0)
            {
                // Builds the six-column item layout. Column 1 is hidden. Column 5 shows a per-item
                // marker and is hidden at the end unless some item carried one.
                ProductGrid.Columns.Clear();
                ProductGrid.Columns.Add(Resources.StringPool.ReadString(1455), Resources.StringPool.ReadString(1455));
                ProductGrid.Columns.Add(Resources.StringPool.ReadString(1472), Resources.StringPool.ReadString(1472));
                ProductGrid.Columns.Add(Resources.StringPool.ReadString(1485), Resources.StringPool.ReadString(1485));
                ProductGrid.Columns.Add(Resources.StringPool.ReadString(1490), Resources.StringPool.ReadString(1490));
                ProductGrid.Columns.Add(Resources.StringPool.ReadString(1505), Resources.StringPool.ReadString(1505));
                ProductGrid.Columns.Add(Resources.StringPool.ReadString(1526), Resources.StringPool.ReadString(1526));
                ProductGrid.Columns[0].ValueType = typeof(string);
                ProductGrid.Columns[1].ValueType = typeof(string);
                ProductGrid.Columns[2].ValueType = typeof(double);
                ProductGrid.Columns[3].ValueType = typeof(Int64);
                ProductGrid.Columns[4].ValueType = typeof(Int64);
                ProductGrid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                ProductGrid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                ProductGrid.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                ProductGrid.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                ProductGrid.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                ProductGrid.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                ProductGrid.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                ProductGrid.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
                ProductGrid.Columns[3].SortMode = DataGridViewColumnSortMode.NotSortable;
                ProductGrid.Columns[4].SortMode = DataGridViewColumnSortMode.NotSortable;
                ProductGrid.Columns[5].SortMode = DataGridViewColumnSortMode.NotSortable;
                ProductGrid.Columns[1].Visible = false;
                ProductGrid.Columns[0].FillWeight = 150;
                ProductGrid.Columns[2].FillWeight = 50;
                ProductGrid.Columns[5].FillWeight = 50;
                ProductGrid.EnableHeadersVisualStyles = false;

                // cashierName is appended to the table name, and only the code goes in as a
                // parameter. Every later read uses Rows[0], so an invoiceCode with no matching row
                // throws here, and nothing in this method catches it.
                string string_sql = "SELECT * FROM BangHoaDon" + cashierName + " WHERE Ma = ?";
                resultTable = new DataTable();
                // One connection is opened for both queries and closed after the customer lookup.
                dataAccess.OpenConnection();
                resultTable = dataAccess.ExecuteQuery(string_sql, invoiceCode);

                string_sql = "SELECT Ten, DiaChi FROM KhachHang" + cashierName + " WHERE Ma=?";
                DataTable dt = new DataTable();
                // Column 6 of the stored row is the customer code. Only Ten (index 0) of the
                // result is shown, in labelDiscount.
                dt = dataAccess.ExecuteQuery(string_sql, resultTable.Rows[0][6].ToString());
                dataAccess.CloseConnection();

                labelDiscount.Text = dt.Rows[0][0].ToString();

                // Column 5 holds either the pooled value compared here or a number that the else
                // branch parses as the amount already paid. On a match, the footer hides and the
                // total goes through the CalculateChange path.
                if (resultTable.Rows[0][5].ToString() == Resources.StringPool.ReadString(1377))
                {
                    panelFooter.Hide();
                    TotalTextBox.Text = FormatAmount(resultTable.Rows[0][1].ToString());
                    searchText = FormatAmount(resultTable.Rows[0][1].ToString());
                    // Column 1 must parse as Int64, and Convert throws on non-numeric text.
                    tongtien = Convert.ToInt64(resultTable.Rows[0][1].ToString());
                    // Column 7 is parsed as a DateTime and formatted into labelStatus through a
                    // pooled format string.
                    labelStatus.Text = string.Format(Resources.StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[0][7].ToString()));
                    labelSubtotal.Text = invoiceCode;
                    labelChange.Text = resultTable.Rows[0][6].ToString();
                    // CalculateChange runs after TotalTextBox and searchText are set. The check
                    // below reads searchText again and the textbox values CalculateChange left
                    // behind.
                    CalculateChange();
                    // If the formatted total is negative once a pooled string is removed,
                    // TotalTextBox takes SubtotalTextBox's text and SubtotalTextBox takes the
                    // total, both with another pooled string removed.
                    if (Convert.ToInt64(searchText.Replace(Resources.StringPool.ReadString(1765), "")) < 0)
                    {
                        TotalTextBox.Text = SubtotalTextBox.Text.Replace(Resources.StringPool.ReadString(1768), "");
                        SubtotalTextBox.Text = searchText.Replace(Resources.StringPool.ReadString(1768), "");
                    }
                    // The phone box gets a copy of the final total text and takes focus.
                    textBoxPhone.Text = TotalTextBox.Text;
                    textBoxPhone.Select();
                }
                else
                {
                    Int64 longtientra = 0;
                    Int64 longtienphaitra = 0;
                    panelHeader.Hide();
                    PaidTextBox.Text = FormatAmount(resultTable.Rows[0][1].ToString());
                    searchText = FormatAmount(resultTable.Rows[0][1].ToString());
                    tongtien = Convert.ToInt64(resultTable.Rows[0][1].ToString());
                    labelStatus.Text = string.Format(Resources.StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[0][7].ToString()));
                    labelSubtotal.Text = invoiceCode;
                    // Example: column 1 = 500000 and column 5 = 200000 give longtientra 200000 in
                    // SubtotalTextBox and longtienphaitra 300000 in ChangeTextBox. The amount-paid
                    // box is then prefilled with 300000.
                    longtientra = Convert.ToInt64(resultTable.Rows[0][5].ToString());
                    longtienphaitra = Convert.ToInt64(resultTable.Rows[0][1].ToString()) - Convert.ToInt64(resultTable.Rows[0][5].ToString());
                    ChangeTextBox.Text = FormatAmount(longtienphaitra.ToString());
                    labelChange.Text = resultTable.Rows[0][6].ToString();
                    SubtotalTextBox.Text = FormatAmount(longtientra.ToString());

                    // CalculateRefund runs only after PaidTextBox, ChangeTextBox and
                    // SubtotalTextBox are filled, since it works from those values.
                    CalculateRefund();

                    // textBoxAmountPaid takes the remaining amount from ChangeTextBox with a
                    // pooled string removed, and then gets focus.
                    textBoxAmountPaid.Text = ChangeTextBox.Text.Replace(Resources.StringPool.ReadString(1768), "");
                    textBoxAmountPaid.Select();
                }

                // Column 9 is a flat list of fields joined by a pooled delimiter. Each run of five
                // fields becomes one BillGrid row.
                lastSearchKeyword = resultTable.Rows[0][9].ToString();
                if (lastSearchKeyword != "")
                {
                    BillGrid.Columns.Clear();

                    BillGrid.Columns.Add(Resources.StringPool.ReadString(1771), Resources.StringPool.ReadString(1771));
                    BillGrid.Columns.Add(Resources.StringPool.ReadString(1798), Resources.StringPool.ReadString(1798));
                    BillGrid.Columns.Add(Resources.StringPool.ReadString(1821), Resources.StringPool.ReadString(1821));
                    BillGrid.Columns.Add(Resources.StringPool.ReadString(1832), Resources.StringPool.ReadString(1832));
                    BillGrid.Columns.Add(Resources.StringPool.ReadString(1845), Resources.StringPool.ReadString(1845));

                    BillGrid.Columns[0].ValueType = typeof(string);
                    BillGrid.Columns[1].ValueType = typeof(string);
                    BillGrid.Columns[2].ValueType = typeof(string);

                    BillGrid.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    BillGrid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    BillGrid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    BillGrid.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    BillGrid.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;


                    BillGrid.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                    BillGrid.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                    BillGrid.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
                    BillGrid.Columns[3].SortMode = DataGridViewColumnSortMode.NotSortable;
                    BillGrid.Columns[4].SortMode = DataGridViewColumnSortMode.NotSortable;

                    string[] datarow = lastSearchKeyword.Split(new[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);


                    // Example: 10 fields give 2 rows. With 7 fields, the second group indexes past
                    // the end, the catch drops it, and only 1 row is added.
                    for (int i = 0; i < datarow.Length; i += 5)
                    {
                        try
                        {
                            BillGrid.Rows.Add(datarow[i].ToString(), datarow[i + 1].ToString(), datarow[i + 2].ToString(), datarow[i + 3].ToString(), datarow[i + 4].ToString());
                        }
                        catch { }
                    }
                    try
                    {
                        // ClearSelection alone can leave the current row highlighted, so
                        // CurrentRow is unselected too. When the grid has no rows, CurrentRow is
                        // null and the catch absorbs the exception.
                        this.BillGrid.ClearSelection();
                        this.BillGrid.CurrentRow.Selected = false;
                    }
                    catch { }

                    BillGrid.Show();
                }
                else
                {
                    // With no bill grid shown, ProductGrid is resized to 644 by 400.
                    ProductGrid.Size = new Size(644, 400);
                }



                // Column 11 picks the layout. Three pooled values give an itemized list from
                // column 8. Two others give one summary row. Anything else rebuilds the grid with
                // five columns and parses column 8 differently.
                if (resultTable.Rows[0][11].ToString() == Resources.StringPool.ReadString(1377) || resultTable.Rows[0][11].ToString() == Resources.StringPool.ReadString(1867) || resultTable.Rows[0][11].ToString() == Resources.StringPool.ReadString(1870))
                {
                    string tongtien_sp;
                    string Id;
                    string soluong;
                    string dongia;
                    string thanhtien;
                    // Column 8 is split on the same pooled delimiter used for the bill fields.
                    var li = resultTable.Rows[0][8].ToString().Split(new[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);

                    // Column 13 is read here and unpacked after the items.
                    string lydohuy = resultTable.Rows[0][13].ToString();


                    // Each item is a group of seven fields: 0 marker, 1 Id, 2 soluong, 3 dongia, 4
                    // thanhtien; fields 5 and 6 are not read. These index reads sit outside any
                    // try, so each group must reach at least field 4.
                    for (int i = 0; i < li.Length; i += 7)
                    {
                        Id = li[i + 1].ToString();

                        soluong = li[i + 2].ToString();

                        // A pooled string is removed from dongia and thanhtien before parsing.
                        dongia = li[i + 3].ToString().Replace(Resources.StringPool.ReadString(1765), "");

                        thanhtien = li[i + 4].ToString().Replace(Resources.StringPool.ReadString(1765), "");
                        double giaban;
                        try
                        {
                            // Example: dongia 12.5 times thanhtien 4 gives giaban 50. If either
                            // value fails to parse, giaban is 0.
                            giaban = Convert.ToDouble(dongia) * Convert.ToInt64(thanhtien);
                        }
                        catch
                        {
                            giaban = 0;
                        }

                        tongtien_sp = "";
                        try
                        {
                            // Each formatting step swallows its own failure, so a value that
                            // cannot be formatted stays as its raw text. If giaban cannot be
                            // formatted, tongtien_sp stays empty.
                            dongia = FormatNumberText(dongia);
                        }
                        catch { }
                        try
                        {
                            thanhtien = FormatAmount(thanhtien);
                        }
                        catch { }
                        try
                        {
                            tongtien_sp = FormatAmount(giaban.ToString());
                        }
                        catch { }

                        // When field 0 equals the pooled value, the marker cell is left blank. Any
                        // other value is shown, and isLoading is set so column 5 stays visible.
                        if (li[i].ToString() == Resources.StringPool.ReadString(1377))
                        {
                            ProductGrid.Rows.Add(Id, soluong, dongia, thanhtien, tongtien_sp, "");
                        }
                        else
                        {
                            ProductGrid.Rows.Add(Id, soluong, dongia, thanhtien, tongtien_sp, li[i].ToString());
                            isLoading = true;
                        }
                    }
                    // Column 13 is split on '#', and fields 3, 1 and 2 fill three teal rows,
                    // followed by tongtien. A value such as "a#b#c" has only three parts, so
                    // li_huy[3] throws before any row is added and the catch leaves the grid as it
                    // is.
                    if (lydohuy != "")
                    {
                        try
                        {
                            var li_huy = lydohuy.Split('#');
                            if (li_huy[0].ToString() == Resources.StringPool.ReadString(1377))
                            {
                                // Field 3 goes into the amount column under a pooled label.
                                ProductGrid.Rows.Add("", "", "", Resources.StringPool.ReadString(1873), li_huy[3].ToString(), "");

                                ProductGrid.Rows[ProductGrid.RowCount - 1].DefaultCellStyle.ForeColor = System.Drawing.Color.Teal;

                                // Field 1 is wrapped between two pooled strings to make the label,
                                // and field 2 is the value.
                                ProductGrid.Rows.Add("", "", "", Resources.StringPool.ReadString(1896) + li_huy[1].ToString() + Resources.StringPool.ReadString(1915), li_huy[2].ToString(), "");
                                ProductGrid.Rows[ProductGrid.RowCount - 1].DefaultCellStyle.ForeColor = System.Drawing.Color.Teal;

                                // This row passes five values to a six-column grid, so the marker
                                // cell keeps its default.
                                ProductGrid.Rows.Add("", "", "", Resources.StringPool.ReadString(1922), FormatAmount(tongtien.ToString()));
                                ProductGrid.Rows[ProductGrid.RowCount - 1].DefaultCellStyle.ForeColor = System.Drawing.Color.Teal;
                            }
                            else
                            {
                                ProductGrid.Rows.Add("", "", "", Resources.StringPool.ReadString(1873), li_huy[3].ToString(), "");
                                ProductGrid.Rows[ProductGrid.RowCount - 1].DefaultCellStyle.ForeColor = System.Drawing.Color.Teal;

                                ProductGrid.Rows.Add("", "", "", Resources.StringPool.ReadString(1896) + li_huy[1].ToString() + Resources.StringPool.ReadString(1915), li_huy[2].ToString(), "");

                                ProductGrid.Rows[ProductGrid.RowCount - 1].DefaultCellStyle.ForeColor = System.Drawing.Color.Teal;

                                ProductGrid.Rows.Add("", "", "", Resources.StringPool.ReadString(1922), FormatAmount(tongtien.ToString()));

                                ProductGrid.Rows[ProductGrid.RowCount - 1].DefaultCellStyle.ForeColor = System.Drawing.Color.Teal;
                            }


                        }
                        catch { }
                    }



                }
                else if (resultTable.Rows[0][11].ToString() == Resources.StringPool.ReadString(1943) || resultTable.Rows[0][11].ToString() == Resources.StringPool.ReadString(1946))
                {
                    // With an empty column 8 the row takes a pooled label as its name; otherwise
                    // it shows column 8's text itself. Columns 1 to 3 get pooled filler text, and
                    // column 4 gets the formatted total from column 1.
                    if (resultTable.Rows[0][8].ToString() == "")
                    {
                        ProductGrid.Rows.Add(Resources.StringPool.ReadString(1949), Resources.StringPool.ReadString(1964), Resources.StringPool.ReadString(1964), Resources.StringPool.ReadString(1964), FormatAmount(resultTable.Rows[0][1].ToString()));
                    }
                    else
                    {
                        ProductGrid.Rows.Add(resultTable.Rows[0][8].ToString(), Resources.StringPool.ReadString(1964), Resources.StringPool.ReadString(1964), Resources.StringPool.ReadString(1964), FormatAmount(resultTable.Rows[0][1].ToString()));
                    }
                    // The lone summary row is shaded WhiteSmoke to set it apart.
                    ProductGrid.Rows[ProductGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.WhiteSmoke;
                }
                else
                {
                    // Replaces the six-column layout with five string columns, the same layout the
                    // other mode uses.
                    ProductGrid.Columns.Clear();
                    ProductGrid.Columns.Add(Resources.StringPool.ReadString(1967), Resources.StringPool.ReadString(1967));
                    ProductGrid.Columns.Add(Resources.StringPool.ReadString(1976), Resources.StringPool.ReadString(1976));
                    ProductGrid.Columns.Add(Resources.StringPool.ReadString(1999), Resources.StringPool.ReadString(1999));
                    ProductGrid.Columns.Add(Resources.StringPool.ReadString(2018), Resources.StringPool.ReadString(2018));
                    ProductGrid.Columns.Add(Resources.StringPool.ReadString(1949), Resources.StringPool.ReadString(1949));
                    ProductGrid.Columns[0].ValueType = typeof(string);
                    ProductGrid.Columns[1].ValueType = typeof(string);
                    ProductGrid.Columns[2].ValueType = typeof(string);
                    ProductGrid.Columns[3].ValueType = typeof(string);
                    ProductGrid.Columns[4].ValueType = typeof(string);
                    ProductGrid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    ProductGrid.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    ProductGrid.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    ProductGrid.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                    ProductGrid.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                    ProductGrid.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
                    ProductGrid.Columns[3].SortMode = DataGridViewColumnSortMode.NotSortable;
                    ProductGrid.Columns[4].SortMode = DataGridViewColumnSortMode.NotSortable;
                    ProductGrid.Columns[0].FillWeight = 100;
                    ProductGrid.Columns[1].FillWeight = 150;
                    ProductGrid.EnableHeadersVisualStyles = false;
                    string json1;

                    // The first five characters of column 8 are skipped. Text shorter than five
                    // characters makes Substring throw, and that throw is not caught here.
                    json1 = resultTable.Rows[0][8].ToString().Substring(5);

                    var li_mo = json1.Split(new[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                    // As with BillGrid, each five-field group becomes a row, and a trailing
                    // partial group is dropped by the catch.
                    for (int i = 0; i < li_mo.Length; i += 5)
                    {
                        try
                        {
                            ProductGrid.Rows.Add(li_mo[i].ToString(), li_mo[i + 1].ToString(), li_mo[i + 2].ToString(), li_mo[i + 3].ToString(), li_mo[i + 4].ToString());
                        }
                        catch { }
                    }
                    try
                    {
                        this.ProductGrid.ClearSelection();
                        this.ProductGrid.CurrentRow.Selected = false;
                    }
                    catch { }
                }
                // Clears the selection again for all three layouts, because adding rows can select
                // the first one.
                try
                {
                    this.ProductGrid.ClearSelection();
                    this.ProductGrid.CurrentRow.Selected = false;
                }
                catch { }

            }
            else
            {
                // In this mode nothing is read from the invoice table; the status shows the
                // current time.
                labelStatus.Text = string.Format(Resources.StringPool.ReadString(1724), DateTime.Now);
                ProductGrid.Size = new Size(652, 400);
                ProductGrid.Columns.Add(Resources.StringPool.ReadString(1967), Resources.StringPool.ReadString(1967));
                ProductGrid.Columns.Add(Resources.StringPool.ReadString(1976), Resources.StringPool.ReadString(1976));
                ProductGrid.Columns.Add(Resources.StringPool.ReadString(1999), Resources.StringPool.ReadString(1999));
                ProductGrid.Columns.Add(Resources.StringPool.ReadString(2018), Resources.StringPool.ReadString(2018));
                ProductGrid.Columns.Add(Resources.StringPool.ReadString(1949), Resources.StringPool.ReadString(1949));

                ProductGrid.Columns[0].ValueType = typeof(string);
                ProductGrid.Columns[1].ValueType = typeof(string);
                ProductGrid.Columns[2].ValueType = typeof(string);
                ProductGrid.Columns[3].ValueType = typeof(string);
                ProductGrid.Columns[4].ValueType = typeof(string);
                ProductGrid.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                ProductGrid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                ProductGrid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                ProductGrid.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                ProductGrid.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                ProductGrid.Columns[0].FillWeight = 100;
                ProductGrid.Columns[1].FillWeight = 150;
                ProductGrid.EnableHeadersVisualStyles = false;
                ProductGrid.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                ProductGrid.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                ProductGrid.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
                ProductGrid.Columns[3].SortMode = DataGridViewColumnSortMode.NotSortable;
                ProductGrid.Columns[4].SortMode = DataGridViewColumnSortMode.NotSortable;


                // resultTable is overwritten with the customer row, and Rows[0] throws if
                // customerCode has no match.
                string string_sql = "SELECT Ten, DiaChi FROM KhachHang" + cashierName + " WHERE Ma=?";
                resultTable = dataAccess.ExecuteQuery(string_sql, customerCode);

                labelDiscount.Text = resultTable.Rows[0][0].ToString();

                // labelChange shows the customer code, matching the column 6 value shown in the
                // other mode.
                labelChange.Text = customerCode;



                long tong = 0;

                long tongmua = 0;

                long tong_datach = 0;

                // Each gridSource row carries "total#paid" text in cell 11. A row counts only when
                // cell 12 equals a pooled value and the paid part is non-empty and not the other
                // pooled value. A row with a null cell, fewer than two parts or non-numeric
                // amounts throws and is skipped by the catch.
                for (int i = 0; i < gridSource.RowCount; i++)
                {
                    try
                    {
                        itemNames = gridSource.Rows[i].Cells[11].Value.ToString().Split('#');
                        if (gridSource.Rows[i].Cells[12].Value.ToString() == Resources.StringPool.ReadString(2031))
                        {
                            if (itemNames[1].ToString() != Resources.StringPool.ReadString(1377))
                            {
                                if (itemNames[1].ToString() != "")
                                {
                                    // Example: "300000#100000" gives tong 200000, adds 300000 to
                                    // tongmua and 100000 to tong_datach. The row then shows cells
                                    // 2 and 4 with 300000, 200000 and 100000.
                                    tong = Convert.ToInt64(itemNames[0].ToString().Replace(Resources.StringPool.ReadString(1765), "")) - Convert.ToInt64(itemNames[1].ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                                    tongmua = tongmua + Convert.ToInt64(itemNames[0].ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                                    tong_datach = tong_datach + Convert.ToInt64(itemNames[1].ToString().Replace(Resources.StringPool.ReadString(1765), ""));

                                    ProductGrid.Rows.Add(gridSource.Rows[i].Cells[2].Value.ToString(), gridSource.Rows[i].Cells[4].Value.ToString(), itemNames[0].ToString(), FormatAmount(tong.ToString()), itemNames[1].ToString());
                                }
                            }
                        }
                    }
                    catch { }
                }


                // When no gridSource row qualifies, both sums are 0 and this settled branch is
                // taken.
                if (tongmua == tong_datach) // Trường hợp đã thanh toán hết
                {
                    panelFooter.Hide();
                    TotalTextBox.Text = FormatAmount(tongmua.ToString());
                    // As in the other mode, CalculateChange runs only after TotalTextBox is set.
                    CalculateChange();
                    textBoxPhone.Text = TotalTextBox.Text;
                    textBoxPhone.Select();
                }
                else
                {
                    // Example: tongmua 300000 and tong_datach 100000 put 300000 in PaidTextBox,
                    // 100000 in ChangeTextBox and 200000 in SubtotalTextBox before CalculateRefund
                    // runs.
                    long tien_ = 0;
                    panelHeader.Hide();
                    PaidTextBox.Text = FormatAmount(tongmua.ToString());
                    ChangeTextBox.Text = FormatAmount(tong_datach.ToString());
                    tien_ = tongmua - tong_datach;
                    SubtotalTextBox.Text = FormatAmount(tien_.ToString());
                    CalculateRefund();
                    // Here the amount-paid box gets the tong_datach text, whereas the invoice path
                    // puts the remaining amount there.
                    textBoxAmountPaid.Text = ChangeTextBox.Text.Replace(Resources.StringPool.ReadString(1768), "");
                    textBoxAmountPaid.Select();
                }
            }

            // A final clear covers the non-zero mode, which has no clear of its own above.
            try
            {
                this.ProductGrid.ClearSelection();
                this.ProductGrid.CurrentRow.Selected = false;
            }
            catch { }
            dateTimePickerOrder.Hide();


            try
            {
                // The query text comes from the string pool. Column 0 of each result row is added
                // to both combo boxes. If the query fails, the boxes keep whatever was added
                // before the failure.
                resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(2040));
                for (int i = 0; i < resultTable.Rows.Count; i++)
                {
                    comboPaymentMethod.Items.Add(resultTable.Rows[i][0].ToString());
                    comboEmployee.Items.Add(resultTable.Rows[i][0].ToString());

                }
            }
            catch { }


            // The text is set whether or not that user appears among the items just added.
            comboPaymentMethod.Text = Form1.static_str_user;
            comboEmployee.Text = Form1.static_str_user;

            try
            {
                // Column 5 exists only in the six-column layout. In the five-column layouts the
                // index throws and the catch leaves the grid unchanged.
                if (!isLoading)
                {
                    ProductGrid.Columns[5].Visible = false;
                }
            }
            catch { };


        }

    }
}
