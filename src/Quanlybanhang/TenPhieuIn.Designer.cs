namespace Quanlybanhang
{
    public partial class TenPhieuIn
    {
         private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TenPhieuIn));
            this.txtCacPhieuXuatHang = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCacPhieuNhapHang = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtCacPhieuBaoNo = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCacPhieuThu = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtCacPhieuChi = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtPhieuNhieuDonHang = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtCacPhieuBaoGia = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtCacBaoCaoChiTiet = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtCacBaoCaoBanHang = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtCacBaoCaoNhapHang = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.btnLuu = new System.Windows.Forms.Button();
            this.btnThoat = new System.Windows.Forms.Button();
            this.txtCacPhieuNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.PanelLeft1 = new System.Windows.Forms.Panel();
            this.txtTenBangThongKeTongHop = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.txtTieuDeBanHang = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtCacPhieuGuiBaoHanh = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.txtCacPhieuTraBaoHanh = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCacPhieuNhanBaoHanh = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.txtCacBaoCaoLoiNhuanNhanVien = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.txtCacBaoCaoLoiNhuanHangHoa = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.txtCacBaoCaoLoiNhuanKhachHang = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.txtCacBaoCaoLoiNhuan = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.txtCacBaoCaoDoanhSoNhanVien = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.txtCacBaoCaoDoanhSoHangHoa = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.txtCacBaoCaoDoanhSoKhachHang = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.txtCacBaoCaoDoanhThu = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.panelMenu = new System.Windows.Forms.Panel();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.btn_Close = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.PanelLeft4 = new System.Windows.Forms.Panel();
            this.PanelLeft5 = new System.Windows.Forms.Panel();
            this.label44 = new System.Windows.Forms.Label();
            this.PanelLeft6 = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.panelText2 = new System.Windows.Forms.Panel();
            this.label24 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.txtNoiDungBaoHanh = new System.Windows.Forms.TextBox();
            this.txtTieuDeBaoHanh = new System.Windows.Forms.TextBox();
            this.PanelLeft1.SuspendLayout();
            this.panelMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.PanelLeft4.SuspendLayout();
            this.PanelLeft5.SuspendLayout();
            this.PanelLeft6.SuspendLayout();
            this.panelText2.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtCacPhieuXuatHang
            // 
            this.txtCacPhieuXuatHang.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacPhieuXuatHang.Location = new System.Drawing.Point(159, 6);
            this.txtCacPhieuXuatHang.Name = "txtCacPhieuXuatHang";
            this.txtCacPhieuXuatHang.Size = new System.Drawing.Size(362, 27);
            this.txtCacPhieuXuatHang.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(4, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(127, 20);
            this.label4.TabIndex = 43;
            this.label4.Text = "Phiếu Xuất Hàng";
            // 
            // txtCacPhieuNhapHang
            // 
            this.txtCacPhieuNhapHang.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacPhieuNhapHang.Location = new System.Drawing.Point(159, 39);
            this.txtCacPhieuNhapHang.Name = "txtCacPhieuNhapHang";
            this.txtCacPhieuNhapHang.Size = new System.Drawing.Size(362, 27);
            this.txtCacPhieuNhapHang.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(4, 46);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(133, 20);
            this.label5.TabIndex = 45;
            this.label5.Text = "Phiếu Nhập Hàng";
            // 
            // txtCacPhieuBaoNo
            // 
            this.txtCacPhieuBaoNo.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacPhieuBaoNo.Location = new System.Drawing.Point(159, 72);
            this.txtCacPhieuBaoNo.Name = "txtCacPhieuBaoNo";
            this.txtCacPhieuBaoNo.Size = new System.Drawing.Size(362, 27);
            this.txtCacPhieuBaoNo.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(4, 79);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(106, 20);
            this.label6.TabIndex = 47;
            this.label6.Text = "Phiếu Báo Nợ";
            // 
            // txtCacPhieuThu
            // 
            this.txtCacPhieuThu.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacPhieuThu.Location = new System.Drawing.Point(159, 138);
            this.txtCacPhieuThu.Name = "txtCacPhieuThu";
            this.txtCacPhieuThu.Size = new System.Drawing.Size(362, 27);
            this.txtCacPhieuThu.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(4, 142);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 20);
            this.label7.TabIndex = 49;
            this.label7.Text = "Phiếu Nợ";
            // 
            // txtCacPhieuChi
            // 
            this.txtCacPhieuChi.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacPhieuChi.Location = new System.Drawing.Point(159, 171);
            this.txtCacPhieuChi.Name = "txtCacPhieuChi";
            this.txtCacPhieuChi.Size = new System.Drawing.Size(362, 27);
            this.txtCacPhieuChi.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(4, 175);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 20);
            this.label8.TabIndex = 51;
            this.label8.Text = "Phiếu Thu";
            // 
            // txtPhieuNhieuDonHang
            // 
            this.txtPhieuNhieuDonHang.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtPhieuNhieuDonHang.Location = new System.Drawing.Point(159, 204);
            this.txtPhieuNhieuDonHang.Name = "txtPhieuNhieuDonHang";
            this.txtPhieuNhieuDonHang.Size = new System.Drawing.Size(362, 27);
            this.txtPhieuNhieuDonHang.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(4, 211);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(125, 20);
            this.label9.TabIndex = 53;
            this.label9.Text = "Phiếu Phi Tổng Hợp";
            // 
            // txtCacPhieuBaoGia
            // 
            this.txtCacPhieuBaoGia.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacPhieuBaoGia.Location = new System.Drawing.Point(159, 237);
            this.txtCacPhieuBaoGia.Name = "txtCacPhieuBaoGia";
            this.txtCacPhieuBaoGia.Size = new System.Drawing.Size(362, 27);
            this.txtCacPhieuBaoGia.TabIndex = 8;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(4, 244);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(109, 20);
            this.label10.TabIndex = 55;
            this.label10.Text = "Nhiều Đơn Hàng";
            // 
            // txtCacBaoCaoChiTiet
            // 
            this.txtCacBaoCaoChiTiet.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacBaoCaoChiTiet.Location = new System.Drawing.Point(159, 270);
            this.txtCacBaoCaoChiTiet.Name = "txtCacBaoCaoChiTiet";
            this.txtCacBaoCaoChiTiet.Size = new System.Drawing.Size(362, 27);
            this.txtCacBaoCaoChiTiet.TabIndex = 9;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Location = new System.Drawing.Point(4, 277);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(122, 20);
            this.label11.TabIndex = 57;
            this.label11.Text = "Phiếu Báo Giá Sỉ";
            // 
            // txtCacBaoCaoBanHang
            // 
            this.txtCacBaoCaoBanHang.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacBaoCaoBanHang.Location = new System.Drawing.Point(159, 303);
            this.txtCacBaoCaoBanHang.Name = "txtCacBaoCaoBanHang";
            this.txtCacBaoCaoBanHang.Size = new System.Drawing.Size(362, 27);
            this.txtCacBaoCaoBanHang.TabIndex = 10;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(4, 310);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(143, 20);
            this.label12.TabIndex = 59;
            this.label12.Text = "Báo Cáo Chi Tiết";
            // 
            // txtCacBaoCaoNhapHang
            // 
            this.txtCacBaoCaoNhapHang.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacBaoCaoNhapHang.Location = new System.Drawing.Point(159, 336);
            this.txtCacBaoCaoNhapHang.Name = "txtCacBaoCaoNhapHang";
            this.txtCacBaoCaoNhapHang.Size = new System.Drawing.Size(362, 27);
            this.txtCacBaoCaoNhapHang.TabIndex = 11;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(4, 343);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(152, 20);
            this.label13.TabIndex = 61;
            this.label13.Text = "Báo Cáo Bán Hàng";
            // 
            // btnLuu
            // 
            this.btnLuu.Font = new System.Drawing.Font("Tahoma", 12F);
            this.btnLuu.Image = global::Resources.ImageResources.Save;
            this.btnLuu.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLuu.Location = new System.Drawing.Point(921, 572);
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.Size = new System.Drawing.Size(75, 28);
            this.btnLuu.TabIndex = 12;
            this.btnLuu.Text = "Lưu";
            this.btnLuu.UseVisualStyleBackColor = true;
            this.btnLuu.Click += new System.EventHandler(this.btnLuu_Click);
            // 
            // btnThoat
            // 
            this.btnThoat.Font = new System.Drawing.Font("Tahoma", 12F);
            this.btnThoat.Image = global::Resources.ImageResources.Delete;
            this.btnThoat.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnThoat.Location = new System.Drawing.Point(1002, 572);
            this.btnThoat.Name = "btnThoat";
            this.btnThoat.Size = new System.Drawing.Size(75, 28);
            this.btnThoat.TabIndex = 13;
            this.btnThoat.Text = "Thoát";
            this.btnThoat.UseVisualStyleBackColor = true;
            this.btnThoat.Click += new System.EventHandler(this.btnThoat_Click);
            // 
            // txtCacPhieuNo
            // 
            this.txtCacPhieuNo.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacPhieuNo.Location = new System.Drawing.Point(159, 105);
            this.txtCacPhieuNo.Name = "txtCacPhieuNo";
            this.txtCacPhieuNo.Size = new System.Drawing.Size(362, 27);
            this.txtCacPhieuNo.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(4, 109);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 20);
            this.label3.TabIndex = 69;
            this.label3.Text = "Phiếu Nợ";
            // 
            // PanelLeft1
            // 
            this.PanelLeft1.BackColor = System.Drawing.SystemColors.Control;
            this.PanelLeft1.Controls.Add(this.PanelLeft6);
            this.PanelLeft1.Controls.Add(this.PanelLeft4);
            this.PanelLeft1.Controls.Add(this.txtCacPhieuGuiBaoHanh);
            this.PanelLeft1.Controls.Add(this.label35);
            this.PanelLeft1.Controls.Add(this.txtCacPhieuTraBaoHanh);
            this.PanelLeft1.Controls.Add(this.label2);
            this.PanelLeft1.Controls.Add(this.txtCacPhieuNhanBaoHanh);
            this.PanelLeft1.Controls.Add(this.label34);
            this.PanelLeft1.Controls.Add(this.txtCacBaoCaoLoiNhuanNhanVien);
            this.PanelLeft1.Controls.Add(this.label26);
            this.PanelLeft1.Controls.Add(this.txtCacBaoCaoLoiNhuanHangHoa);
            this.PanelLeft1.Controls.Add(this.label27);
            this.PanelLeft1.Controls.Add(this.txtCacBaoCaoLoiNhuanKhachHang);
            this.PanelLeft1.Controls.Add(this.label28);
            this.PanelLeft1.Controls.Add(this.txtCacBaoCaoLoiNhuan);
            this.PanelLeft1.Controls.Add(this.label29);
            this.PanelLeft1.Controls.Add(this.txtCacBaoCaoDoanhSoNhanVien);
            this.PanelLeft1.Controls.Add(this.label30);
            this.PanelLeft1.Controls.Add(this.txtCacBaoCaoDoanhSoHangHoa);
            this.PanelLeft1.Controls.Add(this.label31);
            this.PanelLeft1.Controls.Add(this.txtCacBaoCaoDoanhSoKhachHang);
            this.PanelLeft1.Controls.Add(this.label32);
            this.PanelLeft1.Controls.Add(this.txtCacBaoCaoDoanhThu);
            this.PanelLeft1.Controls.Add(this.label23);
            this.PanelLeft1.Controls.Add(this.txtCacPhieuXuatHang);
            this.PanelLeft1.Controls.Add(this.txtCacPhieuNo);
            this.PanelLeft1.Controls.Add(this.label4);
            this.PanelLeft1.Controls.Add(this.label3);
            this.PanelLeft1.Controls.Add(this.label5);
            this.PanelLeft1.Controls.Add(this.btnLuu);
            this.PanelLeft1.Controls.Add(this.txtCacPhieuNhapHang);
            this.PanelLeft1.Controls.Add(this.btnThoat);
            this.PanelLeft1.Controls.Add(this.label6);
            this.PanelLeft1.Controls.Add(this.txtCacBaoCaoNhapHang);
            this.PanelLeft1.Controls.Add(this.txtCacPhieuBaoNo);
            this.PanelLeft1.Controls.Add(this.label13);
            this.PanelLeft1.Controls.Add(this.label7);
            this.PanelLeft1.Controls.Add(this.txtCacBaoCaoBanHang);
            this.PanelLeft1.Controls.Add(this.txtCacPhieuThu);
            this.PanelLeft1.Controls.Add(this.label12);
            this.PanelLeft1.Controls.Add(this.label8);
            this.PanelLeft1.Controls.Add(this.txtCacBaoCaoChiTiet);
            this.PanelLeft1.Controls.Add(this.txtCacPhieuChi);
            this.PanelLeft1.Controls.Add(this.label11);
            this.PanelLeft1.Controls.Add(this.label9);
            this.PanelLeft1.Controls.Add(this.txtCacPhieuBaoGia);
            this.PanelLeft1.Controls.Add(this.txtPhieuNhieuDonHang);
            this.PanelLeft1.Controls.Add(this.label10);
            this.PanelLeft1.Location = new System.Drawing.Point(5, 34);
            this.PanelLeft1.Name = "PanelLeft1";
            this.PanelLeft1.Size = new System.Drawing.Size(1089, 605);
            this.PanelLeft1.TabIndex = 70;
            // 
            // txtTenBangThongKeTongHop
            // 
            this.txtTenBangThongKeTongHop.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtTenBangThongKeTongHop.Location = new System.Drawing.Point(74, 35);
            this.txtTenBangThongKeTongHop.Multiline = true;
            this.txtTenBangThongKeTongHop.Name = "txtTenBangThongKeTongHop";
            this.txtTenBangThongKeTongHop.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtTenBangThongKeTongHop.Size = new System.Drawing.Size(423, 117);
            this.txtTenBangThongKeTongHop.TabIndex = 93;
            this.txtTenBangThongKeTongHop.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTenBangTongHop_KeyDown);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label33.ForeColor = System.Drawing.Color.Black;
            this.label33.Location = new System.Drawing.Point(-2, 34);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(76, 20);
            this.label33.TabIndex = 95;
            this.label33.Text = "Nội Dung";
            // 
            // txtTieuDeBanHang
            // 
            this.txtTieuDeBanHang.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtTieuDeBanHang.Location = new System.Drawing.Point(74, 3);
            this.txtTieuDeBanHang.Name = "txtTieuDeBanHang";
            this.txtTieuDeBanHang.Size = new System.Drawing.Size(423, 27);
            this.txtTieuDeBanHang.TabIndex = 92;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(-2, 8);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 20);
            this.label14.TabIndex = 94;
            this.label14.Text = "Tiêu Đề";
            // 
            // txtCacPhieuGuiBaoHanh
            // 
            this.txtCacPhieuGuiBaoHanh.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacPhieuGuiBaoHanh.Location = new System.Drawing.Point(731, 336);
            this.txtCacPhieuGuiBaoHanh.Name = "txtCacPhieuGuiBaoHanh";
            this.txtCacPhieuGuiBaoHanh.Size = new System.Drawing.Size(346, 27);
            this.txtCacPhieuGuiBaoHanh.TabIndex = 90;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label35.ForeColor = System.Drawing.Color.Black;
            this.label35.Location = new System.Drawing.Point(527, 343);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(149, 20);
            this.label35.TabIndex = 91;
            this.label35.Text = "Phiếu Gửi Bảo Hành";
            // 
            // txtCacPhieuTraBaoHanh
            // 
            this.txtCacPhieuTraBaoHanh.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacPhieuTraBaoHanh.Location = new System.Drawing.Point(731, 303);
            this.txtCacPhieuTraBaoHanh.Name = "txtCacPhieuTraBaoHanh";
            this.txtCacPhieuTraBaoHanh.Size = new System.Drawing.Size(346, 27);
            this.txtCacPhieuTraBaoHanh.TabIndex = 88;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(527, 310);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(147, 20);
            this.label2.TabIndex = 89;
            this.label2.Text = "Phiếu Trả Hàng Tên";
            // 
            // txtCacPhieuNhanBaoHanh
            // 
            this.txtCacPhieuNhanBaoHanh.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacPhieuNhanBaoHanh.Location = new System.Drawing.Point(731, 270);
            this.txtCacPhieuNhanBaoHanh.Name = "txtCacPhieuNhanBaoHanh";
            this.txtCacPhieuNhanBaoHanh.Size = new System.Drawing.Size(346, 27);
            this.txtCacPhieuNhanBaoHanh.TabIndex = 86;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label34.ForeColor = System.Drawing.Color.Black;
            this.label34.Location = new System.Drawing.Point(527, 277);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(164, 20);
            this.label34.TabIndex = 87;
            this.label34.Text = "Phiếu Nhận Bảo Hành";
            // 
            // txtCacBaoCaoLoiNhuanNhanVien
            // 
            this.txtCacBaoCaoLoiNhuanNhanVien.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacBaoCaoLoiNhuanNhanVien.Location = new System.Drawing.Point(731, 237);
            this.txtCacBaoCaoLoiNhuanNhanVien.Name = "txtCacBaoCaoLoiNhuanNhanVien";
            this.txtCacBaoCaoLoiNhuanNhanVien.Size = new System.Drawing.Size(346, 27);
            this.txtCacBaoCaoLoiNhuanNhanVien.TabIndex = 84;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label26.ForeColor = System.Drawing.Color.Black;
            this.label26.Location = new System.Drawing.Point(527, 244);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(191, 20);
            this.label26.TabIndex = 85;
            this.label26.Text = "Báo Cáo Lợi Nhuận Hàng";
            // 
            // txtCacBaoCaoLoiNhuanHangHoa
            // 
            this.txtCacBaoCaoLoiNhuanHangHoa.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacBaoCaoLoiNhuanHangHoa.Location = new System.Drawing.Point(731, 204);
            this.txtCacBaoCaoLoiNhuanHangHoa.Name = "txtCacBaoCaoLoiNhuanHangHoa";
            this.txtCacBaoCaoLoiNhuanHangHoa.Size = new System.Drawing.Size(346, 27);
            this.txtCacBaoCaoLoiNhuanHangHoa.TabIndex = 82;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label27.ForeColor = System.Drawing.Color.Black;
            this.label27.Location = new System.Drawing.Point(527, 211);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(190, 20);
            this.label27.TabIndex = 83;
            this.label27.Text = "Báo Cáo Lợi Nhuận Tên";
            // 
            // txtCacBaoCaoLoiNhuanKhachHang
            // 
            this.txtCacBaoCaoLoiNhuanKhachHang.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacBaoCaoLoiNhuanKhachHang.Location = new System.Drawing.Point(731, 171);
            this.txtCacBaoCaoLoiNhuanKhachHang.Name = "txtCacBaoCaoLoiNhuanKhachHang";
            this.txtCacBaoCaoLoiNhuanKhachHang.Size = new System.Drawing.Size(346, 27);
            this.txtCacBaoCaoLoiNhuanKhachHang.TabIndex = 80;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label28.ForeColor = System.Drawing.Color.Black;
            this.label28.Location = new System.Drawing.Point(527, 178);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(206, 20);
            this.label28.TabIndex = 81;
            this.label28.Text = "Báo Cáo Lợi Nhuận Khách Hàng";
            // 
            // txtCacBaoCaoLoiNhuan
            // 
            this.txtCacBaoCaoLoiNhuan.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacBaoCaoLoiNhuan.Location = new System.Drawing.Point(731, 138);
            this.txtCacBaoCaoLoiNhuan.Name = "txtCacBaoCaoLoiNhuan";
            this.txtCacBaoCaoLoiNhuan.Size = new System.Drawing.Size(346, 27);
            this.txtCacBaoCaoLoiNhuan.TabIndex = 78;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label29.ForeColor = System.Drawing.Color.Black;
            this.label29.Location = new System.Drawing.Point(527, 145);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(83, 20);
            this.label29.TabIndex = 79;
            this.label29.Text = "Báo Cáo Lợi Nhuận";
            // 
            // txtCacBaoCaoDoanhSoNhanVien
            // 
            this.txtCacBaoCaoDoanhSoNhanVien.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacBaoCaoDoanhSoNhanVien.Location = new System.Drawing.Point(731, 105);
            this.txtCacBaoCaoDoanhSoNhanVien.Name = "txtCacBaoCaoDoanhSoNhanVien";
            this.txtCacBaoCaoDoanhSoNhanVien.Size = new System.Drawing.Size(346, 27);
            this.txtCacBaoCaoDoanhSoNhanVien.TabIndex = 76;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label30.ForeColor = System.Drawing.Color.Black;
            this.label30.Location = new System.Drawing.Point(527, 112);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(190, 20);
            this.label30.TabIndex = 77;
            this.label30.Text = "Báo Cáo Doanh Số Nhân Viên";
            // 
            // txtCacBaoCaoDoanhSoHangHoa
            // 
            this.txtCacBaoCaoDoanhSoHangHoa.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacBaoCaoDoanhSoHangHoa.Location = new System.Drawing.Point(731, 72);
            this.txtCacBaoCaoDoanhSoHangHoa.Name = "txtCacBaoCaoDoanhSoHangHoa";
            this.txtCacBaoCaoDoanhSoHangHoa.Size = new System.Drawing.Size(346, 27);
            this.txtCacBaoCaoDoanhSoHangHoa.TabIndex = 74;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label31.ForeColor = System.Drawing.Color.Black;
            this.label31.Location = new System.Drawing.Point(527, 79);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(189, 20);
            this.label31.TabIndex = 75;
            this.label31.Text = "Báo Cáo Lợi Nhuận Hàng";
            // 
            // txtCacBaoCaoDoanhSoKhachHang
            // 
            this.txtCacBaoCaoDoanhSoKhachHang.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacBaoCaoDoanhSoKhachHang.Location = new System.Drawing.Point(731, 39);
            this.txtCacBaoCaoDoanhSoKhachHang.Name = "txtCacBaoCaoDoanhSoKhachHang";
            this.txtCacBaoCaoDoanhSoKhachHang.Size = new System.Drawing.Size(346, 27);
            this.txtCacBaoCaoDoanhSoKhachHang.TabIndex = 72;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label32.ForeColor = System.Drawing.Color.Black;
            this.label32.Location = new System.Drawing.Point(527, 46);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(205, 20);
            this.label32.TabIndex = 73;
            this.label32.Text = "Báo Cáo Doanh Số Tên";
            // 
            // txtCacBaoCaoDoanhThu
            // 
            this.txtCacBaoCaoDoanhThu.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtCacBaoCaoDoanhThu.Location = new System.Drawing.Point(731, 6);
            this.txtCacBaoCaoDoanhThu.Name = "txtCacBaoCaoDoanhThu";
            this.txtCacBaoCaoDoanhThu.Size = new System.Drawing.Size(346, 27);
            this.txtCacBaoCaoDoanhThu.TabIndex = 70;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Location = new System.Drawing.Point(527, 13);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(88, 20);
            this.label23.TabIndex = 71;
            this.label23.Text = "Báo Cáo Doanh Thu";
            // 
            // panelMenu
            // 
            this.panelMenu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(193)))), ((int)(((byte)(241)))));
            this.panelMenu.Controls.Add(this.picIcon);
            this.panelMenu.Controls.Add(this.btn_Close);
            this.panelMenu.Controls.Add(this.labelTitle);
            this.panelMenu.Location = new System.Drawing.Point(1, 1);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(1098, 35);
            this.panelMenu.TabIndex = 73;
            this.panelMenu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelMenu_MouseDown);
            // 
            // picIcon
            // 
            this.picIcon.BackgroundImage = global::Resources.ImageResources.BanHangPro;
            this.picIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picIcon.Location = new System.Drawing.Point(7, 10);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(16, 16);
            this.picIcon.TabIndex = 54;
            this.picIcon.TabStop = false;
            this.picIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelMenu_MouseDown);
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.BackColor = System.Drawing.Color.Maroon;
            this.btn_Close.BackgroundImage = global::Resources.ImageResources.window_close;
            this.btn_Close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Close.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Close.FlatAppearance.BorderSize = 0;
            this.btn_Close.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
            this.btn_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Close.Location = new System.Drawing.Point(1068, 0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(30, 26);
            this.btn_Close.TabIndex = 55;
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btnThoat_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 12F);
            this.labelTitle.ForeColor = System.Drawing.Color.Black;
            this.labelTitle.Location = new System.Drawing.Point(25, 6);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(1031, 24);
            this.labelTitle.TabIndex = 56;
            this.labelTitle.Text = "Tên phiếu in";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelMenu_MouseDown);
            // 
            // PanelLeft4
            // 
            this.PanelLeft4.BackColor = System.Drawing.Color.DarkRed;
            this.PanelLeft4.Controls.Add(this.label44);
            this.PanelLeft4.Controls.Add(this.PanelLeft5);
            this.PanelLeft4.Location = new System.Drawing.Point(8, 369);
            this.PanelLeft4.Name = "PanelLeft4";
            this.PanelLeft4.Size = new System.Drawing.Size(513, 197);
            this.PanelLeft4.TabIndex = 96;
            // 
            // PanelLeft5
            // 
            this.PanelLeft5.BackColor = System.Drawing.SystemColors.Control;
            this.PanelLeft5.Controls.Add(this.label14);
            this.PanelLeft5.Controls.Add(this.label33);
            this.PanelLeft5.Controls.Add(this.txtTenBangThongKeTongHop);
            this.PanelLeft5.Controls.Add(this.txtTieuDeBanHang);
            this.PanelLeft5.Location = new System.Drawing.Point(6, 34);
            this.PanelLeft5.Name = "PanelLeft5";
            this.PanelLeft5.Size = new System.Drawing.Size(500, 157);
            this.PanelLeft5.TabIndex = 97;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Font = new System.Drawing.Font("Tahoma", 14F);
            this.label44.ForeColor = System.Drawing.Color.White;
            this.label44.Location = new System.Drawing.Point(145, 5);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(222, 24);
            this.label44.TabIndex = 98;
            this.label44.Text = "Tên Bảng Thống Kê Tổng Hợp";
            // 
            // PanelLeft6
            // 
            this.PanelLeft6.BackColor = System.Drawing.Color.DarkRed;
            this.PanelLeft6.Controls.Add(this.label17);
            this.PanelLeft6.Controls.Add(this.panelText2);
            this.PanelLeft6.Location = new System.Drawing.Point(531, 369);
            this.PanelLeft6.Name = "PanelLeft6";
            this.PanelLeft6.Size = new System.Drawing.Size(546, 197);
            this.PanelLeft6.TabIndex = 97;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Tahoma", 14F);
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(145, 5);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(222, 24);
            this.label17.TabIndex = 98;
            this.label17.Text = "Phiếu Nhập Bảo Hành";
            // 
            // panelText2
            // 
            this.panelText2.BackColor = System.Drawing.SystemColors.Control;
            this.panelText2.Controls.Add(this.label24);
            this.panelText2.Controls.Add(this.label22);
            this.panelText2.Controls.Add(this.txtNoiDungBaoHanh);
            this.panelText2.Controls.Add(this.txtTieuDeBaoHanh);
            this.panelText2.Location = new System.Drawing.Point(6, 34);
            this.panelText2.Name = "panelText2";
            this.panelText2.Size = new System.Drawing.Size(534, 157);
            this.panelText2.TabIndex = 97;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Location = new System.Drawing.Point(-2, 8);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(65, 20);
            this.label24.TabIndex = 94;
            this.label24.Text = "Tiêu Đề";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label22.ForeColor = System.Drawing.Color.Black;
            this.label22.Location = new System.Drawing.Point(-2, 34);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(76, 20);
            this.label22.TabIndex = 95;
            this.label22.Text = "Nội Dung";
            // 
            // txtNoiDungBaoHanh
            // 
            this.txtNoiDungBaoHanh.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtNoiDungBaoHanh.Location = new System.Drawing.Point(74, 35);
            this.txtNoiDungBaoHanh.Multiline = true;
            this.txtNoiDungBaoHanh.Name = "txtNoiDungBaoHanh";
            this.txtNoiDungBaoHanh.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtNoiDungBaoHanh.Size = new System.Drawing.Size(457, 117);
            this.txtNoiDungBaoHanh.TabIndex = 93;
            this.txtNoiDungBaoHanh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNoiDungBaoHanh_KeyDown);
            // 
            // txtTieuDeBaoHanh
            // 
            this.txtTieuDeBaoHanh.Font = new System.Drawing.Font("Tahoma", 12.75F);
            this.txtTieuDeBaoHanh.Location = new System.Drawing.Point(74, 3);
            this.txtTieuDeBaoHanh.Name = "txtTieuDeBaoHanh";
            this.txtTieuDeBaoHanh.Size = new System.Drawing.Size(457, 27);
            this.txtTieuDeBaoHanh.TabIndex = 92;
            // 
            // TenPhieuIn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(193)))), ((int)(((byte)(241)))));
            this.ClientSize = new System.Drawing.Size(1100, 645);
            this.Controls.Add(this.panelMenu);
            this.Controls.Add(this.PanelLeft1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TenPhieuIn";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tên phiếu in";
            this.Load += new System.EventHandler(this.TenPhieuIn_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TenPhieuIn_Paint);
            this.PanelLeft1.ResumeLayout(false);
            this.PanelLeft1.PerformLayout();
            this.panelMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.PanelLeft4.ResumeLayout(false);
            this.PanelLeft4.PerformLayout();
            this.PanelLeft5.ResumeLayout(false);
            this.PanelLeft5.PerformLayout();
            this.PanelLeft6.ResumeLayout(false);
            this.PanelLeft6.PerformLayout();
            this.panelText2.ResumeLayout(false);
            this.panelText2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TextBox txtCacPhieuXuatHang;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtCacPhieuNhapHang;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtCacPhieuBaoNo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtCacPhieuThu;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtCacPhieuChi;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtPhieuNhieuDonHang;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtCacPhieuBaoGia;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtCacBaoCaoChiTiet;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtCacBaoCaoBanHang;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtCacBaoCaoNhapHang;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnLuu;
        private System.Windows.Forms.Button btnThoat;
        private System.Windows.Forms.TextBox txtCacPhieuNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel PanelLeft1;
        private System.Windows.Forms.Panel panelMenu;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox txtCacBaoCaoDoanhSoNhanVien;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox txtCacBaoCaoDoanhSoHangHoa;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox txtCacBaoCaoDoanhSoKhachHang;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox txtCacBaoCaoLoiNhuan;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox txtCacBaoCaoLoiNhuanKhachHang;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox txtCacBaoCaoLoiNhuanHangHoa;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox txtCacBaoCaoLoiNhuanNhanVien;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox txtCacPhieuNhanBaoHanh;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox txtCacPhieuTraBaoHanh;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtCacPhieuGuiBaoHanh;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox txtCacBaoCaoDoanhThu;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Panel PanelLeft4;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Panel PanelLeft5;
        private System.Windows.Forms.Panel PanelLeft6;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel panelText2;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtNoiDungBaoHanh;
        private System.Windows.Forms.TextBox txtTieuDeBaoHanh;
        private System.Windows.Forms.TextBox txtTenBangThongKeTongHop;
        private System.Windows.Forms.TextBox txtTieuDeBanHang;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label14;
    }
}
