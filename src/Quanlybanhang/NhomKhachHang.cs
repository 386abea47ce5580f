using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // Adds or renames a customer group (KhachHang_Nhom) or, with nhaCungCap, a supplier group (NhomCungCap).
    // A renamed group keeps its members: their Nhom column (KhachHang, KhachHang_NhapHang) gets the new name.
    // After a save it sets Form1.bool_refresh; the group lists reload on it.
    public class NhomKhachHang : Form
    {
        private Label lblTen;
        private TextBox txtTen;
        private Label lblGhiChu;
        private TextBox txtGhiChu;
        private Button btnLuu;
        private Button btnHuy;

        private Resources.OleDbDataAccessBase dataAccess = new Resources.OleDbDataAccessBase();
        private readonly string str_tenCu = "";
        private readonly bool bool_nhaCungCap;

        // Add a customer group.
        public NhomKhachHang()
        {
            InitializeComponent();
            SetMode();
        }

        // Rename the customer group with this name.
        public NhomKhachHang(string tenNhom)
        {
            str_tenCu = tenNhom ?? "";
            InitializeComponent();
            SetMode();
        }

        // Add a supplier group.
        public NhomKhachHang(bool nhaCungCap)
        {
            bool_nhaCungCap = nhaCungCap;
            InitializeComponent();
            SetMode();
        }

        // Rename the supplier group (or, with false, the customer group) with this name.
        public NhomKhachHang(string tenNhom, bool nhaCungCap)
        {
            str_tenCu = tenNhom ?? "";
            bool_nhaCungCap = nhaCungCap;
            InitializeComponent();
            SetMode();
        }

        private string GroupTableName
        {
            get { return bool_nhaCungCap ? "NhomCungCap" : "KhachHang_Nhom"; }
        }

        private string MemberTableName
        {
            get { return bool_nhaCungCap ? "KhachHang_NhapHang" : "KhachHang"; }
        }

        private void SetMode()
        {
            Text = (str_tenCu == "" ? "Thêm nhóm " : "Sửa nhóm ") + (bool_nhaCungCap ? "nhà cung cấp" : "khách hàng");
            txtTen.Text = str_tenCu;
        }

        private void NhomKhachHang_Load(object sender, EventArgs e)
        {
            if (str_tenCu != "")
            {
                DataTable nhom = dataAccess.ExecuteQuery("SELECT GhiChu FROM " + GroupTableName + " WHERE Nhom=" + Form1.Sql(str_tenCu));
                if (nhom != null && nhom.Rows.Count > 0)
                {
                    txtGhiChu.Text = nhom.Rows[0][0].ToString();
                }
            }
            txtTen.Select();
            txtTen.SelectAll();
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            string ten = txtTen.Text.Trim();
            if (ten == "")
            {
                ShowMessage("Bạn chưa nhập tên nhóm!");
                txtTen.Focus();
                return;
            }
            if (ten == "[ Tất cả ]")
            {
                ShowMessage("Tên nhóm này không được dùng!");
                txtTen.Focus();
                return;
            }
            if (ten != str_tenCu)
            {
                DataTable trung = dataAccess.ExecuteQuery("SELECT COUNT(*) FROM " + GroupTableName + " WHERE Nhom=" + Form1.Sql(ten));
                if (trung == null || trung.Rows.Count == 0 || Convert.ToInt64(trung.Rows[0][0]) > 0)
                {
                    ShowMessage("Tên nhóm này đã có!");
                    txtTen.Focus();
                    return;
                }
            }

            bool ok;
            if (str_tenCu == "")
            {
                ok = dataAccess.ExecuteUpdateWithCount("INSERT INTO " + GroupTableName + " (Nhom, GhiChu) VALUES (" + Form1.Sql(ten) + ", " + Form1.Sql(txtGhiChu.Text.Trim()) + ")");
            }
            else
            {
                // The group and its members' Nhom change together or not at all.
                ok = dataAccess.BeginTran();
                if (ok)
                {
                    ok = dataAccess.ExecuteUpdateCounted("UPDATE " + GroupTableName + " SET Nhom=" + Form1.Sql(ten) + ", GhiChu=" + Form1.Sql(txtGhiChu.Text.Trim()) + " WHERE Nhom=" + Form1.Sql(str_tenCu))
                        && dataAccess.ExecuteUpdateCounted("UPDATE " + MemberTableName + " SET Nhom=" + Form1.Sql(ten) + " WHERE Nhom=" + Form1.Sql(str_tenCu));
                    if (ok)
                    {
                        ok = dataAccess.CommitTran();
                    }
                    else
                    {
                        dataAccess.RoleBackTran();
                    }
                }
            }
            if (!ok)
            {
                ShowMessage("Lỗi! Không lưu được nhóm.");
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

        private void ShowMessage(string message)
        {
            ThongBao thongBao = new ThongBao(message, "", "", "", "", "", "Chú ý", 300, 147, false);
            thongBao.ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lblTen = new Label();
            this.txtTen = new TextBox();
            this.lblGhiChu = new Label();
            this.txtGhiChu = new TextBox();
            this.btnLuu = new Button();
            this.btnHuy = new Button();
            this.SuspendLayout();
            this.lblTen.Name = "lblTen";
            this.lblTen.SetBounds(12, 12, 80, 22);
            this.lblTen.Text = "Tên nhóm";
            this.lblTen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtTen.Name = "txtTen";
            this.txtTen.SetBounds(98, 12, 250, 22);
            this.lblGhiChu.Name = "lblGhiChu";
            this.lblGhiChu.SetBounds(12, 40, 80, 22);
            this.lblGhiChu.Text = "Ghi chú";
            this.lblGhiChu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtGhiChu.Name = "txtGhiChu";
            this.txtGhiChu.SetBounds(98, 40, 250, 22);
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.SetBounds(182, 74, 80, 28);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.SetBounds(268, 74, 80, 28);
            this.btnHuy.Text = "Hủy";
            this.btnHuy.Click += new EventHandler(this.btnHuy_Click);
            this.AcceptButton = this.btnLuu;
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(360, 114);
            this.Controls.Add(this.lblTen);
            this.Controls.Add(this.txtTen);
            this.Controls.Add(this.lblGhiChu);
            this.Controls.Add(this.txtGhiChu);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NhomKhachHang";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhóm khách hàng";
            this.Load += new EventHandler(this.NhomKhachHang_Load);
            this.ResumeLayout(false);
        }
    }
}
