using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // One edited voucher of the sales journal (NhatKyBanHang, or the goods-in twin NhatKyBanHang_NhapHang), read-only:
    // the voucher's lines before and after the edit, with totals and discounts. The row as CapNhatDonHang.SaveOrder
    // writes it: [1] user, [2] partner code, [3] "code _____name _____date____old total" ~|~ new total ~|~ old discount
    // (type#rate#amount#subtotal, "#" = none) ~|~ new discount (type ~|~ rate ~|~ amount ~|~ subtotal, or "#") ~|~,
    // [4] when, [5] old lines, [6] new lines (pool 1856, 7 fields each), [9] '0' edited. The journal lists open it for
    // the edits (Form1.Journals.cs OpenInvoiceDetail, OpenSecondGridEntry). NhatKyBanHang_CapNhat_Null is this window
    // without the two discounts (its subclass: the protected constructor with coChietKhau false leaves them out).
    public class NhatKyBanHang_CapNhat : Form
    {
        private readonly string maNhatKy;
        private readonly bool nhapHang;
        private readonly bool coChietKhau;

        protected Label lblMaPhieu;
        protected TextBox txtMaPhieu;
        protected Label lblThaoTac;
        protected TextBox txtThaoTac;
        protected Label lblMaKhach;
        protected TextBox txtMaKhach;
        protected Label lblTenKhach;
        protected TextBox txtTenKhach;
        protected Label lblNguoiThucHien;
        protected TextBox txtNguoiThucHien;
        protected Label lblNgay;
        protected TextBox txtNgay;
        protected Label lblNgayLap;
        protected TextBox txtNgayLap;
        protected Label lblTongTienCu;
        protected TextBox txtTongTienCu;
        protected Label lblChietKhauCu;
        protected TextBox txtChietKhauCu;
        protected Label lblTongTienMoi;
        protected TextBox txtTongTienMoi;
        protected Label lblChietKhauMoi;
        protected TextBox txtChietKhauMoi;
        protected DataGridView dgvHangHoaCu;
        protected DataGridView dgvHangHoaMoi;
        protected Label lblTruoc;
        protected Label lblSau;
        protected Button btnDong;

        public NhatKyBanHang_CapNhat(string maPhieu, bool nhapHang) : this(maPhieu, nhapHang, true)
        {
        }

        protected NhatKyBanHang_CapNhat(string maPhieu, bool nhapHang, bool coChietKhau)
        {
            this.coChietKhau = coChietKhau;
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

        private void NhatKyBanHang_CapNhat_Load(object sender, EventArgs e)
        {
            DataRow dong = NhatKyBanHangDoc.DocDong(maNhatKy, nhapHang);
            if (dong == null)
            {
                return;
            }
            // [3]: "code _____name _____date____old total" ~|~ new total ~|~ old discount ~|~ new discount ~|~
            string[] phieu = NhatKyBanHangDoc.Tach(dong[3].ToString());
            string[] dau = NhatKyBanHangDoc.Phan(phieu, 0).Split(new[] { " _____" }, StringSplitOptions.None);
            string ngayTongCu = NhatKyBanHangDoc.Phan(dau, 2);
            int k = ngayTongCu.IndexOf("____");
            txtMaPhieu.Text = dau[0];
            txtTenKhach.Text = NhatKyBanHangDoc.Phan(dau, 1);
            txtNgayLap.Text = k >= 0 ? ngayTongCu.Substring(0, k) : ngayTongCu;
            txtTongTienCu.Text = k >= 0 ? ngayTongCu.Substring(k + 4) : "";
            txtTongTienMoi.Text = NhatKyBanHangDoc.Phan(phieu, 1);
            if (coChietKhau)
            {
                txtChietKhauCu.Text = NhatKyBanHangDoc.ChietKhau(NhatKyBanHangDoc.Phan(phieu, 2));
                string loaiMoi = NhatKyBanHangDoc.Phan(phieu, 3);
                txtChietKhauMoi.Text = loaiMoi == "#" || loaiMoi == ""
                    ? NhatKyBanHangDoc.ChietKhau("")
                    : NhatKyBanHangDoc.ChietKhau(loaiMoi, NhatKyBanHangDoc.Phan(phieu, 4), NhatKyBanHangDoc.Phan(phieu, 5), NhatKyBanHangDoc.Phan(phieu, 6));
            }
            txtMaKhach.Text = dong[2].ToString();
            txtNguoiThucHien.Text = dong[1].ToString();
            txtNgay.Text = NhatKyBanHangDoc.NgayGio(dong[4].ToString());
            txtThaoTac.Text = NhatKyBanHangDoc.ThaoTac(dong[9].ToString());
            NhatKyBanHangDoc.DienHangHoa(dgvHangHoaCu, dong[5].ToString());
            NhatKyBanHangDoc.DienHangHoa(dgvHangHoaMoi, dong[6].ToString());
            dgvHangHoaCu.ClearSelection();
            dgvHangHoaMoi.ClearSelection();
        }

        private void btnDong_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblMaPhieu = new Label();
            this.txtMaPhieu = new TextBox();
            this.lblThaoTac = new Label();
            this.txtThaoTac = new TextBox();
            this.lblMaKhach = new Label();
            this.txtMaKhach = new TextBox();
            this.lblTenKhach = new Label();
            this.txtTenKhach = new TextBox();
            this.lblNguoiThucHien = new Label();
            this.txtNguoiThucHien = new TextBox();
            this.lblNgay = new Label();
            this.txtNgay = new TextBox();
            this.lblNgayLap = new Label();
            this.txtNgayLap = new TextBox();
            this.lblTongTienCu = new Label();
            this.txtTongTienCu = new TextBox();
            this.lblTongTienMoi = new Label();
            this.txtTongTienMoi = new TextBox();
            this.dgvHangHoaCu = new DataGridView();
            this.dgvHangHoaMoi = new DataGridView();
            this.lblTruoc = new Label();
            this.lblSau = new Label();
            this.btnDong = new Button();
            ((System.ComponentModel.ISupportInitialize)this.dgvHangHoaCu).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.dgvHangHoaMoi).BeginInit();
            this.SuspendLayout();
            this.lblMaPhieu.Name = "lblMaPhieu";
            this.lblMaPhieu.SetBounds(12, 12, 100, 22);
            this.lblMaPhieu.Text = "Số phiếu:";
            this.lblMaPhieu.TextAlign = ContentAlignment.MiddleLeft;
            this.txtMaPhieu.Name = "txtMaPhieu";
            this.txtMaPhieu.ReadOnly = true;
            this.txtMaPhieu.SetBounds(112, 12, 180, 22);
            this.lblThaoTac.Name = "lblThaoTac";
            this.lblThaoTac.SetBounds(310, 12, 100, 22);
            this.lblThaoTac.Text = "Thao tác:";
            this.lblThaoTac.TextAlign = ContentAlignment.MiddleLeft;
            this.txtThaoTac.Name = "txtThaoTac";
            this.txtThaoTac.ReadOnly = true;
            this.txtThaoTac.SetBounds(410, 12, 230, 22);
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
            this.lblNguoiThucHien.Name = "lblNguoiThucHien";
            this.lblNguoiThucHien.SetBounds(12, 68, 100, 22);
            this.lblNguoiThucHien.Text = "Người thực hiện:";
            this.lblNguoiThucHien.TextAlign = ContentAlignment.MiddleLeft;
            this.txtNguoiThucHien.Name = "txtNguoiThucHien";
            this.txtNguoiThucHien.ReadOnly = true;
            this.txtNguoiThucHien.SetBounds(112, 68, 180, 22);
            this.lblNgay.Name = "lblNgay";
            this.lblNgay.SetBounds(310, 68, 100, 22);
            this.lblNgay.Text = "Thời gian:";
            this.lblNgay.TextAlign = ContentAlignment.MiddleLeft;
            this.txtNgay.Name = "txtNgay";
            this.txtNgay.ReadOnly = true;
            this.txtNgay.SetBounds(410, 68, 230, 22);
            this.lblNgayLap.Name = "lblNgayLap";
            this.lblNgayLap.SetBounds(12, 96, 100, 22);
            this.lblNgayLap.Text = "Ngày lập:";
            this.lblNgayLap.TextAlign = ContentAlignment.MiddleLeft;
            this.txtNgayLap.Name = "txtNgayLap";
            this.txtNgayLap.ReadOnly = true;
            this.txtNgayLap.SetBounds(112, 96, 180, 22);
            this.lblTongTienCu.Name = "lblTongTienCu";
            this.lblTongTienCu.SetBounds(12, 306, 100, 22);
            this.lblTongTienCu.Text = "Tổng tiền:";
            this.lblTongTienCu.TextAlign = ContentAlignment.MiddleLeft;
            this.txtTongTienCu.Name = "txtTongTienCu";
            this.txtTongTienCu.ReadOnly = true;
            this.txtTongTienCu.SetBounds(112, 306, 110, 22);
            this.txtTongTienCu.TextAlign = HorizontalAlignment.Right;
            this.lblTongTienMoi.Name = "lblTongTienMoi";
            this.lblTongTienMoi.SetBounds(12, 512, 100, 22);
            this.lblTongTienMoi.Text = "Tổng tiền:";
            this.lblTongTienMoi.TextAlign = ContentAlignment.MiddleLeft;
            this.txtTongTienMoi.Name = "txtTongTienMoi";
            this.txtTongTienMoi.ReadOnly = true;
            this.txtTongTienMoi.SetBounds(112, 512, 110, 22);
            this.txtTongTienMoi.TextAlign = HorizontalAlignment.Right;
            if (coChietKhau)
            {
                this.lblChietKhauCu = new Label();
                this.lblChietKhauCu.Name = "lblChietKhauCu";
                this.lblChietKhauCu.SetBounds(230, 306, 100, 22);
                this.lblChietKhauCu.Text = "Chiết khấu:";
                this.lblChietKhauCu.TextAlign = ContentAlignment.MiddleLeft;
                this.txtChietKhauCu = new TextBox();
                this.txtChietKhauCu.Name = "txtChietKhauCu";
                this.txtChietKhauCu.ReadOnly = true;
                this.txtChietKhauCu.SetBounds(330, 306, 310, 22);
                this.lblChietKhauMoi = new Label();
                this.lblChietKhauMoi.Name = "lblChietKhauMoi";
                this.lblChietKhauMoi.SetBounds(230, 512, 100, 22);
                this.lblChietKhauMoi.Text = "Chiết khấu:";
                this.lblChietKhauMoi.TextAlign = ContentAlignment.MiddleLeft;
                this.txtChietKhauMoi = new TextBox();
                this.txtChietKhauMoi.Name = "txtChietKhauMoi";
                this.txtChietKhauMoi.ReadOnly = true;
                this.txtChietKhauMoi.SetBounds(330, 512, 310, 22);
            }
            this.dgvHangHoaCu.AllowUserToAddRows = false;
            this.dgvHangHoaCu.AllowUserToDeleteRows = false;
            this.dgvHangHoaCu.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvHangHoaCu.BackgroundColor = SystemColors.Window;
            this.dgvHangHoaCu.Columns.Add("MaHang", "Mã hàng");
            this.dgvHangHoaCu.Columns.Add("DonViTinh", "ĐVT");
            this.dgvHangHoaCu.Columns.Add("SoLuong", "SL");
            this.dgvHangHoaCu.Columns.Add("KhuyenMai", "KM");
            this.dgvHangHoaCu.Columns.Add("DonGia", "Đơn giá");
            this.dgvHangHoaCu.Columns.Add("ThanhTien", "Thành tiền");
            this.dgvHangHoaCu.Columns.Add("BaoHanh", "Bảo hành");
            this.dgvHangHoaCu.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgvHangHoaCu.Columns[1].Width = 60;
            this.dgvHangHoaCu.Columns[2].Width = 50;
            this.dgvHangHoaCu.Columns[3].Width = 40;
            this.dgvHangHoaCu.Columns[4].Width = 90;
            this.dgvHangHoaCu.Columns[5].Width = 100;
            this.dgvHangHoaCu.Columns[6].Width = 70;
            this.dgvHangHoaCu.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoaCu.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoaCu.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoaCu.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoaCu.Name = "dgvHangHoaCu";
            this.dgvHangHoaCu.ReadOnly = true;
            this.dgvHangHoaCu.RowHeadersVisible = false;
            this.dgvHangHoaCu.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvHangHoaCu.SetBounds(12, 150, 628, 150);
            this.dgvHangHoaMoi.AllowUserToAddRows = false;
            this.dgvHangHoaMoi.AllowUserToDeleteRows = false;
            this.dgvHangHoaMoi.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvHangHoaMoi.BackgroundColor = SystemColors.Window;
            this.dgvHangHoaMoi.Columns.Add("MaHang", "Mã hàng");
            this.dgvHangHoaMoi.Columns.Add("DonViTinh", "ĐVT");
            this.dgvHangHoaMoi.Columns.Add("SoLuong", "SL");
            this.dgvHangHoaMoi.Columns.Add("KhuyenMai", "KM");
            this.dgvHangHoaMoi.Columns.Add("DonGia", "Đơn giá");
            this.dgvHangHoaMoi.Columns.Add("ThanhTien", "Thành tiền");
            this.dgvHangHoaMoi.Columns.Add("BaoHanh", "Bảo hành");
            this.dgvHangHoaMoi.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgvHangHoaMoi.Columns[1].Width = 60;
            this.dgvHangHoaMoi.Columns[2].Width = 50;
            this.dgvHangHoaMoi.Columns[3].Width = 40;
            this.dgvHangHoaMoi.Columns[4].Width = 90;
            this.dgvHangHoaMoi.Columns[5].Width = 100;
            this.dgvHangHoaMoi.Columns[6].Width = 70;
            this.dgvHangHoaMoi.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoaMoi.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoaMoi.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoaMoi.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dgvHangHoaMoi.Name = "dgvHangHoaMoi";
            this.dgvHangHoaMoi.ReadOnly = true;
            this.dgvHangHoaMoi.RowHeadersVisible = false;
            this.dgvHangHoaMoi.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvHangHoaMoi.SetBounds(12, 356, 628, 150);
            this.lblTruoc.Font = new Font(this.Font, FontStyle.Bold);
            this.lblTruoc.Name = "lblTruoc";
            this.lblTruoc.SetBounds(12, 126, 300, 22);
            this.lblTruoc.Text = "Trước khi sửa";
            this.lblTruoc.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSau.Font = new Font(this.Font, FontStyle.Bold);
            this.lblSau.Name = "lblSau";
            this.lblSau.SetBounds(12, 334, 300, 22);
            this.lblSau.Text = "Sau khi sửa";
            this.lblSau.TextAlign = ContentAlignment.MiddleLeft;
            this.btnDong.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnDong.Name = "btnDong";
            this.btnDong.SetBounds(560, 542, 80, 28);
            this.btnDong.Text = "Đóng";
            this.btnDong.Click += new EventHandler(this.btnDong_Click);
            this.CancelButton = this.btnDong;
            this.ClientSize = new Size(652, 580);
            this.Controls.Add(this.lblMaPhieu);
            this.Controls.Add(this.txtMaPhieu);
            this.Controls.Add(this.lblThaoTac);
            this.Controls.Add(this.txtThaoTac);
            this.Controls.Add(this.lblMaKhach);
            this.Controls.Add(this.txtMaKhach);
            this.Controls.Add(this.lblTenKhach);
            this.Controls.Add(this.txtTenKhach);
            this.Controls.Add(this.lblNguoiThucHien);
            this.Controls.Add(this.txtNguoiThucHien);
            this.Controls.Add(this.lblNgay);
            this.Controls.Add(this.txtNgay);
            this.Controls.Add(this.lblNgayLap);
            this.Controls.Add(this.txtNgayLap);
            this.Controls.Add(this.lblTruoc);
            this.Controls.Add(this.dgvHangHoaCu);
            this.Controls.Add(this.lblTongTienCu);
            this.Controls.Add(this.txtTongTienCu);
            if (coChietKhau)
            {
                this.Controls.Add(this.lblChietKhauCu);
                this.Controls.Add(this.txtChietKhauCu);
            }
            this.Controls.Add(this.lblSau);
            this.Controls.Add(this.dgvHangHoaMoi);
            this.Controls.Add(this.lblTongTienMoi);
            this.Controls.Add(this.txtTongTienMoi);
            if (coChietKhau)
            {
                this.Controls.Add(this.lblChietKhauMoi);
                this.Controls.Add(this.txtChietKhauMoi);
            }
            this.Controls.Add(this.btnDong);
            this.ActiveControl = this.btnDong;
            this.MinimizeBox = false;
            this.Name = coChietKhau ? "NhatKyBanHang_CapNhat" : "NhatKyBanHang_CapNhat_Null";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhật ký bán hàng";
            this.Load += new EventHandler(this.NhatKyBanHang_CapNhat_Load);
            ((System.ComponentModel.ISupportInitialize)this.dgvHangHoaCu).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.dgvHangHoaMoi).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
