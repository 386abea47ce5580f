using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the members its callers use. Its window and work come with its issue.
    public class NhanBaoHanh : Form
    {
        public Button button_luu;
        public Panel panel1;

        public NhanBaoHanh()
        {
            InitializeComponent();
        }

        public NhanBaoHanh(string maPhieu)
        {
            InitializeComponent();
        }

        public void Luu_NhanBaoHanh()
        {
        }

        public void XoaTatCa_NhanBaoHanh()
        {
        }

        public void CapNhatNhomBaoHanh()
        {
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.button_luu = new Button();
            this.panel1.Dock = DockStyle.Fill;
            this.button_luu.Text = "Lưu";
            this.panel1.Controls.Add(this.button_luu);
            this.Controls.Add(this.panel1);
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Name = "NhanBaoHanh";
            this.Text = "Nhận bảo hành";
        }
    }
}
