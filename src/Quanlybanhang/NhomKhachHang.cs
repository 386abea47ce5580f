using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class NhomKhachHang : Form
    {
        public NhomKhachHang()
        {
            InitializeComponent();
        }

        public NhomKhachHang(string ma)
        {
            InitializeComponent();
        }

        public NhomKhachHang(bool nhaCungCap)
        {
            InitializeComponent();
        }

        public NhomKhachHang(string ma, bool nhaCungCap)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "NhomKhachHang";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhóm khách hàng";
        }
    }
}
