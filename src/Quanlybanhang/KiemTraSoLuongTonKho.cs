using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class KiemTraSoLuongTonKho : Form
    {
        public KiemTraSoLuongTonKho()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "KiemTraSoLuongTonKho";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Kiểm tra số lượng tồn kho";
        }
    }
}
