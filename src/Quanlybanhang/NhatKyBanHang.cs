using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class NhatKyBanHang : Form
    {
        public NhatKyBanHang(string maPhieu, bool nhapHang)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "NhatKyBanHang";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhật ký bán hàng";
        }
    }
}
