using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class CapNhatGuiBaoHanh : Form
    {
        public CapNhatGuiBaoHanh(string maPhieu)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "CapNhatGuiBaoHanh";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cập nhật gửi bảo hành";
        }
    }
}
