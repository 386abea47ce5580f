using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The login window that Main shows before Form1: the user name and password are checked against
    // the users table; a user found opens the session in Form1's statics.
    public class Form2 : Form
    {
        public static bool bool_dangnhap;

        private Resources.OleDbDataAccessBase dataAccess = new Resources.OleDbDataAccessBase();
        private Label lblTenDangNhap;
        private Label lblMatKhau;
        private TextBox txtTenDangNhap;
        private TextBox txtMatKhau;
        private Button btnDangNhap;
        private Button btnThoat;

        public Form2()
        {
            InitializeComponent();
        }

        private void btnDangNhap_Click(object sender, EventArgs e)
        {
            DataTable user = dataAccess.ExecuteQuery("SELECT id, name, group_users, loai_user FROM users WHERE id = '" + txtTenDangNhap.Text.Replace("'", "''") + "' AND password = '" + txtMatKhau.Text.Replace("'", "''") + "'");
            if (user == null || user.Rows.Count == 0)
            {
                new ThongBao("Tên đăng nhập hoặc mật khẩu không đúng.", "", "", "", "", "", "Thông báo", 350, 147, false).ShowDialog();
                txtMatKhau.Focus();
                return;
            }
            Form1.static_str_user = user.Rows[0][0].ToString();
            Form1.static_str_ten_user = user.Rows[0][1].ToString();
            Form1.static_str_user_nhom = user.Rows[0][2].ToString();
            Form1.static_loai_user = user.Rows[0][3].ToString();
            DataTable group = dataAccess.ExecuteQuery("SELECT * FROM group_users WHERE name = '" + Form1.static_str_user_nhom.Replace("'", "''") + "'");
            foreach (DataColumn permission in group.Columns)
            {
                if (permission.ColumnName.StartsWith("bool_ManHinh_"))
                {
                    typeof(Form1).GetField(permission.ColumnName).SetValue(null, group.Rows.Count > 0 && Convert.ToInt64(group.Rows[0][permission]) == 1);
                }
            }
            bool_dangnhap = true;
            Close();
        }

        private void btnThoat_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblTenDangNhap = new System.Windows.Forms.Label();
            this.lblMatKhau = new System.Windows.Forms.Label();
            this.txtTenDangNhap = new System.Windows.Forms.TextBox();
            this.txtMatKhau = new System.Windows.Forms.TextBox();
            this.btnDangNhap = new System.Windows.Forms.Button();
            this.btnThoat = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblTenDangNhap.Location = new System.Drawing.Point(20, 23);
            this.lblTenDangNhap.Name = "lblTenDangNhap";
            this.lblTenDangNhap.Size = new System.Drawing.Size(110, 20);
            this.lblTenDangNhap.Text = "Tên đăng nhập";
            this.lblMatKhau.Location = new System.Drawing.Point(20, 58);
            this.lblMatKhau.Name = "lblMatKhau";
            this.lblMatKhau.Size = new System.Drawing.Size(110, 20);
            this.lblMatKhau.Text = "Mật khẩu";
            this.txtTenDangNhap.Location = new System.Drawing.Point(135, 20);
            this.txtTenDangNhap.Name = "txtTenDangNhap";
            this.txtTenDangNhap.Size = new System.Drawing.Size(180, 22);
            this.txtMatKhau.Location = new System.Drawing.Point(135, 55);
            this.txtMatKhau.Name = "txtMatKhau";
            this.txtMatKhau.PasswordChar = '*';
            this.txtMatKhau.Size = new System.Drawing.Size(180, 22);
            this.btnDangNhap.Location = new System.Drawing.Point(135, 95);
            this.btnDangNhap.Name = "btnDangNhap";
            this.btnDangNhap.Size = new System.Drawing.Size(88, 30);
            this.btnDangNhap.Text = "Đăng nhập";
            this.btnDangNhap.Click += new System.EventHandler(this.btnDangNhap_Click);
            this.btnThoat.Location = new System.Drawing.Point(227, 95);
            this.btnThoat.Name = "btnThoat";
            this.btnThoat.Size = new System.Drawing.Size(88, 30);
            this.btnThoat.Text = "Thoát";
            this.btnThoat.Click += new System.EventHandler(this.btnThoat_Click);
            this.AcceptButton = this.btnDangNhap;
            this.CancelButton = this.btnThoat;
            this.ClientSize = new System.Drawing.Size(340, 145);
            this.Controls.Add(this.lblTenDangNhap);
            this.Controls.Add(this.lblMatKhau);
            this.Controls.Add(this.txtTenDangNhap);
            this.Controls.Add(this.txtMatKhau);
            this.Controls.Add(this.btnDangNhap);
            this.Controls.Add(this.btnThoat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Form2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Quản Lý Bán Hàng - Đăng nhập";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
