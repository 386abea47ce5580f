using System;
using System.Reflection;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // About the program: its name and version.
    public class GioiThieu : Form
    {
        private Label lblTen;
        private Label lblPhienBan;
        private Button btnDong;

        public GioiThieu()
        {
            InitializeComponent();
            lblPhienBan.Text = "Phiên bản " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        private void btnDong_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblTen = new Label();
            this.lblPhienBan = new Label();
            this.btnDong = new Button();
            this.SuspendLayout();
            this.lblTen.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.lblTen.SetBounds(12, 20, 316, 30);
            this.lblTen.Text = "Quản Lý Bán Hàng";
            this.lblTen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPhienBan.SetBounds(12, 56, 316, 22);
            this.lblPhienBan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnDong.SetBounds(128, 92, 84, 28);
            this.btnDong.Text = "Đóng";
            this.btnDong.Click += new EventHandler(this.btnDong_Click);
            this.AcceptButton = this.btnDong;
            this.ClientSize = new System.Drawing.Size(340, 135);
            this.Controls.Add(this.lblTen);
            this.Controls.Add(this.lblPhienBan);
            this.Controls.Add(this.btnDong);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GioiThieu";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Giới thiệu";
            this.ResumeLayout(false);
        }
    }
}
