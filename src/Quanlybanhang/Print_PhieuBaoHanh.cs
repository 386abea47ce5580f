using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class Print_PhieuBaoHanh : Form
    {
        public Print_PhieuBaoHanh(string maPhieu, int loai)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "Print_PhieuBaoHanh";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "In phiếu bảo hành";
        }
    }
}
