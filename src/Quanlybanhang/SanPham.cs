using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The product window of warranty mode: SanPham() adds a product, SanPham(ma) edits the product whose key
    // (the name the user typed, HangHoa.Ma) is ma. It has the warranty period (HangHoa.BaoHanh); outside
    // warranty mode SanPham_NullBaoHanh is the same window without it (its subclass: the protected constructors
    // with coBaoHanh false leave out the field, its row and the column). A save sets Form1.bool_refresh.
    public class SanPham : Form
    {
        private Resources.OleDbDataAccessBase DataAccess = new Resources.OleDbDataAccessBase();
        private string str_MaHang;
        private readonly bool bool_CoBaoHanh;

        protected Label lblTenHang;
        protected Label lblNhomHang;
        protected Label lblDonViTinh;
        protected Label lblSoLuong;
        protected Label lblGiaMua;
        protected Label lblGiaBan1;
        protected Label lblGiaBan2;
        protected Label lblGiaBan3;
        protected Label lblBaoHanh;
        protected Label lblGhiChu;
        protected TextBox txtTenHang;
        protected ComboBox cbbNhomHang;
        protected ComboBox cbbDonViTinh;
        protected TextBox txtSoLuong;
        protected TextBox txtGiaMua;
        protected TextBox txtGiaBan1;
        protected TextBox txtGiaBan2;
        protected TextBox txtGiaBan3;
        protected TextBox txtBaoHanh;
        protected TextBox txtGhiChu;
        protected Button btnLuu;
        protected Button btnHuy;

        public SanPham() : this(true)
        {
        }

        public SanPham(string ma) : this(ma, true)
        {
        }

        protected SanPham(bool coBaoHanh)
        {
            bool_CoBaoHanh = coBaoHanh;
            InitializeComponent();
            Text = "Thêm hàng hóa";
        }

        protected SanPham(string ma, bool coBaoHanh) : this(coBaoHanh)
        {
            Text = "Sửa hàng hóa";
            str_MaHang = ma;
        }

        private void SanPham_Load(object sender, EventArgs e)
        {
            cbbNhomHang.Items.Add("");
            DataTable nhom = DataAccess.ExecuteQuery("SELECT Ten FROM NhomHang ORDER BY Ten");
            if (nhom != null)
            {
                foreach (DataRow row in nhom.Rows)
                {
                    cbbNhomHang.Items.Add(row[0].ToString());
                }
            }
            DataTable donViTinh = DataAccess.ExecuteQuery("SELECT DISTINCT DonViTinh FROM HangHoa WHERE DonViTinh <> '' ORDER BY DonViTinh");
            if (donViTinh != null)
            {
                foreach (DataRow row in donViTinh.Rows)
                {
                    cbbDonViTinh.Items.Add(row[0].ToString());
                }
            }
            cbbNhomHang.SelectedIndex = 0;
            lblGiaMua.Visible = Form1.bool_ManHinh_HangHoa_HienThiGiaMua;
            txtGiaMua.Visible = Form1.bool_ManHinh_HangHoa_HienThiGiaMua;
            if (str_MaHang == null)
            {
                return;
            }
            DataTable hang = DataAccess.ExecuteQuery("SELECT DonViTinh, GiaBan1, GiaBan2, GhiChu, GiaBan3, SoLuong, GiaMua, " + (bool_CoBaoHanh ? "BaoHanh, " : "") + "Nhom FROM HangHoa WHERE Ma = '" + str_MaHang.Replace("'", "''") + "'");
            if (hang == null || hang.Rows.Count == 0)
            {
                ShowThongBao("Không tìm thấy mặt hàng này!", "", "", "", "", "", "Chú ý", 300, 147, false);
                BeginInvoke(new MethodInvoker(Close));
                return;
            }
            DataRow dong = hang.Rows[0];
            txtTenHang.Text = str_MaHang;
            txtTenHang.ReadOnly = true;
            cbbDonViTinh.Text = dong[0].ToString();
            txtGiaBan1.Text = DinhDangSo(Convert.ToDouble(dong[1]));
            txtGiaBan2.Text = DinhDangSo(Convert.ToDouble(dong[2]));
            txtGhiChu.Text = dong[3].ToString();
            txtGiaBan3.Text = DinhDangSo(Convert.ToDouble(dong[4]));
            txtSoLuong.Text = DinhDangSo(Convert.ToDouble(dong[5]));
            txtGiaMua.Text = DinhDangSo(Convert.ToDouble(dong[6]));
            if (bool_CoBaoHanh)
            {
                txtBaoHanh.Text = dong[7].ToString();
            }
            string nhomHang = dong[bool_CoBaoHanh ? 8 : 7].ToString();
            if (!cbbNhomHang.Items.Contains(nhomHang))
            {
                cbbNhomHang.Items.Add(nhomHang);
            }
            cbbNhomHang.SelectedItem = nhomHang;
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            string ten = txtTenHang.Text.Trim();
            if (ten == "")
            {
                ShowThongBao("Bạn chưa nhập tên hàng!", "", "", "", "", "", "Chú ý", 300, 147, false);
                txtTenHang.Focus();
                return;
            }
            double soLuong;
            long giaMua, giaBan1, giaBan2, giaBan3;
            if (!DocSoLuong(txtSoLuong, lblSoLuong, out soLuong) || !DocGia(txtGiaMua, lblGiaMua, out giaMua)
                || !DocGia(txtGiaBan1, lblGiaBan1, out giaBan1) || !DocGia(txtGiaBan2, lblGiaBan2, out giaBan2) || !DocGia(txtGiaBan3, lblGiaBan3, out giaBan3))
            {
                return;
            }
            string ma = (str_MaHang ?? ten).Replace("'", "''");
            string donViTinh = cbbDonViTinh.Text.Trim().Replace("'", "''");
            string ghiChu = txtGhiChu.Text.Trim();
            string baoHanh = bool_CoBaoHanh ? txtBaoHanh.Text.Trim().Replace("'", "''") : null;
            string nhom = cbbNhomHang.Text.Replace("'", "''");
            string tenKhongDau = Form1.BoDau(ten).ToLower().Replace("'", "''");
            string tuKhoa = Form1.BoDau(ghiChu).ToLower().Replace("'", "''");
            string sl = soLuong.ToString(CultureInfo.InvariantCulture);
            string sql;
            if (str_MaHang == null)
            {
                DataTable trung = DataAccess.ExecuteQuery("SELECT Ma FROM HangHoa WHERE Ma = '" + ma + "'");
                if (trung != null && trung.Rows.Count > 0)
                {
                    ShowThongBao("Tên hàng này đã có, xin nhập tên khác!", "", "", "", "", "", "Chú ý", 350, 147, false);
                    txtTenHang.Focus();
                    return;
                }
                sql = "INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, GiaBan2, GhiChu, GiaBan3, Ten_KhongDau, SoLuong, GiaMua, " + (bool_CoBaoHanh ? "BaoHanh, " : "") + "Nhom, TuKhoa, NgayTao) VALUES ('"
                    + ma + "', '" + donViTinh + "', " + giaBan1 + ", " + giaBan2 + ", '" + ghiChu.Replace("'", "''") + "', " + giaBan3 + ", '" + tenKhongDau + "', "
                    + sl + ", " + giaMua + ", '" + (bool_CoBaoHanh ? baoHanh + "', '" : "") + nhom + "', '" + tuKhoa + "', '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "')";
            }
            else
            {
                sql = "UPDATE HangHoa SET DonViTinh = '" + donViTinh + "', GiaBan1 = " + giaBan1 + ", GiaBan2 = " + giaBan2 + ", GhiChu = '" + ghiChu.Replace("'", "''")
                    + "', GiaBan3 = " + giaBan3 + ", SoLuong = " + sl + (Form1.bool_ManHinh_HangHoa_HienThiGiaMua ? ", GiaMua = " + giaMua : "")
                    + (bool_CoBaoHanh ? ", BaoHanh = '" + baoHanh + "'" : "") + ", Nhom = '" + nhom + "', TuKhoa = '" + tuKhoa + "' WHERE Ma = '" + ma + "'";
            }
            if (!DataAccess.ExecuteUpdateWithCount(sql))
            {
                ShowThongBao("Có lỗi xảy ra, xin vui lòng thử lại!", "", "", "", "", "", "Chú ý", 350, 147, false);
                return;
            }
            Form1.bool_refresh = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHuy_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void txtGia_Leave(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            double so;
            if (double.TryParse(txt.Text.Replace(",", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out so))
            {
                txt.Text = DinhDangSo(so);
            }
        }

        private bool DocGia(TextBox txt, Label lbl, out long gia)
        {
            gia = 0;
            string text = txt.Text.Replace(",", "").Trim();
            if (text == "" || long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out gia) && gia >= 0)
            {
                return true;
            }
            ShowThongBao(lbl.Text + " không hợp lệ!", "", "", "", "", "", "Chú ý", 300, 147, false);
            txt.Focus();
            return false;
        }

        private bool DocSoLuong(TextBox txt, Label lbl, out double soLuong)
        {
            soLuong = 0;
            string text = txt.Text.Replace(",", "").Trim();
            if (text == "" || double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out soLuong))
            {
                return true;
            }
            ShowThongBao(lbl.Text + " không hợp lệ!", "", "", "", "", "", "Chú ý", 300, 147, false);
            txt.Focus();
            return false;
        }

        private static string DinhDangSo(double so)
        {
            return so.ToString("#,0.###", CultureInfo.InvariantCulture);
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
            int duoi = bool_CoBaoHanh ? 30 : 0;
            this.lblTenHang = new Label();
            this.lblNhomHang = new Label();
            this.lblDonViTinh = new Label();
            this.lblSoLuong = new Label();
            this.lblGiaMua = new Label();
            this.lblGiaBan1 = new Label();
            this.lblGiaBan2 = new Label();
            this.lblGiaBan3 = new Label();
            this.lblGhiChu = new Label();
            this.txtTenHang = new TextBox();
            this.cbbNhomHang = new ComboBox();
            this.cbbDonViTinh = new ComboBox();
            this.txtSoLuong = new TextBox();
            this.txtGiaMua = new TextBox();
            this.txtGiaBan1 = new TextBox();
            this.txtGiaBan2 = new TextBox();
            this.txtGiaBan3 = new TextBox();
            this.txtGhiChu = new TextBox();
            this.btnLuu = new Button();
            this.btnHuy = new Button();
            this.SuspendLayout();
            this.lblTenHang.Name = "lblTenHang";
            this.lblTenHang.SetBounds(12, 15, 100, 22);
            this.lblTenHang.Text = "Tên hàng";
            this.lblNhomHang.Name = "lblNhomHang";
            this.lblNhomHang.SetBounds(12, 45, 100, 22);
            this.lblNhomHang.Text = "Nhóm hàng";
            this.lblDonViTinh.Name = "lblDonViTinh";
            this.lblDonViTinh.SetBounds(12, 75, 100, 22);
            this.lblDonViTinh.Text = "Đơn vị tính";
            this.lblSoLuong.Name = "lblSoLuong";
            this.lblSoLuong.SetBounds(12, 105, 100, 22);
            this.lblSoLuong.Text = "Tồn kho";
            this.lblGiaMua.Name = "lblGiaMua";
            this.lblGiaMua.SetBounds(12, 135, 100, 22);
            this.lblGiaMua.Text = "Giá mua";
            this.lblGiaBan1.Name = "lblGiaBan1";
            this.lblGiaBan1.SetBounds(12, 165, 100, 22);
            this.lblGiaBan1.Text = "Giá bán 1";
            this.lblGiaBan2.Name = "lblGiaBan2";
            this.lblGiaBan2.SetBounds(12, 195, 100, 22);
            this.lblGiaBan2.Text = "Giá bán 2";
            this.lblGiaBan3.Name = "lblGiaBan3";
            this.lblGiaBan3.SetBounds(12, 225, 100, 22);
            this.lblGiaBan3.Text = "Giá bán 3";
            this.lblGhiChu.Name = "lblGhiChu";
            this.lblGhiChu.SetBounds(12, 255 + duoi, 100, 22);
            this.lblGhiChu.Text = "Ghi chú";
            this.txtTenHang.Name = "txtTenHang";
            this.txtTenHang.SetBounds(118, 12, 290, 22);
            this.cbbNhomHang.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbNhomHang.Name = "cbbNhomHang";
            this.cbbNhomHang.SetBounds(118, 42, 290, 22);
            this.cbbDonViTinh.Name = "cbbDonViTinh";
            this.cbbDonViTinh.SetBounds(118, 72, 290, 22);
            this.txtSoLuong.Name = "txtSoLuong";
            this.txtSoLuong.SetBounds(118, 102, 290, 22);
            this.txtSoLuong.TextAlign = HorizontalAlignment.Right;
            this.txtSoLuong.Leave += new EventHandler(this.txtGia_Leave);
            this.txtGiaMua.Name = "txtGiaMua";
            this.txtGiaMua.SetBounds(118, 132, 290, 22);
            this.txtGiaMua.TextAlign = HorizontalAlignment.Right;
            this.txtGiaMua.Leave += new EventHandler(this.txtGia_Leave);
            this.txtGiaBan1.Name = "txtGiaBan1";
            this.txtGiaBan1.SetBounds(118, 162, 290, 22);
            this.txtGiaBan1.TextAlign = HorizontalAlignment.Right;
            this.txtGiaBan1.Leave += new EventHandler(this.txtGia_Leave);
            this.txtGiaBan2.Name = "txtGiaBan2";
            this.txtGiaBan2.SetBounds(118, 192, 290, 22);
            this.txtGiaBan2.TextAlign = HorizontalAlignment.Right;
            this.txtGiaBan2.Leave += new EventHandler(this.txtGia_Leave);
            this.txtGiaBan3.Name = "txtGiaBan3";
            this.txtGiaBan3.SetBounds(118, 222, 290, 22);
            this.txtGiaBan3.TextAlign = HorizontalAlignment.Right;
            this.txtGiaBan3.Leave += new EventHandler(this.txtGia_Leave);
            if (bool_CoBaoHanh)
            {
                this.lblBaoHanh = new Label();
                this.lblBaoHanh.Name = "lblBaoHanh";
                this.lblBaoHanh.SetBounds(12, 255, 100, 22);
                this.lblBaoHanh.Text = "Bảo hành";
                this.txtBaoHanh = new TextBox();
                this.txtBaoHanh.Name = "txtBaoHanh";
                this.txtBaoHanh.SetBounds(118, 252, 290, 22);
            }
            this.txtGhiChu.Name = "txtGhiChu";
            this.txtGhiChu.SetBounds(118, 252 + duoi, 290, 22);
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.SetBounds(232, 290 + duoi, 85, 30);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.SetBounds(323, 290 + duoi, 85, 30);
            this.btnHuy.Text = "Hủy";
            this.btnHuy.Click += new EventHandler(this.btnHuy_Click);
            this.AcceptButton = this.btnLuu;
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(420, 332 + duoi);
            this.Controls.Add(this.lblTenHang);
            this.Controls.Add(this.txtTenHang);
            this.Controls.Add(this.lblNhomHang);
            this.Controls.Add(this.cbbNhomHang);
            this.Controls.Add(this.lblDonViTinh);
            this.Controls.Add(this.cbbDonViTinh);
            this.Controls.Add(this.lblSoLuong);
            this.Controls.Add(this.txtSoLuong);
            this.Controls.Add(this.lblGiaMua);
            this.Controls.Add(this.txtGiaMua);
            this.Controls.Add(this.lblGiaBan1);
            this.Controls.Add(this.txtGiaBan1);
            this.Controls.Add(this.lblGiaBan2);
            this.Controls.Add(this.txtGiaBan2);
            this.Controls.Add(this.lblGiaBan3);
            this.Controls.Add(this.txtGiaBan3);
            if (bool_CoBaoHanh)
            {
                this.Controls.Add(this.lblBaoHanh);
                this.Controls.Add(this.txtBaoHanh);
            }
            this.Controls.Add(this.lblGhiChu);
            this.Controls.Add(this.txtGhiChu);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = bool_CoBaoHanh ? "SanPham" : "SanPham_NullBaoHanh";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Hàng hóa";
            this.Load += new EventHandler(this.SanPham_Load);
            this.ResumeLayout(false);
        }
    }
}
