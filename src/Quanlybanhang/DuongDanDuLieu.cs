using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The data file setting (Form1.str_DuongDanDuLieu, the file itself): a file chosen here must be a data file
    // of the program (it has the settings row). The choice cannot be kept in the data file, so it is kept in
    // DuongDanDuLieu.txt beside the program, which the start reads (DuongDanDaLuu) before the login opens the data.
    public class DuongDanDuLieu : Form
    {
        private static readonly string TepDuongDan = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DuongDanDuLieu.txt");

        private Label lblDuongDan;
        private TextBox txtDuongDan;
        private Button btnChon;
        private Button btnLuu;
        private Button btnDong;
        private OpenFileDialog ofdDuLieu;

        public DuongDanDuLieu()
        {
            InitializeComponent();
            txtDuongDan.Text = Form1.str_DuongDanDuLieu;
        }

        // The data file the program starts with: the one chosen here if it still exists, else the default.
        public static string DuongDanDaLuu(string macDinh)
        {
            try
            {
                if (File.Exists(TepDuongDan))
                {
                    string duongDan = File.ReadAllText(TepDuongDan, Encoding.UTF8).Trim();
                    if (duongDan != "" && File.Exists(duongDan))
                    {
                        return duongDan;
                    }
                }
            }
            catch
            {
            }
            return macDinh;
        }

        private void btnChon_Click(object sender, EventArgs e)
        {
            try
            {
                ofdDuLieu.InitialDirectory = Path.GetDirectoryName(txtDuongDan.Text);
            }
            catch
            {
            }
            if (ofdDuLieu.ShowDialog() == DialogResult.OK)
            {
                txtDuongDan.Text = ofdDuLieu.FileName;
            }
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            string duongDan = txtDuongDan.Text.Trim();
            if (duongDan == "" || !File.Exists(duongDan))
            {
                ShowThongBao("Không tìm thấy tệp dữ liệu!", "", "", "", "", "", "Chú ý", 300, 147, false);
                txtDuongDan.Focus();
                return;
            }
            duongDan = Path.GetFullPath(duongDan);
            string cu = Form1.str_DuongDanDuLieu;
            Form1.str_DuongDanDuLieu = duongDan;
            DataTable cauHinh = new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT * FROM CauHinh");
            if (cauHinh == null || cauHinh.Rows.Count == 0)
            {
                Form1.str_DuongDanDuLieu = cu;
                ShowThongBao("Tệp này không phải dữ liệu của chương trình!", "", "", "", "", "", "Chú ý", 350, 147, false);
                return;
            }
            try
            {
                File.WriteAllText(TepDuongDan, duongDan, Encoding.UTF8);
            }
            catch
            {
                Form1.str_DuongDanDuLieu = cu;
                ShowThongBao("Không lưu được đường dẫn dữ liệu!", "", "", "", "", "", "Chú ý", 300, 147, false);
                return;
            }
            Form1.Load_CauHinh();
            Form1.bool_refresh = true;
            ShowThongBao("Đã đổi dữ liệu!", "Bạn hãy khởi động lại chương trình để mọi màn hình dùng dữ liệu mới.", "", "", "", "", "Chú ý", 450, 147, false);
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
            this.lblDuongDan = new Label();
            this.txtDuongDan = new TextBox();
            this.btnChon = new Button();
            this.btnLuu = new Button();
            this.btnDong = new Button();
            this.ofdDuLieu = new OpenFileDialog();
            this.SuspendLayout();
            this.lblDuongDan.Location = new System.Drawing.Point(20, 18);
            this.lblDuongDan.Name = "lblDuongDan";
            this.lblDuongDan.Size = new System.Drawing.Size(300, 20);
            this.lblDuongDan.Text = "Tệp dữ liệu đang dùng";
            this.txtDuongDan.Location = new System.Drawing.Point(20, 42);
            this.txtDuongDan.Name = "txtDuongDan";
            this.txtDuongDan.Size = new System.Drawing.Size(380, 22);
            this.btnChon.Location = new System.Drawing.Point(406, 40);
            this.btnChon.Name = "btnChon";
            this.btnChon.Size = new System.Drawing.Size(74, 26);
            this.btnChon.Text = "Chọn...";
            this.btnChon.Click += new EventHandler(this.btnChon_Click);
            this.btnLuu.Location = new System.Drawing.Point(300, 82);
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.Size = new System.Drawing.Size(88, 30);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnDong.Location = new System.Drawing.Point(392, 82);
            this.btnDong.Name = "btnDong";
            this.btnDong.Size = new System.Drawing.Size(88, 30);
            this.btnDong.Text = "Đóng";
            this.btnDong.Click += new EventHandler(this.btnDong_Click);
            this.ofdDuLieu.Filter = "Dữ liệu (*.mdb)|*.mdb|Tất cả tệp (*.*)|*.*";
            this.ofdDuLieu.Title = "Chọn tệp dữ liệu";
            this.AcceptButton = this.btnLuu;
            this.CancelButton = this.btnDong;
            this.ClientSize = new System.Drawing.Size(500, 128);
            this.Controls.Add(this.lblDuongDan);
            this.Controls.Add(this.txtDuongDan);
            this.Controls.Add(this.btnChon);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnDong);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DuongDanDuLieu";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Đường dẫn dữ liệu";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
