using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace Quanlybanhang
{
    // The debt notice of the partners of a list: customers (BangHoaDon, KhachHang) or, with nhapHang, suppliers
    // (BangHoaDon_NhapHang, KhachHang_NhapHang). The list's rows give the partners: cell 0 the check box (an
    // unchecked row is left out; a row without a check box counts), cell 1 the partner's code (DanhSachNoTien,
    // Form1 OpenDebtPayment). For each partner the notice lists its unpaid invoices and its debt
    // SUM(TongTien) - SUM(DaTra); it is shown in the report viewer and printed from it. Writes nothing.
    public class PhieuBaoNo : Form
    {
        // Shared by every window of this kind: a font per window would be left for the finalizer to free.
        private static readonly System.Drawing.Font PhieuFont = new System.Drawing.Font("Tahoma", 11F);

        private Panel panelNut;
        private Button btnIn;
        private Button btnThoat;
        private ReportViewer reportViewer;

        private Resources.OleDbDataAccessBase dataAccess = new Resources.OleDbDataAccessBase();
        private readonly List<string> list_ma = new List<string>();
        private readonly bool bool_nhapHang;

        public PhieuBaoNo(DataGridView danhSach)
            : this(danhSach, false)
        {
        }

        public PhieuBaoNo(DataGridView danhSach, bool nhapHang)
        {
            bool_nhapHang = nhapHang;
            foreach (DataGridViewRow row in danhSach.Rows)
            {
                if (row.Cells.Count > 1)
                {
                    ThemMa(row.Cells[0].Value, row.Cells[1].Value);
                }
            }
            InitializeComponent();
        }

        private string Sfx
        {
            get { return bool_nhapHang ? "_NhapHang" : ""; }
        }

        private void ThemMa(object chon, object ma)
        {
            bool daChon;
            if (chon is bool && !(bool)chon || chon != null && bool.TryParse(chon.ToString(), out daChon) && !daChon)
            {
                return;
            }
            string text = Convert.ToString(ma).Trim();
            if (text != "" && !list_ma.Contains(text))
            {
                list_ma.Add(text);
            }
        }

        private void PhieuBaoNo_Load(object sender, EventArgs e)
        {
            DataTable danhSachNo = new DataTable("DanhSachNo");
            danhSachNo.Columns.Add("Mã");
            danhSachNo.Columns.Add("Tên");
            danhSachNo.Columns.Add("Điện thoại");
            danhSachNo.Columns.Add("Địa chỉ");
            danhSachNo.Columns.Add("Tổng nợ");
            DataTable chiTietNo = new DataTable("ChiTietNo");
            chiTietNo.Columns.Add("Mã");
            chiTietNo.Columns.Add("STT");
            chiTietNo.Columns.Add("Số phiếu");
            chiTietNo.Columns.Add("Ngày");
            chiTietNo.Columns.Add("Tổng tiền");
            chiTietNo.Columns.Add("Đã trả");
            chiTietNo.Columns.Add("Còn nợ");

            long tongNo = 0;
            foreach (string ma in list_ma)
            {
                string maSql = "'" + ma.Replace("'", "''") + "'";
                DataTable no = dataAccess.ExecuteQuery("SELECT IFNULL(SUM(TongTien), 0) - IFNULL(SUM(DaTra), 0) FROM BangHoaDon" + Sfx + " WHERE MaKH = " + maSql);
                long soNo = no != null && no.Rows.Count > 0 ? Convert.ToInt64(no.Rows[0][0]) : 0;
                if (soNo <= 0)
                {
                    continue;
                }
                tongNo += soNo;
                string ten = "", dienThoai = "", diaChi = "";
                DataTable doiTac = dataAccess.ExecuteQuery("SELECT Ten, DienThoai, DiaChi FROM KhachHang" + Sfx + " WHERE Ma = " + maSql);
                if (doiTac != null && doiTac.Rows.Count > 0)
                {
                    ten = doiTac.Rows[0][0].ToString();
                    dienThoai = doiTac.Rows[0][1].ToString();
                    diaChi = doiTac.Rows[0][2].ToString();
                }
                danhSachNo.Rows.Add(ma, ten, dienThoai, diaChi, DinhDangSo(soNo.ToString()));

                DataTable hoaDon = dataAccess.ExecuteQuery("SELECT * FROM BangHoaDon" + Sfx + " WHERE MaKH = " + maSql + " AND DaTra < TongTien ORDER BY ThoiGian, STT");
                if (hoaDon == null)
                {
                    continue;
                }
                int stt = 0;
                foreach (DataRow row in hoaDon.Rows)
                {
                    long tongTien = Convert.ToInt64(row[1]);
                    long daTra = Convert.ToInt64(row[5]);
                    chiTietNo.Rows.Add(ma, (++stt).ToString(), row[0].ToString(), Ngay(row[7].ToString()), DinhDangSo(tongTien.ToString()),
                        DinhDangSo(daTra.ToString()), DinhDangSo((tongTien - daTra).ToString()));
                }
            }

            if (danhSachNo.Rows.Count == 0)
            {
                ShowMessage("Không có công nợ để in!", 300);
                btnIn.Enabled = false;
                return;
            }

            reportViewer.Clear();
            reportViewer.ProcessingMode = ProcessingMode.Local;
            reportViewer.LocalReport.ReportPath = "PhieuBaoNo.rdlc";
            reportViewer.LocalReport.SetParameters(new[]
            {
                new ReportParameter("TieuDe", bool_nhapHang ? Form1.static_PhieuNo : Form1.static_PhieuBaoNo),
                new ReportParameter("TenCongTy", Form1.static_TenCongTy),
                new ReportParameter("DiaChiCongTy", Form1.static_DiaChiCongTy),
                new ReportParameter("DienThoaiCongTy", Form1.static_DienThoaiCongTy),
                new ReportParameter("NgayIn", "Ngày " + DateTime.Now.ToString("dd/MM/yyyy")),
                new ReportParameter("NguoiIn", Form1.static_str_ten_user),
                new ReportParameter("TongNo", DinhDangSo(tongNo.ToString())),
            });
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("DanhSachNo", danhSachNo));
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ChiTietNo", chiTietNo));
            reportViewer.RefreshReport();
            btnIn.Select();
        }

        private void btnIn_Click(object sender, EventArgs e)
        {
            try
            {
                new Resources.ReportPrinter(reportViewer.LocalReport).Print();
            }
            catch
            {
                ShowMessage("Không in được, hãy kiểm tra máy in!", 400);
            }
        }

        private void btnThoat_Click(object sender, EventArgs e)
        {
            Close();
        }

        // 'yyyy-MM-dd HH:mm:ss' as dd/MM/yyyy.
        private static string Ngay(string thoiGian)
        {
            DateTime ngay;
            if (DateTime.TryParse(thoiGian, CultureInfo.InvariantCulture, DateTimeStyles.None, out ngay))
            {
                return ngay.ToString("dd/MM/yyyy");
            }
            return thoiGian;
        }

        private static string DinhDangSo(string so)
        {
            try
            {
                if (so.TrimStart('-').Length > 3)
                {
                    so = string.Format("{0:#,#}", decimal.Parse(so));
                }
            }
            catch
            {
            }
            return so;
        }

        private void ShowMessage(string message, int width)
        {
            ThongBao thongBao = new ThongBao(message, "", "", "", "", "", "Chú ý", width, 147, false);
            thongBao.ShowDialog();
        }

        private void InitializeComponent()
        {
            this.panelNut = new System.Windows.Forms.Panel();
            this.btnIn = new System.Windows.Forms.Button();
            this.btnThoat = new System.Windows.Forms.Button();
            this.reportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.panelNut.SuspendLayout();
            this.SuspendLayout();
            this.panelNut.Controls.Add(this.btnIn);
            this.panelNut.Controls.Add(this.btnThoat);
            this.panelNut.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelNut.Name = "panelNut";
            this.panelNut.Size = new System.Drawing.Size(760, 44);
            this.btnIn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnIn.Location = new System.Drawing.Point(582, 7);
            this.btnIn.Name = "btnIn";
            this.btnIn.Size = new System.Drawing.Size(80, 30);
            this.btnIn.TabIndex = 0;
            this.btnIn.Text = "In";
            this.btnIn.UseVisualStyleBackColor = true;
            this.btnIn.Click += new System.EventHandler(this.btnIn_Click);
            this.btnThoat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnThoat.Location = new System.Drawing.Point(668, 7);
            this.btnThoat.Name = "btnThoat";
            this.btnThoat.Size = new System.Drawing.Size(80, 30);
            this.btnThoat.TabIndex = 1;
            this.btnThoat.Text = "Thoát";
            this.btnThoat.UseVisualStyleBackColor = true;
            this.btnThoat.Click += new System.EventHandler(this.btnThoat_Click);
            this.reportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer.Name = "reportViewer";
            this.reportViewer.TabIndex = 2;
            this.CancelButton = this.btnThoat;
            this.ClientSize = new System.Drawing.Size(760, 560);
            this.Controls.Add(this.reportViewer);
            this.Controls.Add(this.panelNut);
            this.Font = PhieuFont;
            this.MinimizeBox = false;
            this.Name = "PhieuBaoNo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Phiếu báo nợ";
            this.Load += new System.EventHandler(this.PhieuBaoNo_Load);
            this.panelNut.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
