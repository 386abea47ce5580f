using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class NhatKyThuChi : Form
    {
        public NhatKyThuChi(string maPhieu)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "NhatKyThuChi";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhật ký thu chi";
        }
    }
}
