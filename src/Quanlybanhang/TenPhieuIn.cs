/*
 * Lets the user view and edit the names printed on slips and reports, using Form1's static string
 * fields as the shared state. On Load each field is copied into its text box. On Save every box is
 * written back into the same field, the command built by Form1.Update_TenPhieuIn is run through
 * the OleDb data access object, a confirmation dialog is shown and the form closes. The window has
 * no border, so it is dragged by its top strip through Win32 messages and paints its own outline.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;

namespace Quanlybanhang
{
    public partial class TenPhieuIn : Form
    {
        // Hàm Move form
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// ReleaseCapture and SendMessage together let a mouse-down on the custom title strip start
        /// the standard Windows window-move drag.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// WM_NCLBUTTONDOWN with HT_CAPTION tells Windows the left button went down on a caption
        /// bar, which starts a native move of the form.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Used only by btnLuu_Click to run the update built from Form1's fields.
        /// </summary>
        Resources.OleDbDataAccessBase DataAccess = new Resources.OleDbDataAccessBase();
          

        public TenPhieuIn()
        {
            // InitializeComponent also hooks up the Load, Paint, click, mouse-down and key
            // handlers below, so they are live from construction.
            InitializeComponent();
        }         

        /// <summary>
        /// The assignments run before the update so that Form1.Update_TenPhieuIn is called only
        /// after all of them and sees the edited values, not the old ones.
        /// </summary>
        private void btnLuu_Click(object sender, EventArgs e)
        {
            Form1.static_PhieuXuatHang = txtCacPhieuXuatHang.Text;
            Form1.static_PhieuNhapHang = txtCacPhieuNhapHang.Text;
            Form1.static_PhieuBaoNo = txtCacPhieuBaoNo.Text;
            Form1.static_PhieuNo = txtCacPhieuNo.Text;
            Form1.static_PhieuThu = txtCacPhieuThu.Text;

            Form1.static_PhieuChi = txtCacPhieuChi.Text;
            Form1.static_NhieuDonHang = txtPhieuNhieuDonHang.Text;
            Form1.static_PhieuBaoGia = txtCacPhieuBaoGia.Text;
            Form1.static_BaoCaoChiTiet = txtCacBaoCaoChiTiet.Text;
            Form1.static_BaoCaoBanHang = txtCacBaoCaoBanHang.Text;
            Form1.static_BaoCaoNhapHang = txtCacBaoCaoNhapHang.Text;

            Form1.static_BaoCaoDoanhThu = txtCacBaoCaoDoanhThu.Text;
            Form1.static_BaoCaoDoanhSoKhachHang = txtCacBaoCaoDoanhSoKhachHang.Text;
            Form1.static_BaoCaoDoanhSoHangHoa = txtCacBaoCaoDoanhSoHangHoa.Text;
            Form1.static_BaoCaoDoanhSoNhanVien = txtCacBaoCaoDoanhSoNhanVien.Text;
            Form1.static_BaoCaoLoiNhuan = txtCacBaoCaoLoiNhuan.Text;
            Form1.static_BaoCaoLoiNhuanKhachHang = txtCacBaoCaoLoiNhuanKhachHang.Text;
            Form1.static_BaoCaoLoiNhuanHangHoa = txtCacBaoCaoLoiNhuanHangHoa.Text;
            Form1.static_BaoCaoLoiNhuanNhanVien = txtCacBaoCaoLoiNhuanNhanVien.Text;

            Form1.static_PhieuNhanBaoHanh = txtCacPhieuNhanBaoHanh.Text;
            Form1.static_PhieuTraBaoHanh = txtCacPhieuTraBaoHanh.Text;
            Form1.static_PhieuGuiBaoHanh = txtCacPhieuGuiBaoHanh.Text;

            Form1.static_TieuDe_BanHang = txtTieuDeBanHang.Text;
            Form1.static_NoiDung_BanHang = txtTenBangThongKeTongHop.Text;
            Form1.static_TieuDe_BaoHanh = txtTieuDeBaoHanh.Text;
            Form1.static_NoiDung_BaoHanh = txtNoiDungBaoHanh.Text;

            // The count returned by ExecuteUpdateWithCount is not checked; the success message
            // below follows whatever the update did.
            DataAccess.ExecuteUpdateWithCount(Form1.Update_TenPhieuIn());
            ShowThongBao("Sửa thành công", "", "", "", "", "", "Nhắc nhở", 200, 147, false);

            Close();
        }

        /// <summary>
        /// Resets Form1.bool_ok to false before the modal ThongBao opens, so the result is false
        /// unless the dialog sets it while it is showing. A true left over from an earlier dialog
        /// cannot leak into this call.
        /// </summary>
        private bool ShowThongBao(string noiDung, string dong1, string dong2, string dong3, string dong4, string dong5, string tieuDe, int rong, int cao, bool tuyChon)
        {
            Form1.bool_ok = false;
            ThongBao thongBao = new ThongBao(noiDung, dong1, dong2, dong3, dong4, dong5, tieuDe, rong, cao, tuyChon);
            thongBao.ShowDialog();
            return Form1.bool_ok;
        }

        /// <summary>
        /// Fills each text box from its matching Form1 field, which is the reverse of btnLuu_Click.
        /// </summary>
        private void TenPhieuIn_Load(object sender, EventArgs e)
        {
            txtCacPhieuXuatHang.Text = Form1.static_PhieuXuatHang ;
            txtCacPhieuNhapHang.Text = Form1.static_PhieuNhapHang ;
            txtCacPhieuBaoNo.Text = Form1.static_PhieuBaoNo ;
            txtCacPhieuNo.Text = Form1.static_PhieuNo ;
            txtCacPhieuThu.Text = Form1.static_PhieuThu;

            txtCacPhieuChi.Text = Form1.static_PhieuChi;
            txtPhieuNhieuDonHang.Text = Form1.static_NhieuDonHang;
            txtCacPhieuBaoGia.Text = Form1.static_PhieuBaoGia;
            txtCacBaoCaoChiTiet.Text = Form1.static_BaoCaoChiTiet;
            txtCacBaoCaoBanHang.Text = Form1.static_BaoCaoBanHang;
            txtCacBaoCaoNhapHang.Text = Form1.static_BaoCaoNhapHang;

            txtCacBaoCaoDoanhThu.Text = Form1.static_BaoCaoDoanhThu;
            txtCacBaoCaoDoanhSoKhachHang.Text = Form1.static_BaoCaoDoanhSoKhachHang;
            txtCacBaoCaoDoanhSoHangHoa.Text = Form1.static_BaoCaoDoanhSoHangHoa;
            txtCacBaoCaoDoanhSoNhanVien.Text = Form1.static_BaoCaoDoanhSoNhanVien;
            txtCacBaoCaoLoiNhuan.Text = Form1.static_BaoCaoLoiNhuan;
            txtCacBaoCaoLoiNhuanKhachHang.Text = Form1.static_BaoCaoLoiNhuanKhachHang;
            txtCacBaoCaoLoiNhuanHangHoa.Text = Form1.static_BaoCaoLoiNhuanHangHoa;
            txtCacBaoCaoLoiNhuanNhanVien.Text = Form1.static_BaoCaoLoiNhuanNhanVien;

            txtCacPhieuNhanBaoHanh.Text = Form1.static_PhieuNhanBaoHanh;
            txtCacPhieuTraBaoHanh.Text = Form1.static_PhieuTraBaoHanh;
            txtCacPhieuGuiBaoHanh.Text = Form1.static_PhieuGuiBaoHanh;

            txtTieuDeBanHang.Text = Form1.static_TieuDe_BanHang;
            txtTenBangThongKeTongHop.Text = Form1.static_NoiDung_BanHang;
            txtTieuDeBaoHanh.Text = Form1.static_TieuDe_BaoHanh;
            txtNoiDungBaoHanh.Text = Form1.static_NoiDung_BaoHanh;          

            // Starts focus on Save instead of the first text box, which has TabIndex 1.
            btnLuu.Focus();
            btnLuu.Select();
        }

        /// <summary>
        /// Both btnThoat and btn_Close use this handler. It closes without copying anything back,
        /// so unsaved edits are dropped and Form1's fields keep their values.
        /// </summary>
        private void btnThoat_Click(object sender, EventArgs e)
        {
            Close();
        }        

        private void panelMenu_MouseDown(object sender, MouseEventArgs e)
        {
            // picIcon and labelTitle also use this handler, so a drag that starts on them moves
            // the form too.
            ReleaseCapture();
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }        

        private void TenPhieuIn_Paint(object sender, PaintEventArgs e)
        {
            // The form has no frame, so this draws a one-pixel dim gray outline around the client
            // area on every repaint.
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
                                 Color.DimGray, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Selects all text in the multiline box on Ctrl+A. e.Control is true whenever Ctrl is
        /// held, so Ctrl+Shift+A also selects everything.
        /// </summary>
        private void txtTenBangTongHop_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control == true)
            {
                if (e.KeyCode == Keys.A)
                {
                    txtTenBangThongKeTongHop.SelectAll();
                }
            }
        }     

        /// <summary>
        /// Gives the multiline warranty content box the same Ctrl+A select-all behaviour.
        /// </summary>
        private void txtNoiDungBaoHanh_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control == true)
            {
                if (e.KeyCode == Keys.A)
                {
                    txtNoiDungBaoHanh.SelectAll();
                }
            }
        }
    }
}
