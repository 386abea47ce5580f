using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class ThanhToanBanHang : Form
    {
        public ThanhToanBanHang(string tongTien, bool nhapHang)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "ThanhToanBanHang";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Thanh toán";
        }
    }
}
