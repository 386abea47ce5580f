using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The product group window: NhomSanPham() adds a group to NhomHang, NhomSanPham(ten) renames the group ten,
    // in NhomHang and in the products that belong to it (HangHoa.Nhom). A save sets Form1.bool_refresh.
    public class NhomSanPham : Form
    {
        private Resources.OleDbDataAccessBase DataAccess = new Resources.OleDbDataAccessBase();
        private string str_TenNhom;

        private Label lblTenNhom;
        private TextBox txtTenNhom;
        private Button btnLuu;
        private Button btnHuy;

        public NhomSanPham()
        {
            InitializeComponent();
            Text = "Thêm nhóm hàng";
        }

        public NhomSanPham(string ma)
        {
            InitializeComponent();
            Text = "Sửa nhóm hàng";
            str_TenNhom = ma;
            txtTenNhom.Text = ma;
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            string ten = txtTenNhom.Text.Trim();
            if (ten == "")
            {
                ShowThongBao("Bạn chưa nhập tên nhóm!", "", "", "", "", "", "Chú ý", 300, 147, false);
                txtTenNhom.Focus();
                return;
            }
            if (ten == str_TenNhom)
            {
                Close();
                return;
            }
            // "Tất cả" is the first row of the group lists: a group whose name contains it would show every product.
            if (ten.Contains(Form1.static_str_mauday))
            {
                ShowThongBao("Tên nhóm không được chứa \"" + Form1.static_str_mauday + "\"!", "", "", "", "", "", "Chú ý", 350, 147, false);
                txtTenNhom.Focus();
                return;
            }
            string tenMoi = ten.Replace("'", "''");
            DataTable trung = DataAccess.ExecuteQuery("SELECT Ten FROM NhomHang WHERE Ten = '" + tenMoi + "'");
            if (trung != null && trung.Rows.Count > 0)
            {
                ShowThongBao("Nhóm hàng này đã có, xin nhập tên khác!", "", "", "", "", "", "Chú ý", 350, 147, false);
                txtTenNhom.Focus();
                return;
            }
            bool luu;
            if (str_TenNhom == null)
            {
                luu = DataAccess.ExecuteUpdateWithCount("INSERT INTO NhomHang (Ten) VALUES ('" + tenMoi + "')");
            }
            else
            {
                string tenCu = str_TenNhom.Replace("'", "''");
                luu = DataAccess.BeginTran()
                    && DataAccess.ExecuteUpdateCounted("UPDATE NhomHang SET Ten = '" + tenMoi + "' WHERE Ten = '" + tenCu + "'")
                    && DataAccess.ExecuteUpdateCounted("UPDATE HangHoa SET Nhom = '" + tenMoi + "' WHERE Nhom = '" + tenCu + "'");
                if (luu)
                {
                    luu = DataAccess.CommitTran();
                }
                else
                {
                    DataAccess.RoleBackTran();
                }
            }
            if (!luu)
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

        private bool ShowThongBao(string noiDung, string dong1, string dong2, string dong3, string dong4, string dong5, string tieuDe, int rong, int cao, bool tuyChon)
        {
            Form1.bool_ok = false;
            ThongBao thongBao = new ThongBao(noiDung, dong1, dong2, dong3, dong4, dong5, tieuDe, rong, cao, tuyChon);
            thongBao.ShowDialog();
            return Form1.bool_ok;
        }

        private void InitializeComponent()
        {
            this.lblTenNhom = new Label();
            this.txtTenNhom = new TextBox();
            this.btnLuu = new Button();
            this.btnHuy = new Button();
            this.SuspendLayout();
            this.lblTenNhom.Name = "lblTenNhom";
            this.lblTenNhom.SetBounds(12, 15, 80, 22);
            this.lblTenNhom.Text = "Tên nhóm";
            this.txtTenNhom.Name = "txtTenNhom";
            this.txtTenNhom.SetBounds(98, 12, 250, 22);
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.SetBounds(172, 48, 85, 30);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.SetBounds(263, 48, 85, 30);
            this.btnHuy.Text = "Hủy";
            this.btnHuy.Click += new EventHandler(this.btnHuy_Click);
            this.AcceptButton = this.btnLuu;
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(360, 90);
            this.Controls.Add(this.lblTenNhom);
            this.Controls.Add(this.txtTenNhom);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NhomSanPham";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhóm hàng";
            this.ResumeLayout(false);
        }
    }
}
