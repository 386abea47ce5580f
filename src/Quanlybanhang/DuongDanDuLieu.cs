using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class DuongDanDuLieu : Form
    {
        public DuongDanDuLieu()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "DuongDanDuLieu";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Đường dẫn dữ liệu";
        }
    }
}
