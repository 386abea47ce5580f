using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // Updates an item sent out for warranty (a BaoHanh_Gui ticket, from the sent list's "update" menu): the lines that
    // came back from the supplier are ticked, and the note. Lines are "code S serial S fault S qty S price S purchase
    // date S accessories S unit S returned S 2 S 3 S 4", S = "---->"; field [8] is "True" once the line came back.
    // A line that comes back is held again (HangHoa.SoLuongGiu + qty; - qty when unticked). Loai: '4' nothing back,
    // '8' part back, '3' all back (NgayTra = now). A save sets Form1.bool_refresh.
    public class CapNhatGuiBaoHanh : Form
    {
        private const string PhanCach = "---->";

        private Resources.OleDbDataAccessBase DataAccess = new Resources.OleDbDataAccessBase();
        private string str_SoPhieu;
        private string[] str_Dong = new string[0];
        private string str_GhiChu = "";

        private Label lblSoPhieu;
        private Label lblNoiBaoHanh;
        private Label lblNgayGui;
        private DataGridView dgvHangHoa;
        private Label lblGhiChu;
        private TextBox txtGhiChu;
        private Button btnLuu;
        private Button btnHuy;

        public CapNhatGuiBaoHanh(string Ma)
        {
            str_SoPhieu = Ma ?? "";
            InitializeComponent();
        }

        private void CapNhatGuiBaoHanh_Load(object sender, EventArgs e)
        {
            lblSoPhieu.Text = "Số phiếu: " + str_SoPhieu;
            DataTable dt = DataAccess.ExecuteQuery("SELECT * FROM BaoHanh_Gui_DS WHERE Ma = " + Form1.Sql(str_SoPhieu));
            if (dt == null || dt.Rows.Count == 0)
            {
                ShowThongBao("Không tìm thấy phiếu gửi bảo hành " + str_SoPhieu + "!", 400);
                btnLuu.Enabled = false;
                return;
            }
            DataRow row = dt.Rows[0];
            lblNoiBaoHanh.Text = "Nơi bảo hành: " + row[15].ToString();
            DateTime ngay;
            lblNgayGui.Text = "Ngày gửi: " + (DateTime.TryParse(row[7].ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out ngay) ? ngay.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : row[7].ToString());
            str_GhiChu = row[10].ToString();
            txtGhiChu.Text = str_GhiChu;
            str_Dong = row[8].ToString().Split(new[] { PhanCach }, StringSplitOptions.None);
            for (int i = 0; i + 8 < str_Dong.Length; i += 12)
            {
                dgvHangHoa.Rows.Add(str_Dong[i], str_Dong[i + 1], str_Dong[i + 2], str_Dong[i + 3], str_Dong[i + 6], str_Dong[i + 8] == "True");
            }
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            dgvHangHoa.EndEdit();
            List<string> lenh = new List<string>();
            int soDong = dgvHangHoa.Rows.Count;
            int daNhan = 0;
            for (int r = 0; r < soDong; r++)
            {
                int i = r * 12;
                bool cu = str_Dong[i + 8] == "True";
                bool moi = Convert.ToBoolean(dgvHangHoa.Rows[r].Cells[5].Value ?? false);
                if (moi)
                {
                    daNhan++;
                }
                if (moi == cu)
                {
                    continue;
                }
                double soLuong;
                if (!double.TryParse(str_Dong[i + 3].Replace(",", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out soLuong))
                {
                    soLuong = 0;
                }
                lenh.Add("UPDATE HangHoa SET SoLuongGiu = SoLuongGiu " + (moi ? "+" : "-") + " " + soLuong.ToString(CultureInfo.InvariantCulture) + " WHERE Ma = " + Form1.Sql(str_Dong[i]));
                str_Dong[i + 8] = moi ? "True" : "False";
            }
            string ghiChu = txtGhiChu.Text.Trim();
            if (lenh.Count == 0 && ghiChu == str_GhiChu)
            {
                Close();
                return;
            }
            string loai = daNhan == 0 ? "4" : daNhan == soDong ? "3" : "8";
            string sql = "UPDATE BaoHanh_Gui SET HangHoa = " + Form1.Sql(string.Join(PhanCach, str_Dong)) + ", GhiChu = " + Form1.Sql(ghiChu)
                + ", TimKiem = " + Form1.Sql(ghiChu + " " + Form1.BoDau(ghiChu)) + ", Loai = '" + loai + "'";
            if (loai == "3")
            {
                sql += ", NgayTra = " + Form1.Sql(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
            lenh.Insert(0, sql + " WHERE Ma = " + Form1.Sql(str_SoPhieu));
            bool luu = DataAccess.BeginTran();
            foreach (string cau in lenh)
            {
                luu = luu && DataAccess.ExecuteUpdateCounted(cau);
            }
            if (!luu)
            {
                DataAccess.RoleBackTran();
                ShowThongBao("Có lỗi xảy ra, xin vui lòng thử lại!", 350);
                Close();
                return;
            }
            DataAccess.CommitTran();
            Form1.bool_refresh = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHuy_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ShowThongBao(string noiDung, int rong)
        {
            new ThongBao(noiDung, "", "", "", "", "", "Chú ý", rong, 147, false).ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lblSoPhieu = new Label();
            this.lblNoiBaoHanh = new Label();
            this.lblNgayGui = new Label();
            this.dgvHangHoa = new DataGridView();
            this.lblGhiChu = new Label();
            this.txtGhiChu = new TextBox();
            this.btnLuu = new Button();
            this.btnHuy = new Button();
            ((System.ComponentModel.ISupportInitialize)this.dgvHangHoa).BeginInit();
            this.SuspendLayout();
            this.lblSoPhieu.Name = "lblSoPhieu";
            this.lblSoPhieu.SetBounds(12, 12, 200, 22);
            this.lblNoiBaoHanh.Name = "lblNoiBaoHanh";
            this.lblNoiBaoHanh.SetBounds(218, 12, 250, 22);
            this.lblNgayGui.Name = "lblNgayGui";
            this.lblNgayGui.SetBounds(474, 12, 190, 22);
            this.dgvHangHoa.Name = "dgvHangHoa";
            this.dgvHangHoa.SetBounds(12, 40, 652, 240);
            this.dgvHangHoa.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvHangHoa.AllowUserToAddRows = false;
            this.dgvHangHoa.AllowUserToDeleteRows = false;
            this.dgvHangHoa.RowHeadersVisible = false;
            this.dgvHangHoa.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvHangHoa.Columns.Add(new DataGridViewTextBoxColumn { Name = "MaHang", HeaderText = "Mã hàng", ReadOnly = true, Width = 180 });
            this.dgvHangHoa.Columns.Add(new DataGridViewTextBoxColumn { Name = "SoSeri", HeaderText = "Số seri", ReadOnly = true });
            this.dgvHangHoa.Columns.Add(new DataGridViewTextBoxColumn { Name = "MoTaLoi", HeaderText = "Mô tả lỗi", ReadOnly = true });
            this.dgvHangHoa.Columns.Add(new DataGridViewTextBoxColumn { Name = "SoLuong", HeaderText = "Số lượng", ReadOnly = true, Width = 70 });
            this.dgvHangHoa.Columns.Add(new DataGridViewTextBoxColumn { Name = "PhuKien", HeaderText = "Phụ kiện", ReadOnly = true });
            this.dgvHangHoa.Columns.Add(new DataGridViewCheckBoxColumn { Name = "DaNhanLai", HeaderText = "Đã nhận lại", Width = 80 });
            this.lblGhiChu.Name = "lblGhiChu";
            this.lblGhiChu.SetBounds(12, 297, 70, 22);
            this.lblGhiChu.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblGhiChu.Text = "Ghi chú";
            this.txtGhiChu.Name = "txtGhiChu";
            this.txtGhiChu.SetBounds(88, 294, 400, 22);
            this.txtGhiChu.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.SetBounds(494, 292, 82, 30);
            this.btnLuu.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.SetBounds(582, 292, 82, 30);
            this.btnHuy.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnHuy.Text = "Hủy";
            this.btnHuy.Click += new EventHandler(this.btnHuy_Click);
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(676, 332);
            this.Controls.Add(this.lblSoPhieu);
            this.Controls.Add(this.lblNoiBaoHanh);
            this.Controls.Add(this.lblNgayGui);
            this.Controls.Add(this.dgvHangHoa);
            this.Controls.Add(this.lblGhiChu);
            this.Controls.Add(this.txtGhiChu);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CapNhatGuiBaoHanh";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cập nhật gửi bảo hành";
            this.Load += new EventHandler(this.CapNhatGuiBaoHanh_Load);
            ((System.ComponentModel.ISupportInitialize)this.dgvHangHoa).EndInit();
            this.ResumeLayout(false);
        }
    }
}
