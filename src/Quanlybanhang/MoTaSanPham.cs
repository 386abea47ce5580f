using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class MoTaSanPham : Form
    {
        public MoTaSanPham(string maHang)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "MoTaSanPham";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Mô tả sản phẩm";
        }
    }
}
