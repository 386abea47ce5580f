using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The low-stock list: the products whose stock is at or below the threshold set on the goods screen
    // (Form1.Str_KiemTraSoLuongTonKho). The main window opens it at start when there are any.
    public class KiemTraSoLuongTonKho : Form
    {
        private Label lblThongBao;
        private DataGridView dgvHangHoa;
        private Button btnDong;

        public KiemTraSoLuongTonKho()
        {
            InitializeComponent();
        }

        private void KiemTraSoLuongTonKho_Load(object sender, EventArgs e)
        {
            lblThongBao.Text = "Các mặt hàng có số lượng tồn kho không quá " + Form1.Str_KiemTraSoLuongTonKho + ":";
            DataTable hangHoa = new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT Ma, DonViTinh, SoLuong FROM HangHoa WHERE SoLuong <= CAST('" + (Form1.Str_KiemTraSoLuongTonKho ?? "").Replace("'", "") + "' AS REAL) ORDER BY SoLuong, Ma");
            foreach (DataRow row in hangHoa.Rows)
            {
                dgvHangHoa.Rows.Add(row[0].ToString(), row[1].ToString(), Convert.ToDouble(row[2]).ToString("#,0.###"));
            }
        }

        private void btnDong_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblThongBao = new Label();
            this.dgvHangHoa = new DataGridView();
            this.btnDong = new Button();
            this.SuspendLayout();
            this.lblThongBao.SetBounds(12, 9, 456, 22);
            this.lblThongBao.Name = "lblThongBao";
            this.dgvHangHoa.AllowUserToAddRows = false;
            this.dgvHangHoa.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvHangHoa.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvHangHoa.Columns.Add("Ma", "Tên hàng");
            this.dgvHangHoa.Columns.Add("DonViTinh", "Đơn vị tính");
            this.dgvHangHoa.Columns.Add("SoLuong", "Số lượng tồn");
            this.dgvHangHoa.Columns[0].Width = 220;
            this.dgvHangHoa.Name = "dgvHangHoa";
            this.dgvHangHoa.ReadOnly = true;
            this.dgvHangHoa.RowHeadersVisible = false;
            this.dgvHangHoa.SetBounds(12, 34, 456, 250);
            this.btnDong.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnDong.Name = "btnDong";
            this.btnDong.SetBounds(388, 292, 80, 28);
            this.btnDong.Text = "Đóng";
            this.btnDong.Click += new EventHandler(this.btnDong_Click);
            this.CancelButton = this.btnDong;
            this.ClientSize = new System.Drawing.Size(480, 330);
            this.Controls.Add(this.lblThongBao);
            this.Controls.Add(this.dgvHangHoa);
            this.Controls.Add(this.btnDong);
            this.Name = "KiemTraSoLuongTonKho";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Kiểm tra số lượng tồn kho";
            this.Load += new EventHandler(this.KiemTraSoLuongTonKho_Load);
            this.ResumeLayout(false);
        }
    }
}
