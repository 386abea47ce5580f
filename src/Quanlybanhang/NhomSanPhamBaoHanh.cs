using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The warranty product group window (Nhom_Bao_Hanh_Hang), opened from the warranty goods screen:
    // NhomSanPhamBaoHanh() adds a group, NhomSanPhamBaoHanh(ten) edits the group ten: its name, in the group table and
    // in the layout-0 receipts that belong to it (Hang_Bao_Hanh.Doi_Tuong), and its note. A save sets Form1.bool_refresh.
    public class NhomSanPhamBaoHanh : Form
    {
        private Resources.OleDbDataAccessBase DataAccess = new Resources.OleDbDataAccessBase();
        private string str_TenNhom;
        private string str_GhiChu = "";

        private Label lblTenNhom;
        private TextBox txtTenNhom;
        private Label lblGhiChu;
        private TextBox txtGhiChu;
        private Button btnLuu;
        private Button btnHuy;

        public NhomSanPhamBaoHanh()
        {
            InitializeComponent();
            Text = "Thêm nhóm hàng bảo hành";
        }

        public NhomSanPhamBaoHanh(string ma)
        {
            InitializeComponent();
            Text = "Sửa nhóm hàng bảo hành";
            str_TenNhom = ma;
            txtTenNhom.Text = ma;
            DataTable dt = DataAccess.ExecuteQuery("SELECT GhiChu FROM Nhom_Bao_Hanh_Hang WHERE Ten_Nhom = " + Form1.Sql(ma));
            if (dt != null && dt.Rows.Count > 0)
            {
                str_GhiChu = dt.Rows[0][0].ToString();
                txtGhiChu.Text = str_GhiChu;
            }
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            string ten = txtTenNhom.Text.Trim();
            string ghiChu = txtGhiChu.Text.Trim();
            if (ten == "")
            {
                ShowThongBao("Bạn chưa nhập tên nhóm!", 300);
                txtTenNhom.Focus();
                return;
            }
            if (ten == str_TenNhom && ghiChu == str_GhiChu)
            {
                Close();
                return;
            }
            // "Tất cả" is the first row of the group list: a group whose name contains it would list every item.
            if (ten.Contains("Tất cả"))
            {
                ShowThongBao("Tên nhóm không được chứa \"Tất cả\"!", 350);
                txtTenNhom.Focus();
                return;
            }
            if (ten != str_TenNhom)
            {
                DataTable trung = DataAccess.ExecuteQuery("SELECT Ten_Nhom FROM Nhom_Bao_Hanh_Hang WHERE Ten_Nhom = " + Form1.Sql(ten));
                if (trung != null && trung.Rows.Count > 0)
                {
                    ShowThongBao("Nhóm hàng này đã có, xin nhập tên khác!", 350);
                    txtTenNhom.Focus();
                    return;
                }
            }
            bool luu;
            if (str_TenNhom == null)
            {
                luu = DataAccess.ExecuteUpdateWithCount("INSERT INTO Nhom_Bao_Hanh_Hang (Ten_Nhom, GhiChu) VALUES (" + Form1.Sql(ten) + ", " + Form1.Sql(ghiChu) + ")");
            }
            else
            {
                luu = DataAccess.BeginTran()
                    && DataAccess.ExecuteUpdateCounted("UPDATE Nhom_Bao_Hanh_Hang SET Ten_Nhom = " + Form1.Sql(ten) + ", GhiChu = " + Form1.Sql(ghiChu) + " WHERE Ten_Nhom = " + Form1.Sql(str_TenNhom))
                    && DataAccess.ExecuteUpdateCounted("UPDATE Hang_Bao_Hanh SET Doi_Tuong = " + Form1.Sql(ten) + " WHERE Doi_Tuong = " + Form1.Sql(str_TenNhom));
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
                ShowThongBao("Có lỗi xảy ra, xin vui lòng thử lại!", 350);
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

        private void ShowThongBao(string noiDung, int rong)
        {
            new ThongBao(noiDung, "", "", "", "", "", "Chú ý", rong, 147, false).ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lblTenNhom = new Label();
            this.txtTenNhom = new TextBox();
            this.lblGhiChu = new Label();
            this.txtGhiChu = new TextBox();
            this.btnLuu = new Button();
            this.btnHuy = new Button();
            this.SuspendLayout();
            this.lblTenNhom.Name = "lblTenNhom";
            this.lblTenNhom.SetBounds(12, 15, 80, 22);
            this.lblTenNhom.Text = "Tên nhóm";
            this.txtTenNhom.Name = "txtTenNhom";
            this.txtTenNhom.SetBounds(98, 12, 250, 22);
            this.lblGhiChu.Name = "lblGhiChu";
            this.lblGhiChu.SetBounds(12, 45, 80, 22);
            this.lblGhiChu.Text = "Ghi chú";
            this.txtGhiChu.Name = "txtGhiChu";
            this.txtGhiChu.SetBounds(98, 42, 250, 22);
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.SetBounds(172, 78, 85, 30);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.SetBounds(263, 78, 85, 30);
            this.btnHuy.Text = "Hủy";
            this.btnHuy.Click += new EventHandler(this.btnHuy_Click);
            this.AcceptButton = this.btnLuu;
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(360, 120);
            this.Controls.Add(this.lblTenNhom);
            this.Controls.Add(this.txtTenNhom);
            this.Controls.Add(this.lblGhiChu);
            this.Controls.Add(this.txtGhiChu);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NhomSanPhamBaoHanh";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhóm hàng bảo hành";
            this.ResumeLayout(false);
        }
    }
}
