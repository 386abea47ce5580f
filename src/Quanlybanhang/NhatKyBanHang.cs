using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // One deleted voucher of the sales journal (NhatKyBanHang, or the goods-in twin NhatKyBanHang_NhapHang), read-only,
    // with what was paid and what was owed. The row as the deletes write it (Form1.SalesOrderDelete.cs
    // HandleOrderAction, Form1.CustomerDebtOrderDelete.cs ProcessOrder, Form1.SupplierDebtDeleteChecked.cs DeleteOrder
    // ...): [1] user, [2] partner code, [3] voucher code ~|~ partner name ~|~ dd/MM/yyyy ~|~ type ~|~ total ~|~ paid
    // ~|~ note (its "#" became ~|~; pool 5562), [4] when, [5] the voucher's lines (pool 1856, 7 fields each),
    // [9] '1' deleted. The journal lists open it for the rows that are not edits (Form1.Journals.cs OpenInvoiceDetail,
    // OpenSecondGridEntry). NhatKyBanHang_NullCongNo is this window without the paid and owed amounts (its subclass:
    // the protected constructor with coCongNo false leaves them out).
    public class NhatKyBanHang : Form
    {
        private readonly string maNhatKy;
        private readonly bool nhapHang;
        private readonly bool coCongNo;

        protected Label lblMaPhieu;
        protected TextBox txtMaPhieu;
        protected Label lblLoaiPhieu;
        protected TextBox txtLoaiPhieu;
        protected Label lblMaKhach;
        protected TextBox txtMaKhach;
        protected Label lblTenKhach;
        protected TextBox txtTenKhach;
        protected Label lblNgayLap;
        protected TextBox txtNgayLap;
        protected Label lblThaoTac;
        protected TextBox txtThaoTac;
        protected Label lblNguoiThucHien;
        protected TextBox txtNguoiThucHien;
        protected Label lblNgay;
        protected TextBox txtNgay;
        protected Label lblGhiChu;
        protected TextBox txtGhiChu;
        protected Label lblTongTien;
        protected TextBox txtTongTien;
        protected Label lblDaTra;
        protected TextBox txtDaTra;
        protected Label lblConNo;
        protected TextBox txtConNo;
        protected DataGridView dgvHangHoa;
        protected Button btnDong;

        public NhatKyBanHang(string maPhieu, bool nhapHang) : this(maPhieu, nhapHang, true)
        {
        }

        protected NhatKyBanHang(string maPhieu, bool nhapHang, bool coCongNo)
        {
            this.coCongNo = coCongNo;
            InitializeComponent();
            this.maNhatKy = maPhieu ?? "";
            this.nhapHang = nhapHang;
            if (nhapHang)
            {
                Text = "Nhật ký nhập hàng";
                lblMaKhach.Text = "Mã NCC:";
                lblTenKhach.Text = "Nhà cung cấp:";
            }
        }

        private void NhatKyBanHang_Load(object sender, EventArgs e)
        {
            DataRow dong = NhatKyBanHangDoc.DocDong(maNhatKy, nhapHang);
            if (dong == null)
            {
                return;
            }
            string[] phieu = NhatKyBanHangDoc.Tach(dong[3].ToString());
            string loai = NhatKyBanHangDoc.Phan(phieu, 3);
            txtMaPhieu.Text = NhatKyBanHangDoc.Phan(phieu, 0);
            txtTenKhach.Text = NhatKyBanHangDoc.Phan(phieu, 1);
            txtNgayLap.Text = NhatKyBanHangDoc.Phan(phieu, 2);
            txtLoaiPhieu.Text = NhatKyBanHangDoc.LoaiPhieu(loai, nhapHang);
            txtMaKhach.Text = dong[2].ToString();
            txtNguoiThucHien.Text = dong[1].ToString();
            txtNgay.Text = NhatKyBanHangDoc.NgayGio(dong[4].ToString());
            txtThaoTac.Text = NhatKyBanHangDoc.ThaoTac(dong[9].ToString());
            txtTongTien.Text = NhatKyBanHangDoc.Phan(phieu, 4);
            if (coCongNo)
            {
                txtDaTra.Text = NhatKyBanHangDoc.Phan(phieu, 5);
                txtConNo.Text = NhatKyBanHangDoc.DinhDang(NhatKyBanHangDoc.So(txtTongTien.Text) - NhatKyBanHangDoc.So(txtDaTra.Text));
            }
            txtGhiChu.Text = NhatKyBanHangDoc.GhiChu(phieu, 6);
            if (NhatKyBanHangDoc.CoDongHang(loai))
            {
                NhatKyBanHangDoc.DienHangHoa(dgvHangHoa, dong[5].ToString());
            }
            else if (dong[5].ToString() != "")
            {
                txtGhiChu.Text = (txtGhiChu.Text + " " + NhatKyBanHangDoc.ChungTuLienQuan(dong[5].ToString())).Trim();
            }
            dgvHangHoa.ClearSelection();
        }

        private void btnDong_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblMaPhieu = new Label();
            this.txtMaPhieu = new TextBox();
            this.lblLoaiPhieu = new Label();
            this.txtLoaiPhieu = new TextBox();
            this.lblMaKhach = new Label();
            this.txtMaKhach = new TextBox();
            this.lblTenKhach = new Label();
            this.txtTenKhach = new TextBox();
            this.lblNgayLap = new Label();
            this.txtNgayLap = new TextBox();
            this.lblThaoTac = new Label();
            this.txtThaoTac = new TextBox();
            this.lblNguoiThucHien = new Label();
            this.txtNguoiThucHien = new TextBox();
            this.lblNgay = new Label();
            this.txtNgay = new TextBox();
            this.lblGhiChu = new Label();
            this.txtGhiChu = new TextBox();
            this.lblTongTien = new Label();
            this.txtTongTien = new TextBox();
            this.dgvHangHoa = new DataGridView();
            this.btnDong = new Button();
            ((System.ComponentModel.ISupportInitialize)this.dgvHangHoa).BeginInit();
            this.SuspendLayout();
            this.lblMaPhieu.Name = "lblMaPhieu";
            this.lblMaPhieu.SetBounds(12, 12, 100, 22);
            this.lblMaPhieu.Text = "Số phiếu:";
            this.lblMaPhieu.TextAlign = ContentAlignment.MiddleLeft;
            this.txtMaPhieu.Name = "txtMaPhieu";
            this.txtMaPhieu.ReadOnly = true;
            this.txtMaPhieu.SetBounds(112, 12, 180, 22);
            this.lblLoaiPhieu.Name = "lblLoaiPhieu";
            this.lblLoaiPhieu.SetBounds(310, 12, 100, 22);
            this.lblLoaiPhieu.Text = "Loại phiếu:";
            this.lblLoaiPhieu.TextAlign = ContentAlignment.MiddleLeft;
            this.txtLoaiPhieu.Name = "txtLoaiPhieu";
            this.txtLoaiPhieu.ReadOnly = true;
            this.txtLoaiPhieu.SetBounds(410, 12, 230, 22);
            this.lblMaKhach.Name = "lblMaKhach";
            this.lblMaKhach.SetBounds(12, 40, 100, 22);
            this.lblMaKhach.Text = "Mã KH:";
            this.lblMaKhach.TextAlign = ContentAlignment.MiddleLeft;
            this.txtMaKhach.Name = "txtMaKhach";
            this.txtMaKhach.ReadOnly = true;
            this.txtMaKhach.SetBounds(112, 40, 180, 22);
            this.lblTenKhach.Name = "lblTenKhach";
            this.lblTenKhach.SetBounds(310, 40, 100, 22);
            this.lblTenKhach.Text = "Khách hàng:";
            this.lblTenKhach.TextAlign = ContentAlignment.MiddleLeft;
            this.txtTenKhach.Name = "txtTenKhach";
            this.txtTenKhach.ReadOnly = true;
            this.txtTenKhach.SetBounds(410, 40, 230, 22);
            this.lblNgayLap.Name = "lblNgayLap";
            this.lblNgayLap.SetBounds(12, 68, 100, 22);
            this.lblNgayLap.Text = "Ngày lập:";
            this.lblNgayLap.TextAlign = ContentAlignment.MiddleLeft;
            this.txtNgayLap.Name = "txtNgayLap";
            this.txtNgayLap.ReadOnly = true;
            this.txtNgayLap.SetBounds(112, 68, 180, 22);
            this.lblThaoTac.Name = "lblThaoTac";
            this.lblThaoTac.SetBounds(310, 68, 100, 22);
            this.lblThaoTac.Text = "Thao tác:";
            this.lblThaoTac.TextAlign = ContentAlignment.MiddleLeft;
            this.txtThaoTac.Name = "txtThaoTac";
            this.txtThaoTac.ReadOnly = true;
            this.txtThaoTac.SetBounds(410, 68, 230, 22);
            this.lblNguoiThucHien.Name = "lblNguoiThucHien";
            this.lblNguoiThucHien.SetBounds(12, 96, 100, 22);
            this.lblNguoiThucHien.Text = "Người thực hiện:";
            this.lblNguoiThucHien.TextAlign = ContentAlignment.MiddleLeft;
            this.txtNguoiThucHien.Name = "txtNguoiThucHien";
            this.txtNguoiThucHien.ReadOnly = true;
            this.txtNguoiThucHien.SetBounds(112, 96, 180, 22);
            this.lblNgay.Name = "lblNgay";
            this.lblNgay.SetBounds(310, 96, 100, 22);
            this.lblNgay.Text = "Thời gian:";
            this.lblNgay.TextAlign = ContentAlignment.MiddleLeft;
            this.txtNgay.Name = "txtNgay";
            this.txtNgay.ReadOnly = true;
            this.txtNgay.SetBounds(410, 96, 230, 22);
            this.lblGhiChu.Name = "lblGhiChu";
            this.lblGhiChu.SetBounds(12, 358, 100, 22);
            this.lblGhiChu.Text = "Ghi chú:";
            this.lblGhiChu.TextAlign = ContentAlignment.MiddleLeft;
            this.txtGhiChu.Name = "txtGhiChu";
            this.txtGhiChu.ReadOnly = true;
            this.txtGhiChu.SetBounds(112, 358, 528, 22);
            this.lblGhiChu.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtGhiChu.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblTongTien.Name = "lblTongTien";
            this.lblTongTien.SetBounds(12, 386, 100, 22);
            this.lblTongTien.Text = "Tổng tiền:";
            this.lblTongTien.TextAlign = ContentAlignment.MiddleLeft;
            this.txtTongTien.Name = "txtTongTien";
            this.txtTongTien.ReadOnly = true;
            this.txtTongTien.SetBounds(112, 386, 110, 22);
            this.txtTongTien.TextAlign = HorizontalAlignment.Right;
            this.lblTongTien.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtTongTien.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            if (coCongNo)
            {
                this.lblDaTra = new Label();
                this.txtDaTra = new TextBox();
                this.lblConNo = new Label();
                this.txtConNo = new TextBox();
                this.lblDaTra.Name = "lblDaTra";
                this.lblDaTra.SetBounds(230, 386, 100, 22);
                this.lblDaTra.Text = "Đã trả:";
                this.lblDaTra.TextAlign = ContentAlignment.MiddleLeft;
                this.txtDaTra.Name = "txtDaTra";
                this.txtDaTra.ReadOnly = true;
                this.txtDaTra.SetBounds(330, 386, 110, 22);
                this.txtDaTra.TextAlign = HorizontalAlignment.Right;
                this.lblDaTra.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                this.txtDaTra.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                this.lblConNo.Name = "lblConNo";
                this.lblConNo.SetBounds(450, 386, 100, 22);
                this.lblConNo.Text = "Còn nợ:";
                this.lblConNo.TextAlign = ContentAlignment.MiddleLeft;
                this.txtConNo.Name = "txtConNo";
                this.txtConNo.ReadOnly = true;
                this.txtConNo.SetBounds(550, 386, 90, 22);
                this.txtConNo.TextAlign = HorizontalAlignment.Right;
                this.lblConNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                this.txtConNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            }
            this.dgvHangHoa.AllowUserToAddRows = false;
            this.dgvHangHoa.AllowUserToDeleteRows = false;
            this.dgvHangHoa.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvHangHoa.BackgroundColor = SystemColors.Window;
            this.dgvHangHoa.Columns.Add("MaHang", "Mã hàng");
            this.dgvHangHoa.Columns.Add("DonViTinh", "ĐVT");
            this.dgvHangHoa.Columns.Add("SoLuong", "SL");
            this.dgvHangHoa.Columns.Add("KhuyenMai", "KM");
            this.dgvHangHoa.Columns.Add("DonGia", "Đơn giá");
            this.dgvHangHoa.Columns.Add("ThanhTien", "Thành tiền");
            this.dgvHangHoa.Columns.Add("BaoHanh", "Bảo hành");
            this.dgvHangHoa.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgvHangHoa.Columns[1].Width = 60;
            this.dgvHangHoa.Columns[2].Width = 50;
            this.dgvHangHoa.Columns[3].Width = 40;
            this.dgvHangHoa.Columns[4].Width = 90;
            this.dgvHangHoa.Columns[5].Width = 100;
            this.dgvHangHoa.Columns[6].Width = 70;
            this.dgvHangHoa.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoa.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoa.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoa.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoa.Name = "dgvHangHoa";
            this.dgvHangHoa.ReadOnly = true;
            this.dgvHangHoa.RowHeadersVisible = false;
            this.dgvHangHoa.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvHangHoa.SetBounds(12, 128, 628, 220);
            this.btnDong.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnDong.Name = "btnDong";
            this.btnDong.SetBounds(560, 420, 80, 28);
            this.btnDong.Text = "Đóng";
            this.btnDong.Click += new EventHandler(this.btnDong_Click);
            this.CancelButton = this.btnDong;
            this.ClientSize = new Size(652, 460);
            this.Controls.Add(this.lblMaPhieu);
            this.Controls.Add(this.txtMaPhieu);
            this.Controls.Add(this.lblLoaiPhieu);
            this.Controls.Add(this.txtLoaiPhieu);
            this.Controls.Add(this.lblMaKhach);
            this.Controls.Add(this.txtMaKhach);
            this.Controls.Add(this.lblTenKhach);
            this.Controls.Add(this.txtTenKhach);
            this.Controls.Add(this.lblNgayLap);
            this.Controls.Add(this.txtNgayLap);
            this.Controls.Add(this.lblThaoTac);
            this.Controls.Add(this.txtThaoTac);
            this.Controls.Add(this.lblNguoiThucHien);
            this.Controls.Add(this.txtNguoiThucHien);
            this.Controls.Add(this.lblNgay);
            this.Controls.Add(this.txtNgay);
            this.Controls.Add(this.dgvHangHoa);
            this.Controls.Add(this.lblGhiChu);
            this.Controls.Add(this.txtGhiChu);
            this.Controls.Add(this.lblTongTien);
            this.Controls.Add(this.txtTongTien);
            if (coCongNo)
            {
                this.Controls.Add(this.lblDaTra);
                this.Controls.Add(this.txtDaTra);
                this.Controls.Add(this.lblConNo);
                this.Controls.Add(this.txtConNo);
            }
            this.Controls.Add(this.btnDong);
            this.ActiveControl = this.btnDong;
            this.MinimizeBox = false;
            this.Name = coCongNo ? "NhatKyBanHang" : "NhatKyBanHang_NullCongNo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhật ký bán hàng";
            this.Load += new EventHandler(this.NhatKyBanHang_Load);
            ((System.ComponentModel.ISupportInitialize)this.dgvHangHoa).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    // What the four sales-journal windows share: reading the row by key and unpacking its fields.
    internal static class NhatKyBanHangDoc
    {
        internal static DataRow DocDong(string ma, bool nhapHang)
        {
            DataTable nhatKy = new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT * FROM NhatKyBanHang" + (nhapHang ? "_NhapHang" : "") + " WHERE Ma = '" + ma.Replace("'", "''") + "'");
            return nhatKy != null && nhatKy.Rows.Count > 0 ? nhatKy.Rows[0] : null;
        }

        // The fields of a packed record (pool 5562, the writers' separator).
        internal static string[] Tach(string text)
        {
            return text.Split(new[] { Resources.StringPool.ReadString(5562) }, StringSplitOptions.None);
        }

        internal static string Phan(string[] parts, int i)
        {
            return i < parts.Length ? parts[i] : "";
        }

        // The deletes turned the note's "#" into the separator: the parts from i on are the note.
        internal static string GhiChu(string[] parts, int i)
        {
            return i < parts.Length ? string.Join("#", parts, i, parts.Length - i).TrimEnd('#') : "";
        }

        internal static string NgayGio(string text)
        {
            DateTime ngay;
            return DateTime.TryParse(text, out ngay) ? ngay.ToString("dd/MM/yyyy HH:mm:ss") : text;
        }

        // ThaoTac of the sales journal: '0' edited, '1' deleted, '2' other (the list's texts 7174, 7128, 8352).
        internal static string ThaoTac(string code)
        {
            return code == "0" ? "Cập nhật" : code == "1" ? "Xóa" : code == "2" ? "Khác" : code;
        }

        // BangHoaDon.Loai (p_sales notes: 0 paid, 1 on debt, 2 paid in part, 3 receipt, 4 several-invoice receipt,
        // 5 return, 6 from held stock, 7/8 warranty fees).
        internal static string LoaiPhieu(string code, bool nhapHang)
        {
            string phieu = nhapHang ? "Phiếu nhập" : "Hóa đơn bán";
            switch (code)
            {
                case "0": return phieu + " (trả đủ)";
                case "1": return phieu + " (công nợ)";
                case "2": return phieu + " (trả một phần)";
                case "3": return nhapHang ? "Phiếu chi" : "Phiếu thu";
                case "4": return nhapHang ? "Phiếu chi nhiều phiếu nhập" : "Phiếu thu nhiều hóa đơn";
                case "5": return "Phiếu trả hàng";
                case "6": return phieu + " (hàng giữ)";
                case "7":
                case "8": return "Phí bảo hành";
                default: return code;
            }
        }

        // Types whose HangHoa holds order lines (the deletes put their stock back for these).
        internal static bool CoDongHang(string loai)
        {
            return loai == "0" || loai == "1" || loai == "2" || loai == "5" || loai == "6";
        }

        // A receipt's HangHoa: the invoice(s) it paid.
        internal static string ChungTuLienQuan(string text)
        {
            return "(Chứng từ: " + text.Replace(Resources.StringPool.ReadString(1856), " ").Trim() + ")";
        }

        internal static double So(string text)
        {
            double so;
            return double.TryParse((text ?? "").Replace(",", "").Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out so) ? so : 0;
        }

        internal static string DinhDang(double so)
        {
            return so.ToString("#,0.##", System.Globalization.CultureInfo.InvariantCulture);
        }

        // Order lines (pool 1856, 7 fields each: KM, product, unit, quantity, price, purchase price, warranty) into
        // a grid of the columns Mã hàng, ĐVT, SL, KM, Đơn giá, Thành tiền (quantity x price), Bảo hành.
        internal static void DienHangHoa(DataGridView grid, string text)
        {
            if (text == "")
            {
                return;
            }
            string[] truong = text.Split(new[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
            for (int i = 0; i + 4 < truong.Length; i += 7)
            {
                double thanhTien = So(truong[i + 3]) * So(truong[i + 4]);
                grid.Rows.Add(truong[i + 1], truong[i + 2], truong[i + 3], truong[i] == "0" ? "" : truong[i], truong[i + 4], DinhDang(thanhTien), Phan(truong, i + 6));
            }
        }

        // A discount packed as type#rate#amount#subtotal ('0' decrease, '1' surcharge); "#" or "" = none.
        internal static string ChietKhau(string loai, string tyLe, string soTien, string tienHang)
        {
            if (loai == "" && tyLe == "" && soTien == "")
            {
                return "Không";
            }
            return (loai == "1" ? "Tăng " : "Giảm ") + (tyLe == "" ? "" : tyLe + " %: ") + soTien + (tienHang == "" ? "" : " (tiền hàng " + tienHang + ")");
        }

        internal static string ChietKhau(string packed)
        {
            string[] p = (packed ?? "").Split('#');
            return ChietKhau(Phan(p, 0), Phan(p, 1), Phan(p, 2), Phan(p, 3));
        }
    }
}
