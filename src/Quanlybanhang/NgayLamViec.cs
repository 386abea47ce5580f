using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class NgayLamViec : Form
    {
        public NgayLamViec()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "NgayLamViec";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ngày làm việc";
        }
    }
}
