using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The note of one document, shown and edited here. Kinds (the callers' second argument):
    // 0 sales order (BangHoaDon), 1 goods-in order (BangHoaDon_NhapHang), 2 received warranty ticket (BaoHanh),
    // 3 items sent for warranty (BaoHanh_Gui), 4 warranty stock document (PhieuNhapHang).
    // The note's search column is written with it; a save sets Form1.bool_refresh.
    public class GhiChu : Form
    {
        private Resources.OleDbDataAccessBase DataAccess = new Resources.OleDbDataAccessBase();
        private string str_MaPhieu;
        private string str_Bang;
        private string str_CotMa;
        private string str_CotTimKiem;
        private string str_NoiTimKiem;

        private Label lblMaPhieu;
        private TextBox txtGhiChu;
        private Button btnLuu;
        private Button btnHuy;

        public GhiChu(string maPhieu, int loai)
        {
            InitializeComponent();
            str_MaPhieu = maPhieu;
            str_CotMa = "Ma";
            str_CotTimKiem = "TimKiem";
            str_NoiTimKiem = " ";
            switch (loai)
            {
                case 1:
                    str_Bang = "BangHoaDon_NhapHang";
                    Text = "Ghi chú phiếu nhập hàng";
                    break;
                case 2:
                    str_Bang = "BaoHanh";
                    Text = "Ghi chú phiếu nhận bảo hành";
                    break;
                case 3:
                    str_Bang = "BaoHanh_Gui";
                    Text = "Ghi chú phiếu gửi bảo hành";
                    break;
                case 4:
                    str_Bang = "PhieuNhapHang";
                    str_CotMa = "SoChungTu";
                    str_CotTimKiem = "MaSoChungTu_KhongDau";
                    str_NoiTimKiem = "@";
                    Text = "Ghi chú phiếu kho bảo hành";
                    break;
                default:
                    str_Bang = "BangHoaDon";
                    Text = "Ghi chú đơn hàng";
                    break;
            }
        }

        private void GhiChu_Load(object sender, EventArgs e)
        {
            lblMaPhieu.Text = "Mã phiếu: " + str_MaPhieu;
            DataTable phieu = DataAccess.ExecuteQuery("SELECT GhiChu FROM " + str_Bang + " WHERE " + str_CotMa + " = '" + str_MaPhieu.Replace("'", "''") + "'");
            if (phieu == null || phieu.Rows.Count == 0)
            {
                ShowThongBao("Không tìm thấy phiếu này!", "", "", "", "", "", "Chú ý", 300, 147, false);
                BeginInvoke(new MethodInvoker(Close));
                return;
            }
            txtGhiChu.Text = phieu.Rows[0][0].ToString();
            txtGhiChu.Select(txtGhiChu.TextLength, 0);
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            string ghiChu = txtGhiChu.Text.Trim();
            if (ghiChu.Contains("'"))
            {
                ShowThongBao("Ghi chú không được chứa dấu nháy đơn (')!", "", "", "", "", "", "Chú ý", 450, 147, false);
                txtGhiChu.Focus();
                return;
            }
            string timKiem = ghiChu + str_NoiTimKiem + Form1.BoDau(ghiChu);
            if (!DataAccess.ExecuteUpdateWithCount("UPDATE " + str_Bang + " SET GhiChu = '" + ghiChu.Replace("'", "''") + "', " + str_CotTimKiem + " = '" + timKiem.Replace("'", "''") + "' WHERE " + str_CotMa + " = '" + str_MaPhieu.Replace("'", "''") + "'"))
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
            this.lblMaPhieu = new Label();
            this.txtGhiChu = new TextBox();
            this.btnLuu = new Button();
            this.btnHuy = new Button();
            this.SuspendLayout();
            this.lblMaPhieu.AutoEllipsis = true;
            this.lblMaPhieu.Name = "lblMaPhieu";
            this.lblMaPhieu.SetBounds(12, 9, 396, 22);
            this.txtGhiChu.AcceptsReturn = true;
            this.txtGhiChu.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtGhiChu.Multiline = true;
            this.txtGhiChu.Name = "txtGhiChu";
            this.txtGhiChu.ScrollBars = ScrollBars.Vertical;
            this.txtGhiChu.SetBounds(12, 34, 396, 140);
            this.btnLuu.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.SetBounds(232, 184, 85, 30);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnHuy.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.SetBounds(323, 184, 85, 30);
            this.btnHuy.Text = "Hủy";
            this.btnHuy.Click += new EventHandler(this.btnHuy_Click);
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(420, 226);
            this.Controls.Add(this.lblMaPhieu);
            this.Controls.Add(this.txtGhiChu);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.MinimizeBox = false;
            this.Name = "GhiChu";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ghi chú";
            this.Load += new EventHandler(this.GhiChu_Load);
            this.ResumeLayout(false);
        }
    }
}
