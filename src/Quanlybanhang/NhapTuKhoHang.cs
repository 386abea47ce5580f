/*
 * Runs a modal form for building a stock document in one of four modes. The user picks products
 * from a searchable catalog grid into an order grid with quantities. Saving writes one
 * PhieuNhapHang record and adjusts Hanghoa stock columns. Modes 0 and 2 insert a new record
 * (LoaiPhieu '0' or '1'). Modes 1 and 3 load an existing record by its SoChungTu, allow editing,
 * then rewrite it and reverse the stock effect of its original lines. Load fills the catalog into
 * both the grid and the in-memory tblCheck table, which tim_hanghoa filters; most methods share
 * form-level scratch fields such as tbl, str, kt and lan.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace Quanlybanhang
{
    public partial class NhapTuKhoHang : Form
    {
        #region KHAI BÁO BIẾN TOÀN CỤC
        /// <summary>
        /// Message and hit-test codes sent by pictureBox1_MouseDown so that dragging that picture
        /// moves the window as if its title bar were being dragged.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        /// <summary>
        /// Win32 imports used together: ReleaseCapture drops the mouse capture the control took on
        /// mouse down, then SendMessage hands the press to the window's caption handling.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        #region PHUONG THUC
        /// <summary>
        /// Modes 1 and 3 read str_madonhang during Load, so they need the other constructor; with
        /// this one it stays an empty string.
        /// </summary>
        public NhapTuKhoHang(int int_so)
        {
            InitializeComponent();
            this.mode = int_so;
        }
        /// <summary>
        /// Used for modes 1 and 3: madonhang is the SoChungTu of the PhieuNhapHang record that Load
        /// reads and sanpham later rewrites.
        /// </summary>
        public NhapTuKhoHang(int int_so,string madonhang)
        {
            InitializeComponent();
            this.mode = int_so;
            this.str_madonhang = madonhang;
        }
        #endregion
        #region KHAI BÁO BIẾN
        /// <summary>
        /// Shared data access object; Load and sanpham open its connection before their queries and
        /// close it before they finish.
        /// </summary>
        Resources.OleDbDataAccessBase DataAccess = new Resources.OleDbDataAccessBase();
        /// <summary>
        /// Scratch result table reused by nearly every query in the form; its contents are only
        /// meaningful until the next query replaces them.
        /// </summary>
        DataTable tbl;
        /// <summary>
        /// Selects behaviour throughout: 0 and 2 create a document, 1 and 3 edit one; 0 and 1 move
        /// quantity out of SoLuong into SoLuongGiu, 2 and 3 move it back, and 2 and 3 also retitle
        /// the form and load different catalog columns.
        /// </summary>
        int mode;
        /// <summary>
        /// Price of the catalog row being loaded, converted to double only so it can be reformatted
        /// as display text.
        /// </summary>
        double giatien;
        /// <summary>
        /// Holds the alternating code/quantity parts split from the saved list in Load, and the
        /// five pieces joined per line in sanpham.
        /// </summary>
        string[] sub_str;
        /// <summary>
        /// In modes 1 and 3, the change for a line that was already in the loaded document: new
        /// quantity minus original quantity.
        /// </summary>
        Int64 count;
        /// <summary>
        /// Found flag for the lookup loops; each loop resets it to false before searching.
        /// </summary>
        bool kt;
        /// <summary>
        /// Stock on hand (Hanghoa.SoLuong) read for the order line being checked in sanpham.
        /// </summary>
        Int64 int_soluongcu;
        /// <summary>
        /// Quantity built by the double-click handlers: the product's existing quantity in the
        /// order grid plus one.
        /// </summary>
        Int64 int_soluongmoi;
        /// <summary>
        /// Shared scratch string: SQL text in Load and sanpham, and the chosen product code in
        /// nhap_Mahang_tam.
        /// </summary>
        string str = "";
        /// <summary>
        /// SoChungTu of the document being edited; empty for new documents.
        /// </summary>
        string str_madonhang = "";
        /// <summary>
        /// In-memory copy of the catalog used for searching; by position its columns hold code,
        /// name or unit, price text, lowercase search key and group, whatever their header names
        /// say.
        /// </summary>
        DataTable tblCheck = new DataTable();
        /// <summary>
        /// Quantity text of one loaded line after conver_string2 formatting.
        /// </summary>
        string str_gia = "";
        /// <summary>
        /// Product code of one loaded line in Load.
        /// </summary>
        string manhomhang = "";
        /// <summary>
        /// SoBan number for a new document: set by conver_decimal, then written by the insert in
        /// sanpham; it falls back to 1.
        /// </summary>
        int lan = 1;
        /// <summary>
        /// Original lines of the edited document (code, quantity text), kept unchanged so sanpham
        /// can compare against them and reverse their stock effect.
        /// </summary>
        DataTable tblhanghoadc = new DataTable();
        #endregion
        #endregion
        #region HAM
        /// <summary>
        /// Shows the ThongBao dialog modally and returns Form1.bool_ok as it stands after the
        /// dialog closes. The flag is cleared first, so unless the dialog sets it the result is
        /// false; callers asking a question treat true as permission to continue.
        /// </summary>
        private bool ShowMessageDialog(string message, string line2, string line3, string line4, string line5, string button1Text, string button2Text, int width, int height, bool isQuestion)
        {
            Form1.bool_ok = false;
            ThongBao frm = new ThongBao(message, line2, line3, line4, line5, button1Text, button2Text, width, height, isQuestion);
            frm.ShowDialog();
            return (Form1.bool_ok);
        }
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null gives an empty string.
        /// </summary>
        private string chuan_sql(string str_giatri)
        {
            if (str_giatri == null)
                return "";
            return str_giatri.Replace("'", "''");
        }
        /// <summary>
        /// Adds digit grouping to number text longer than three characters, e.g. 1000 becomes 1,000
        /// or 1.000 depending on the current culture. Shorter text, and text that fails to parse as
        /// a decimal, comes back unchanged.
        /// </summary>
        private string conver_string(string str1)
        {
            try
            {
                if (str1.Length > 3)
                {
                    str1 = String.Format("{0:#,#}", decimal.Parse(str1));
                }
            }
            catch { }
            return str1;
        }
        /// <summary>
        /// Fills the group filter: index 0 is the catch-all entry that tim_hanghoa treats as no
        /// filter, followed by each NhomHang name in query order. A failed query leaves only the
        /// catch-all entry.
        /// </summary>
        private void init_cbGuiHang()
        {
            cbGuiHang.Items.Clear();
            cbGuiHang.Items.Add("Tất Cả");
            try
            {
                tbl = DataAccess.QueryTable("SELECT Ten FROM NhomHang");
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    cbGuiHang.Items.Add(tbl.Rows[i][0].ToString());
                }
            }
            catch { }
            try
            {
                // Selecting the first entry makes the catalog start unfiltered.
                cbGuiHang.SelectedIndex = 0;
            }
            catch { }
        }
        /// <summary>
        /// Loads every Hanghoa row not marked 'da xoa' into the catalog grid and, row for row, into
        /// tblCheck, so later searches rebuild the grid from tblCheck without querying again. Modes
        /// 0 and 1 read full rows by column position; modes 2 and 3 read a narrower column list and
        /// show DonViTinh in the second column. A failure ends the loop silently, keeping the rows
        /// already added.
        /// </summary>
        private void init_datagrid_hanghoa()
        {
            if (mode == 0 || mode == 1)
            {
                try
                {
                    // Cleared first so a repeated load doesn't leave duplicate search entries.
                    tblCheck.Rows.Clear();
                    tbl = DataAccess.QueryTable("select * from Hanghoa where An_MatHang<>'da xoa' order by Ma asc");
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        // Column 7 of the full row supplies the price shown in the third grid
                        // column.
                        giatien = Convert.ToDouble(tbl.Rows[i][7].ToString());
                        datagrid_hanghoa.Rows.Add(tbl.Rows[i][0].ToString(), tbl.Rows[i][1].ToString(), conver_string2(giatien.ToString()));
                        // Search key for modes 0 and 1: columns 6 and 12 of the row, lowercased
                        // and joined with '@'; column 10 becomes the group value compared with the
                        // filter.
                        tblCheck.Rows.Add(tbl.Rows[i][0].ToString(), tbl.Rows[i][1].ToString(), conver_string2(giatien.ToString()), tbl.Rows[i][6].ToString().ToLower() + "@" + tbl.Rows[i][12].ToString().ToLower(), tbl.Rows[i][10].ToString());
                    }
                }
                catch { }
            }
            else
            {
                try
                {
                    tblCheck.Rows.Clear();
                    tbl = DataAccess.QueryTable("SELECT Ma,GiaBan1,Nhom,Anh,Barcode,GhiChu,Ten_KhongDau,DonViTinh FROM Hanghoa WHERE An_MatHang != 'da xoa'");
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        // GiaBan1 is the price in this column list.
                        giatien = Convert.ToDouble(tbl.Rows[i][1].ToString());
                        datagrid_hanghoa.Rows.Add(tbl.Rows[i][0].ToString(), tbl.Rows[i][7].ToString(), conver_string2(giatien.ToString()));
                        // Search key for modes 2 and 3: the code with accents stripped by Nhap and
                        // Ten_KhongDau, both lowercased and joined with '@'; Nhom becomes the
                        // group value.
                        tblCheck.Rows.Add(tbl.Rows[i][0].ToString(), tbl.Rows[i][7].ToString(), conver_string2(giatien.ToString()), Nhap(tbl.Rows[i][0].ToString()).ToLower() + "@" + tbl.Rows[i][6].ToString().ToLower(), tbl.Rows[i][2].ToString());
                    }
                }
                catch { }
            }
            // Starts with no row highlighted, so nhap_Mahang_tam doesn't pick a product the user
            // never chose; an empty grid has a null CurrentRow, which the catch absorbs.
            try
            {
                datagrid_hanghoa.ClearSelection();
                datagrid_hanghoa.CurrentRow.Selected = false;
            }
            catch
            { }
        }
        /// <summary>
        /// Intercepts shortcuts on 0x100, the Windows key-down message: Ctrl+L saves through
        /// sanpham and Ctrl+T moves to the search box, each returning true so the key stops here.
        /// Any other key returns false without calling the base implementation.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((msg.Msg == 0x100) && ((keyData == (Keys.L | Keys.Control))))
            {
                sanpham();
                return true;
            }
            if ((msg.Msg == 0x100) && ((keyData == (Keys.T | Keys.Control))))
            {
                txt_tim.Focus();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Formats number text for display. Text containing ".00" is parsed as a double and shown
        /// grouped with a ' Đ' suffix; otherwise leading zeros are stripped and text over three
        /// characters is regrouped. Example: "0025000" loses its zeros to "25000", then becomes
        /// 25,000 with the culture's separator. Empty text is returned as is.
        /// </summary>
        private string conver_string2(string str_phantich1)
        {
            if (str_phantich1.Contains(".00"))
            {
                str_phantich1 = String.Format("{0:#,#} Đ", double.Parse(str_phantich1));
            }
            else
            {
                try
                {
                    // The length check keeps a lone "0" from being stripped to nothing.
                    while (str_phantich1[0] == '0' && str_phantich1.Length > 1)
                        str_phantich1 = str_phantich1.Remove(0, 1);
                    if (str_phantich1.Length > 3)
                    {
                        str_phantich1 = String.Format("{0:#,#}", decimal.Parse(str_phantich1));
                    }
                }
                catch { }
            }
            return str_phantich1;
        } 
        /// <summary>
        /// Builds the form: retitles it for modes 2 and 3, defines the columns of tblCheck and both
        /// grids, then, with the connection open, loads the edited document's lines (modes 1 and
        /// 3), the group filter and the catalog. Columns must exist before any rows are added,
        /// which fixes this order.
        /// </summary>
        private void MainScreen_Load(object sender, EventArgs e)
        {
            if (mode == 2 || mode == 3)
            {
                this.Text = "Kiểm kho hàng";
                label_banhang.Text = "Kiểm kho hàng";
            }
            // tblCheck columns are read by index only: 0 code, 1 name or unit, 2 price text, 3
            // search key, 4 group.
            tblCheck.Columns.Add("Ten");
            tblCheck.Columns.Add("Gia");
            tblCheck.Columns.Add("So");
            tblCheck.Columns.Add("Ma");
            tblCheck.Columns.Add("DonViTinh");
            // Catalog grid: code, a hidden second column and price; the code column's width also
            // sets the search box width.
            datagrid_hanghoa.Columns.Add("Ma", "Ma");
            datagrid_hanghoa.Columns.Add("Tên", "Tên");
            datagrid_hanghoa.Columns.Add("Số", "Số");
            datagrid_hanghoa.Columns[1].FillWeight = 50;
            datagrid_hanghoa.Columns[2].FillWeight = 50;
            datagrid_hanghoa.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            datagrid_hanghoa.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            datagrid_hanghoa.Columns[1].Visible = false;
            // Order grid: product code in column 0 and quantity text in column 1; sanpham and the
            // double-click handlers read these positions.
            datagrid_donhang.Columns.Add("Tên", "Tên");
            datagrid_donhang.Columns.Add("Số", "Số");
            datagrid_donhang.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            datagrid_donhang.Columns[0].FillWeight = 200;
            datagrid_donhang.Columns[1].FillWeight = 50;
            DataAccess.OpenConnection();
            // Editing modes load the saved lines of the document named by str_madonhang, using its
            // first result row. GhiChu goes back into txt_thanhtien, and StrArr_HangHoaDieuChinh
            // is split on the separator from Resources.StringPool.ReadString(1856) into
            // alternating code and quantity parts.
            if (mode == 1 || mode == 3)
            {
                tblhanghoadc.Columns.Add("Ma");
                tblhanghoadc.Columns.Add("Số");
                str = "Select StrArr_HangHoaDieuChinh , GhiChu from PhieuNhapHang  WHERE SoChungTu ='" + chuan_sql(str_madonhang) + "'";
                tbl = DataAccess.QueryTable(str);
                txt_thanhtien.Text = tbl.Rows[0][1].ToString();
                sub_str = tbl.Rows[0][0].ToString().Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                // Steps in pairs: parts A, 2, B, 5 give rows (A, 2) and (B, 5), so the stored
                // string must hold an even number of parts. Each pair goes into both the visible
                // order grid and tblhanghoadc, which keeps the original quantities.
                for (int i = 0; i < sub_str.Length; i += 2)
                {
                    manhomhang = sub_str[i].ToString();
                    str_gia = sub_str[i + 1].ToString();
                    str_gia = conver_string2(str_gia);
                    datagrid_donhang.Rows.Add(manhomhang, str_gia);
                    tblhanghoadc.Rows.Add(manhomhang, str_gia);
                }
            }
            // The filter list and catalog load after the document lines, while the connection is
            // still open.
            init_cbGuiHang();
            init_datagrid_hanghoa();
            // Leaves the order grid without a highlighted row so nhap_Mahang_tam won't treat its
            // first row as chosen.
            try
            {
                datagrid_donhang.ClearSelection();
                datagrid_donhang.CurrentRow.Selected = false;
            }
            catch
            { }
            try
            {
                datagrid_donhang.ClearSelection();
                datagrid_donhang.CurrentRow.Selected = false;
            }
            catch { }
            DataAccess.CloseConnection();
        }
        /// <summary>
        /// Live-formats a numeric text box: strips leading zeros and regroups digits once the text
        /// exceeds three characters, then puts the caret at the end so typing continues after the
        /// last digit. Empty text throws on the first-character check and is left as is by the
        /// catch.
        /// </summary>
        private void so_number(TextBox txt_canceltouch)
        {
            try
            {
                while (txt_canceltouch.Text[0] == '0' && txt_canceltouch.Text.Length > 1)
                {
                    txt_canceltouch.Text = txt_canceltouch.Text.Remove(0, 1);
                }
                if (txt_canceltouch.Text.Length > 3)
                {
                    txt_canceltouch.Text = String.Format("{0:#,#}", decimal.Parse(txt_canceltouch.Text));
                    txt_canceltouch.SelectionStart = txt_canceltouch.Text.Length;
                }
            }
            catch { }
        }
        #endregion
        #region NUT LENH
        private void cancel_button_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Clicking the catalog drops any highlight in the order grid, so nhap_Mahang_tam falls
        /// through to the catalog row that was clicked.
        /// </summary>
        private void datagrid_hanghoa_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                datagrid_donhang.ClearSelection();
                datagrid_donhang.CurrentRow.Selected = false;
            }
            catch { }
        }
        /// <summary>
        /// Adds one unit of the double-clicked catalog product to the order grid. The first loop
        /// reads the product's current quantity, dropping '.' separators before parsing; an
        /// unlisted product keeps 0. Example: a listed 999 becomes 1000 and is written back as
        /// 1,000 or 1.000 by conver_string; an unlisted product is added with 1.
        /// </summary>
        private void datagrid_hanghoa_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int_soluongmoi = 0;
            try
            {
                for (int i = 0; i < datagrid_donhang.Rows.Count; i++)
                {
                    if (datagrid_donhang.Rows[i].Cells[0].Value.ToString() == datagrid_hanghoa.CurrentRow.Cells[0].Value.ToString())
                    {
                        int_soluongmoi = Convert.ToInt64(datagrid_donhang.Rows[i].Cells[1].Value.ToString().Replace(".",""));
                        break;
                    }
                }
            }
            catch
            { }
            int_soluongmoi = int_soluongmoi + 1;
            kt = false;
            for (int i = 0; i < datagrid_donhang.Rows.Count; i++)
            {
                if (datagrid_donhang.Rows[i].Cells[0].Value.ToString() == datagrid_hanghoa.CurrentRow.Cells[0].Value.ToString())
                {
                    kt = true;
                    datagrid_donhang.Rows[i].Cells[1].Value = conver_string(int_soluongmoi.ToString());
                    break;
                }
            }
            if (!kt)
            {
                datagrid_donhang.Rows.Add(datagrid_hanghoa.CurrentRow.Cells[0].Value.ToString(), conver_string(int_soluongmoi.ToString()));
            }
            // Both grids lose their highlight and the quantity box is cleared, so a stale product
            // or quantity isn't reused by the next commit.
            try
            {
                datagrid_donhang.ClearSelection();
                datagrid_donhang.CurrentRow.Selected = false;
            }
            catch
            { }
            try
            {
                datagrid_hanghoa.ClearSelection();
                datagrid_hanghoa.CurrentRow.Selected = false;
            }
            catch { }
            txtDoanhThuThuc.Text = "";
        }
        /// <summary>
        /// Adds one unit to the double-clicked order line with the same lookup-then-update sequence
        /// as the catalog handler; the match is the clicked row itself. Example: 4 becomes 5.
        /// </summary>
        private void datagrid_donhang_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int_soluongmoi = 0;
            try
            {
                for (int i = 0; i < datagrid_donhang.Rows.Count; i++)
                {
                    if (datagrid_donhang.Rows[i].Cells[0].Value.ToString() == datagrid_donhang.CurrentRow.Cells[0].Value.ToString())
                    {
                        int_soluongmoi = Convert.ToInt64(datagrid_donhang.Rows[i].Cells[1].Value.ToString().Replace(".", ""));
                        break;
                    }
                }
            }
            catch
            { }
            int_soluongmoi = int_soluongmoi + 1;
            kt = false;
            for (int i = 0; i < datagrid_donhang.Rows.Count; i++)
            {
                if (datagrid_donhang.Rows[i].Cells[0].Value.ToString() == datagrid_donhang.CurrentRow.Cells[0].Value.ToString())
                {
                    kt = true;
                    datagrid_donhang.Rows[i].Cells[1].Value = conver_string(int_soluongmoi.ToString());
                    break;
                }
            }
            if (!kt)
            {
                datagrid_donhang.Rows.Add(datagrid_donhang.CurrentRow.Cells[0].Value.ToString(), conver_string(int_soluongmoi.ToString()));
            }
            try
            {
                datagrid_donhang.ClearSelection();
                datagrid_donhang.CurrentRow.Selected = false;
            }
            catch
            { }
            try
            {
                datagrid_hanghoa.ClearSelection();
                datagrid_hanghoa.CurrentRow.Selected = false;
            }
            catch { }
            txtDoanhThuThuc.Text = "";
        }
        /// <summary>
        /// Sets the chosen product's quantity to the text in txtDoanhThuThuc, replacing rather than
        /// adding to any existing quantity. The product comes from the highlighted order row first,
        /// otherwise the highlighted catalog row, which is why other handlers clear highlights.
        /// With no highlighted row, or an empty or "0" quantity, nothing changes; otherwise the box
        /// is cleared and the search text is selected for the next search.
        /// </summary>
        private void nhap_Mahang_tam()
        {
            str = "";
            try
            {
                if (datagrid_donhang.CurrentRow.Selected)
                {
                    str = datagrid_donhang.CurrentRow.Cells[0].Value.ToString();
                }
            }
            catch { }
            if (str == "")
            {
                try
                {
                    if (datagrid_hanghoa.CurrentRow.Selected)
                    {
                        str = datagrid_hanghoa.CurrentRow.Cells[0].Value.ToString();
                    }
                }
                catch { }
            }
            if (str == "")
            {
                ShowMessageDialog("Vui lòng chọn sản phẩm!", "", "", "", "", "", "Đóng", 250, 147, false);
                return;
            }
            // Only the exact texts "0" and empty are refused here.
            if (txtDoanhThuThuc.Text == "0" || txtDoanhThuThuc.Text =="")
            {
                ShowMessageDialog("Vui lòng nhập số lượng!", "", "", "", "", "", "Đóng", 250, 147, false);
                txtDoanhThuThuc.Focus();
                return;
            }
            kt = false;
            for (int i = 0; i < datagrid_donhang.Rows.Count; i++)
            {
                if (datagrid_donhang.Rows[i].Cells[0].Value.ToString() == str)
                {
                    kt = true;
                    // The quantity is stored as displayed, grouping separators included; sanpham
                    // removes '.' before parsing it.
                    datagrid_donhang.Rows[i].Cells[1].Value = txtDoanhThuThuc.Text;
                    break;
                }
            }
            if (!kt)
            {
                datagrid_donhang.Rows.Add(str, txtDoanhThuThuc.Text);
            }
            try
            {
                datagrid_donhang.ClearSelection();
                datagrid_donhang.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                datagrid_hanghoa.ClearSelection();
                datagrid_hanghoa.CurrentRow.Selected = false;
            }
            catch { }
            txtDoanhThuThuc.Text = "";
            txt_tim.Focus();
            txt_tim.SelectAll();
        }
        private void but_nhaphangcu_Click(object sender, System.EventArgs e)
        {
            nhap_Mahang_tam();
        }
        /// <summary>
        /// Selecting an order line clears the catalog highlight and copies the line's quantity into
        /// the box, so editing it and pressing Enter overwrites that line.
        /// </summary>
        private void datagrid_donhang_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                datagrid_hanghoa.ClearSelection();
                datagrid_hanghoa.CurrentRow.Selected = false;
            }
            catch { }
            if (datagrid_donhang.CurrentRow != null)
                txtDoanhThuThuc.Text = datagrid_donhang.CurrentRow.Cells[1].Value.ToString();
        }
        /// <summary>
        /// Right-click makes the clicked cell current and highlights its row, so the context menu's
        /// Opening check sees a selected row and the delete item removes that row. Header clicks
        /// give index -1 and end in the catch.
        /// </summary>
        private void datagrid_donhang_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    datagrid_donhang.CurrentCell = datagrid_donhang.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    datagrid_donhang.Rows[e.RowIndex].Selected = true;
                    datagrid_donhang.Focus();
                } 
            }
            catch { }
        }
        /// <summary>
        /// Cancels the menu unless the current order row is highlighted; a null CurrentRow also
        /// cancels, through the catch.
        /// </summary>
        private void contextMenuStrip2_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (!datagrid_donhang.CurrentRow.Selected)
                    e.Cancel = true;
            }
            catch { e.Cancel = true; }
        }
        /// <summary>
        /// Clears the highlight after the menu closes so the row isn't later taken as the chosen
        /// product by nhap_Mahang_tam.
        /// </summary>
        private void contextMenuStrip2_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                datagrid_donhang.ClearSelection();
                datagrid_donhang.CurrentRow.Selected = false;
            }
            catch { }
        }
        /// <summary>
        /// Removes the current order line; the menu only opens while that row is highlighted.
        /// </summary>
        private void xóaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            datagrid_donhang.Rows.RemoveAt(datagrid_donhang.CurrentRow.Index);
        }
        /// <summary>
        /// Enter in the quantity box commits the quantity to the chosen product.
        /// </summary>
        private void txtDoanhThuThuc_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                nhap_Mahang_tam();
            }
        }
        /// <summary>
        /// Accepts only digits and Backspace (char 8); every other typed character is discarded.
        /// </summary>
        private void txtDoanhThuThuc_KeyPress(object sender, KeyPressEventArgs e)
        { 
            if (!char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar != (char)8)
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Regroups the digits each time the text changes.
        /// </summary>
        private void txtDoanhThuThuc_TextChanged(object sender, EventArgs e)
        {
            so_number(txtDoanhThuThuc);
        }
        #region DOANH THU
        /// <summary>
        /// Builds the SoChungTu for a new document and sets lan. It asks for today's highest SoBan
        /// in PhieuNhapHang and adds one; the result is the short date text with slashes removed,
        /// then '/', then lan. Example: highest SoBan 4 gives lan 5 and a code ending in "/5". If
        /// the query fails or MAX yields an empty value that Convert.ToInt32 rejects, both fall
        /// back to 1.
        /// </summary>
        private string conver_decimal()
        {
            // Date text for the query only; the visible part of the code comes from the short date
            // instead.
            string str_Ngay = String.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
            string ngay = System.DateTime.Now.ToShortDateString();
            lan = 1;
            string tam = "";
            try
            {
                tam = "Select MAX(SoBan) From PhieuNhapHang Where NgayNhap = date('" + str_Ngay + "')";
                tbl = DataAccess.QueryTable(tam);
                if (tbl.Rows.Count > 0)
                {
                    lan = Convert.ToInt32(tbl.Rows[0][0].ToString()) + 1;
                    tam = ngay.Replace(@"/", "") + "/" + lan.ToString();
                }
                else
                {
                    tam = ngay.Replace(@"/", "") + "/1";
                }
            }
            catch
            {
                tam = ngay.Replace(@"/", "") + "/1";
            }
            return tam;
        }
        /// <summary>
        /// Saves the document. For each order line it reads current stock, checks the quantity and
        /// appends code and quantity to str_soluong. It then inserts (modes 0, 2) or rewrites
        /// (modes 1, 3) the PhieuNhapHang record, and only if that succeeds sends the stock
        /// updates. An exception closes the connection, shows the failure message and keeps the
        /// form open; success sets Form1.bool_refresh and closes the form.
        /// </summary>
        private void sanpham()
        {
            // An empty order grid is refused here; the later removal of the trailing separator
            // needs at least one appended line.
            if (datagrid_donhang.Rows.Count == 0)
            {
                ShowMessageDialog("Chưa chọn mặt hàng!", "", "", "", "", "", "Đóng", 250, 147, false);
                txt_tim.Focus();
                return;
            }
            string str_soluong = "";
            Int64 int_count = 0;
            DataAccess.OpenConnection();
            try
            {
                str_soluong = "";
                int_count = 0;
                // Computes the code and sets lan before any insert uses them.
                string tam = conver_decimal();
                string str_nguoi;
                string str_hthucthanhtoan;
                DateTime tamm = System.DateTime.Now;
                // str_nguoi holds the date part written to NgayNhap and str_hthucthanhtoan the
                // full timestamp written to GioNhan.
                str_nguoi = tamm.ToString("yyyy-MM-dd");
                str_hthucthanhtoan = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Mode 0 moves each quantity out of SoLuong into SoLuongGiu and inserts a record
                // with LoaiPhieu '0'.
                if (mode == 0)
                {
                    for (int i = 0; i < datagrid_donhang.RowCount; i++)
                    {
                        str = "  select SoLuong from Hanghoa  where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        tbl = DataAccess.QueryTable(str);
                        if (tbl.Rows.Count >= 0)
                        {
                            // Stock check: with Form1.bool_KiemTraSoLuongTrongKho set, a shortfall
                            // asks whether to continue into negative stock and stops on refusal;
                            // with it clear, any shortfall stops the save. Example: stock 3,
                            // quantity 5 triggers the check.
                            int_soluongcu = Convert.ToInt64(tbl.Rows[0][0].ToString());
                            int_count = Convert.ToInt64(datagrid_donhang.Rows[i].Cells[1].Value.ToString().Replace(".",""));
                            if (Form1.bool_KiemTraSoLuongTrongKho)
                            {
                                if (int_count > int_soluongcu)
                                    if (!ShowMessageDialog("Số lượng hàng trong kho không đủ! Bạn có cho phép bán âm.", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng bán: " + int_count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 500, 250, true))
                                    {
                                        DataAccess.CloseConnection();
                                        return;
                                    }
                            }
                            else
                            {
                                if (int_count > int_soluongcu)
                                {
                                    DataAccess.CloseConnection();
                                    ShowMessageDialog("Số lượng hàng trong kho không đủ!", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng bán: " + int_count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 400, 220, false);
                                    return;
                                }
                            }

                        }
                        // Appends code, separator, quantity, separator; the separator comes from
                        // Resources.StringPool.ReadString(1856), the same one Load splits on.
                        try
                        {
                            sub_str = new string[] { str_soluong, datagrid_donhang.Rows[i].Cells[0].Value.ToString(), Resources.StringPool.ReadString(1856), datagrid_donhang.Rows[i].Cells[1].Value.ToString(), Resources.StringPool.ReadString(1856) };
                            str_soluong = string.Concat(sub_str);
                        }
                        catch { }
                    }
                    // Drops the final separator, so lines (A, 2) and (B, 5) are stored as A, 2, B,
                    // 5 joined by the separator.
                    str_soluong = str_soluong.Remove(str_soluong.Length - Resources.StringPool.ReadString(1856).Length);
                    // New record: SoChungTu from conver_decimal, the date, the current user, lan
                    // as SoBan, the timestamp, the line list, the note text, and the note joined
                    // by '@' with its accent-stripped form.
                    str = "Insert Into PhieuNhapHang(SoChungTu,NgayNhap,NguoiMua,SoBan,GioNhan,StrArr_HangHoaDieuChinh,GhiChu,MaSoChungTu_KhongDau,LoaiPhieu) Values('" + tam + "','" + str_nguoi + "','" + chuan_sql(Form1.static_str_user) + "'," + lan + ",'" + str_hthucthanhtoan + "','" + chuan_sql(str_soluong) + "','" + chuan_sql(txt_thanhtien.Text) + "','" + chuan_sql(txt_thanhtien.Text) + "@" + chuan_sql(Nhap(txt_thanhtien.Text)) + "','0')";
                    // If the record can't be written, no stock update is sent.
                    if (!DataAccess.ExecuteUpdateRepairOnly(str))
                    {
                        DataAccess.CloseConnection();
                        ShowMessageDialog("Chưa nhập được hóa đơn bán hàng.Vui lòng kiểm tra lại!", "", "", "", "", "", "Đóng", 400, 147, false);
                        return;
                    }
                    // Per line: SoLuong falls and SoLuongGiu rises by the line quantity.
                    for (int i = 0; i < datagrid_donhang.RowCount; i++)
                    {
                        int_count = Convert.ToInt64(datagrid_donhang.Rows[i].Cells[1].Value.ToString().Replace(".",""));
                        str = "update Hanghoa set SoLuong =SoLuong-" + int_count + " where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                        str = "update Hanghoa set SoLuongGiu =SoLuongGiu+" + int_count + " where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                    }
                }
                else if (mode == 1)
                {
                    // Mode 1 edits an existing record: it checks only the increase over each
                    // original quantity, rewrites the record, applies the new lines, then reverses
                    // the original ones.
                    for (int i = 0; i < datagrid_donhang.RowCount; i++)
                    {
                        str = "  select SoLuong from Hanghoa  where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        tbl = DataAccess.QueryTable(str);
                        // A code missing from Hanghoa stops the save with a not-found message.
                        if (tbl.Rows.Count > 0)
                        {
                            int_soluongcu = Convert.ToInt64(tbl.Rows[0][0].ToString());
                            int_count = Convert.ToInt64(datagrid_donhang.Rows[i].Cells[1].Value.ToString().Replace(".",""));
                            kt = false;
                            // For a line that was in the loaded document, count is the change from
                            // its original quantity; a new line is checked with its full quantity.
                            // Example: original 5, now 8, stock 2 gives count 3, which exceeds
                            // stock and triggers the check; a reduction gives a negative count
                            // that never does.
                            for (int j = 0; j < tblhanghoadc.Rows.Count; j++)
                            {
                                if (tblhanghoadc.Rows[j][0].ToString() == datagrid_donhang.Rows[i].Cells[0].Value.ToString())
                                {
                                    kt = true;
                                    count = int_count - Convert.ToInt64(tblhanghoadc.Rows[j][1].ToString().Replace(".", ""));
                                    break;
                                }
                            }
                            if (Form1.bool_KiemTraSoLuongTrongKho)
                            {
                                if (!kt)
                                {
                                    if (int_count > int_soluongcu)
                                        if (!ShowMessageDialog("Số lượng hàng trong kho không đủ! Bạn có cho phép bán âm.", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng bán: " + int_count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 500, 250, true))
                                        {
                                            DataAccess.CloseConnection();
                                            return;
                                        }
                                }
                                else
                                {
                                    if (count > int_soluongcu)
                                        if (!ShowMessageDialog("Số lượng hàng trong kho không đủ! Bạn có cho phép bán âm.", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng chỉnh sửa: " + count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 500, 250, true))
                                        {
                                            DataAccess.CloseConnection();
                                            return;
                                        }
                                }
                            }
                            else
                            {
                                if (!kt)
                                {
                                    if (int_count > int_soluongcu)
                                    {
                                        DataAccess.CloseConnection();
                                        ShowMessageDialog("Số lượng hàng trong kho không đủ!", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng bán: " + int_count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 400, 220, false);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (count > int_soluongcu)
                                    {
                                        DataAccess.CloseConnection();
                                        ShowMessageDialog("Số lượng hàng trong kho không đủ!", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng chỉnh sửa: " + count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 400, 220, false);
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            ShowMessageDialog("Không tìm thấy hàng hóa", "Bạn chưa có trong phiếu bán hàng :" + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "", "", "", "", "Đóng", 370, 147, false);
                            DataAccess.CloseConnection();
                            return;
                        }
                        try
                        {
                            sub_str = new string[] { str_soluong, datagrid_donhang.Rows[i].Cells[0].Value.ToString(), Resources.StringPool.ReadString(1856), datagrid_donhang.Rows[i].Cells[1].Value.ToString(), Resources.StringPool.ReadString(1856) };
                            str_soluong = string.Concat(sub_str);
                        }
                        catch { }
                    }
                    str_soluong = str_soluong.Remove(str_soluong.Length - Resources.StringPool.ReadString(1856).Length);
                    // Rewrites the line list, note and search text of the record named by
                    // str_madonhang; its SoChungTu, dates, user and SoBan are left as they were.
                    str = "update PhieuNhapHang set StrArr_HangHoaDieuChinh='" + chuan_sql(str_soluong) + "', GhiChu='" + chuan_sql(txt_thanhtien.Text) + "', MaSoChungTu_KhongDau='" + chuan_sql(txt_thanhtien.Text) + "@" + chuan_sql(Nhap(txt_thanhtien.Text)) + "' where SoChungTu='" + chuan_sql(str_madonhang) + "'";
                    if (!DataAccess.ExecuteUpdateRepairOnly(str))
                    {
                        DataAccess.CloseConnection();
                        ShowMessageDialog("Chưa nhập được hóa đơn bán hàng.Vui lòng kiểm tra lại!", "", "", "", "", "", "Đóng", 400, 147, false);
                        return;
                    }
                    // New quantities are applied first, then the next loop adds the original ones
                    // back, so each product nets the difference. Example: original 5, new 8:
                    // SoLuong goes down 8 and up 5, net -3, and SoLuongGiu nets +3. A line removed
                    // during editing is only reversed.
                    for (int i = 0; i < datagrid_donhang.RowCount; i++)
                    {
                        int_count = Convert.ToInt64(datagrid_donhang.Rows[i].Cells[1].Value.ToString().Replace(".",""));
                        str = "update Hanghoa set SoLuong =SoLuong-" + int_count + " where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                        str = "update Hanghoa set SoLuongGiu =SoLuongGiu+" + int_count + " where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                    }
                    for (int i = 0; i < tblhanghoadc.Rows.Count; i++)
                    {
                        int_count = Convert.ToInt64(tblhanghoadc.Rows[i][1].ToString().Replace(".", ""));
                        str = "update Hanghoa set SoLuong =SoLuong+" + int_count + " where Ma='" + chuan_sql(tblhanghoadc.Rows[i][0].ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                        str = "update Hanghoa set SoLuongGiu =SoLuongGiu-" + int_count + " where Ma='" + chuan_sql(tblhanghoadc.Rows[i][0].ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                    }
                }
                else if (mode == 2)
                {
                    // Mode 2 mirrors mode 0 but moves quantity from SoLuongGiu back into SoLuong
                    // and inserts with LoaiPhieu '1'; the check still compares against SoLuong.
                    for (int i = 0; i < datagrid_donhang.RowCount; i++)
                    {
                        str = "  select SoLuong from Hanghoa  where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        tbl = DataAccess.QueryTable(str);
                        if (tbl.Rows.Count >= 0)
                        {
                            int_soluongcu = Convert.ToInt64(tbl.Rows[0][0].ToString());
                            int_count = Convert.ToInt64(datagrid_donhang.Rows[i].Cells[1].Value.ToString().Replace(".",""));
                            if (Form1.bool_KiemTraSoLuongTrongKho)
                            {
                                if (int_count > int_soluongcu)
                                    if (!ShowMessageDialog("Số lượng hàng trong kho không đủ! Bạn có cho phép bán âm.", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng bán: " + int_count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 500, 250, true))
                                    {
                                        DataAccess.CloseConnection();
                                        return;
                                    }
                            }
                            else
                            {
                                if (int_count > int_soluongcu)
                                {
                                    DataAccess.CloseConnection();
                                    ShowMessageDialog("Số lượng hàng trong kho không đủ!", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng bán: " + int_count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 400, 220, false);
                                    return;
                                }
                            }
                        }
                        try
                        {
                            sub_str = new string[] { str_soluong, datagrid_donhang.Rows[i].Cells[0].Value.ToString(), Resources.StringPool.ReadString(1856), datagrid_donhang.Rows[i].Cells[1].Value.ToString(), Resources.StringPool.ReadString(1856) };
                            str_soluong = string.Concat(sub_str);
                        }
                        catch { }
                    }
                    str_soluong = str_soluong.Remove(str_soluong.Length - Resources.StringPool.ReadString(1856).Length);
                    str = "Insert Into PhieuNhapHang(SoChungTu,NgayNhap,NguoiMua,SoBan,GioNhan,StrArr_HangHoaDieuChinh,GhiChu,MaSoChungTu_KhongDau,LoaiPhieu) Values('" + tam + "','" + str_nguoi + "','" + chuan_sql(Form1.static_str_user) + "'," + lan + ",'" + str_hthucthanhtoan + "','" + chuan_sql(str_soluong) + "','" + chuan_sql(txt_thanhtien.Text) + "','" + chuan_sql(txt_thanhtien.Text) + "@" + chuan_sql(Nhap(txt_thanhtien.Text)) + "','1')";
                    if (!DataAccess.ExecuteUpdateRepairOnly(str))
                    {
                        DataAccess.CloseConnection();
                        ShowMessageDialog("Chưa nhập được hóa đơn bán hàng.Vui lòng kiểm tra lại!", "", "", "", "", "", "Đóng", 400, 147, false);
                        return;
                    }
                    // Per line: SoLuong rises and SoLuongGiu falls by the line quantity.
                    for (int i = 0; i < datagrid_donhang.RowCount; i++)
                    {
                        int_count = Convert.ToInt64(datagrid_donhang.Rows[i].Cells[1].Value.ToString().Replace(".", ""));
                        str = "update Hanghoa set SoLuong =SoLuong+" + int_count + " where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                        str = "update Hanghoa set SoLuongGiu =SoLuongGiu-" + int_count + " where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                    }
                }
                else if (mode == 3)
                {
                    // Mode 3 edits a record the way mode 1 does, with every stock direction
                    // reversed.
                    for (int i = 0; i < datagrid_donhang.RowCount; i++)
                    {
                        str = "  select SoLuong from Hanghoa  where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        tbl = DataAccess.QueryTable(str);
                        if (tbl.Rows.Count > 0)
                        {
                            int_soluongcu = Convert.ToInt64(tbl.Rows[0][0].ToString());
                            int_count = Convert.ToInt64(datagrid_donhang.Rows[i].Cells[1].Value.ToString().Replace(".",""));
                            kt = false;
                            for (int j = 0; j < tblhanghoadc.Rows.Count; j++)
                            {
                                if (tblhanghoadc.Rows[j][0].ToString() == datagrid_donhang.Rows[i].Cells[0].Value.ToString())
                                {
                                    kt = true;
                                    count = int_count - Convert.ToInt64(tblhanghoadc.Rows[j][1].ToString().Replace(".", ""));
                                    break;
                                }
                            }
                            if (Form1.bool_KiemTraSoLuongTrongKho)
                            {
                                if (!kt)
                                {
                                    if (int_count > int_soluongcu)
                                        if (!ShowMessageDialog("Số lượng hàng trong kho không đủ! Bạn có cho phép bán âm.", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng bán: " + int_count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 500, 250, true))
                                        {
                                            DataAccess.CloseConnection();
                                            return;
                                        }
                                }
                                else
                                {
                                    if (count > int_soluongcu)
                                        if (!ShowMessageDialog("Số lượng hàng trong kho không đủ! Bạn có cho phép bán âm.", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng chỉnh sửa: " + count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 500, 250, true))
                                        {
                                            DataAccess.CloseConnection();
                                            return;
                                        }
                                }
                            }
                            else
                            {
                                if (!kt)
                                {
                                    if (int_count > int_soluongcu)
                                    {
                                        DataAccess.CloseConnection();
                                        ShowMessageDialog("Số lượng hàng trong kho không đủ!", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng bán: " + int_count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 400, 220, false);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (count > int_soluongcu)
                                    {
                                        DataAccess.CloseConnection();
                                        ShowMessageDialog("Số lượng hàng trong kho không đủ!", "Mã hàng: " + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "Số lượng chỉnh sửa: " + count.ToString(), "Số lượng trong kho: " + int_soluongcu.ToString(), "", "Tiếp Tục", "Thoát", 400, 220, false);
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            ShowMessageDialog("Không tìm thấy hàng hóa", "Bạn chưa có trong phiếu bán hàng :" + datagrid_donhang.Rows[i].Cells[0].Value.ToString(), "", "", "", "", "Đóng", 370, 147, false);
                            DataAccess.CloseConnection();
                            return;
                        }
                        try
                        {
                            sub_str = new string[] { str_soluong, datagrid_donhang.Rows[i].Cells[0].Value.ToString(), Resources.StringPool.ReadString(1856), datagrid_donhang.Rows[i].Cells[1].Value.ToString(), Resources.StringPool.ReadString(1856) };
                            str_soluong = string.Concat(sub_str);
                        }
                        catch { }
                    }
                    str_soluong = str_soluong.Remove(str_soluong.Length - Resources.StringPool.ReadString(1856).Length);
                    str = "update PhieuNhapHang set StrArr_HangHoaDieuChinh='" + chuan_sql(str_soluong) + "', GhiChu='" + chuan_sql(txt_thanhtien.Text) + "', MaSoChungTu_KhongDau='" + chuan_sql(txt_thanhtien.Text) + "@" + chuan_sql(Nhap(txt_thanhtien.Text)) + "' where SoChungTu='" + chuan_sql(str_madonhang) + "'";
                    if (!DataAccess.ExecuteUpdateRepairOnly(str))
                    {
                        DataAccess.CloseConnection();
                        ShowMessageDialog("Chưa nhập được hóa đơn bán hàng.Vui lòng kiểm tra lại!", "", "", "", "", "", "Đóng", 400, 147, false);
                        return;
                    }
                    // New quantities go into SoLuong, then the next loop takes the original ones
                    // back out, netting the difference per product.
                    for (int i = 0; i < datagrid_donhang.RowCount; i++)
                    {
                        int_count = Convert.ToInt64(datagrid_donhang.Rows[i].Cells[1].Value.ToString().Replace(".",""));
                        str = "update Hanghoa set SoLuong =SoLuong+" + int_count + " where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                        str = "update Hanghoa set SoLuongGiu =SoLuongGiu-" + int_count + " where Ma='" + chuan_sql(datagrid_donhang.Rows[i].Cells[0].Value.ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                    }
                    for (int i = 0; i < tblhanghoadc.Rows.Count; i++)
                    {
                        int_count = Convert.ToInt64(tblhanghoadc.Rows[i][1].ToString().Replace(".", ""));
                        str = "update Hanghoa set SoLuong =SoLuong-" + int_count + " where Ma='" + chuan_sql(tblhanghoadc.Rows[i][0].ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                        str = "update Hanghoa set SoLuongGiu =SoLuongGiu+" + int_count + " where Ma='" + chuan_sql(tblhanghoadc.Rows[i][0].ToString()) + "'";
                        DataAccess.ExecuteUpdateRepairOnly(str);
                    }
                }
            }
            catch
            {
                // Any exception in the save sequence, such as an unparsable quantity, closes the
                // connection and reports failure.
                DataAccess.CloseConnection();
                ShowMessageDialog("Chưa nhập được hóa đơn bán hàng.Vui lòng kiểm tra lại!", "", "", "", "", "", "Đóng", 400, 147, false);
                return;
            }
            DataAccess.CloseConnection();
            ShowMessageDialog("Ban đã nhập hàng thành công.", "", "", "", "", "", "Đóng", 300, 147, false);
            // Sets the shared refresh flag before the form closes.
            Form1.bool_refresh = true;
            Close();
        }
        /// <summary>
        /// Save button: saving is refused while txt_thanhtien contains a single quote.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            if (!txt_thanhtien.Text.Contains("'"))
            {
                sanpham();
            }
            else
            {
                ShowMessageDialog("Mã hóa đơn không được chứa ký tự này (.).", "", "", "", "", "", "Đóng", 450, 147, false);
                txt_thanhtien.Focus();
            }
        }
        /// <summary>
        /// Replaces Vietnamese accented letters with plain ones. The two strings line up by
        /// position, so a letter's index in kytu_codau picks its replacement in kytu_khongdau; both
        /// must keep equal length and order. Each pass finds the first accented letter and replaces
        /// every occurrence of it, repeating until none remain: "Đồng" becomes "Dong" after two
        /// passes. Text without accents comes back unchanged.
        /// </summary>
        private string Nhap(string T1)
        {
            int index = -1;
            string kytu_codau = "àáảãạ" + "âầấẩẫậ" + "ăằắẳẵặ" + "èéẻẽẹ" + "êềếểễệ" + "ìíỉĩị" + "òóỏõọ" + "ôồốổỗộ" + "ơờớởỡợ" + "ùúủũụ" + "ưừứửữự" + "ỳýỷỹỵ" + "đ"
                + "ÀÁẢÃẠ" + "ÂẦẤẨẪẬ" + "ĂẰẮẲẴẶ" + "ÈÉẺẼẸ" + "ÊỀẾỂỄỆ" + "ÌÍỈĨỊ" + "ÒÓỎÕỌ" + "ÔỒỐỔỖỘ" + "ƠỜỚỞỠỢ" + "ÙÚỦŨỤ" + "ƯỪỨỬỮỰ" + "ỲÝỶỸỴ" + "Đ";
            string kytu_khongdau = "aaaaa" + "aaaaaa" + "aaaaaa" + "eeeee" + "eeeeee" + "iiiii" + "ooooo" + "oooooo" + "oooooo" + "uuuuu" + "uuuuuu" + "yyyyy" + "d"
                + "AAAAA" + "AAAAAA" + "AAAAAA" + "EEEEE" + "EEEEEE" + "IIIII" + "OOOOO" + "OOOOOO" + "OOOOOO" + "UUUUU" + "UUUUUU" + "YYYYY" + "D";
            char[] charr = kytu_codau.ToCharArray();
            while ((index = T1.IndexOfAny(charr)) != -1)
            {
                int repl = kytu_codau.IndexOf(T1[index]);
                T1 = T1.Replace(T1[index], kytu_khongdau[repl]);
            }
            return T1;
        }
        /// <summary>
        /// Rebuilds the catalog grid from tblCheck: a row shows when its search key contains the
        /// accent-stripped, lowercased search text and, unless the filter is on its first entry,
        /// its group equals the filter text. Empty search text matches every row.
        /// </summary>
        private void tim_hanghoa()
        {
            datagrid_hanghoa.Rows.Clear();
            for (int i = 0; i < tblCheck.Rows.Count; i++)
            {
                if (tblCheck.Rows[i][3].ToString().Contains(Nhap(txt_tim.Text).ToLower()))
                {
                    if (cbGuiHang.SelectedIndex == 0)
                    {
                        datagrid_hanghoa.Rows.Add(tblCheck.Rows[i][0].ToString(), tblCheck.Rows[i][1].ToString(), tblCheck.Rows[i][2].ToString());
                    }
                    else
                    {
                        if (tblCheck.Rows[i][4].ToString() == cbGuiHang.Text)
                        {
                            datagrid_hanghoa.Rows.Add(tblCheck.Rows[i][0].ToString(), tblCheck.Rows[i][1].ToString(), tblCheck.Rows[i][2].ToString());
                        }
                    }
                }
            }
            try
            {
                datagrid_hanghoa.ClearSelection();
                datagrid_hanghoa.CurrentRow.Selected = false;
            }
            catch { }
        }
        /// <summary>
        /// Searches again on each change of the search text.
        /// </summary>
        private void txt_tim_TextChanged(object sender, EventArgs e)
        {
            tim_hanghoa();
        }
        private void cbGuiHang_SelectionChangeCommitted(object sender, EventArgs e)
        {
            tim_hanghoa();
        }
        /// <summary>
        /// Down moves focus into the catalog with its first row highlighted; Enter repeats the
        /// search. An empty grid throws and is ignored.
        /// </summary>
        private void txt_tim_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                try
                {
                    datagrid_hanghoa.Focus();
                    datagrid_hanghoa.Rows[0].Selected = true;
                }
                catch { }
            }
            else if (e.KeyCode == Keys.Return)
            {
                tim_hanghoa();
            }
        }
        /// <summary>
        /// label42 acts as a placeholder over the search box: clicking it focuses the box, entering
        /// the box hides it, and leaving an empty box shows it again.
        /// </summary>
        private void label42_Click(object sender, EventArgs e)
        {
            txt_tim.Select();
        }
        private void txt_tim_Enter(object sender, EventArgs e)
        {
            label42.Hide();
        }
        private void txt_tim_Leave(object sender, EventArgs e)
        {
            if (txt_tim.Text == "")
            {
                label42.Show();
            }
        }
        #endregion
        /// <summary>
        /// Enter on a catalog row prefills a quantity of 1 and focuses the quantity box with its
        /// text selected, so a second Enter adds one unit and typing replaces it. The catalog row
        /// stays highlighted while the order grid's is cleared, so nhap_Mahang_tam picks the
        /// catalog product.
        /// </summary>
        private void datagrid_hanghoa_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    if (datagrid_hanghoa.CurrentRow.Cells[0].Value.ToString() == "")
                        return;
                    e.SuppressKeyPress = true;
                    txtDoanhThuThuc.Text = "1";
                    txtDoanhThuThuc.Focus();
                    txtDoanhThuThuc.SelectAll();
                }
                catch { }
                try
                {
                    datagrid_donhang.ClearSelection();
                    datagrid_donhang.CurrentRow.Selected = false;
                }
                catch { }
            }
        }
        /// <summary>
        /// Keeps the search box as wide as the code column, less 2 pixels.
        /// </summary>
        private void datagrid_hanghoa_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            txt_tim.Width = datagrid_hanghoa.Columns[0].Width - 2;
        }
        #endregion

        /// <summary>
        /// Lets the form be dragged by pictureBox1: releasing capture and sending a caption
        /// mouse-down makes Windows run its normal window-move handling.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }
        /// <summary>
        /// Draws a one-pixel dim grey frame around the client area.
        /// </summary>
        private void outline_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
                                    Color.DimGray, ButtonBorderStyle.Solid);
        }
        #region FORM
        /// <summary>
        /// Owner-draws the group filter items: the state's background, then the text aligned
        /// top-left, in highlight text colour when selected and the combo's fore colour otherwise.
        /// Index -1 draws only the background.
        /// </summary>
        private void cbGuiHang_DrawItem(object sender, DrawItemEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                e.DrawBackground();
                if (e.Index >= 0)
                {
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.LineAlignment = StringAlignment.Near;
                    stringFormat.Alignment = StringAlignment.Near;
                    Brush brush = new SolidBrush(combo.ForeColor);
                    if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        brush = SystemBrushes.HighlightText;
                    }
                    e.Graphics.DrawString(combo.Items[e.Index].ToString(),
                    combo.Font, brush, e.Bounds, stringFormat);
                }
            }
        }
        #endregion
    }
}
