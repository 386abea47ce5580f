using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace Quanlybanhang
{
    // The warranty slip of one ticket, shown through the report viewer as the Print window shows its slips.
    // loai: 1 receive slip, 2 return slip (every line), 5 partial return slip (the lines given back) of a received
    // ticket (BaoHanh_KhachHang); 3 send slip of an item sent out (BaoHanh_Gui_DS); 6 receipt slip, 7 return slip
    // of a layout-0 receipt (Hang_Bao_Hanh). Read-only.
    public class Print_PhieuBaoHanh : Form
    {
        private const string PhanCachDong = "---->";
        private const string PhanCachPhieu = "~|~";

        private Resources.OleDbDataAccessBase DataAccess = new Resources.OleDbDataAccessBase();
        private string str_SoPhieu;
        private int int_Loai;
        private DataTable reportTable;
        private ReportParameter[] reportParameters;

        private Panel optionsPanel;
        private Button printButton;
        private Button closeButton;
        private ReportViewer reportViewer;

        public Print_PhieuBaoHanh(string maPhieu, int loai)
        {
            str_SoPhieu = maPhieu ?? "";
            int_Loai = loai;
            InitializeComponent();
        }

        private void Print_PhieuBaoHanh_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            reportViewer.Clear();
            PrepareReportTable();
            try
            {
                if (int_Loai == 3)
                {
                    BuildSendSlip();
                }
                else if (int_Loai == 6 || int_Loai == 7)
                {
                    BuildReceiptSlip();
                }
                else
                {
                    BuildTicketSlip();
                }
            }
            catch
            {
            }
            int stt = reportTable.Rows.Count;
            while (stt < 5)
            {
                stt++;
                reportTable.Rows.Add(stt.ToString(), "", "", "", "", "", "", "", "", "", "");
            }
            reportViewer.LocalReport.EnableExternalImages = true;
            reportViewer.LocalReport.SetParameters(reportParameters);
            reportViewer.ProcessingMode = ProcessingMode.Local;
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("PhieuBaoHanh", reportTable));
            reportViewer.RefreshReport();
            Cursor.Current = Cursors.Default;
        }

        // Types 1, 2, 5: a received ticket, its lines "code S serial S fault S qty S price S purchase date S accessories
        // S unit S returned S 2 S 3 S 4".
        private void BuildTicketSlip()
        {
            string tieuDe = int_Loai == 1 ? Form1.static_PhieuNhanBaoHanh : Form1.static_PhieuTraBaoHanh;
            reportViewer.LocalReport.ReportPath = int_Loai == 1 ? "PhieuNhanBaoHanh.rdlc" : "PhieuTraBaoHanh.rdlc";
            SetParameters(tieuDe);
            DataTable dt = DataAccess.ExecuteQuery("SELECT * FROM BaoHanh_KhachHang WHERE Ma = " + Form1.Sql(str_SoPhieu));
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            DataRow row = dt.Rows[0];
            SetParameter("NgayLap", NgayGio(row[7].ToString()));
            SetParameter("NhanVien", TenNhanVien(row[3].ToString()));
            SetParameter("KhachHang", row[17].ToString());
            SetParameter("DiaChi", row[18].ToString());
            SetParameter("DienThoai", row[19].ToString());
            SetParameter("TongTien", SoTien(row[1].ToString()));
            SetParameter("DaTra", SoTien(row[5].ToString()));
            SetParameter("GhiChu", row[10].ToString());
            SetParameter("NgayHenTra", row[13].ToString() == "True" ? Ngay(row[14].ToString()) : "");
            SetParameter("NgayTra", int_Loai == 1 ? "" : NgayGio(row[16].ToString()));
            string[] dong = row[8].ToString().Split(new[] { PhanCachDong }, StringSplitOptions.None);
            for (int i = 0; i + 8 < dong.Length; i += 12)
            {
                if (int_Loai == 5 && dong[i + 8] != "True")
                {
                    continue;
                }
                reportTable.Rows.Add((reportTable.Rows.Count + 1).ToString(), dong[i], dong[i + 1], dong[i + 2], dong[i + 3], dong[i + 7], dong[i + 4], dong[i + 5], dong[i + 6], "", "");
            }
        }

        // Type 3: an item sent out, its supplier's address and phone from KhachHang_NhapHang.
        private void BuildSendSlip()
        {
            reportViewer.LocalReport.ReportPath = "PhieuGuiBaoHanh.rdlc";
            SetParameters(Form1.static_PhieuGuiBaoHanh);
            DataTable dt = DataAccess.ExecuteQuery("SELECT * FROM BaoHanh_Gui_DS WHERE Ma = " + Form1.Sql(str_SoPhieu));
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            DataRow row = dt.Rows[0];
            SetParameter("NgayLap", NgayGio(row[7].ToString()));
            SetParameter("NhanVien", TenNhanVien(row[3].ToString()));
            SetParameter("KhachHang", row[15].ToString());
            SetParameter("GhiChu", row[10].ToString());
            DataTable ncc = DataAccess.ExecuteQuery("SELECT DiaChi, DienThoai FROM KhachHang_NhapHang WHERE Ma = " + Form1.Sql(row[6].ToString()));
            if (ncc != null && ncc.Rows.Count > 0)
            {
                SetParameter("DiaChi", ncc.Rows[0][0].ToString());
                SetParameter("DienThoai", ncc.Rows[0][1].ToString());
            }
            string[] dong = row[8].ToString().Split(new[] { PhanCachDong }, StringSplitOptions.None);
            for (int i = 0; i + 7 < dong.Length; i += 12)
            {
                reportTable.Rows.Add((reportTable.Rows.Count + 1).ToString(), dong[i], dong[i + 1], dong[i + 2], dong[i + 3], dong[i + 7], "", "", dong[i + 6], "", "");
            }
        }

        // Types 6, 7: a layout-0 receipt, its 16 packed fields (customer name, phone, address, code, item, serial,
        // purchase date, configuration, fault, accessories, note, group, promised date, warranty period, staff, cost).
        private void BuildReceiptSlip()
        {
            string tieuDe = int_Loai == 6 ? Form1.static_PhieuNhanBaoHanh : Form1.static_PhieuTraBaoHanh;
            reportViewer.LocalReport.ReportPath = int_Loai == 6 ? "PhieuNhanBaoHanh_Moi.rdlc" : "PhieuTraBaoHanh_Moi.rdlc";
            SetParameters(tieuDe);
            DataTable dt = DataAccess.ExecuteQuery("SELECT * FROM Hang_Bao_Hanh WHERE So_HBH = " + Form1.Sql(str_SoPhieu));
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            DataRow row = dt.Rows[0];
            string[] truong = row[8].ToString().Split(new[] { PhanCachPhieu }, StringSplitOptions.None);
            Array.Resize(ref truong, Math.Max(truong.Length, 16));
            for (int i = 0; i < truong.Length; i++)
            {
                truong[i] = truong[i] ?? "";
            }
            SetParameter("NgayLap", NgayGio(row[7].ToString()));
            SetParameter("NhanVien", TenNhanVien(row[3].ToString()));
            SetParameter("KhachHang", row[4].ToString());
            SetParameter("DienThoai", truong[1]);
            SetParameter("DiaChi", truong[2]);
            SetParameter("TongTien", SoTien(truong[15]));
            SetParameter("GhiChu", row[14].ToString());
            SetParameter("NgayHenTra", truong[12]);
            SetParameter("NgayTra", int_Loai == 7 ? NgayGio(row[12].ToString()) : "");
            reportTable.Rows.Add("1", row[2].ToString(), row[9].ToString(), truong[8], "1", "", SoTien(truong[15]), truong[6], truong[9], truong[7], truong[13]);
        }

        // STT, item, serial, fault, quantity, unit, repair price / cost, purchase date, accessories, configuration,
        // warranty period.
        private void PrepareReportTable()
        {
            reportTable = new DataTable("PhieuBaoHanh");
            foreach (string cot in new[] { "STT", "MaHang", "SoSeri", "MoTaLoi", "SoLuong", "DonViTinh", "GiaSuaChua", "NgayMua", "PhuKien", "CauHinh", "BaoHanh" })
            {
                reportTable.Columns.Add(cot);
            }
        }

        // The parameters every slip has; the builders then fill the ticket's own.
        private void SetParameters(string tieuDe)
        {
            string[] ten =
            {
                "TenCongTy", "DiaChiCongTy", "DienThoaiCongTy", "Website", "Logo", "TieuDe", "SoPhieu", "NgayLap", "NhanVien",
                "KhachHang", "DiaChi", "DienThoai", "TongTien", "DaTra", "GhiChu", "NgayHenTra", "NgayTra", "NoiDung"
            };
            reportParameters = new ReportParameter[ten.Length];
            for (int i = 0; i < ten.Length; i++)
            {
                reportParameters[i] = new ReportParameter(ten[i], "");
            }
            SetParameter("TenCongTy", Form1.static_TenCongTy);
            SetParameter("DiaChiCongTy", Form1.static_DiaChiCongTy);
            SetParameter("DienThoaiCongTy", Form1.static_DienThoaiCongTy);
            SetParameter("Website", Form1.static_WebsiteCongTy);
            SetParameter("Logo", string.IsNullOrEmpty(Form1.static_LogoCongTy) ? "" : "file:///" + System.IO.Path.Combine(Application.StartupPath, Form1.static_LogoCongTy));
            SetParameter("TieuDe", tieuDe);
            SetParameter("SoPhieu", str_SoPhieu);
            SetParameter("NoiDung", Form1.static_NoiDung_BaoHanh);
        }

        private void SetParameter(string ten, string giaTri)
        {
            for (int i = 0; i < reportParameters.Length; i++)
            {
                if (reportParameters[i].Name == ten)
                {
                    reportParameters[i] = new ReportParameter(ten, giaTri ?? "");
                }
            }
        }

        // The receiver's name on the slip when the settings print it (Form1.bool_TenNhanVienPhieuIn).
        private string TenNhanVien(string id)
        {
            if (!Form1.bool_TenNhanVienPhieuIn)
            {
                return "";
            }
            DataTable dt = DataAccess.ExecuteQuery("SELECT name FROM users WHERE id = " + Form1.Sql(id));
            return dt != null && dt.Rows.Count > 0 && dt.Rows[0][0].ToString() != "" ? dt.Rows[0][0].ToString() : id;
        }

        private static string NgayGio(string text)
        {
            DateTime ngay;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out ngay) ? ngay.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture) : text;
        }

        private static string Ngay(string text)
        {
            DateTime ngay;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out ngay) ? ngay.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : text;
        }

        private static string SoTien(string text)
        {
            double so;
            return double.TryParse(text.Replace(",", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out so) ? so.ToString("#,0", CultureInfo.InvariantCulture) : text;
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            try
            {
                new Resources.ReportPrinter(reportViewer.LocalReport).Print();
            }
            catch
            {
                new ThongBao("Không in được, xin vui lòng kiểm tra máy in!", "", "", "", "", "", "Chú ý", 400, 147, false).ShowDialog();
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.reportViewer = new ReportViewer();
            this.optionsPanel = new Panel();
            this.printButton = new Button();
            this.closeButton = new Button();
            this.optionsPanel.SuspendLayout();
            this.SuspendLayout();
            this.reportViewer.Name = "reportViewer";
            this.reportViewer.Dock = DockStyle.Fill;
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Dock = DockStyle.Top;
            this.optionsPanel.Height = 40;
            this.printButton.Name = "printButton";
            this.printButton.SetBounds(6, 6, 80, 28);
            this.printButton.Text = "In";
            this.printButton.Click += new EventHandler(this.printButton_Click);
            this.closeButton.Name = "closeButton";
            this.closeButton.SetBounds(92, 6, 80, 28);
            this.closeButton.Text = "Đóng";
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            this.optionsPanel.Controls.Add(this.printButton);
            this.optionsPanel.Controls.Add(this.closeButton);
            this.Controls.Add(this.reportViewer);
            this.Controls.Add(this.optionsPanel);
            this.optionsPanel.SendToBack();
            this.reportViewer.BringToFront();
            this.AcceptButton = this.printButton;
            this.CancelButton = this.closeButton;
            this.Name = "Print_PhieuBaoHanh";
            this.ShowInTaskbar = false;
            this.Size = new Size(760, 580);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "In phiếu bảo hành";
            this.Load += new EventHandler(this.Print_PhieuBaoHanh_Load);
            this.optionsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
