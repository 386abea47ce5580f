using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class NhomSanPhamBaoHanh : Form
    {
        public NhomSanPhamBaoHanh()
        {
            InitializeComponent();
        }

        public NhomSanPhamBaoHanh(string ma)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "NhomSanPhamBaoHanh";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhóm hàng bảo hành";
        }
    }
}
