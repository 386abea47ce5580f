using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class NhatKyKhachHang : Form
    {
        public NhatKyKhachHang(string maPhieu, bool nhaCungCap)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "NhatKyKhachHang";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhật ký khách hàng";
        }
    }
}
