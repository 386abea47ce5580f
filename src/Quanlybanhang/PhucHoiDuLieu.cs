using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // Restore: puts the data file in use (Form1.str_DuongDanDuLieu) back from a backup, the GZip copy that
    // KetNoiDuLieu.CompressFile writes (SaoLuuPhucHoi's "Sao lưu ngay", named SaoLuu_d_M_yyyy_H_m_s). The backup is
    // unpacked beside the data file, checked to be a data file of the program, then copied over the data file.
    // The callers (Form1 OnRestoreDataClick) allow it to a permitted user on the data server only.
    public class PhucHoiDuLieu : Form
    {
        private Label lblTepSaoLuu;
        private TextBox txtTepSaoLuu;
        private Button btnChon;
        private Button btnPhucHoi;
        private Button btnDong;
        private OpenFileDialog ofdSaoLuu;

        public PhucHoiDuLieu()
        {
            InitializeComponent();
        }

        private void btnChon_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Form1.str_DuongDanBackUp) && Directory.Exists(Form1.str_DuongDanBackUp))
            {
                ofdSaoLuu.InitialDirectory = Form1.str_DuongDanBackUp;
            }
            if (ofdSaoLuu.ShowDialog() == DialogResult.OK)
            {
                txtTepSaoLuu.Text = ofdSaoLuu.FileName;
            }
        }

        private void btnPhucHoi_Click(object sender, EventArgs e)
        {
            string tepSaoLuu = txtTepSaoLuu.Text.Trim();
            if (tepSaoLuu == "" || !File.Exists(tepSaoLuu))
            {
                ShowThongBao("Bạn chưa chọn tệp sao lưu!", "", "", "", "", "", "Chú ý", 300, 147, false);
                return;
            }
            if (!ShowThongBao("Dữ liệu đang dùng sẽ được thay bằng dữ liệu của bản sao lưu:", Path.GetFileName(tepSaoLuu), "Những gì nhập sau lúc sao lưu sẽ mất. Bạn có muốn phục hồi không?", "", "", "Phục hồi", "Không", 450, 200, true))
            {
                return;
            }
            string duLieu = Form1.str_DuongDanDuLieu;
            string tepTam = duLieu + ".phuchoi";
            try
            {
                if (!GiaiNen(tepSaoLuu, tepTam) || !LaDuLieuChuongTrinh(tepTam))
                {
                    ShowThongBao("Tệp này không phải bản sao lưu dữ liệu của chương trình!", "", "", "", "", "", "Chú ý", 450, 147, false);
                    return;
                }
                File.Copy(tepTam, duLieu, true);
            }
            catch
            {
                ShowThongBao("Phục hồi dữ liệu thất bại!", "", "", "", "", "", "Chú ý", 300, 147, false);
                return;
            }
            finally
            {
                try
                {
                    File.Delete(tepTam);
                }
                catch
                {
                }
            }
            Form1.Load_CauHinh();
            Form1.bool_refresh = true;
            ShowThongBao("Phục hồi dữ liệu thành công!", "Bạn hãy khởi động lại chương trình để mọi màn hình dùng dữ liệu vừa phục hồi.", "", "", "", "", "Chú ý", 450, 147, false);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnDong_Click(object sender, EventArgs e)
        {
            Close();
        }

        // Unpacks a GZip file written by KetNoiDuLieu.CompressFile; false when it is not one.
        private static bool GiaiNen(string nguon, string dich)
        {
            try
            {
                using (FileStream vao = new FileStream(nguon, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (GZipStream giaiNen = new GZipStream(vao, CompressionMode.Decompress))
                using (FileStream ra = File.Create(dich))
                {
                    giaiNen.CopyTo(ra);
                }
                return true;
            }
            catch (InvalidDataException)
            {
                return false;
            }
        }

        // True when the file opens through the data layer and has the settings row.
        private static bool LaDuLieuChuongTrinh(string tep)
        {
            string duLieu = Form1.str_DuongDanDuLieu;
            try
            {
                Form1.str_DuongDanDuLieu = tep;
                DataTable cauHinh = new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT * FROM CauHinh");
                return cauHinh != null && cauHinh.Rows.Count > 0;
            }
            finally
            {
                Form1.str_DuongDanDuLieu = duLieu;
            }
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
            this.lblTepSaoLuu = new Label();
            this.txtTepSaoLuu = new TextBox();
            this.btnChon = new Button();
            this.btnPhucHoi = new Button();
            this.btnDong = new Button();
            this.ofdSaoLuu = new OpenFileDialog();
            this.SuspendLayout();
            this.lblTepSaoLuu.Location = new System.Drawing.Point(20, 18);
            this.lblTepSaoLuu.Name = "lblTepSaoLuu";
            this.lblTepSaoLuu.Size = new System.Drawing.Size(300, 20);
            this.lblTepSaoLuu.Text = "Tệp sao lưu";
            this.txtTepSaoLuu.Location = new System.Drawing.Point(20, 42);
            this.txtTepSaoLuu.Name = "txtTepSaoLuu";
            this.txtTepSaoLuu.Size = new System.Drawing.Size(380, 22);
            this.btnChon.Location = new System.Drawing.Point(406, 40);
            this.btnChon.Name = "btnChon";
            this.btnChon.Size = new System.Drawing.Size(74, 26);
            this.btnChon.Text = "Chọn...";
            this.btnChon.Click += new EventHandler(this.btnChon_Click);
            this.btnPhucHoi.Location = new System.Drawing.Point(300, 82);
            this.btnPhucHoi.Name = "btnPhucHoi";
            this.btnPhucHoi.Size = new System.Drawing.Size(88, 30);
            this.btnPhucHoi.Text = "Phục hồi";
            this.btnPhucHoi.Click += new EventHandler(this.btnPhucHoi_Click);
            this.btnDong.Location = new System.Drawing.Point(392, 82);
            this.btnDong.Name = "btnDong";
            this.btnDong.Size = new System.Drawing.Size(88, 30);
            this.btnDong.Text = "Đóng";
            this.btnDong.Click += new EventHandler(this.btnDong_Click);
            this.ofdSaoLuu.Filter = "Bản sao lưu (SaoLuu_*)|SaoLuu_*|Tất cả tệp (*.*)|*.*";
            this.ofdSaoLuu.Title = "Chọn bản sao lưu";
            this.AcceptButton = this.btnPhucHoi;
            this.CancelButton = this.btnDong;
            this.ClientSize = new System.Drawing.Size(500, 128);
            this.Controls.Add(this.lblTepSaoLuu);
            this.Controls.Add(this.txtTepSaoLuu);
            this.Controls.Add(this.btnChon);
            this.Controls.Add(this.btnPhucHoi);
            this.Controls.Add(this.btnDong);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PhucHoiDuLieu";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Phục hồi dữ liệu";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
