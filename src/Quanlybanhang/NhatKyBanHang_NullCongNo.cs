using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // A deleted voucher of the sales journal like NhatKyBanHang, for the editions without debts: the same row without
    // the paid and owed amounts (Form1.13.cs OpenInvoiceDetail opens it instead of NhatKyBanHang there).
    public class NhatKyBanHang_NullCongNo : Form
    {
        private readonly string maNhatKy;
        private readonly bool nhapHang;

        private Label lblMaPhieu;
        private TextBox txtMaPhieu;
        private Label lblLoaiPhieu;
        private TextBox txtLoaiPhieu;
        private Label lblMaKhach;
        private TextBox txtMaKhach;
        private Label lblTenKhach;
        private TextBox txtTenKhach;
        private Label lblNgayLap;
        private TextBox txtNgayLap;
        private Label lblThaoTac;
        private TextBox txtThaoTac;
        private Label lblNguoiThucHien;
        private TextBox txtNguoiThucHien;
        private Label lblNgay;
        private TextBox txtNgay;
        private Label lblGhiChu;
        private TextBox txtGhiChu;
        private Label lblTongTien;
        private TextBox txtTongTien;
        private DataGridView dgvHangHoa;
        private Button btnDong;

        public NhatKyBanHang_NullCongNo(string maPhieu, bool nhapHang)
        {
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

        private void NhatKyBanHang_NullCongNo_Load(object sender, EventArgs e)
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
            this.Controls.Add(this.btnDong);
            this.ActiveControl = this.btnDong;
            this.MinimizeBox = false;
            this.Name = "NhatKyBanHang_NullCongNo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhật ký bán hàng";
            this.Load += new EventHandler(this.NhatKyBanHang_NullCongNo_Load);
            ((System.ComponentModel.ISupportInitialize)this.dgvHangHoa).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
