using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class NhapSoTienTra : Form
    {
        public NhapSoTienTra(string ma, string ten, bool nhaCungCap)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "NhapSoTienTra";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhập số tiền trả";
        }
    }
}
