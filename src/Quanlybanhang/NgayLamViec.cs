using System;
using System.Globalization;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The working date: when it is on (Form1.bool_ChinhSuaNgayLamViec), sales, goods-in and cash entries are
    // dated Form1.str_NgayLamViec ('yyyy-MM-dd HH:mm:ss') instead of now and ask about it first. Both are saved
    // settings (Form1.Update_CauHinh); the main window then shows "Ngày hiện hành" (ShowWorkDateSettings).
    public class NgayLamViec : Form
    {
        private Resources.OleDbDataAccessBase DataAccess = new Resources.OleDbDataAccessBase();

        private CheckBox chkChinhSuaNgayLamViec;
        private Label lblNgayLamViec;
        private DateTimePicker dtpNgayLamViec;
        private Button btnLuu;
        private Button btnDong;

        public NgayLamViec()
        {
            InitializeComponent();
            DateTime ngay = DateTime.Now;
            if (Form1.bool_ChinhSuaNgayLamViec && !string.IsNullOrEmpty(Form1.str_NgayLamViec))
            {
                try
                {
                    ngay = Convert.ToDateTime(Form1.str_NgayLamViec);
                }
                catch
                {
                }
            }
            dtpNgayLamViec.Value = ngay;
            chkChinhSuaNgayLamViec.Checked = Form1.bool_ChinhSuaNgayLamViec;
            dtpNgayLamViec.Enabled = chkChinhSuaNgayLamViec.Checked;
        }

        private void chkChinhSuaNgayLamViec_CheckedChanged(object sender, EventArgs e)
        {
            dtpNgayLamViec.Enabled = chkChinhSuaNgayLamViec.Checked;
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            bool cu = Form1.bool_ChinhSuaNgayLamViec;
            string ngayCu = Form1.str_NgayLamViec;
            Form1.bool_ChinhSuaNgayLamViec = chkChinhSuaNgayLamViec.Checked;
            Form1.str_NgayLamViec = chkChinhSuaNgayLamViec.Checked ? dtpNgayLamViec.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : "";
            if (!DataAccess.ExecuteUpdateWithCount(Form1.Update_CauHinh()))
            {
                Form1.bool_ChinhSuaNgayLamViec = cu;
                Form1.str_NgayLamViec = ngayCu;
                ShowThongBao("Không lưu được ngày làm việc!", "", "", "", "", "", "Chú ý", 300, 147, false);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnDong_Click(object sender, EventArgs e)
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
            this.chkChinhSuaNgayLamViec = new CheckBox();
            this.lblNgayLamViec = new Label();
            this.dtpNgayLamViec = new DateTimePicker();
            this.btnLuu = new Button();
            this.btnDong = new Button();
            this.SuspendLayout();
            this.chkChinhSuaNgayLamViec.AutoSize = true;
            this.chkChinhSuaNgayLamViec.Location = new System.Drawing.Point(20, 18);
            this.chkChinhSuaNgayLamViec.Name = "chkChinhSuaNgayLamViec";
            this.chkChinhSuaNgayLamViec.Text = "Làm việc với ngày khác ngày hôm nay";
            this.chkChinhSuaNgayLamViec.CheckedChanged += new EventHandler(this.chkChinhSuaNgayLamViec_CheckedChanged);
            this.lblNgayLamViec.Location = new System.Drawing.Point(20, 53);
            this.lblNgayLamViec.Name = "lblNgayLamViec";
            this.lblNgayLamViec.Size = new System.Drawing.Size(110, 20);
            this.lblNgayLamViec.Text = "Ngày làm việc";
            this.dtpNgayLamViec.CustomFormat = "dd/MM/yyyy";
            this.dtpNgayLamViec.Format = DateTimePickerFormat.Custom;
            this.dtpNgayLamViec.Location = new System.Drawing.Point(135, 50);
            this.dtpNgayLamViec.Name = "dtpNgayLamViec";
            this.dtpNgayLamViec.Size = new System.Drawing.Size(150, 22);
            this.btnLuu.Location = new System.Drawing.Point(105, 95);
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.Size = new System.Drawing.Size(88, 30);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnDong.Location = new System.Drawing.Point(197, 95);
            this.btnDong.Name = "btnDong";
            this.btnDong.Size = new System.Drawing.Size(88, 30);
            this.btnDong.Text = "Đóng";
            this.btnDong.Click += new EventHandler(this.btnDong_Click);
            this.AcceptButton = this.btnLuu;
            this.CancelButton = this.btnDong;
            this.ClientSize = new System.Drawing.Size(310, 140);
            this.Controls.Add(this.chkChinhSuaNgayLamViec);
            this.Controls.Add(this.lblNgayLamViec);
            this.Controls.Add(this.dtpNgayLamViec);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnDong);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NgayLamViec";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ngày làm việc";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
