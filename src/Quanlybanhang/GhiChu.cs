using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class GhiChu : Form
    {
        public GhiChu(string maPhieu, int loai)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "GhiChu";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ghi chú";
        }
    }
}
