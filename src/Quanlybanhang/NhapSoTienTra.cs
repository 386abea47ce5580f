using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // One amount paid against a partner's whole debt: a supplier's (nhaCungCap, the goods-in ledger
    // BangHoaDon_NhapHang) or a customer's (BangHoaDon). The amount settles the open invoices oldest
    // first: each paid invoice gets DaTra raised, the payment put in front of its history [9] and type '2'
    // (for types '0'/'1'), and one type '3' receipt row ("ddMMyyyyPCn" for suppliers, "ddMMyyyyPTn" for
    // customers, as GenerateBillCode makes them) whose [8] is the invoice paid.
    public class NhapSoTienTra : Form
    {
        // Shared by every window of this kind: a font per window would be left for the finalizer to free.
        private static readonly System.Drawing.Font PhieuFont = new System.Drawing.Font("Tahoma", 11F);

        private const string S = "---->";

        private Label lblMa;
        private TextBox txtMa;
        private Label lblTen;
        private TextBox txtTen;
        private Label lblConNo;
        private TextBox txtConNo;
        private Label lblSoTien;
        private TextBox txtSoTien;
        private Button btnLuu;
        private Button btnHuy;

        private Resources.OleDbDataAccessBase dataAccess = new Resources.OleDbDataAccessBase();
        private readonly string str_ma = "";
        private readonly string str_ten = "";
        private readonly bool bool_nhaCungCap;

        public NhapSoTienTra(string ma, string ten, bool nhaCungCap)
        {
            str_ma = ma ?? "";
            str_ten = ten ?? "";
            bool_nhaCungCap = nhaCungCap;
            InitializeComponent();
            lblMa.Text = bool_nhaCungCap ? "Mã NCC" : "Mã KH";
            lblTen.Text = bool_nhaCungCap ? "Nhà cung cấp" : "Khách hàng";
            Text = bool_nhaCungCap ? "Trả nợ nhà cung cấp" : "Khách hàng trả nợ";
        }

        private string Bang
        {
            get { return bool_nhaCungCap ? "BangHoaDon_NhapHang" : "BangHoaDon"; }
        }

        private string MaSql
        {
            get { return "'" + str_ma.Replace("'", "''") + "'"; }
        }

        private void NhapSoTienTra_Load(object sender, EventArgs e)
        {
            txtMa.Text = str_ma;
            txtTen.Text = str_ten;
            txtConNo.Text = "0";
            DataTable no = dataAccess.ExecuteQuery("SELECT IFNULL(SUM(TongTien), 0) - IFNULL(SUM(DaTra), 0) FROM " + Bang + " WHERE MaKH = " + MaSql);
            if (no != null && no.Rows.Count > 0)
            {
                txtConNo.Text = DinhDangSo(no.Rows[0][0].ToString());
            }
            txtSoTien.Select();
        }

        private void txtSoTien_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }

        // Shows the amount with its thousands separators as it is typed ("10,000").
        private void txtSoTien_TextChanged(object sender, EventArgs e)
        {
            if (txtSoTien.Text == "")
            {
                return;
            }
            string dinhDang = DinhDangSo(DocSo(txtSoTien.Text).ToString());
            if (txtSoTien.Text != dinhDang)
            {
                txtSoTien.Text = dinhDang;
                txtSoTien.SelectionStart = txtSoTien.Text.Length;
            }
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            long soTien = DocSo(txtSoTien.Text);
            if (soTien <= 0)
            {
                ShowMessage("Chưa nhập số tiền!", 250);
                txtSoTien.Select();
                return;
            }

            DataTable hoaDon = dataAccess.ExecuteQuery("SELECT * FROM " + Bang + " WHERE MaKH = " + MaSql + " AND DaTra < TongTien ORDER BY ThoiGian, STT");
            if (hoaDon == null || hoaDon.Rows.Count == 0)
            {
                ShowMessage((bool_nhaCungCap ? "Nhà cung cấp" : "Khách hàng") + " này không còn nợ!", 350);
                return;
            }
            long conNo = 0;
            foreach (DataRow row in hoaDon.Rows)
            {
                conNo += Convert.ToInt64(row[1]) - Convert.ToInt64(row[5]);
            }
            if (soTien > conNo)
            {
                ShowMessage("Số tiền trả lớn hơn số tiền còn nợ (" + DinhDangSo(conNo.ToString()) + ")!", 400);
                txtSoTien.Select();
                return;
            }

            DateTime bayGio = DateTime.Now;
            string ngay = bayGio.ToString("yyyy-MM-dd");
            string thoiGian = bayGio.ToString("yyyy-MM-dd HH:mm:ss");
            string maNV = (Form1.static_str_user ?? "").Replace("'", "''");
            string tenNV = Form1.static_str_ten_user ?? "";
            long conLai = soTien;
            if (!dataAccess.BeginTran())
            {
                ShowMessage("Lỗi ghi dữ liệu!", 250);
                return;
            }
            foreach (DataRow row in hoaDon.Rows)
            {
                if (conLai <= 0)
                {
                    break;
                }
                string maHoaDon = row[0].ToString();
                long tra = Math.Min(conLai, Convert.ToInt64(row[1]) - Convert.ToInt64(row[5]));
                long stt = SoThuTu(ngay);
                string maPhieu = bayGio.ToString("ddMMyyyy") + (bool_nhaCungCap ? "PC" : "PT") + stt;
                string phieu = "INSERT INTO " + Bang + " VALUES('" + maPhieu + "'," + tra + ",'" + ngay + "','" + maNV + "'," + stt + "," + tra
                    + "," + MaSql + ",'" + thoiGian + "','" + maHoaDon.Replace("'", "''") + "','','','3','','')";
                if (!dataAccess.ExecuteUpdateCounted(phieu))
                {
                    dataAccess.RoleBackTran();
                    ShowMessage("Lỗi ghi dữ liệu!", 250);
                    return;
                }
                string lichSu = thoiGian + S + DinhDangSo(tra.ToString()) + S + Form1.static_str_user + S + tenNV + S + maPhieu + S;
                string loai = row[11].ToString() == "0" || row[11].ToString() == "1" ? "2" : row[11].ToString();
                string capNhat = "UPDATE " + Bang + " SET DaTra = " + (Convert.ToInt64(row[5]) + tra) + ", ThanhToan = '" + (lichSu + row[9]).Replace("'", "''")
                    + "', Loai = '" + loai + "' WHERE Ma = '" + maHoaDon.Replace("'", "''") + "'";
                if (!dataAccess.ExecuteUpdateCounted(capNhat))
                {
                    dataAccess.RoleBackTran();
                    ShowMessage("Lỗi ghi dữ liệu!", 250);
                    return;
                }
                conLai -= tra;
            }
            if (!dataAccess.CommitTran())
            {
                ShowMessage("Lỗi ghi dữ liệu!", 250);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHuy_Click(object sender, EventArgs e)
        {
            Close();
        }

        // The next running number of the day's documents (GenerateBillCode's MAX(STT) + 1), read in the open transaction.
        private long SoThuTu(string ngay)
        {
            DataTable stt = dataAccess.QueryTable("SELECT IFNULL(MAX(STT), 0) FROM " + Bang + " WHERE Ngay = '" + ngay + "'");
            if (stt != null && stt.Rows.Count > 0)
            {
                return Convert.ToInt64(stt.Rows[0][0]) + 1;
            }
            return 1;
        }

        private static long DocSo(string text)
        {
            long so;
            return long.TryParse(text.Replace(",", "").Replace(".", "").Trim(), out so) ? so : 0;
        }

        private static string DinhDangSo(string so)
        {
            try
            {
                if (so.Length > 3)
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
            this.lblMa = new System.Windows.Forms.Label();
            this.txtMa = new System.Windows.Forms.TextBox();
            this.lblTen = new System.Windows.Forms.Label();
            this.txtTen = new System.Windows.Forms.TextBox();
            this.lblConNo = new System.Windows.Forms.Label();
            this.txtConNo = new System.Windows.Forms.TextBox();
            this.lblSoTien = new System.Windows.Forms.Label();
            this.txtSoTien = new System.Windows.Forms.TextBox();
            this.btnLuu = new System.Windows.Forms.Button();
            this.btnHuy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblMa.Location = new System.Drawing.Point(12, 15);
            this.lblMa.Name = "lblMa";
            this.lblMa.Size = new System.Drawing.Size(110, 22);
            this.lblMa.Text = "Mã NCC";
            this.txtMa.Location = new System.Drawing.Point(128, 12);
            this.txtMa.Name = "txtMa";
            this.txtMa.ReadOnly = true;
            this.txtMa.Size = new System.Drawing.Size(250, 26);
            this.txtMa.TabStop = false;
            this.lblTen.Location = new System.Drawing.Point(12, 49);
            this.lblTen.Name = "lblTen";
            this.lblTen.Size = new System.Drawing.Size(110, 22);
            this.lblTen.Text = "Nhà cung cấp";
            this.txtTen.Location = new System.Drawing.Point(128, 46);
            this.txtTen.Name = "txtTen";
            this.txtTen.ReadOnly = true;
            this.txtTen.Size = new System.Drawing.Size(250, 26);
            this.txtTen.TabStop = false;
            this.lblConNo.Location = new System.Drawing.Point(12, 83);
            this.lblConNo.Name = "lblConNo";
            this.lblConNo.Size = new System.Drawing.Size(110, 22);
            this.lblConNo.Text = "Còn nợ";
            this.txtConNo.ForeColor = System.Drawing.Color.Red;
            this.txtConNo.Location = new System.Drawing.Point(128, 80);
            this.txtConNo.Name = "txtConNo";
            this.txtConNo.ReadOnly = true;
            this.txtConNo.Size = new System.Drawing.Size(250, 26);
            this.txtConNo.TabStop = false;
            this.txtConNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblSoTien.Location = new System.Drawing.Point(12, 117);
            this.lblSoTien.Name = "lblSoTien";
            this.lblSoTien.Size = new System.Drawing.Size(110, 22);
            this.lblSoTien.Text = "Số tiền trả";
            this.txtSoTien.Location = new System.Drawing.Point(128, 114);
            this.txtSoTien.Name = "txtSoTien";
            this.txtSoTien.Size = new System.Drawing.Size(250, 26);
            this.txtSoTien.TabIndex = 0;
            this.txtSoTien.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSoTien.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSoTien_KeyPress);
            this.txtSoTien.TextChanged += new System.EventHandler(this.txtSoTien_TextChanged);
            this.btnLuu.Location = new System.Drawing.Point(212, 156);
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.Size = new System.Drawing.Size(80, 30);
            this.btnLuu.TabIndex = 1;
            this.btnLuu.Text = "Lưu";
            this.btnLuu.UseVisualStyleBackColor = true;
            this.btnLuu.Click += new System.EventHandler(this.btnLuu_Click);
            this.btnHuy.Location = new System.Drawing.Point(298, 156);
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.Size = new System.Drawing.Size(80, 30);
            this.btnHuy.TabIndex = 2;
            this.btnHuy.Text = "Thoát";
            this.btnHuy.UseVisualStyleBackColor = true;
            this.btnHuy.Click += new System.EventHandler(this.btnHuy_Click);
            this.AcceptButton = this.btnLuu;
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(392, 200);
            this.Controls.Add(this.lblMa);
            this.Controls.Add(this.txtMa);
            this.Controls.Add(this.lblTen);
            this.Controls.Add(this.txtTen);
            this.Controls.Add(this.lblConNo);
            this.Controls.Add(this.txtConNo);
            this.Controls.Add(this.lblSoTien);
            this.Controls.Add(this.txtSoTien);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.Font = PhieuFont;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NhapSoTienTra";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Trả nợ nhà cung cấp";
            this.Load += new System.EventHandler(this.NhapSoTienTra_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
