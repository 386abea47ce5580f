using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // One row of the cash log (NhatKyThuChi, key code): an edited cash entry as it was and as it became, read-only.
    // Its record is split by "~|~" (pool 5562): 0 user, 1 voucher number, 2 kind (0 receipt, 1 payment),
    // 3..6 content, partner, amount, note before; 7..10 the same after (written by the ThuChi form's edit).
    // A deleted entry's row has only the "before" side.
    public class NhatKyThuChi : Form
    {
        private Label lblThoiGian;
        private TextBox txtThoiGian;
        private Label lblNguoiSua;
        private TextBox txtNguoiSua;
        private Label lblSoPhieu;
        private TextBox txtSoPhieu;
        private Label lblLoai;
        private TextBox txtLoai;
        private GroupBox grpTruoc;
        private Label lblNoiDungCu;
        private TextBox txtNoiDungCu;
        private Label lblDoiTuongCu;
        private TextBox txtDoiTuongCu;
        private Label lblSoTienCu;
        private TextBox txtSoTienCu;
        private Label lblGhiChuCu;
        private TextBox txtGhiChuCu;
        private GroupBox grpSau;
        private Label lblNoiDungMoi;
        private TextBox txtNoiDungMoi;
        private Label lblDoiTuongMoi;
        private TextBox txtDoiTuongMoi;
        private Label lblSoTienMoi;
        private TextBox txtSoTienMoi;
        private Label lblGhiChuMoi;
        private TextBox txtGhiChuMoi;
        private Button btnDong;

        private Resources.OleDbDataAccessBase dataAccess = new Resources.OleDbDataAccessBase();
        private readonly string str_Ma;

        public NhatKyThuChi(string code)
        {
            str_Ma = code ?? "";
            InitializeComponent();
        }

        private void NhatKyThuChi_Load(object sender, EventArgs e)
        {
            DataTable nhatKy = dataAccess.ExecuteQuery("SELECT * FROM NhatKyThuChi WHERE Ma = '" + str_Ma.Replace("'", "''") + "'");
            if (nhatKy == null || nhatKy.Rows.Count == 0)
            {
                ThongBao thongBao = new ThongBao("Không tìm thấy dòng nhật ký này!", "", "", "", "", "", "Chú ý", 300, 147, false);
                thongBao.ShowDialog();
                Close();
                return;
            }
            DataRow row = nhatKy.Rows[0];
            DateTime thoiGian;
            txtThoiGian.Text = DateTime.TryParseExact(row[1].ToString(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out thoiGian)
                ? thoiGian.ToString("dd/MM/yyyy HH:mm:ss") : row[1].ToString();
            string[] phan = row[2].ToString().Split(new string[] { "~|~" }, StringSplitOptions.None);
            txtNguoiSua.Text = Phan(phan, 0);
            txtSoPhieu.Text = Phan(phan, 1);
            txtLoai.Text = Phan(phan, 2) == "1" ? "Phiếu chi" : "Phiếu thu";
            txtNoiDungCu.Text = Phan(phan, 3);
            txtDoiTuongCu.Text = Phan(phan, 4);
            txtSoTienCu.Text = Phan(phan, 5);
            txtGhiChuCu.Text = Phan(phan, 6);
            txtNoiDungMoi.Text = Phan(phan, 7);
            txtDoiTuongMoi.Text = Phan(phan, 8);
            txtSoTienMoi.Text = Phan(phan, 9);
            txtGhiChuMoi.Text = Phan(phan, 10);
            grpSau.Visible = phan.Length > 7;
            btnDong.Select();
        }

        private static string Phan(string[] phan, int i)
        {
            return i < phan.Length ? phan[i] : "";
        }

        private void btnDong_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblThoiGian = new Label();
            this.txtThoiGian = new TextBox();
            this.lblNguoiSua = new Label();
            this.txtNguoiSua = new TextBox();
            this.lblSoPhieu = new Label();
            this.txtSoPhieu = new TextBox();
            this.lblLoai = new Label();
            this.txtLoai = new TextBox();
            this.grpTruoc = new GroupBox();
            this.lblNoiDungCu = new Label();
            this.txtNoiDungCu = new TextBox();
            this.lblDoiTuongCu = new Label();
            this.txtDoiTuongCu = new TextBox();
            this.lblSoTienCu = new Label();
            this.txtSoTienCu = new TextBox();
            this.lblGhiChuCu = new Label();
            this.txtGhiChuCu = new TextBox();
            this.grpSau = new GroupBox();
            this.lblNoiDungMoi = new Label();
            this.txtNoiDungMoi = new TextBox();
            this.lblDoiTuongMoi = new Label();
            this.txtDoiTuongMoi = new TextBox();
            this.lblSoTienMoi = new Label();
            this.txtSoTienMoi = new TextBox();
            this.lblGhiChuMoi = new Label();
            this.txtGhiChuMoi = new TextBox();
            this.btnDong = new Button();
            this.grpTruoc.SuspendLayout();
            this.grpSau.SuspendLayout();
            this.SuspendLayout();
            this.lblThoiGian.Name = "lblThoiGian";
            this.lblThoiGian.SetBounds(12, 12, 80, 22);
            this.lblThoiGian.Text = "Thời gian";
            this.lblThoiGian.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtThoiGian.Name = "txtThoiGian";
            this.txtThoiGian.SetBounds(98, 12, 160, 22);
            this.txtThoiGian.ReadOnly = true;
            this.lblNguoiSua.Name = "lblNguoiSua";
            this.lblNguoiSua.SetBounds(276, 12, 80, 22);
            this.lblNguoiSua.Text = "Người sửa";
            this.lblNguoiSua.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtNguoiSua.Name = "txtNguoiSua";
            this.txtNguoiSua.SetBounds(362, 12, 160, 22);
            this.txtNguoiSua.ReadOnly = true;
            this.lblSoPhieu.Name = "lblSoPhieu";
            this.lblSoPhieu.SetBounds(12, 40, 80, 22);
            this.lblSoPhieu.Text = "Số phiếu";
            this.lblSoPhieu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtSoPhieu.Name = "txtSoPhieu";
            this.txtSoPhieu.SetBounds(98, 40, 160, 22);
            this.txtSoPhieu.ReadOnly = true;
            this.lblLoai.Name = "lblLoai";
            this.lblLoai.SetBounds(276, 40, 80, 22);
            this.lblLoai.Text = "Loại phiếu";
            this.lblLoai.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtLoai.Name = "txtLoai";
            this.txtLoai.SetBounds(362, 40, 160, 22);
            this.txtLoai.ReadOnly = true;
            this.grpTruoc.Name = "grpTruoc";
            this.grpTruoc.SetBounds(12, 72, 256, 196);
            this.grpTruoc.Text = "Trước khi sửa";
            this.lblNoiDungCu.Name = "lblNoiDungCu";
            this.lblNoiDungCu.SetBounds(10, 22, 70, 22);
            this.lblNoiDungCu.Text = "Nội dung";
            this.lblNoiDungCu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtNoiDungCu.Name = "txtNoiDungCu";
            this.txtNoiDungCu.SetBounds(84, 22, 162, 22);
            this.txtNoiDungCu.ReadOnly = true;
            this.lblDoiTuongCu.Name = "lblDoiTuongCu";
            this.lblDoiTuongCu.SetBounds(10, 50, 70, 22);
            this.lblDoiTuongCu.Text = "Đối tượng";
            this.lblDoiTuongCu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtDoiTuongCu.Name = "txtDoiTuongCu";
            this.txtDoiTuongCu.SetBounds(84, 50, 162, 22);
            this.txtDoiTuongCu.ReadOnly = true;
            this.lblSoTienCu.Name = "lblSoTienCu";
            this.lblSoTienCu.SetBounds(10, 78, 70, 22);
            this.lblSoTienCu.Text = "Số tiền";
            this.lblSoTienCu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtSoTienCu.Name = "txtSoTienCu";
            this.txtSoTienCu.SetBounds(84, 78, 162, 22);
            this.txtSoTienCu.ReadOnly = true;
            this.txtSoTienCu.TextAlign = HorizontalAlignment.Right;
            this.lblGhiChuCu.Name = "lblGhiChuCu";
            this.lblGhiChuCu.SetBounds(10, 106, 70, 22);
            this.lblGhiChuCu.Text = "Ghi chú";
            this.lblGhiChuCu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtGhiChuCu.Name = "txtGhiChuCu";
            this.txtGhiChuCu.SetBounds(84, 106, 162, 80);
            this.txtGhiChuCu.Multiline = true;
            this.txtGhiChuCu.ReadOnly = true;
            this.grpTruoc.Controls.Add(this.lblNoiDungCu);
            this.grpTruoc.Controls.Add(this.txtNoiDungCu);
            this.grpTruoc.Controls.Add(this.lblDoiTuongCu);
            this.grpTruoc.Controls.Add(this.txtDoiTuongCu);
            this.grpTruoc.Controls.Add(this.lblSoTienCu);
            this.grpTruoc.Controls.Add(this.txtSoTienCu);
            this.grpTruoc.Controls.Add(this.lblGhiChuCu);
            this.grpTruoc.Controls.Add(this.txtGhiChuCu);
            this.grpSau.Name = "grpSau";
            this.grpSau.SetBounds(276, 72, 256, 196);
            this.grpSau.Text = "Sau khi sửa";
            this.lblNoiDungMoi.Name = "lblNoiDungMoi";
            this.lblNoiDungMoi.SetBounds(10, 22, 70, 22);
            this.lblNoiDungMoi.Text = "Nội dung";
            this.lblNoiDungMoi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtNoiDungMoi.Name = "txtNoiDungMoi";
            this.txtNoiDungMoi.SetBounds(84, 22, 162, 22);
            this.txtNoiDungMoi.ReadOnly = true;
            this.lblDoiTuongMoi.Name = "lblDoiTuongMoi";
            this.lblDoiTuongMoi.SetBounds(10, 50, 70, 22);
            this.lblDoiTuongMoi.Text = "Đối tượng";
            this.lblDoiTuongMoi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtDoiTuongMoi.Name = "txtDoiTuongMoi";
            this.txtDoiTuongMoi.SetBounds(84, 50, 162, 22);
            this.txtDoiTuongMoi.ReadOnly = true;
            this.lblSoTienMoi.Name = "lblSoTienMoi";
            this.lblSoTienMoi.SetBounds(10, 78, 70, 22);
            this.lblSoTienMoi.Text = "Số tiền";
            this.lblSoTienMoi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtSoTienMoi.Name = "txtSoTienMoi";
            this.txtSoTienMoi.SetBounds(84, 78, 162, 22);
            this.txtSoTienMoi.ReadOnly = true;
            this.txtSoTienMoi.TextAlign = HorizontalAlignment.Right;
            this.lblGhiChuMoi.Name = "lblGhiChuMoi";
            this.lblGhiChuMoi.SetBounds(10, 106, 70, 22);
            this.lblGhiChuMoi.Text = "Ghi chú";
            this.lblGhiChuMoi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtGhiChuMoi.Name = "txtGhiChuMoi";
            this.txtGhiChuMoi.SetBounds(84, 106, 162, 80);
            this.txtGhiChuMoi.Multiline = true;
            this.txtGhiChuMoi.ReadOnly = true;
            this.grpSau.Controls.Add(this.lblNoiDungMoi);
            this.grpSau.Controls.Add(this.txtNoiDungMoi);
            this.grpSau.Controls.Add(this.lblDoiTuongMoi);
            this.grpSau.Controls.Add(this.txtDoiTuongMoi);
            this.grpSau.Controls.Add(this.lblSoTienMoi);
            this.grpSau.Controls.Add(this.txtSoTienMoi);
            this.grpSau.Controls.Add(this.lblGhiChuMoi);
            this.grpSau.Controls.Add(this.txtGhiChuMoi);
            this.btnDong.Name = "btnDong";
            this.btnDong.SetBounds(452, 280, 80, 28);
            this.btnDong.Text = "Đóng";
            this.btnDong.Click += new EventHandler(this.btnDong_Click);
            this.AcceptButton = this.btnDong;
            this.CancelButton = this.btnDong;
            this.ClientSize = new System.Drawing.Size(544, 320);
            this.Controls.Add(this.lblThoiGian);
            this.Controls.Add(this.txtThoiGian);
            this.Controls.Add(this.lblNguoiSua);
            this.Controls.Add(this.txtNguoiSua);
            this.Controls.Add(this.lblSoPhieu);
            this.Controls.Add(this.txtSoPhieu);
            this.Controls.Add(this.lblLoai);
            this.Controls.Add(this.txtLoai);
            this.Controls.Add(this.grpTruoc);
            this.Controls.Add(this.grpSau);
            this.Controls.Add(this.btnDong);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NhatKyThuChi";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhật ký thu chi";
            this.Load += new EventHandler(this.NhatKyThuChi_Load);
            this.grpTruoc.ResumeLayout(false);
            this.grpSau.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
