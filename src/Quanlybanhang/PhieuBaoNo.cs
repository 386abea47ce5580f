using System.Windows.Forms;

namespace Quanlybanhang
{
    // Not written yet: only the constructors its callers use. Its window and work come with its issue.
    public class PhieuBaoNo : Form
    {
        public PhieuBaoNo(DataGridView danhSach)
        {
            InitializeComponent();
        }

        public PhieuBaoNo(DataGridView danhSach, bool inNgay)
        {
            InitializeComponent();
        }

        public PhieuBaoNo(System.Data.DataTable danhSach, bool inNgay)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "PhieuBaoNo";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Phiếu báo nợ";
        }
    }
}
