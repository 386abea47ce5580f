using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // One row of the customer journal (NhatKyKhachHang, or its supplier twin NhatKyKhachHang_NhapHang), read-only:
    // who did what to which customer and when, and the customer's record before and after (Cu / Moi: the fields of
    // pool 67912 joined by pool 5562). The journal lists open it by the row's key (Form1.CustomerJournal.cs,
    // Form1.Journals.cs).
    public class NhatKyKhachHang : Form
    {
        private static readonly string[] tenTruong =
        {
            "Mã", "Loại khách", "Tên", "Điện thoại", "Email", "Địa chỉ", "Mã số thuế", "Người liên hệ",
            "Số tài khoản", "Ngân hàng", "Fax", "Ghi chú",
        };

        private readonly string maNhatKy;
        private readonly bool nhaCungCap;

        private Label lblMaKhach;
        private TextBox txtMaKhach;
        private Label lblTenKhach;
        private TextBox txtTenKhach;
        private Label lblThaoTac;
        private TextBox txtThaoTac;
        private Label lblNguoiThucHien;
        private TextBox txtNguoiThucHien;
        private Label lblNgay;
        private TextBox txtNgay;
        private DataGridView dgvThongTin;
        private DataGridViewTextBoxColumn colTruong;
        private DataGridViewTextBoxColumn colCu;
        private DataGridViewTextBoxColumn colMoi;
        private Button btnDong;

        public NhatKyKhachHang(string maPhieu, bool nhaCungCap)
        {
            InitializeComponent();
            this.maNhatKy = maPhieu ?? "";
            this.nhaCungCap = nhaCungCap;
            if (nhaCungCap)
            {
                Text = "Nhật ký nhà cung cấp";
                lblMaKhach.Text = "Mã NCC:";
                lblTenKhach.Text = "Nhà cung cấp:";
            }
        }

        private void NhatKyKhachHang_Load(object sender, EventArgs e)
        {
            DataTable nhatKy = new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT * FROM NhatKyKhachHang" + (nhaCungCap ? "_NhapHang" : "") + " WHERE Ma = '" + maNhatKy.Replace("'", "''") + "'");
            if (nhatKy == null || nhatKy.Rows.Count == 0)
            {
                return;
            }
            DataRow dong = nhatKy.Rows[0];
            txtNguoiThucHien.Text = dong[1].ToString();
            txtMaKhach.Text = dong[2].ToString();
            txtTenKhach.Text = dong[3].ToString();
            DateTime ngay;
            txtNgay.Text = DateTime.TryParse(dong[4].ToString(), out ngay) ? ngay.ToString("dd/MM/yyyy HH:mm:ss") : dong[4].ToString();
            string thaoTac = dong[8].ToString();
            if (thaoTac == "0")
            {
                txtThaoTac.Text = "Thêm mới";
                colCu.Visible = false;
            }
            else if (thaoTac == "1")
            {
                txtThaoTac.Text = "Cập nhật";
            }
            else if (thaoTac == "2")
            {
                txtThaoTac.Text = "Xóa";
                colMoi.Visible = false;
            }
            else
            {
                txtThaoTac.Text = thaoTac;
            }
            string[] cu = dong[5].ToString().Split(new[] { Resources.StringPool.ReadString(5562) }, StringSplitOptions.None);
            string[] moi = dong[6].ToString().Split(new[] { Resources.StringPool.ReadString(5562) }, StringSplitOptions.None);
            for (int i = 0; i < tenTruong.Length; i++)
            {
                dgvThongTin.Rows.Add(tenTruong[i], i < cu.Length ? cu[i] : "", i < moi.Length ? moi[i] : "");
                if (thaoTac == "1" && (i < cu.Length ? cu[i] : "") != (i < moi.Length ? moi[i] : ""))
                {
                    dgvThongTin.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                }
            }
            dgvThongTin.ClearSelection();
        }

        private void btnDong_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblMaKhach = new Label();
            this.txtMaKhach = new TextBox();
            this.lblTenKhach = new Label();
            this.txtTenKhach = new TextBox();
            this.lblThaoTac = new Label();
            this.txtThaoTac = new TextBox();
            this.lblNguoiThucHien = new Label();
            this.txtNguoiThucHien = new TextBox();
            this.lblNgay = new Label();
            this.txtNgay = new TextBox();
            this.dgvThongTin = new DataGridView();
            this.colTruong = new DataGridViewTextBoxColumn();
            this.colCu = new DataGridViewTextBoxColumn();
            this.colMoi = new DataGridViewTextBoxColumn();
            this.btnDong = new Button();
            ((System.ComponentModel.ISupportInitialize)this.dgvThongTin).BeginInit();
            this.SuspendLayout();
            this.lblMaKhach.Name = "lblMaKhach";
            this.lblMaKhach.SetBounds(12, 12, 100, 22);
            this.lblMaKhach.Text = "Mã KH:";
            this.lblMaKhach.TextAlign = ContentAlignment.MiddleLeft;
            this.txtMaKhach.Name = "txtMaKhach";
            this.txtMaKhach.ReadOnly = true;
            this.txtMaKhach.SetBounds(112, 12, 150, 22);
            this.lblTenKhach.Name = "lblTenKhach";
            this.lblTenKhach.SetBounds(278, 12, 100, 22);
            this.lblTenKhach.Text = "Khách hàng:";
            this.lblTenKhach.TextAlign = ContentAlignment.MiddleLeft;
            this.txtTenKhach.Name = "txtTenKhach";
            this.txtTenKhach.ReadOnly = true;
            this.txtTenKhach.SetBounds(378, 12, 230, 22);
            this.lblThaoTac.Name = "lblThaoTac";
            this.lblThaoTac.SetBounds(12, 40, 100, 22);
            this.lblThaoTac.Text = "Thao tác:";
            this.lblThaoTac.TextAlign = ContentAlignment.MiddleLeft;
            this.txtThaoTac.Name = "txtThaoTac";
            this.txtThaoTac.ReadOnly = true;
            this.txtThaoTac.SetBounds(112, 40, 150, 22);
            this.lblNguoiThucHien.Name = "lblNguoiThucHien";
            this.lblNguoiThucHien.SetBounds(278, 40, 100, 22);
            this.lblNguoiThucHien.Text = "Người thực hiện:";
            this.lblNguoiThucHien.TextAlign = ContentAlignment.MiddleLeft;
            this.txtNguoiThucHien.Name = "txtNguoiThucHien";
            this.txtNguoiThucHien.ReadOnly = true;
            this.txtNguoiThucHien.SetBounds(378, 40, 230, 22);
            this.lblNgay.Name = "lblNgay";
            this.lblNgay.SetBounds(12, 68, 100, 22);
            this.lblNgay.Text = "Thời gian:";
            this.lblNgay.TextAlign = ContentAlignment.MiddleLeft;
            this.txtNgay.Name = "txtNgay";
            this.txtNgay.ReadOnly = true;
            this.txtNgay.SetBounds(112, 68, 150, 22);
            this.colTruong.HeaderText = "Thông tin";
            this.colTruong.Name = "colTruong";
            this.colTruong.Width = 130;
            this.colCu.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colCu.HeaderText = "Trước";
            this.colCu.Name = "colCu";
            this.colMoi.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colMoi.HeaderText = "Sau";
            this.colMoi.Name = "colMoi";
            this.dgvThongTin.AllowUserToAddRows = false;
            this.dgvThongTin.AllowUserToDeleteRows = false;
            this.dgvThongTin.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvThongTin.BackgroundColor = SystemColors.Window;
            this.dgvThongTin.Columns.AddRange(new DataGridViewColumn[] { this.colTruong, this.colCu, this.colMoi });
            this.dgvThongTin.Name = "dgvThongTin";
            this.dgvThongTin.ReadOnly = true;
            this.dgvThongTin.RowHeadersVisible = false;
            this.dgvThongTin.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvThongTin.SetBounds(12, 100, 596, 300);
            this.btnDong.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnDong.Name = "btnDong";
            this.btnDong.SetBounds(528, 410, 80, 28);
            this.btnDong.Text = "Đóng";
            this.btnDong.Click += new EventHandler(this.btnDong_Click);
            this.CancelButton = this.btnDong;
            this.ClientSize = new Size(620, 450);
            this.Controls.Add(this.lblMaKhach);
            this.Controls.Add(this.txtMaKhach);
            this.Controls.Add(this.lblTenKhach);
            this.Controls.Add(this.txtTenKhach);
            this.Controls.Add(this.lblThaoTac);
            this.Controls.Add(this.txtThaoTac);
            this.Controls.Add(this.lblNguoiThucHien);
            this.Controls.Add(this.txtNguoiThucHien);
            this.Controls.Add(this.lblNgay);
            this.Controls.Add(this.txtNgay);
            this.Controls.Add(this.dgvThongTin);
            this.Controls.Add(this.btnDong);
            this.ActiveControl = this.btnDong;
            this.MinimizeBox = false;
            this.Name = "NhatKyKhachHang";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhật ký khách hàng";
            this.Load += new EventHandler(this.NhatKyKhachHang_Load);
            ((System.ComponentModel.ISupportInitialize)this.dgvThongTin).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
