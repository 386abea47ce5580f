using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class ThuChi : Form
    {
        public ThuChi()
        {
            InitializeComponent();
        }

        public ThuChi(string maPhieu, string ngayLamViec)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "ThuChi";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Thu chi";
        }
    }
}
