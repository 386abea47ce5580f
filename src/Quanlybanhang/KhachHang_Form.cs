using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // Adds or edits one customer (table KhachHang) or, with nhaCungCap, one supplier (KhachHang_NhapHang).
    // The code is the table's AUTOINCREMENT number, shown padded to 5 digits as in the lists ("00012").
    // After a save it sets Form1.bool_refresh; the customers and suppliers screens reload their lists on it.
    public class KhachHang_Form : Form
    {
        private Label lblMa;
        private TextBox txtMa;
        private Label lblTen;
        private TextBox txtTen;
        private Label lblNhom;
        private ComboBox cboNhom;
        private Label lblLoaiKhach;
        private ComboBox cboLoaiKhach;
        private Label lblDienThoai;
        private TextBox txtDienThoai;
        private Label lblEmail;
        private TextBox txtEmail;
        private Label lblDiaChi;
        private TextBox txtDiaChi;
        private Label lblMaSoThue;
        private TextBox txtMaSoThue;
        private Label lblNguoiLienHe;
        private TextBox txtNguoiLienHe;
        private Label lblSoTaiKhoan;
        private TextBox txtSoTaiKhoan;
        private Label lblNganHang;
        private TextBox txtNganHang;
        private Label lblFax;
        private TextBox txtFax;
        private Label lblGhiChu;
        private TextBox txtGhiChu;
        private Button btnLuu;
        private Button btnHuy;

        private Resources.OleDbDataAccessBase dataAccess = new Resources.OleDbDataAccessBase();
        private readonly string str_ma = "";
        private readonly bool bool_nhaCungCap;

        // Add a customer.
        public KhachHang_Form()
        {
            InitializeComponent();
            SetMode();
        }

        // Edit the customer with this code.
        public KhachHang_Form(string ma)
        {
            str_ma = ma ?? "";
            InitializeComponent();
            SetMode();
        }

        // Add a supplier.
        public KhachHang_Form(bool nhaCungCap)
        {
            bool_nhaCungCap = nhaCungCap;
            InitializeComponent();
            SetMode();
        }

        // Edit the supplier (or, with false, the customer) with this code.
        public KhachHang_Form(string ma, bool nhaCungCap)
        {
            str_ma = ma ?? "";
            bool_nhaCungCap = nhaCungCap;
            InitializeComponent();
            SetMode();
        }

        private string TableName
        {
            get { return bool_nhaCungCap ? "KhachHang_NhapHang" : "KhachHang"; }
        }

        private string GroupTableName
        {
            get { return bool_nhaCungCap ? "NhomCungCap" : "KhachHang_Nhom"; }
        }

        private string DoiTuong
        {
            get { return bool_nhaCungCap ? "nhà cung cấp" : "khách hàng"; }
        }

        private void SetMode()
        {
            Text = (str_ma == "" ? "Thêm " : "Sửa ") + DoiTuong;
            lblTen.Text = bool_nhaCungCap ? "Tên nhà cung cấp" : "Tên khách hàng";
            lblMa.Text = bool_nhaCungCap ? "Mã NCC" : "Mã KH";
            // The price tier only matters on the sales side.
            lblLoaiKhach.Visible = !bool_nhaCungCap;
            cboLoaiKhach.Visible = !bool_nhaCungCap;
        }

        private void KhachHang_Form_Load(object sender, EventArgs e)
        {
            cboNhom.Items.Clear();
            cboNhom.Items.Add("");
            DataTable nhom = dataAccess.ExecuteQuery("SELECT Nhom FROM " + GroupTableName + " ORDER BY Nhom");
            if (nhom != null)
            {
                foreach (DataRow row in nhom.Rows)
                {
                    cboNhom.Items.Add(row[0].ToString());
                }
            }
            cboNhom.SelectedIndex = 0;
            cboLoaiKhach.SelectedIndex = Form1.int_LoaiKhachHang >= 0 && Form1.int_LoaiKhachHang < cboLoaiKhach.Items.Count ? Form1.int_LoaiKhachHang : 0;

            if (str_ma == "")
            {
                txtMa.Text = "(tự động)";
                txtTen.Select();
                return;
            }

            DataTable khach = dataAccess.ExecuteQuery("SELECT Ma, Ten, LoaiKhach, DienThoai, Email, DiaChi, MaSoThue, NguoiLienHe, SoTaiKhoan, NganHang, Fax, GhiChu, Nhom FROM " + TableName + " WHERE Ma=" + MaSo(str_ma));
            if (khach == null || khach.Rows.Count == 0)
            {
                ShowMessage("Không tìm thấy " + DoiTuong + " này!", 300);
                Close();
                return;
            }
            DataRow r = khach.Rows[0];
            txtMa.Text = FormatCode(r[0].ToString());
            txtTen.Text = r[1].ToString();
            int loai;
            if (int.TryParse(r[2].ToString(), out loai) && loai >= 0 && loai < cboLoaiKhach.Items.Count)
            {
                cboLoaiKhach.SelectedIndex = loai;
            }
            txtDienThoai.Text = r[3].ToString();
            txtEmail.Text = r[4].ToString();
            txtDiaChi.Text = r[5].ToString();
            txtMaSoThue.Text = r[6].ToString();
            txtNguoiLienHe.Text = r[7].ToString();
            txtSoTaiKhoan.Text = r[8].ToString();
            txtNganHang.Text = r[9].ToString();
            txtFax.Text = r[10].ToString();
            txtGhiChu.Text = r[11].ToString();
            string tenNhom = r[12].ToString();
            if (tenNhom != "" && !cboNhom.Items.Contains(tenNhom))
            {
                cboNhom.Items.Add(tenNhom);
            }
            cboNhom.SelectedItem = tenNhom;
            txtTen.Select();
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            string ten = txtTen.Text.Trim();
            if (ten == "")
            {
                ShowMessage("Bạn chưa nhập tên " + DoiTuong + "!", 300);
                txtTen.Focus();
                return;
            }
            string nhom = cboNhom.SelectedItem == null ? "" : cboNhom.SelectedItem.ToString();
            int loai = bool_nhaCungCap || cboLoaiKhach.SelectedIndex < 0 ? 0 : cboLoaiKhach.SelectedIndex;

            string cu = str_ma == "" ? "" : BanGhi(str_ma.Trim());
            string sql;
            if (str_ma == "")
            {
                sql = "INSERT INTO " + TableName + " (Ten, LoaiKhach, DienThoai, Email, DiaChi, MaSoThue, NguoiLienHe, SoTaiKhoan, NganHang, Fax, GhiChu, TenKhongDau, Nhom, NgayTao) VALUES ("
                    + Form1.Sql(ten) + ", " + loai + ", " + Form1.Sql(txtDienThoai.Text.Trim()) + ", " + Form1.Sql(txtEmail.Text.Trim()) + ", " + Form1.Sql(txtDiaChi.Text.Trim()) + ", "
                    + Form1.Sql(txtMaSoThue.Text.Trim()) + ", " + Form1.Sql(txtNguoiLienHe.Text.Trim()) + ", " + Form1.Sql(txtSoTaiKhoan.Text.Trim()) + ", " + Form1.Sql(txtNganHang.Text.Trim()) + ", "
                    + Form1.Sql(txtFax.Text.Trim()) + ", " + Form1.Sql(txtGhiChu.Text.Trim()) + ", " + Form1.Sql(Form1.BoDau(ten).ToLower()) + ", " + Form1.Sql(nhom) + ", " + Form1.Sql(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + ")";
            }
            else
            {
                sql = "UPDATE " + TableName + " SET Ten=" + Form1.Sql(ten) + ", LoaiKhach=" + loai + ", DienThoai=" + Form1.Sql(txtDienThoai.Text.Trim()) + ", Email=" + Form1.Sql(txtEmail.Text.Trim())
                    + ", DiaChi=" + Form1.Sql(txtDiaChi.Text.Trim()) + ", MaSoThue=" + Form1.Sql(txtMaSoThue.Text.Trim()) + ", NguoiLienHe=" + Form1.Sql(txtNguoiLienHe.Text.Trim())
                    + ", SoTaiKhoan=" + Form1.Sql(txtSoTaiKhoan.Text.Trim()) + ", NganHang=" + Form1.Sql(txtNganHang.Text.Trim()) + ", Fax=" + Form1.Sql(txtFax.Text.Trim())
                    + ", GhiChu=" + Form1.Sql(txtGhiChu.Text.Trim()) + ", TenKhongDau=" + Form1.Sql(Form1.BoDau(ten).ToLower()) + ", Nhom=" + Form1.Sql(nhom) + " WHERE Ma=" + MaSo(str_ma);
            }
            if (!dataAccess.ExecuteUpdateWithCount(sql))
            {
                ShowMessage("Lỗi! Không lưu được " + DoiTuong + ".", 350);
                return;
            }
            // The journal row, as Form1.DeleteCustomersClick writes a delete: '0' an add, '1' an edit.
            string ma = str_ma == "" ? dataAccess.ExecuteQuery("SELECT MAX(Ma) FROM " + TableName).Rows[0][0].ToString() : str_ma.Trim();
            dataAccess.ExecuteUpdateWithCount("INSERT INTO NhatKyKhachHang" + (bool_nhaCungCap ? "_NhapHang" : "") + " VALUES (" + Form1.Sql(ten + Form1.static_str_user + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")) + ", " + Form1.Sql(Form1.static_str_user) + ", " + Form1.Sql(FormatCode(ma)) + ", "
                + Form1.Sql(ten) + ", " + Form1.Sql(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + ", " + Form1.Sql(cu) + ", " + Form1.Sql(BanGhi(ma)) + ", " + Form1.Sql(Form1.BoDau(ten).ToLower()) + ", '" + (str_ma == "" ? "0" : "1") + "')");
            Form1.bool_refresh = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHuy_Click(object sender, EventArgs e)
        {
            Close();
        }

        // The code as the lists show it ("00012") or as typed: a number in the WHERE clause.
        private static string MaSo(string ma)
        {
            return "CAST(" + Form1.Sql(ma.Trim()) + " AS INTEGER)";
        }

        // The record as the journal keeps it: the fields of pool 67912, the type by its name, each followed by "~|~".
        private string BanGhi(string ma)
        {
            DataRow r = dataAccess.ExecuteQuery("SELECT Ma,LoaiKhach,Ten,DienThoai,Email,DiaChi,MaSoThue,NguoiLienHe,SoTaiKhoan,NganHang,Fax,GhiChu FROM " + TableName + " WHERE Ma=" + MaSo(ma)).Rows[0];
            string banGhi = "";
            for (int i = 0; i < 12; i++)
            {
                int loai;
                banGhi += (i == 1 && int.TryParse(r[1].ToString(), out loai) && loai >= 0 && loai < cboLoaiKhach.Items.Count ? cboLoaiKhach.Items[loai] : r[i]) + "~|~";
            }
            return banGhi;
        }

        private static string FormatCode(string code)
        {
            return code.Length < 5 ? code.PadLeft(5, '0') : code;
        }

        private void ShowMessage(string message, int width)
        {
            ThongBao thongBao = new ThongBao(message, "", "", "", "", "", "Chú ý", width, 147, false);
            thongBao.ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lblMa = new Label();
            this.txtMa = new TextBox();
            this.lblTen = new Label();
            this.txtTen = new TextBox();
            this.lblNhom = new Label();
            this.cboNhom = new ComboBox();
            this.lblLoaiKhach = new Label();
            this.cboLoaiKhach = new ComboBox();
            this.lblDienThoai = new Label();
            this.txtDienThoai = new TextBox();
            this.lblEmail = new Label();
            this.txtEmail = new TextBox();
            this.lblDiaChi = new Label();
            this.txtDiaChi = new TextBox();
            this.lblMaSoThue = new Label();
            this.txtMaSoThue = new TextBox();
            this.lblNguoiLienHe = new Label();
            this.txtNguoiLienHe = new TextBox();
            this.lblSoTaiKhoan = new Label();
            this.txtSoTaiKhoan = new TextBox();
            this.lblNganHang = new Label();
            this.txtNganHang = new TextBox();
            this.lblFax = new Label();
            this.txtFax = new TextBox();
            this.lblGhiChu = new Label();
            this.txtGhiChu = new TextBox();
            this.btnLuu = new Button();
            this.btnHuy = new Button();
            this.SuspendLayout();
            this.lblMa.Name = "lblMa";
            this.lblMa.SetBounds(12, 12, 120, 22);
            this.lblMa.Text = "Mã KH";
            this.lblMa.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtMa.Name = "txtMa";
            this.txtMa.ReadOnly = true;
            this.txtMa.TabStop = false;
            this.txtMa.SetBounds(138, 12, 110, 22);
            this.lblTen.Name = "lblTen";
            this.lblTen.SetBounds(12, 40, 120, 22);
            this.lblTen.Text = "Tên khách hàng";
            this.lblTen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtTen.Name = "txtTen";
            this.txtTen.SetBounds(138, 40, 330, 22);
            this.lblNhom.Name = "lblNhom";
            this.lblNhom.SetBounds(12, 68, 120, 22);
            this.lblNhom.Text = "Nhóm";
            this.lblNhom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cboNhom.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboNhom.Name = "cboNhom";
            this.cboNhom.SetBounds(138, 68, 150, 22);
            this.lblLoaiKhach.Name = "lblLoaiKhach";
            this.lblLoaiKhach.SetBounds(296, 68, 70, 22);
            this.lblLoaiKhach.Text = "Loại khách";
            this.lblLoaiKhach.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cboLoaiKhach.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboLoaiKhach.Items.AddRange(new object[] { "Bán lẻ", "Bán sỉ", "Đại lý" });
            this.cboLoaiKhach.Name = "cboLoaiKhach";
            this.cboLoaiKhach.SetBounds(368, 68, 100, 22);
            this.lblDienThoai.Name = "lblDienThoai";
            this.lblDienThoai.SetBounds(12, 96, 120, 22);
            this.lblDienThoai.Text = "Điện thoại";
            this.lblDienThoai.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtDienThoai.Name = "txtDienThoai";
            this.txtDienThoai.SetBounds(138, 96, 330, 22);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.SetBounds(12, 124, 120, 22);
            this.lblEmail.Text = "Email";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.SetBounds(138, 124, 330, 22);
            this.lblDiaChi.Name = "lblDiaChi";
            this.lblDiaChi.SetBounds(12, 152, 120, 22);
            this.lblDiaChi.Text = "Địa chỉ";
            this.lblDiaChi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtDiaChi.Name = "txtDiaChi";
            this.txtDiaChi.SetBounds(138, 152, 330, 22);
            this.lblMaSoThue.Name = "lblMaSoThue";
            this.lblMaSoThue.SetBounds(12, 180, 120, 22);
            this.lblMaSoThue.Text = "Mã số thuế";
            this.lblMaSoThue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtMaSoThue.Name = "txtMaSoThue";
            this.txtMaSoThue.SetBounds(138, 180, 330, 22);
            this.lblNguoiLienHe.Name = "lblNguoiLienHe";
            this.lblNguoiLienHe.SetBounds(12, 208, 120, 22);
            this.lblNguoiLienHe.Text = "Người liên hệ";
            this.lblNguoiLienHe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtNguoiLienHe.Name = "txtNguoiLienHe";
            this.txtNguoiLienHe.SetBounds(138, 208, 330, 22);
            this.lblSoTaiKhoan.Name = "lblSoTaiKhoan";
            this.lblSoTaiKhoan.SetBounds(12, 236, 120, 22);
            this.lblSoTaiKhoan.Text = "Số tài khoản";
            this.lblSoTaiKhoan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtSoTaiKhoan.Name = "txtSoTaiKhoan";
            this.txtSoTaiKhoan.SetBounds(138, 236, 330, 22);
            this.lblNganHang.Name = "lblNganHang";
            this.lblNganHang.SetBounds(12, 264, 120, 22);
            this.lblNganHang.Text = "Ngân hàng";
            this.lblNganHang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtNganHang.Name = "txtNganHang";
            this.txtNganHang.SetBounds(138, 264, 330, 22);
            this.lblFax.Name = "lblFax";
            this.lblFax.SetBounds(12, 292, 120, 22);
            this.lblFax.Text = "Fax";
            this.lblFax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtFax.Name = "txtFax";
            this.txtFax.SetBounds(138, 292, 330, 22);
            this.lblGhiChu.Name = "lblGhiChu";
            this.lblGhiChu.SetBounds(12, 320, 120, 22);
            this.lblGhiChu.Text = "Ghi chú";
            this.lblGhiChu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtGhiChu.Multiline = true;
            this.txtGhiChu.Name = "txtGhiChu";
            this.txtGhiChu.ScrollBars = ScrollBars.Vertical;
            this.txtGhiChu.SetBounds(138, 320, 330, 50);
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.SetBounds(302, 382, 80, 28);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.SetBounds(388, 382, 80, 28);
            this.btnHuy.Text = "Hủy";
            this.btnHuy.Click += new EventHandler(this.btnHuy_Click);
            this.AcceptButton = this.btnLuu;
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(480, 422);
            this.Controls.Add(this.lblMa);
            this.Controls.Add(this.txtMa);
            this.Controls.Add(this.lblTen);
            this.Controls.Add(this.txtTen);
            this.Controls.Add(this.lblNhom);
            this.Controls.Add(this.cboNhom);
            this.Controls.Add(this.lblLoaiKhach);
            this.Controls.Add(this.cboLoaiKhach);
            this.Controls.Add(this.lblDienThoai);
            this.Controls.Add(this.txtDienThoai);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblDiaChi);
            this.Controls.Add(this.txtDiaChi);
            this.Controls.Add(this.lblMaSoThue);
            this.Controls.Add(this.txtMaSoThue);
            this.Controls.Add(this.lblNguoiLienHe);
            this.Controls.Add(this.txtNguoiLienHe);
            this.Controls.Add(this.lblSoTaiKhoan);
            this.Controls.Add(this.txtSoTaiKhoan);
            this.Controls.Add(this.lblNganHang);
            this.Controls.Add(this.txtNganHang);
            this.Controls.Add(this.lblFax);
            this.Controls.Add(this.txtFax);
            this.Controls.Add(this.lblGhiChu);
            this.Controls.Add(this.txtGhiChu);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KhachHang_Form";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Khách hàng";
            this.Load += new EventHandler(this.KhachHang_Form_Load);
            this.ResumeLayout(false);
        }
    }
}
