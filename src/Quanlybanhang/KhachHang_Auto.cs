using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class KhachHang_Auto : Form
    {
        public KhachHang_Auto(string ma, string ten, string dienThoai)
        {
            InitializeComponent();
        }

        public KhachHang_Auto(string ma, string ten, string dienThoai, bool nhaCungCap)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "KhachHang_Auto";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Thêm khách hàng";
        }
    }
}
