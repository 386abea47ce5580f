/*
 * A WinForms form that hosts a ReportViewer along with print, export, save and option controls.
 * Each of its many constructors stores one combination of caller values (a grid, a table, a
 * document code, totals, a customer code, an employee name, a date) in private fields and sets
 * reportType to pick the report variant. The constructors differ only in their parameter lists, so
 * the argument types at the call site decide which one runs. Apart from the parameterless one,
 * each constructor assigns its fields before calling InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Resources;

namespace Quanlybanhang
{
    public partial class Print : Form
    {
        /// <summary>
        /// Standard Win32 value of the message sent when the left mouse button goes down in a
        /// window's non-client area; HT_CAPTION is the hit-test code for the caption area.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private IContainer components = null;
        private ReportViewer reportViewer;
        private Button closeButton;
        private Panel titleBarPanel;
        private Button printButton;
        private ComboBox paperSizeComboBox;
        private Panel optionsPanel;
        private Button exportButton;
        private Button cancelButton;
        private Button saveButton;
        private PictureBox logoPictureBox;
        private Label titleLabel;
        private Panel footerPanel;
        private CheckBox printOptionCheckBox;
        private CheckBox printOnPaperCheckBox;
        private CheckBox checkBoxFirstFlag;
        private CheckBox checkBoxSecondFlag;
        private Label dateLabel;
        private ComboBox optionComboBox;
        private CheckBox noteCheckBox;
        /// <summary>
        /// itemsTable and codeTable are never filled from a grid; codeTable comes only from the two
        /// DataTable constructors.
        /// </summary>
        private DataTable itemsTable;
        private DataTable codeTable;
        /// <summary>
        /// Static, so a single value is shared by every Print instance rather than held per form.
        /// </summary>
        public static bool bool_load;
        /// <summary>
        /// Stays 0 only with the parameterless constructor. Most other constructors set a fixed
        /// code (2, 3, 4, 7, 9, 10, 11, 12, 14, 71, 99 or 141); the DataTable and document-number
        /// constructors take the caller's value instead.
        /// </summary>
        private int reportType = 0;
        private DataGridView itemsGrid;
        private bool isImportReport;
        private string[] amountParts;
        private int defaultDiscount;
        private bool fileExists;
        private bool isCustomerReport;
        private bool isPrintPreview;
        /// <summary>
        /// P/Invoke into user32, declared public and static so it can be called without an
        /// instance.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        private string customerName = "";
        private string companyAddress = "";
        private string companyPhone = "";
        private string logoFileName = "";
        private string extraNote = "";
        /// <summary>
        /// totalAmount and reportMode both start from the same StringPool entry, so they begin
        /// equal.
        /// </summary>
        private string totalAmount = StringPool.ReadString(1377);
        private string reportMode = StringPool.ReadString(1377);

        /// <summary>
        /// Fixed at 26 slots; each element is null until assigned.
        /// </summary>
        private ReportParameter[] reportParameters = new ReportParameter[26];
        private DataTable reportTable = new DataTable();
        private string customerCode = "";
        private string CustomerAddress = "";
        private string CustomerPhone = "";
        private string CustomerTaxCode = "";
        private string preparedBy = "";
        private string footerNote = "";
        private string signerName = "";
        private string reportTitle = "";
        private string totalAmountText = "";
        private string reportName = "";
        private string totalAmountWords = "";
        private string approvedBy = "";
        private string fallbackAmount = "";
        private string cashAmount = "";
        private string approvalStatus = "";
        private string reportKind = "";
        private string branchCode = "";
        private string barcodeText = "";
        private string approver = "";
        private string approverName = "";
        private string discountAmount = "";
        private string approverRole = "";
        private string approverTitle = "";

        /// <summary>
        /// Each form creates its own data-access object when it is constructed.
        /// </summary>
        OleDbDataAccessBase database = new OleDbDataAccessBase();
        private string priceLevel = "";

        public Print()
        {
            InitializeComponent();            
        }
        /// <summary>
        /// A one-string call binds here (type 2). The overload at 288 needs an int first, and the
        /// one at 238 needs an extra bool that also sets the import flags.
        /// </summary>
        public Print(string mahoadon) 
        {
            reportType = 2;
            reportTitle = mahoadon;
            InitializeComponent();
        }
        /// <summary>
        /// The leading bool only separates this overload from others; the report type is whatever
        /// in_temp holds.
        /// </summary>
        public Print(bool temp, int in_temp, string date, DataGridView datagrid, string tongtien, string strDoanhThu, string nhanvien)
        {
            approver = nhanvien;
            totalAmountText = tongtien;
            preparedBy = date;
            this.itemsGrid = datagrid;
            reportType = in_temp;
            this.reportKind = strDoanhThu;
            InitializeComponent();
        }

        /// <summary>
        /// Fixed to type 9 whatever in_temp is. The overload below adds a bool after MaKH and
        /// selects 99 with the same fields.
        /// </summary>
        public Print(int in_temp, string date, DataGridView datagrid, string tongtien, string strDoanhThu, bool bool_thongke, string MaKH, string nhanvien)
        {
            totalAmountText = tongtien;
            preparedBy = date;
            this.itemsGrid = datagrid;
            reportType = 9;
            this.reportKind = strDoanhThu;
            this.customerCode = MaKH;
            approver = nhanvien;
            InitializeComponent();
        }
        public Print(int in_temp, string date, DataGridView datagrid, string tongtien, string strDoanhThu, bool bool_thongke, string MaKH, bool nhaphang, string nhanvien) 
        {
            totalAmountText = tongtien;
            preparedBy = date;
            this.itemsGrid = datagrid;
            reportType = 99;
            this.reportKind = strDoanhThu;
            this.customerCode = MaKH;
            approver = nhanvien;
            InitializeComponent();
        }
        /// <summary>
        /// Type 10 stores no employee name. The next overload, with a bool before the int, selects
        /// 11 and also sets approver.
        /// </summary>
        public Print(int in_temp, string date, DataGridView datagrid, string tongtien, string strDoanhThu, int int_loinhuan)
        {
            totalAmountText = tongtien;
            preparedBy = date;
            this.itemsGrid = datagrid;
            reportType = 10;
            this.reportKind = strDoanhThu;
            InitializeComponent();
        }

        public Print(int in_temp, string date, DataGridView datagrid, string tongtien, string strDoanhThu, bool bool_thongke, int int_loinhuan, string nhanvien)
        {
            totalAmountText = tongtien;
            preparedBy = date;
            this.itemsGrid = datagrid;
            reportType = 11;
            this.reportKind = strDoanhThu;
            approver = nhanvien;
            InitializeComponent();
        }
        /// <summary>
        /// The total goes into fallbackAmount, not totalAmountText, so a type 12 report sees
        /// totalAmountText as "".
        /// </summary>
        public Print(int in_temp, string date, DataGridView datagrid, string tongtien, string nhanvien, bool boool)
        {
            this.fallbackAmount = tongtien;
            preparedBy = date;
            this.itemsGrid = datagrid;
            reportType = 12;
            approver = nhanvien;
            InitializeComponent();
        }
        /// <summary>
        /// Both the type and the table come from the caller, so any code can be passed in.
        /// </summary>
        public Print(int in_temp, DataTable datatbl)
        {
            codeTable = datatbl;
            reportType = in_temp; 
            InitializeComponent();
        }

        /// <summary>
        /// Same as the previous constructor but also keeps a customer code and the giamacdinh value
        /// in defaultDiscount.
        /// </summary>
        public Print(int in_temp, DataTable datatbl, string MaKH, int giamacdinh)
        {
            defaultDiscount = giamacdinh;
            codeTable = datatbl;
            reportType = in_temp;
            this.customerCode = MaKH;
            InitializeComponent();
        }


        #region Print KH trả
        /// <summary>
        /// Type 4 without the import flags. The overload at 262 adds a trailing bool, sets
        /// branchCode and isImportReport, and keeps the same amounts.
        /// </summary>
        public Print(string makh, DataGridView datagrid, string tongtien, string tienmat, string tiennolai)
        {
            this.fallbackAmount = tongtien;
            this.cashAmount = tienmat;
            this.approvalStatus = tiennolai;
            reportType = 4;
            this.itemsGrid = datagrid;
            this.customerCode = makh;
            InitializeComponent();
        }
        #endregion

        #region In Báo giá
        /// <summary>
        /// Type 7 carrying discount details: GhiChu goes to approvedBy, Str_LoaiCK to approverRole,
        /// phan_tram_chietkhau to approverName, tien_chietkhau to discountAmount and tongcong to
        /// approverTitle.
        /// </summary>
        public Print(DataGridView datagrid, string MaKH, string Str_Tong_Tien, string Str_LoaiCK, string phan_tram_chietkhau, string tien_chietkhau, string tongcong, string GhiChu)
        {
            totalAmountText = Str_Tong_Tien;
            reportType = 7;
            this.itemsGrid = datagrid;
            this.customerCode = MaKH;
            this.approvedBy = GhiChu;
            this.approverRole = Str_LoaiCK;
            this.approverName = phan_tram_chietkhau;
            this.discountAmount = tien_chietkhau;
            this.approverTitle = tongcong;
            InitializeComponent();
        }
        #endregion

        //in phieu giao hang
        public Print(DataGridView datagrid, string TenKH, string DienThoaiKH, string DiaChiKH, string Str_Tong_Tien)
        {
            // Type 71. The three strings are stored in order into CustomerAddress, CustomerPhone
            // and CustomerTaxCode, whatever their parameter names say.
            totalAmountText = Str_Tong_Tien;
            reportType = 71;
            this.itemsGrid = datagrid;
            this.CustomerAddress = TenKH;
            this.CustomerPhone = DienThoaiKH;
            this.CustomerTaxCode = DiaChiKH; 
            InitializeComponent();
        }

        #region In báo giá
        /// <summary>
        /// Two arguments select type 14. Four arguments (next overload) select 141 and store the
        /// three strings as the delivery constructor does.
        /// </summary>
        public Print(DataGridView datagrid, string MaKH)
        {
            reportType = 14;
            this.itemsGrid = datagrid;
            this.customerCode = MaKH;
            InitializeComponent();
        }
        public Print(DataGridView datagrid, string TenKH, string DienThoaiKH, string DiaChiKH)
        {
            reportType = 141;
            this.itemsGrid = datagrid;
            this.CustomerAddress = TenKH;
            this.CustomerPhone = DienThoaiKH;
            this.CustomerTaxCode = DiaChiKH; 
            InitializeComponent();
        }
        #endregion

        #region In nhập hàng
        public Print(string mahoadon, bool NhapHang)
        {
            // The "_NhapHang" suffix together with isImportReport marks the import variant; the
            // same pair is set by every constructor in this region except when NhapHang is false
            // at 246.
            branchCode = "_NhapHang";
            this.isImportReport = true;
            reportType = 2;
            reportTitle = mahoadon;
            InitializeComponent();
        }
        public Print(int in_temp, string date, DataGridView datagrid, string tongtien, string tienmat, string tiennolai, bool NhapHang, bool bl, string nhanvien)
        {
            approver = nhanvien;
            // Only a true NhapHang sets the import suffix and flag; otherwise branchCode stays ""
            // and the type 3 report is the plain one.
            if (NhapHang == true)
            {
                branchCode = "_NhapHang";
                this.isImportReport = true;
            }
            fallbackAmount = tongtien;
            this.cashAmount = tienmat;
            this.approvalStatus = tiennolai;
            preparedBy = date;
            this.itemsGrid = datagrid;
            reportType = 3;
            InitializeComponent();
        }
        public Print(string makh, DataGridView datagrid, string tongtien, string tienmat, string tiennolai, bool NhapHang)
        {
            branchCode = "_NhapHang";
            this.isImportReport = true;
            this.fallbackAmount = tongtien;
            this.cashAmount = tienmat;
            this.approvalStatus = tiennolai;
            reportType = 4;
            this.itemsGrid = datagrid;
            this.customerCode = makh;
            InitializeComponent();
        }

        /// <summary>
        /// Type 7 like the discounted constructor, but the discount-related fields keep their ""
        /// defaults and the import flags are set.
        /// </summary>
        public Print(DataGridView datagrid, string MaKH, string Str_Tong_Tien,bool NhapHang)
        {
            branchCode = "_NhapHang";
            this.isImportReport = true;
            totalAmountText = Str_Tong_Tien;
            reportType = 7;
            this.itemsGrid = datagrid;
            this.customerCode = MaKH;
            InitializeComponent();
        }
        #endregion

        #region In chứng từ "tam ung, thu ho, đnghị chi
        /// <summary>
        /// The caller's code and document number are stored as given, so the same constructor
        /// serves several document kinds.
        /// </summary>
        public Print(int inttemp, string str_soct)
        {
            reportType = inttemp;
            reportTitle = str_soct;
            InitializeComponent();
        }
		#endregion

        /// <summary>
        /// Standard designer dispose: managed components are released only on an explicit dispose,
        /// then the base Form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
