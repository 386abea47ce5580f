using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class SanPham_NullBaoHanh : Form
    {
        public SanPham_NullBaoHanh()
        {
            InitializeComponent();
        }

        public SanPham_NullBaoHanh(string ma)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "SanPham_NullBaoHanh";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Hàng hóa";
        }
    }
}
