using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class KhachHang_Form : Form
    {
        public KhachHang_Form()
        {
            InitializeComponent();
        }

        public KhachHang_Form(string ma)
        {
            InitializeComponent();
        }

        public KhachHang_Form(bool nhaCungCap)
        {
            InitializeComponent();
        }

        public KhachHang_Form(string ma, bool nhaCungCap)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "KhachHang_Form";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Khách hàng";
        }
    }
}
