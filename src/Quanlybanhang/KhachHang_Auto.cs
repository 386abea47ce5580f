using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // Opened at checkout when no customer (or, with nhaCungCap, no supplier on the goods-in screen) is picked:
    // it shows the name, phone and address typed on the order, saves them as a new customer (KhachHang) or
    // supplier (KhachHang_NhapHang) and hands the new code, padded as the pickers show it ("00012"), back in
    // Form1.sta_str_MaKH_BanHang or Form1.sta_str_MaKH_NhapHang. Closed without saving, the code stays "" and
    // the checkout stops.
    public class KhachHang_Auto : Form
    {
        private Label lblThongBao;
        private Label lblTen;
        private TextBox txtTen;
        private Label lblDienThoai;
        private TextBox txtDienThoai;
        private Label lblDiaChi;
        private TextBox txtDiaChi;
        private Label lblLoaiKhach;
        private ComboBox cboLoaiKhach;
        private Button btnLuu;
        private Button btnHuy;

        private Resources.OleDbDataAccessBase dataAccess = new Resources.OleDbDataAccessBase();
        private readonly bool bool_nhaCungCap;

        // A new customer from the sales screen's name, phone and address boxes.
        public KhachHang_Auto(string ten, string dienThoai, string diaChi)
            : this(ten, dienThoai, diaChi, false)
        {
        }

        // A new supplier from the goods-in screen's boxes (nhaCungCap true).
        public KhachHang_Auto(string ten, string dienThoai, string diaChi, bool nhaCungCap)
        {
            bool_nhaCungCap = nhaCungCap;
            InitializeComponent();
            txtTen.Text = (ten ?? "").Trim();
            txtDienThoai.Text = (dienThoai ?? "").Trim();
            txtDiaChi.Text = (diaChi ?? "").Trim();
            cboLoaiKhach.SelectedIndex = Form1.int_LoaiKhachHang >= 0 && Form1.int_LoaiKhachHang < cboLoaiKhach.Items.Count ? Form1.int_LoaiKhachHang : 0;
            if (bool_nhaCungCap)
            {
                Text = "Thêm nhà cung cấp mới";
                lblThongBao.Text = "Nhà cung cấp này chưa có trong danh sách. Lưu nhà cung cấp mới:";
                lblTen.Text = "Tên nhà cung cấp";
                lblLoaiKhach.Hide();
                cboLoaiKhach.Hide();
            }
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            string ten = txtTen.Text.Trim();
            if (ten == "")
            {
                ShowMessage(bool_nhaCungCap ? "Bạn chưa nhập tên nhà cung cấp!" : "Bạn chưa nhập tên khách hàng!");
                txtTen.Focus();
                return;
            }
            string bang = bool_nhaCungCap ? "KhachHang_NhapHang" : "KhachHang";
            int loai = bool_nhaCungCap || cboLoaiKhach.SelectedIndex < 0 ? 0 : cboLoaiKhach.SelectedIndex;
            string sql = "INSERT INTO " + bang + " (Ten, LoaiKhach, DienThoai, DiaChi, TenKhongDau, NgayTao) VALUES ("
                + Form1.Sql(ten) + ", " + loai + ", " + Form1.Sql(txtDienThoai.Text.Trim()) + ", " + Form1.Sql(txtDiaChi.Text.Trim()) + ", "
                + Form1.Sql(Form1.BoDau(ten).ToLower()) + ", " + Form1.Sql(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + ")";
            DataTable ma = null;
            if (dataAccess.ExecuteUpdateWithCount(sql))
            {
                ma = dataAccess.ExecuteQuery("SELECT MAX(Ma) FROM " + bang);
            }
            if (ma == null || ma.Rows.Count == 0 || ma.Rows[0][0].ToString() == "")
            {
                ShowMessage("Lỗi! Không lưu được " + (bool_nhaCungCap ? "nhà cung cấp." : "khách hàng."));
                return;
            }
            string code = ma.Rows[0][0].ToString();
            code = code.Length < 5 ? code.PadLeft(5, '0') : code;
            if (bool_nhaCungCap)
            {
                Form1.sta_str_MaKH_NhapHang = code;
            }
            else
            {
                Form1.sta_str_MaKH_BanHang = code;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHuy_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ShowMessage(string message)
        {
            ThongBao thongBao = new ThongBao(message, "", "", "", "", "", "Chú ý", 300, 147, false);
            thongBao.ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lblThongBao = new Label();
            this.lblTen = new Label();
            this.txtTen = new TextBox();
            this.lblDienThoai = new Label();
            this.txtDienThoai = new TextBox();
            this.lblDiaChi = new Label();
            this.txtDiaChi = new TextBox();
            this.lblLoaiKhach = new Label();
            this.cboLoaiKhach = new ComboBox();
            this.btnLuu = new Button();
            this.btnHuy = new Button();
            this.SuspendLayout();
            this.lblThongBao.Name = "lblThongBao";
            this.lblThongBao.SetBounds(12, 9, 436, 36);
            this.lblThongBao.Text = "Khách hàng này chưa có trong danh sách. Lưu khách hàng mới:";
            this.lblTen.Name = "lblTen";
            this.lblTen.SetBounds(12, 50, 120, 22);
            this.lblTen.Text = "Tên khách hàng";
            this.lblTen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtTen.Name = "txtTen";
            this.txtTen.SetBounds(138, 50, 310, 22);
            this.lblDienThoai.Name = "lblDienThoai";
            this.lblDienThoai.SetBounds(12, 78, 120, 22);
            this.lblDienThoai.Text = "Điện thoại";
            this.lblDienThoai.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtDienThoai.Name = "txtDienThoai";
            this.txtDienThoai.SetBounds(138, 78, 310, 22);
            this.lblDiaChi.Name = "lblDiaChi";
            this.lblDiaChi.SetBounds(12, 106, 120, 22);
            this.lblDiaChi.Text = "Địa chỉ";
            this.lblDiaChi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtDiaChi.Name = "txtDiaChi";
            this.txtDiaChi.SetBounds(138, 106, 310, 22);
            this.lblLoaiKhach.Name = "lblLoaiKhach";
            this.lblLoaiKhach.SetBounds(12, 134, 120, 22);
            this.lblLoaiKhach.Text = "Loại khách";
            this.lblLoaiKhach.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cboLoaiKhach.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboLoaiKhach.Items.AddRange(new object[] { "Bán lẻ", "Bán sỉ", "Đại lý" });
            this.cboLoaiKhach.Name = "cboLoaiKhach";
            this.cboLoaiKhach.SetBounds(138, 134, 120, 22);
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.SetBounds(282, 170, 80, 28);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.SetBounds(368, 170, 80, 28);
            this.btnHuy.Text = "Hủy";
            this.btnHuy.Click += new EventHandler(this.btnHuy_Click);
            this.AcceptButton = this.btnLuu;
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(460, 210);
            this.Controls.Add(this.lblThongBao);
            this.Controls.Add(this.lblTen);
            this.Controls.Add(this.txtTen);
            this.Controls.Add(this.lblDienThoai);
            this.Controls.Add(this.txtDienThoai);
            this.Controls.Add(this.lblDiaChi);
            this.Controls.Add(this.txtDiaChi);
            this.Controls.Add(this.lblLoaiKhach);
            this.Controls.Add(this.cboLoaiKhach);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KhachHang_Auto";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Thêm khách hàng mới";
            this.ResumeLayout(false);
        }
    }
}
