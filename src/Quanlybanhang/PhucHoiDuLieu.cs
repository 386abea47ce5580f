using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class PhucHoiDuLieu : Form
    {
        public PhucHoiDuLieu()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "PhucHoiDuLieu";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Phục hồi dữ liệu";
        }
    }
}
