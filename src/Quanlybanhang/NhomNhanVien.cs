using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class NhomNhanVien : Form
    {
        public NhomNhanVien()
        {
            InitializeComponent();
        }

        public NhomNhanVien(string ma)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "NhomNhanVien";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhóm nhân viên";
        }
    }
}
