/*
 * Loads a saved sales or import document into the edit form and reformats numeric text boxes.
 * OnFormLoad sets visibility and layout from role flags on Form1, builds the columns of
 * DisplayTable, dataTableDetails, OrderGrid and ItemGrid, and opens the data connection. It then
 * fills the combo boxes, reads the header row and its customer, and splits the stored item string
 * into groups of seven fields that become ItemGrid rows. The connection is closed before
 * canCalculate is set, and searchKeyword is built from the loaded header fields.
 * RestrictToNumericKey filters key presses, while FormatMoneyText and TrimLeadingZeros rewrite a
 * box's text with group separators.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Drawing.Printing;
using System.Data;
using Quanlybanhang;
using System.Media;
using System.Management;
using Microsoft.Reporting.WinForms;
namespace Quanlybanhang
{
    public partial class CapNhatDonHang : Form
    { 
        private void OnFormLoad(object sender, EventArgs e)
        {
            if (!Form1.bool_NhanVienBanHang)
            {
                comboBoxUnit.Enabled = false;
                comboBoxUnit.Hide();
            }
            // The payment method combo is hidden for these two role strings; its selected index is
            // still set near the end of the load.
            if (Form1.str_quanlybanhang == "Quản Lý Bán Hàng" || Form1.str_quanlybanhang == "Thu Ngân")
            {
                comboBoxPaymentMethod.Hide();
            }
            DisplayTable.Columns.Add("mã hàng");
            DisplayTable.Columns.Add("mã kho");
            DisplayTable.Columns.Add("số lượng");
            DisplayTable.Columns.Add("thành tiền");
            DisplayTable.Columns.Add("khách hàng");
            dataTableDetails.Columns.Add("khách hàng");
            dataTableDetails.Columns.Add("số tiền nợ");

            // Add returns the new column index, but the code below refers to columns by literal
            // index, so the order of these Add calls fixes what index 1 and 2 mean.
            int col_mahang, col_soluong, col_dongia;
            col_mahang = OrderGrid.Columns.Add("mã kho", "mã kho");//0
            col_dongia = OrderGrid.Columns.Add("đơn giá", "đơn giá");//1
            col_soluong = OrderGrid.Columns.Add("số lượng", "số lượng");//2
            OrderGrid.Columns[1].FillWeight = 50;
            OrderGrid.Columns[2].FillWeight = 20;
            OrderGrid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            OrderGrid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            OrderGrid.Columns[2].DefaultCellStyle.Format = "n0"; //định dạng cách phần cách hàng nghìn (ENGLISH)
            OrderGrid.Columns[1].Visible = false;

            int col_makho, col_tenkho, col_diadiem, col_sldangban, col_luu;
            // ItemGrid gets seven columns in this order. The Rows.Add calls in the item loop pass
            // values by position, so reordering these lines changes which value lands under which
            // header.
            col_makho = ItemGrid.Columns.Add("mã hàng", "mã hàng"); //0
            col_tenkho = ItemGrid.Columns.Add("tên hàng", "tên hàng"); //1
            col_soluong = ItemGrid.Columns.Add("số lượng", "số lượng"); //2
            col_dongia = ItemGrid.Columns.Add("đơn giá", "đơn giá"); //3
            col_diadiem = ItemGrid.Columns.Add("thành tiền", "thành tiền"); //4
            col_sldangban = ItemGrid.Columns.Add("stt", "stt"); //5
            col_luu = ItemGrid.Columns.Add("mã kho", "mã kho"); //6

            ItemGrid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ItemGrid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ItemGrid.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            ItemGrid.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            ItemGrid.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ItemGrid.Columns[1].Visible = false;
            ItemGrid.Columns[5].Visible = false;
            ItemGrid.Columns[0].FillWeight = 200;
            ItemGrid.Columns[2].FillWeight = 50;
            ItemGrid.Columns[6].FillWeight = 50;

            // isImport picks which price-edit permission flag applies: bool_chinhsuadongia for
            // sales, bool_chinhsuadongia_NhapHang for imports.
            if (!isImport)
            {
                // The cashier layout hides the search and quantity inputs and moves the remaining
                // controls to fixed pixel positions so the grid can start higher.
                if (Form1.str_quanlybanhang == "Thu Ngân")
                {
                    labelDetails.Hide();
                    labelSearch.Hide();
                    labelQuantity.Hide();
                    textBoxPrice.Hide();
                    searchTextBox.Hide();
                    textBoxQuantity.Hide();
                    labelOrderCode.Location = new Point(-1, 8);
                    labelCustomerName.Location = new Point(274, 8);
                    textBoxOrderCode.Location = new Point(69, 3);
                    textBoxCustomerName.Location = new Point(314, 3);
                    labelNote.Location = new Point(-1, 42);
                    labelTotal.Location = new Point(114, 42);
                    PromotionLabel.Location = new Point(302, 43);
                    priceTextBox2.Location = new Point(32, 38);
                    comboBoxStatus.Location = new Point(32, 38);
                    priceTextBox.Location = new Point(182, 38);
                    PromotionTextBox.Location = new Point(356, 38);
                    ActionButton.Location = new Point(442, 37);
                    ItemGrid.Location = new Point(3, 71);
                    ItemGrid.Size = new Size(513, 329);
                }
                if (!Form1.bool_chinhsuadongia)
                {
                    priceTextBox.ReadOnly = true;
                    priceTextBox.BackColor = SystemColors.Control;
                }
            }
            else
            {
                if (!Form1.bool_chinhsuadongia_NhapHang)
                {
                    priceTextBox.ReadOnly = true;
                    priceTextBox.BackColor = SystemColors.Control;
                }
            }
            UpdatePromotionVisibility();
            // The connection stays open for every query until CloseConnection near the end of this
            // method.
            dataAccess.OpenConnection();

            int i;
            LoadComboBoxItems();
            LoadOrderRows();

            try
            {
                // User ids fill comboBoxUnit. Any query failure is swallowed and leaves the combo
                // without them. OrderTable is reused here and overwritten by the header query
                // below.
                OrderTable = dataAccess.QueryTable("select id from users");
                for (i = 0; i < OrderTable.Rows.Count; i++)
                {
                    comboBoxUnit.Items.Add(OrderTable.Rows[i][0].ToString());
                }
            }
            catch { }
            
            // LoadProductCombo runs only when the quantity-saving flag for the current mode is
            // set.
            if (!isImport)
            {
                if (Form1.bool_luusoluong)
                    LoadProductCombo();
            }
            else
            {
                if (Form1.bool_luusoluong_NhapHang)
                    LoadProductCombo();
            }

            string[] chuoitachchuoiConvert;
            string chuoilay, txt;
            DataTable dataChec = new DataTable();

            // The table name is suffixed with documentType, so one query serves both document
            // kinds. Doubling apostrophes keeps orderCode inside the quoted literal.
            string noidung_cmd = "select * from BangHoaDon" + documentType + " where Ma = '" + orderCode.Replace("'", "''") + "'";
            OrderTable = new DataTable();
            OrderTable = dataAccess.QueryTable(noidung_cmd);
            // The query needs at least one header row, because Rows[0] throws otherwise. Column 6
            // holds the customer code, inserted unquoted. Further header columns used below are 1
            // (balance), 3, 7 (date), 8 (item list), 10 and 13 (discount data).
            txt = "select Ten,LoaiKhach,DienThoai from KhachHang" + documentType + " where Ma = " + OrderTable.Rows[0][6].ToString();
            dataChec = new DataTable();
            dataChec = dataAccess.QueryTable(txt);
            textBoxPrice.Text = dataChec.Rows[0][0].ToString();
            // The customer's LoaiKhach value becomes priceLevel and must parse as an integer.
            priceLevel = Convert.ToInt32(dataChec.Rows[0][1].ToString());
            textBoxQuantity.Text = dataChec.Rows[0][2].ToString();
            balanceTextBox.Text = FormatCurrency(OrderTable.Rows[0][1].ToString());
            textBoxOrderCode.Text = string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(OrderTable.Rows[0][7].ToString()));
            textBoxCustomerName.Text = orderCode;
            searchTextBox.Text = OrderTable.Rows[0][6].ToString();
            textBoxDate.Text = OrderTable.Rows[0][10].ToString();
            unitName = OrderTable.Rows[0][13].ToString();
            comboBoxUnit.Text = OrderTable.Rows[0][3].ToString();
            double Tong = 0, sotien = 0;
            string mahang = "", tenhang = "", soluong = "", dongia = "", thanhtien = "";
            oldCustomerCode = OrderTable.Rows[0][8].ToString();
            // Column 8 stores every item joined by "---->". Each item is seven consecutive fields:
            // a leading amount or flag, code, name, unit price, quantity, one further value and a
            // note. The loop steps by seven, so the field count must be a multiple of seven, or
            // the i + 1 to i + 6 lookups run past the array.
            chuoitachchuoiConvert = oldCustomerCode.Split(new[] { "---->" }, StringSplitOptions.None);
            for (i = 0; i < chuoitachchuoiConvert.Length; i += 7)
            {
                try
                {
                    // sotien is reset for each item. If the first field does not parse after
                    // commas are removed, it stays 0.
                    sotien = 0;
                    sotien = Convert.ToDouble(chuoitachchuoiConvert[i].ToString().Replace(",", ""));
                }
                catch { }
                chuoitachchuoiConvert[i].ToString();
                mahang = chuoitachchuoiConvert[i + 1].ToString();
                // productName2 accumulates every item code, each prefixed with a pooled string.
                productName2 = productName2 + Resources.StringPool.ReadString(1964) + mahang;
                tenhang = chuoitachchuoiConvert[i + 2].ToString();
                dongia = chuoitachchuoiConvert[i + 3].ToString().Replace(",", "");
                soluong = chuoitachchuoiConvert[i + 4].ToString().Replace(",", "");
                chuoilay = chuoitachchuoiConvert[i + 5].ToString().Replace(",", "");
                productNote = chuoitachchuoiConvert[i + 6].ToString().Replace(",", "");
                try
                {
                    // Quantity goes through ToInt64, so a fractional quantity such as "2.5" fails
                    // and the line total becomes 0. For example, price "5000" and quantity "3"
                    // give Tong = 15000.
                    Tong = Convert.ToDouble(dongia) * Convert.ToInt64(soluong);
                }
                catch
                {
                    Tong = 0;
                }
                try
                {
                    dongia = FormatAmount(dongia);
                }
                catch { }
                try
                {
                    soluong = FormatCurrency(soluong);
                }
                catch { }
                try
                {
                    thanhtien = FormatCurrency(Tong.ToString());
                }
                catch { }

                // rowFound is reset for each item, so after the loop it reflects only the last
                // item.
                rowFound = false;
                // A leading field of "0" leaves the last column blank. Any other value is shown
                // there and sets rowFound, which later reveals the promotion controls and grid
                // column 6.
                if (chuoitachchuoiConvert[i].ToString() == "0")
                {
                    ItemGrid.Rows.Add(mahang, tenhang, dongia, soluong, thanhtien, productNote, "");
                }
                else
                {
                    ItemGrid.Rows.Add(mahang, tenhang, dongia, soluong, thanhtien, productNote, chuoitachchuoiConvert[i].ToString());
                    rowFound = true;
                }
                try
                {
                    // The unit price, already passed through FormatAmount, is stripped of commas
                    // and added to the leading amount. A first field of 2000 and a price of
                    // "5,000" give 7000. If the parse fails, sotien keeps the leading amount
                    // alone.
                    sotien += Convert.ToDouble(dongia.Replace(",", ""));
                }
                catch
                {

                }
                dataTableDetails.Rows.Add(mahang, sotien);
            }
            
            if (unitName != "")
            {
                try
                {
                    // The stored discount data is '#'-separated: [0] is an index into
                    // comboBoxEmployee, [1] is shown with "%" appended, [2] is the discount and
                    // [3] is the original amount. A missing part or a bad index stops the
                    // remaining assignments silently, and the earlier ones stay.
                    string[] makho_tenkho = unitName.Split(new[] { "#" }, StringSplitOptions.None);
                    comboBoxEmployee.SelectedIndex = Convert.ToInt32(makho_tenkho[0].ToString());
                    comboBoxCustomer.Text = makho_tenkho[1].ToString() + "%";
                    discountTextBox.Text = makho_tenkho[2].ToString();
                    originalAmountTextBox.Text = makho_tenkho[3].ToString();
                }
                catch { }
            }
            else
            {
                // An empty documentType means a sales document. When discounts are not permitted
                // for the mode, the grid grows 65 px and the footer moves down and shrinks by the
                // same 65 px to take the freed space.
                if (documentType == "")
                {
                    if (!Form1.bool_ChietKhau_BanHang)
                    {
                        ItemGrid.Size = new Size(ItemGrid.Size.Width, ItemGrid.Size.Height + 65);
                        labelDate.Location = new Point(labelDate.Location.X, labelDate.Location.Y + 65);
                        textBoxDate.Location = new Point(textBoxDate.Location.X, textBoxDate.Location.Y + 65);
                        panelFooter.Location = new Point(panelFooter.Location.X, panelFooter.Location.Y + 65);
                        panelFooter.Size = new Size(panelFooter.Size.Width, panelFooter.Size.Height - 65);

                    }
                }
                else
                {
                    if (!Form1.bool_ChietKhau_NhapHang)
                    {
                        ItemGrid.Size = new Size(ItemGrid.Size.Width, ItemGrid.Size.Height + 65);
                        labelDate.Location = new Point(labelDate.Location.X, labelDate.Location.Y + 65);
                        textBoxDate.Location = new Point(textBoxDate.Location.X, textBoxDate.Location.Y + 65);
                        panelFooter.Location = new Point(panelFooter.Location.X, panelFooter.Location.Y + 65);
                        panelFooter.Size = new Size(panelFooter.Size.Width, panelFooter.Size.Height - 65);

                    }
                }

                // Without stored discount data, the original amount is simply the loaded balance.
                originalAmountTextBox.Text = this.balanceTextBox.Text;
            }
            try
            {
                // CurrentRow is null when the grid has no rows. The resulting exception is caught,
                // so an empty order still loads.
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch
            {

            }
            
            try
            {
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch
            {

            }
            
            // An orderType of "0" selects payment option 0 and leaves it editable. Any other value
            // selects option 1 and locks the combo.
            if (orderType == "0")
            {
                comboBoxPaymentMethod.SelectedIndex = 0;
            }
            else
            {
                comboBoxPaymentMethod.SelectedIndex = 1;
                comboBoxPaymentMethod.Enabled = false;
            }

            dataAccess.CloseConnection();
            // canCalculate is set only after every field above has been filled.
            canCalculate = true;

            if (rowFound)
            {
                PromotionTextBox.Show();
                PromotionLabel.Show();
                ActionButton.Location = new Point(442, 124);
                ItemGrid.Columns[6].Visible = true;

            }
            // An empty unitName becomes "#". Otherwise each run of six underscores is replaced by
            // a space and five underscores.
            if (unitName == "")
            {
                unitName = "#";
            }
            else
            {
                unitName = unitName.Replace("______", " _____");
            }
            // searchKeyword joins the order code, customer name, date box and balance with
            // underscore separators.
            searchKeyword = textBoxCustomerName.Text + " _____" + textBoxPrice.Text + " _____" + textBoxOrderCode.Text + "____" + balanceTextBox.Text;
        }

        /// <summary>
        /// The control characters listed in re are let through unchanged. Any other key is accepted
        /// only when its single character parses as a double, which allows digits and blocks
        /// letters and signs.
        /// </summary>
        private void RestrictToNumericKey(object sender, KeyPressEventArgs e)
        {
            var box = (TextBox)sender;
            double number = 0;
            string s = e.KeyChar.ToString();
            int[] re = new[] { 3, 8, 22, 24 };
            foreach (int i in re)
            {
                if (e.KeyChar.Equals(Convert.ToChar(i)))
                {
                    return;
                }
            }

            // A lone "." does not parse, so it is tested as ".0" when the box has no dot after its
            // first character. Once a dot sits later in the text, another "." is rejected.
            if (s == ".")
            {
                if (box.Text.IndexOf(".") <= 0)
                    s += "0";
            }
            e.Handled = !double.TryParse(s, out number);
        }

        /// <summary>
        /// Text with exactly one dot and at least one digit after it is reformatted with 1, 2 or 3
        /// decimals, matching the typed decimals and capped at three. For example, "1234.5" uses
        /// n1. A trailing dot is left alone so typing can continue. itemNames is overwritten as
        /// scratch space.
        /// </summary>
        private void FormatMoneyText(TextBox textBox)
        {
            if (textBox.Text.Contains("."))
            {
                if (textBox.Text[textBox.Text.Length - 1] != '.' && textBox.Text.Split('.').Length == 2)
                {
                    this.itemNames = textBox.Text.Split('.');
                    if (this.itemNames[1].Length == 1)
                    {
                        textBox.Text = string.Format("{0:n1}", double.Parse(textBox.Text));
                    }
                    else if (this.itemNames[1].Length == 2)
                    {
                        textBox.Text = string.Format("{0:n2}", double.Parse(textBox.Text));
                    }
                    else
                    {
                        textBox.Text = string.Format("{0:n3}", double.Parse(textBox.Text));
                    }
                }
            }
            else
            {
                try
                {
                    // Leading zeros are removed one at a time, but a single "0" is kept. Empty
                    // text makes Text[0] throw, and the catch leaves the box unchanged.
                    while (textBox.Text[0] == '0' && textBox.Text.Length > 1)
                    {
                        textBox.Text = textBox.Text.Remove(0, 1);
                    }
                    //vòng lặp để xóa số 0 đầu

                    if (textBox.Text.Length > 3)
                    {
                        // Only text longer than three characters is grouped, and text that already
                        // has separators is parsed again. "12345" becomes "12,345" under a
                        // comma-grouping culture.
                        textBox.Text = string.Format("{0:n0}", decimal.Parse(textBox.Text));
                    }
                }
                catch
                {
                }
            }
            // Assigning Text resets the caret, so it is moved to the end for continued typing.
            textBox.SelectionStart = textBox.Text.Length;
        }

        /// <summary>
        /// This repeats the no-dot branch of FormatMoneyText, but moves the caret only when the
        /// text was regrouped. For example, "0012345" becomes "12345" and then "12,345". Short or
        /// zero-only inputs are just trimmed.
        /// </summary>
        private void TrimLeadingZeros(TextBox textBox)
        {
        try
        {
            while (textBox.Text[0] == '0' && textBox.Text.Length > 1)
            {
                textBox.Text = textBox.Text.Remove(0, 1);
            }
            //vòng lặp để xóa số 0 đầu

            if (textBox.Text.Length > 3)
            {
                textBox.Text = string.Format("{0:n0}", decimal.Parse(textBox.Text));
                textBox.SelectionStart = textBox.Text.Length;
            }
        }
        catch
        {
        }
        }
    }
}
