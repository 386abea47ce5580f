using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The description of one product (HangHoa.MoTa, the "Mô tả" column of the goods list): shown and edited here.
    // A save sets Form1.bool_refresh.
    public class MoTaSanPham : Form
    {
        private Resources.OleDbDataAccessBase DataAccess = new Resources.OleDbDataAccessBase();
        private string str_MaHang;

        private Label lblTenHang;
        private TextBox txtMoTa;
        private Button btnLuu;
        private Button btnHuy;

        public MoTaSanPham(string maHang)
        {
            InitializeComponent();
            str_MaHang = maHang;
        }

        private void MoTaSanPham_Load(object sender, EventArgs e)
        {
            lblTenHang.Text = "Tên hàng: " + str_MaHang;
            DataTable hang = DataAccess.ExecuteQuery("SELECT MoTa FROM HangHoa WHERE Ma = '" + str_MaHang.Replace("'", "''") + "'");
            if (hang == null || hang.Rows.Count == 0)
            {
                ShowThongBao("Không tìm thấy mặt hàng này!", "", "", "", "", "", "Chú ý", 300, 147, false);
                BeginInvoke(new MethodInvoker(Close));
                return;
            }
            txtMoTa.Text = hang.Rows[0][0].ToString();
            txtMoTa.Select(txtMoTa.TextLength, 0);
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            if (!DataAccess.ExecuteUpdateWithCount("UPDATE HangHoa SET MoTa = '" + txtMoTa.Text.Trim().Replace("'", "''") + "' WHERE Ma = '" + str_MaHang.Replace("'", "''") + "'"))
            {
                ShowThongBao("Có lỗi xảy ra, xin vui lòng thử lại!", "", "", "", "", "", "Chú ý", 350, 147, false);
                return;
            }
            Form1.bool_refresh = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHuy_Click(object sender, EventArgs e)
        {
            Close();
        }

        private bool ShowThongBao(string noiDung, string dong1, string dong2, string dong3, string dong4, string dong5, string tieuDe, int rong, int cao, bool tuyChon)
        {
            Form1.bool_ok = false;
            ThongBao thongBao = new ThongBao(noiDung, dong1, dong2, dong3, dong4, dong5, tieuDe, rong, cao, tuyChon);
            thongBao.ShowDialog();
            return Form1.bool_ok;
        }

        private void InitializeComponent()
        {
            this.lblTenHang = new Label();
            this.txtMoTa = new TextBox();
            this.btnLuu = new Button();
            this.btnHuy = new Button();
            this.SuspendLayout();
            this.lblTenHang.AutoEllipsis = true;
            this.lblTenHang.Name = "lblTenHang";
            this.lblTenHang.SetBounds(12, 9, 436, 22);
            this.txtMoTa.AcceptsReturn = true;
            this.txtMoTa.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMoTa.Multiline = true;
            this.txtMoTa.Name = "txtMoTa";
            this.txtMoTa.ScrollBars = ScrollBars.Vertical;
            this.txtMoTa.SetBounds(12, 34, 436, 200);
            this.btnLuu.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.SetBounds(272, 244, 85, 30);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnHuy.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.SetBounds(363, 244, 85, 30);
            this.btnHuy.Text = "Hủy";
            this.btnHuy.Click += new EventHandler(this.btnHuy_Click);
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(460, 286);
            this.Controls.Add(this.lblTenHang);
            this.Controls.Add(this.txtMoTa);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.MinimizeBox = false;
            this.Name = "MoTaSanPham";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Mô tả sản phẩm";
            this.Load += new EventHandler(this.MoTaSanPham_Load);
            this.ResumeLayout(false);
        }
    }
}
