using System;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The payment screen of a checkout (sales, or goods-in when nhapHang): shows the total and takes the amount paid.
    // It writes nothing; the checkout reads Form1.str_TienThanhToan_BanHang afterwards:
    // the total's own text = paid in full, "0" = all on debt, another amount ("10,000") = paid in part, "-1" = closed
    // without paying (the checkout stops).
    public class ThanhToanBanHang : Form
    {
        // Shared by every window of this kind: a font per window would be left for the finalizer to free.
        private static readonly System.Drawing.Font SoTienDamFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
        private static readonly System.Drawing.Font SoTienFont = new System.Drawing.Font("Tahoma", 12F);

        private string str_TongTien;
        private long long_TongTien;
        private bool bool_DaThanhToan;

        private Label lblTongTien;
        private TextBox txtTongTien;
        private Label lblKhachTra;
        private TextBox txtKhachTra;
        private Label lblConLai;
        private TextBox txtConLai;
        private Button btnThanhToan;
        private Button btnThoat;

        public ThanhToanBanHang(string tongTien, bool nhapHang)
        {
            InitializeComponent();
            str_TongTien = tongTien;
            long_TongTien = DocSo(tongTien);
            if (nhapHang)
            {
                Text = "Thanh toán nhập hàng";
                lblKhachTra.Text = "Trả nhà cung cấp";
            }
            txtTongTien.Text = tongTien == "" ? "0" : tongTien;
            txtKhachTra.Text = txtTongTien.Text;
        }

        private void ThanhToanBanHang_Load(object sender, EventArgs e)
        {
            txtKhachTra.Focus();
            txtKhachTra.SelectAll();
        }

        private void txtKhachTra_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void txtKhachTra_TextChanged(object sender, EventArgs e)
        {
            string soTien = DinhDang(DocSo(txtKhachTra.Text));
            if (txtKhachTra.Text.Trim() != "" && txtKhachTra.Text != soTien)
            {
                txtKhachTra.Text = soTien;
                txtKhachTra.SelectionStart = txtKhachTra.TextLength;
                return;
            }
            long khachTra = DocSo(txtKhachTra.Text);
            if (khachTra >= long_TongTien)
            {
                lblConLai.Text = "Tiền thừa";
                txtConLai.Text = DinhDang(khachTra - long_TongTien);
            }
            else
            {
                lblConLai.Text = "Còn nợ";
                txtConLai.Text = DinhDang(long_TongTien - khachTra);
            }
        }

        private void btnThanhToan_Click(object sender, EventArgs e)
        {
            if (txtKhachTra.Text.Trim() == "")
            {
                ShowThongBao("Chưa nhập số tiền thanh toán!", "", "", "", "", "", "Chú ý", 300, 147, false);
                txtKhachTra.Focus();
                return;
            }
            long khachTra = DocSo(txtKhachTra.Text);
            if (khachTra >= long_TongTien)
            {
                Form1.str_TienThanhToan_BanHang = str_TongTien;
            }
            else if (khachTra == 0)
            {
                Form1.str_TienThanhToan_BanHang = "0";
            }
            else
            {
                Form1.str_TienThanhToan_BanHang = DinhDang(khachTra);
            }
            bool_DaThanhToan = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnThoat_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ThanhToanBanHang_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!bool_DaThanhToan)
            {
                Form1.str_TienThanhToan_BanHang = "-1";
            }
        }

        // An amount as the program shows it ("10,000"); 0 is "0".
        private static string DinhDang(long soTien)
        {
            return soTien == 0 ? "0" : string.Format("{0:#,#}", soTien);
        }

        private static long DocSo(string soTien)
        {
            long giaTri;
            return long.TryParse(soTien.Replace(",", "").Replace(".", "").Trim(), out giaTri) ? giaTri : 0;
        }

        private bool ShowThongBao(string noiDung, string dong1, string dong2, string dong3, string dong4, string dong5, string tieuDe, int rong, int cao, bool tuyChon)
        {
            Form1.bool_ok = false;
            ThongBao thongBao = new ThongBao(noiDung, dong1, dong2, dong3, dong4, dong5, tieuDe, rong, cao, tuyChon);
            thongBao.ShowDialog();
            return Form1.bool_ok;
        }

        private void InitializeComponent()
        {
            this.lblTongTien = new Label();
            this.txtTongTien = new TextBox();
            this.lblKhachTra = new Label();
            this.txtKhachTra = new TextBox();
            this.lblConLai = new Label();
            this.txtConLai = new TextBox();
            this.btnThanhToan = new Button();
            this.btnThoat = new Button();
            this.SuspendLayout();
            this.lblTongTien.Name = "lblTongTien";
            this.lblTongTien.SetBounds(12, 15, 130, 24);
            this.lblTongTien.Text = "Tổng tiền";
            this.lblTongTien.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtTongTien.Font = SoTienDamFont;
            this.txtTongTien.Name = "txtTongTien";
            this.txtTongTien.ReadOnly = true;
            this.txtTongTien.SetBounds(148, 12, 200, 27);
            this.txtTongTien.TabStop = false;
            this.txtTongTien.TextAlign = HorizontalAlignment.Right;
            this.lblKhachTra.Name = "lblKhachTra";
            this.lblKhachTra.SetBounds(12, 52, 130, 24);
            this.lblKhachTra.Text = "Khách trả";
            this.lblKhachTra.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtKhachTra.Font = SoTienDamFont;
            this.txtKhachTra.Name = "txtKhachTra";
            this.txtKhachTra.SetBounds(148, 49, 200, 27);
            this.txtKhachTra.TextAlign = HorizontalAlignment.Right;
            this.txtKhachTra.KeyPress += new KeyPressEventHandler(this.txtKhachTra_KeyPress);
            this.txtKhachTra.TextChanged += new EventHandler(this.txtKhachTra_TextChanged);
            this.lblConLai.Name = "lblConLai";
            this.lblConLai.SetBounds(12, 89, 130, 24);
            this.lblConLai.Text = "Tiền thừa";
            this.lblConLai.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtConLai.Font = SoTienFont;
            this.txtConLai.Name = "txtConLai";
            this.txtConLai.ReadOnly = true;
            this.txtConLai.SetBounds(148, 86, 200, 27);
            this.txtConLai.TabStop = false;
            this.txtConLai.Text = "0";
            this.txtConLai.TextAlign = HorizontalAlignment.Right;
            this.btnThanhToan.Name = "btnThanhToan";
            this.btnThanhToan.SetBounds(152, 128, 100, 32);
            this.btnThanhToan.Text = "Thanh toán";
            this.btnThanhToan.Click += new EventHandler(this.btnThanhToan_Click);
            this.btnThoat.Name = "btnThoat";
            this.btnThoat.SetBounds(258, 128, 90, 32);
            this.btnThoat.Text = "Thoát";
            this.btnThoat.Click += new EventHandler(this.btnThoat_Click);
            this.AcceptButton = this.btnThanhToan;
            this.CancelButton = this.btnThoat;
            this.ClientSize = new System.Drawing.Size(360, 172);
            this.Controls.Add(this.lblTongTien);
            this.Controls.Add(this.txtTongTien);
            this.Controls.Add(this.lblKhachTra);
            this.Controls.Add(this.txtKhachTra);
            this.Controls.Add(this.lblConLai);
            this.Controls.Add(this.txtConLai);
            this.Controls.Add(this.btnThanhToan);
            this.Controls.Add(this.btnThoat);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThanhToanBanHang";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Thanh toán bán hàng";
            this.FormClosing += new FormClosingEventHandler(this.ThanhToanBanHang_FormClosing);
            this.Load += new EventHandler(this.ThanhToanBanHang_Load);
            this.ResumeLayout(false);
        }
    }
}
