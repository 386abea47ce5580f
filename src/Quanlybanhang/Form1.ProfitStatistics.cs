/*
 * Builds a profit report in the statistics grid from invoice rows within a chosen date range, and
 * handles the statistics and sales navigation controls. The report normalizes both date pickers to
 * whole days and builds a SQL query with an optional text filter. It then walks each invoice row,
 * adding a coloured header row, one row per item parsed from a delimited text column, and summary
 * rows, while accumulating a grand total for the label. Form-level fields such as sqlQuery,
 * resultTable, rowIndex, orderNumber, entryParts and splitParts are overwritten on every run. The
 * remaining handlers switch tabs, enable or disable labels, and swap which control of a pair is
 * visible.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs when the third action button is clicked. Grid rows are added in a fixed nine-cell
        /// layout: number, date, code, name or note, quantity sold, returned quantity, cost price,
        /// sale price, profit.
        /// </summary>
        private void BuildProfitReport()
        {
            // Kiểm tra thời gian nhập vào
            {
                // Snaps the start to midnight and, below, the end to 23:59:59, so both chosen days
                // are fully included; picking day 5 to day 7 queries 5 00:00:00 through 7
                // 23:59:59.
                this.dtpk_thongke_tungay.Value = new DateTime(this.dtpk_thongke_tungay.Value.Year, this.dtpk_thongke_tungay.Value.Month, this.dtpk_thongke_tungay.Value.Day, 0, 0, 0);
            }
            {
                this.dtpk_thongke_denngay.Value = new DateTime(this.dtpk_thongke_denngay.Value.Year, this.dtpk_thongke_denngay.Value.Month, this.dtpk_thongke_denngay.Value.Day, 23, 59, 59);
            }
            TimeSpan checkdate;
            checkdate = dtpk_thongke_denngay.Value - this.dtpk_thongke_tungay.Value;
            // After the normalization, a start later than the end leaves a negative seconds part.
            // For example, start day 7 and end day 5 give a span of minus one day and one second,
            // whose Seconds is -1. The warning shows and nothing is queried.
            if (checkdate.Seconds < 0)
            {
                ShowMessageDialog("Từ ngày phải nhỏ hơn đến ngày!", "", "", "", "", "", "Cảnh báo !", 400, 147, false);
                return;
            }

            statusText = "";
            // An empty search box adds no filter. Otherwise the text must appear in Ma joined to
            // TimKiem, and single quotes are doubled so the text stays inside the LIKE literal.
            if (!(txtthongke_tengiaodich.Text == ""))
                statusText = "and (Ma || ' ' || TimKiem) like '%" + txtthongke_tengiaodich.Text.Replace("'", "''") + "%'";
            string sql;
            // The CASE turns Loai 5 into '0' (shown as a return), Loai 8 into '2' (shown from
            // TongTien only) and any other into '1'; Loai 3 and 4 are excluded. The loop reads
            // columns by position (0 HangHoa, 1 ThoiGian, 2 ChietKhau, 3 Ma, 4 mapped type, 5
            // TongTien), so reordering this SELECT breaks it. Dates are sent as yyyy-MM-dd
            // HH:mm:ss text so string comparison follows time order.
            sql = "SELECT HangHoa, ThoiGian, ChietKhau, Ma, CASE Loai WHEN '5' THEN '0' WHEN '8' THEN '2' ELSE '1' END, TongTien FROM BangHoaDon WHERE Loai NOT IN ('3','4') AND ThoiGian >= '" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dtpk_thongke_tungay.Value) + "' AND ThoiGian <= '" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dtpk_thongke_denngay.Value) + "' " + statusText + " ORDER BY ThoiGian";
            sqlQuery = sql;


            // Bắt đầu
            Cursor.Current = Cursors.WaitCursor;

            // Xóa hết dòng cũ
            dgv_thongke.Rows.Clear();

            // orderNumber is reused as the running profit of the current invoice.
            orderNumber = 0;
            double sotien;
            sotien = 0;
            long soluong;
            soluong = 0;
            long giaban;
            giaban = 0;
            long gianhap;
            gianhap = 0;
            double thanhtien;
            thanhtien = 0;
            double tienvon;
            tienvon = 0;
            double loinhuan;
            loinhuan = 0;
            double tongtienngay;
            tongtienngay = 0;
            double tongtatca;
            tongtatca = 0;
            // Set once any item has a non-zero value in the second quantity field. It decides
            // whether grid column 5 is shown at the end.
            bool dine = false;
            try
            {
                // Any exception in the query or loop jumps to the empty catch, so the report stops
                // with whatever rows were already added.
                resultTable = dataAccess.ExecuteQuery(sqlQuery);
                for (rowIndex = 0; rowIndex <= resultTable.Rows.Count - 1; rowIndex++)
                {
                    // Per-invoice net amount; reset so one invoice's total never carries into the
                    // next.
                    tongtienngay = 0;
                    pendingCode = resultTable.Rows[rowIndex][2].ToString();
                    itemCodeText = resultTable.Rows[rowIndex][3].ToString();
                    // ngày
                    dateText = string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(resultTable.Rows[rowIndex][1].ToString()));
                    // kiểm tra thanh toán kiểu gì
                    if (resultTable.Rows[rowIndex][4].ToString() == "0") // Thu tiền
                    {
                        // The number cell is the invoice's position in the result, not the grid
                        // row index, because item and summary rows are added in between.
                        this.dgv_thongke.Rows.Add((rowIndex + 1).ToString(), dateText, itemCodeText, "Trả hàng", "", "", "", "", "");
                    }
                    else
                    {
                        this.dgv_thongke.Rows.Add((rowIndex + 1).ToString(), dateText, itemCodeText, "", "", "", "", "", "");
                    }
                    // RowCount - 1 is the header row just added, so only it gets the blue styling.
                    dgv_thongke.Rows[dgv_thongke.RowCount - 1].DefaultCellStyle.ForeColor = System.Drawing.Color.White;
                    dgv_thongke.Rows[dgv_thongke.RowCount - 1].DefaultCellStyle.BackColor = System.Drawing.Color.DeepSkyBlue;
                    // kiểm tra nội dung có chi tiết hay ko
                    orderNumber = 0;
                    // Type '2' invoices skip item parsing and use the else branch, which shows
                    // TongTien directly.
                    if (!(resultTable.Rows[rowIndex][4].ToString() == "2"))
                    {
                        // HangHoa holds items as one flat list split on "---->". Each item takes
                        // seven fields: 0 second quantity, 1 name, 3 quantity sold, 4 sale price,
                        // 5 cost price. Fields 2 and 6 are not read.
                        entryParts = resultTable.Rows[rowIndex][0].ToString().Split(new string[] { "---->" }, StringSplitOptions.None);
                        for (int dex = 0; dex <= entryParts.Length - 1; dex += 7)
                        {
                            // Commas are stripped as thousands separators before parsing, so
                            // "1,200" becomes 1200.
                            soluong = Convert.ToInt64(entryParts[dex].ToString().Replace(",", ""));
                            itemName = entryParts[dex + 1].ToString();
                            sotien = Convert.ToDouble(entryParts[dex + 3].ToString().Replace(",", ""));
                            // A missing or unparsable sale price counts as 0 instead of aborting
                            // the whole report; the cost price below is handled the same way.
                            try
                            {
                                giaban = Convert.ToInt64(entryParts[dex + 4].ToString().Replace(",", ""));
                            }
                            catch
                            {
                                giaban = 0;
                            }
                            try
                            {
                                gianhap = Convert.ToInt64(entryParts[dex + 5].ToString().Replace(",", ""));
                            }
                            catch
                            {
                                gianhap = 0;
                            }
                            // Worked example: sotien 2 and giaban 50000 give thanhtien 100000.
                            // With soluong 1 and gianhap 30000, tienvon is (2 + 1) × 30000 =
                            // 90000, so loinhuan is 10000.
                            thanhtien = sotien * giaban;
                            tienvon = (sotien + soluong) * gianhap;
                            loinhuan = thanhtien - tienvon;
                            // Sums item profits for this invoice; it becomes the gross figure in
                            // the summary rows.
                            orderNumber = orderNumber + loinhuan;
                            // When the second quantity is zero its cell is left blank instead of
                            // showing 0.
                            if (!(soluong == 0))
                            {
                                this.dgv_thongke.Rows.Add("", "", "", itemName, FormatCurrencyText(sotien.ToString()), FormatAmount(soluong.ToString()), FormatAmount(gianhap.ToString()), FormatAmount(giaban.ToString()), FormatAmount(loinhuan.ToString()));
                                dine = true;
                            }
                            else
                            {
                                this.dgv_thongke.Rows.Add("", "", "", itemName, FormatCurrencyText(sotien.ToString()), "", FormatAmount(gianhap.ToString()), FormatAmount(giaban.ToString()), FormatAmount(loinhuan.ToString()));
                            }
                            // Recomputed after every item from the running sum, so after the loop
                            // it holds all items' profit minus the discount applied once below.
                            tongtienngay = orderNumber;
                            // Tiền khuyến mại
                            if (!(pendingCode == ""))
                            {
                                try
                                {
                                    // ChietKhau is split on '#': part 0 equal to "0" means part 2
                                    // is an amount to subtract, and part 1 is shown as a percent
                                    // label. For example, "0#10#5,000" subtracts 5000. A malformed
                                    // value is ignored by the empty catch.
                                    this.splitParts = pendingCode.Split('#');
                                    if (this.splitParts[0].ToString() == "0")
                                    {
                                        tongtienngay = tongtienngay - Convert.ToInt64(this.splitParts[2].ToString().Replace(",", ""));
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        // Tính tổng số tiền
                        if (resultTable.Rows[rowIndex][4].ToString() == "0")
                        {
                            // Returns (type '0') reduce the grand total; every other parsed
                            // invoice adds to it.
                            tongtatca = tongtatca - tongtienngay;
                        }
                        else
                        {
                            tongtatca = tongtatca + tongtienngay;
                        }

                        // Tiền khuyến mại
                        if (!(pendingCode == ""))
                        {
                            try
                            {
                                this.splitParts = pendingCode.Split('#');
                                if (this.splitParts[0].ToString() == "0")
                                {
                                    // With an amount-type discount, three rows are shown: gross
                                    // profit, the discount, then the net amount paid.
                                    this.dgv_thongke.Rows.Add("", "", "", "", "", "", "", "Tổng thu nhập : ", FormatAmount(orderNumber.ToString()));
                                    dgv_thongke.Rows[dgv_thongke.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                    // Turns tongtienngay into the discount itself. With profit
                                    // 10000 and net 7000 this gives 3000, and the next subtraction
                                    // leaves orderNumber at 7000, the net shown below.
                                    tongtienngay = orderNumber - tongtienngay;
                                    this.dgv_thongke.Rows.Add("", "", "", "", "", "", "", "Khuyến mại : " + this.splitParts[1].ToString() + " % ", splitParts[2].ToString());
                                    dgv_thongke.Rows[dgv_thongke.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                    orderNumber = orderNumber - tongtienngay;
                                    if (resultTable.Rows[rowIndex][4].ToString() == "0")
                                    {
                                        // Returns show their net with a leading minus, matching
                                        // the subtraction from the grand total.
                                        this.dgv_thongke.Rows.Add("", "", "", "", "", "", "", "Tiền đã trả Tổng", "-" + FormatAmount(orderNumber.ToString()));
                                    }
                                    else
                                    {
                                        this.dgv_thongke.Rows.Add("", "", "", "", "", "", "", "Tiền đã trả Tổng", FormatAmount(orderNumber.ToString()));
                                    }
                                    dgv_thongke.Rows[dgv_thongke.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                }
                                else
                                {
                                    // A discount code whose first part is not "0" deducts nothing,
                                    // so the net equals the summed profit.
                                    this.dgv_thongke.Rows.Add("", "", "", "", "", "", "", "Tiền đã trả Tổng", FormatAmount(tongtienngay.ToString()));
                                    dgv_thongke.Rows[dgv_thongke.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // Without a discount code only the net row is added, minus-prefixed
                            // for returns.
                            if (resultTable.Rows[rowIndex][4].ToString() == "0")
                            {
                                this.dgv_thongke.Rows.Add("", "", "", "", "", "", "", "Tiền đã trả Tổng", "-" + FormatAmount(tongtienngay.ToString()));
                            }
                            else
                            {
                                this.dgv_thongke.Rows.Add("", "", "", "", "", "", "", "Tiền đã trả Tổng", FormatAmount(tongtienngay.ToString()));
                            }
                            dgv_thongke.Rows[dgv_thongke.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                        }
                    }
                    else
                    {
                        // Tính tổng số tiền
                        tongtatca = tongtatca + Convert.ToInt64(resultTable.Rows[rowIndex][5].ToString());
                        // Type '2' rows add TongTien to the grand total and show the raw HangHoa
                        // text with TongTien in both price columns, leaving the profit cell empty.
                        this.dgv_thongke.Rows.Add("", "", "", resultTable.Rows[rowIndex][0].ToString(), "", "", FormatAmount(resultTable.Rows[rowIndex][5].ToString()), FormatAmount(resultTable.Rows[rowIndex][5].ToString()));
                    }
                }
            }
            catch
            {
            }
            // On an empty grid CurrentRow is null, and the resulting exception is swallowed here.
            try
            {
                //Xóa màu dòng dgv_thongke
                dgv_thongke.ClearSelection();
                dgv_thongke.CurrentRow.Selected = false;
            }
            catch
            {
            }
            // Kiểm tra nếu có tồn tại dòng trên dgv thì cho hiện thị ko thì hiện thông báo
            if (dgv_thongke.RowCount > 0)
            {
                // The grand total is shown only when the grid has rows; otherwise the label is
                // cleared and a no-transactions message appears.
                lbl_thongke_tongtien.Text = FormatAmount(tongtatca.ToString());
            }
            else
            {
                lbl_thongke_tongtien.Text = "";
                ShowMessageDialog("", "", "", "", "", "", "Không có giao dịch nào.", 250, 147, false);
            }

            // Kiểm tra có ẩn cột tiền lời
            if (dine == false)
            {
                // Column 5 holds the second quantity cell, hidden when no item had a non-zero
                // value there.
                this.dgv_thongke.Columns[5].Visible = false;
            }
            else
            {
                this.dgv_thongke.Columns[5].Visible = true;
            }

            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Selector index 0 shows panel kieu1, index 1 shows kieu2, and any other index shows
        /// pn_thongke; exactly one panel stays visible.
        /// </summary>
        private void OnReportTypeChanged(object sender, System.EventArgs e)
        {
            if (cb_thongkeCommand.SelectedIndex == 0)
            {
                this.pn_thongke.Hide();
                this.pn_thongke_kieu2.Hide();
                this.pn_thongke_kieu1.Show();
            }
            else if (cb_thongkeCommand.SelectedIndex == 1)
            {
                this.pn_thongke.Hide();
                this.pn_thongke_kieu2.Show();
                this.pn_thongke_kieu1.Hide();
            }
            else
            {
                this.pn_thongke.Show();
                this.pn_thongke_kieu2.Hide();
                this.pn_thongke_kieu1.Hide();
            }
        }
        private void OnRunReportClick(object sender, System.EventArgs e)
        {
            BuildYearlyReport();
        }
        private void OnSecondActionClick(object sender, System.EventArgs e)
        {
            BuildMonthlyReport();
        }
        /// <summary>
        /// Rebuilds the profit report from the current picker and search values.
        /// </summary>
        private void OnThirdActionClick(object sender, System.EventArgs e)
        {
            BuildProfitReport();
        }
        /// <summary>
        /// btnStat2 and lblStat2 swap visibility here and in OnCollapsePanelClick, so only one of
        /// the pair shows at a time.
        /// </summary>
        private void OnExpandPanelClick(object sender, MouseEventArgs e)
        {
            btnStat2.Show();
            lblStat2.Hide();
        }
        /// <summary>
        /// The permission flag gates the screen. When allowed, it selects sub-tab 2 and disables
        /// its own button so it cannot be re-entered while active.
        /// </summary>
        private void OnProfitStatisticsClick(object sender, EventArgs e)
        {
            if (bool_ManHinh_ThongKe_LoiNhuan == false)
            {
                ShowMessageDialog("", "", "", "", "", "", "Bạn không thể truy cập.", 450, 147, false);
            }
            else
            {
                this.currentMode = 0;
                this.tabSub.SelectedIndex = 2;
                this.btnStat2.Enabled = false;
                this.lblPanelOn.Enabled = true;
                this.btnStat1.Enabled = true;
                this.lblStat2.Hide();
                this.lblPanelOff.Show();
                this.lblStat1.Show();
            }
        }
        private void OnCollapsePanelClick(object sender, EventArgs e)
        {
            lblStat2.Show();
            btnStat2.Hide();
        }
        private void OnPanelPaintBorder(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel WhiteSmoke border around the panel's client area on each paint.
            ControlPaint.DrawBorder(e.Graphics, btnStat2.ClientRectangle, Color.WhiteSmoke, ButtonBorderStyle.Solid);
        }
        private void OnExpandSecondPanelClick(object sender, MouseEventArgs e)
        {
            labelSalesMainActive.Show();
            labelSalesMain.Hide();
        }
        /// <summary>
        /// Opens sales tab 0 and disables its own label as the active entry.
        /// </summary>
        private void OnSecondPanelEnterClick(object sender, EventArgs e)
        {
            tabSales.SelectedIndex = 0;
            labelSalesMainActive.Enabled = false;
            label11.Enabled = true;
            this.label30.Enabled = true;
            labelSalesMain.Hide();
            label14.Show();
            label29.Show();
            this.label10.Enabled = true;
            label13.Show();
            // label12 and label15 are enabled or shown only when str_quanlybanhang is non-empty.
            if (str_quanlybanhang != "")
            {
                label12.Enabled = true;
                label15.Show();
            }
            // Puts focus in the sales-history search box so typing can start at once.
            txt_lichsubanhang_timkiem.Select();
        }
        private void OnCollapseSecondPanelClick(object sender, EventArgs e)
        {
            labelSalesMain.Show();
            labelSalesMainActive.Hide();
        }
        private void OnSecondPanelPaintBorder(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, labelSalesMainActive.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }
        private void OnExpandThirdPanelClick(object sender, MouseEventArgs e)
        {
            label12.Show();
            label15.Hide();
        }
        /// <summary>
        /// Opens sales tab 1, re-enables the first entry and moves focus to the edited-staff combo
        /// box.
        /// </summary>
        private void OnThirdPanelSelectClick(object sender, EventArgs e)
        {
            tabSales.SelectedIndex = 1;
            labelSalesMainActive.Enabled = true;
            label12.Enabled = false;
            label11.Enabled = true;
            this.label30.Enabled = true;
            labelSalesMain.Show();
            label15.Hide();
            label14.Show();
            label29.Show();
            this.label10.Enabled = true;
            label13.Show();
            cb_dsnhanvien_dachinhsua.Select();
        }
        private void OnCollapseThirdPanelClick(object sender, EventArgs e)
        {
            label15.Show();
            label12.Hide();
        }
        private void OnThirdPanelPaintBorder(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, label12.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }
    }
}
