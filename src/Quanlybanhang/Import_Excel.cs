using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class Import_Excel : Form
    {
        public Import_Excel()
        {
            InitializeComponent();
        }

        public Import_Excel(int loai)
        {
            InitializeComponent();
        }

        public Import_Excel(bool nhaCungCap)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "Import_Excel";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhập từ Excel";
        }
    }
}
