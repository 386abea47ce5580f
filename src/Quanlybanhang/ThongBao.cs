using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The program's message dialog: a message of up to five lines; as a question it shows a second
    // button. The first button sets Form1.bool_ok, which the callers read once the dialog is closed.
    public class ThongBao : Form
    {
        // Shared by every window of this kind: a font per window would be left for the finalizer to free.
        private static readonly System.Drawing.Font NoiDungFont = new System.Drawing.Font("Tahoma", 11F);

        private Label lblNoiDung;
        private Button btnDongY;
        private Button btnHuy;

        public ThongBao(string noiDung, string dong2, string dong3, string dong4, string dong5, string nutDongY, string tieuDe, int rong, int cao, bool cauHoi)
        {
            InitializeComponent();
            lblNoiDung.Text = string.Join(Environment.NewLine, new[] { noiDung, dong2, dong3, dong4, dong5 }).TrimEnd();
            btnDongY.Text = nutDongY == "" ? (cauHoi ? "Đồng ý" : "OK") : nutDongY;
            if (cauHoi)
            {
                btnHuy.Text = tieuDe == "" ? "Hủy" : tieuDe;
                Text = "Xác nhận";
            }
            else
            {
                btnHuy.Hide();
                Text = tieuDe == "" ? "Thông báo" : tieuDe;
            }
            ClientSize = new Size(Math.Max(rong, 200), Math.Max(cao, 120));
            int left = (ClientSize.Width - (cauHoi ? 160 : 75)) / 2;
            btnDongY.Location = new Point(left, ClientSize.Height - 40);
            btnHuy.Location = new Point(left + 85, ClientSize.Height - 40);
        }

        private void btnDongY_Click(object sender, EventArgs e)
        {
            Form1.bool_ok = true;
            Close();
        }

        private void btnHuy_Click(object sender, EventArgs e)
        {
            Form1.bool_ok = false;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblNoiDung = new System.Windows.Forms.Label();
            this.btnDongY = new System.Windows.Forms.Button();
            this.btnHuy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblNoiDung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblNoiDung.Font = NoiDungFont;
            this.lblNoiDung.Location = new System.Drawing.Point(12, 12);
            this.lblNoiDung.Name = "lblNoiDung";
            this.lblNoiDung.Size = new System.Drawing.Size(176, 60);
            this.lblNoiDung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnDongY.Location = new System.Drawing.Point(20, 80);
            this.btnDongY.Name = "btnDongY";
            this.btnDongY.Size = new System.Drawing.Size(75, 28);
            this.btnDongY.Click += new System.EventHandler(this.btnDongY_Click);
            this.btnHuy.Location = new System.Drawing.Point(105, 80);
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.Size = new System.Drawing.Size(75, 28);
            this.btnHuy.Click += new System.EventHandler(this.btnHuy_Click);
            this.AcceptButton = this.btnDongY;
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(200, 120);
            this.Controls.Add(this.lblNoiDung);
            this.Controls.Add(this.btnDongY);
            this.Controls.Add(this.btnHuy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThongBao";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
