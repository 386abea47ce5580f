/*
 * Defines a form with invoice, customer, product-grid and payment controls, plus Win32 imports for
 * moving the window by its caption. Its constructors take one of two inputs: an invoice code with
 * an order type, or a customer code with a DataGridView. The DataGridView overloads set orderMode
 * to 1. The overloads with an extra bool also set isCopy and take cashierName from StringPool.
 * Each constructor stores its arguments before calling InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using Microsoft.Reporting.WinForms;
using System.Windows.Forms;
using System.Drawing.Printing;
using Resources;
namespace Quanlybanhang
{
	public partial class ThanhToan : Form
	{
		/// <summary>
		/// SendMessage delivers a message to a window handle and waits until it is handled, which
		/// lets the form hand a mouse press to Windows directly.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
		/// <summary>
		/// 0xA1 is the Win32 non-client left-button-down message and 2 is the caption hit-test
		/// code, so sending them together makes Windows treat the press as landing on the title
		/// bar.
		/// </summary>
		public const int WM_NCLBUTTONDOWN = 0xA1;
		public const int HT_CAPTION = 0x2;
		/// <summary>
		/// Releases the mouse capture held by a window of the calling thread.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
		public static extern bool ReleaseCapture();

		private IContainer components;
		private Panel panelHeader;
		private Panel panelSidebar;
		private Label labelTitle;
		private Button buttonMinimize;
		private Button btnPay;
		private Label labelCustomer;
		private Label labelDate;
		private Label labelInvoiceCode;
		private Panel panelContent;
		private Panel panelSummary;
		private Label labelTotal;
		private Label labelDiscount;
		private Label labelAmountPaid;
		private Label labelChange;
		private Label labelDebt;
		private Label labelPaymentMethod;
		private Label labelNote;
		private Label labelStatus;
		private Label labelSubtotal;
		private Panel panelFooter;
		private Panel panelDetails;
		private Label labelEmployee;
		private Button buttonPrint;
		private Label labelPhone;
		private Label labelAddress;
		private Label labelCustomerName;
		private Label labelCustomerCode;
		private DataGridView ProductGrid;
		private DateTimePicker dateTimePickerOrder;
		private DataGridView BillGrid;
		private Button btnPrint;
		private Panel panelLeft;
		private Panel panelRight;
		private PictureBox pictureLogo;
		private Label labelBrand;
		private Button buttonSearch;
		private Button buttonSave;
		private Button MaxRestoreButton;
		private TextBox TotalTextBox;
		private TextBox textBoxCustomerCode;
		private TextBox textBoxPhone;
		private TextBox ChangeTextBox;
		private TextBox textBoxAmountPaid;
		private TextBox SubtotalTextBox;
		private TextBox PaidTextBox;
		private ComboBox comboPaymentMethod;
		private ComboBox comboEmployee;
		
//Form thanh toán khi bán hàng
		private string searchText = "";
		private OleDbDataAccessBase dataAccess = new OleDbDataAccessBase();
		private string lastSearchKeyword = "";
		
//        Tùy tham số truyền vào mà biết được là bán hàng hay trả hàng
		string invoiceCode = "", customerCode = "", statusText = "", orderType = "", cashierName = "";
		/// <summary>
		/// Pages are counted from 1, not 0.
		/// </summary>
		private int currentPage = 1;
		private int invoiceSeqTwo = 1;
		private int invoiceSeqThree = 1;
		private DataTable resultTable;
		private bool isLoading;
		private bool isEditing;
		private string[] parts, itemNames;

		public ThanhToan()
		{
			InitializeComponent();
		}
		//Lấy dữ liệu từ đơn hàng của sở truyền sang
		public ThanhToan(string mahoadon, string str_loai_don_hang)
		{
			this.orderType = str_loai_don_hang;
			invoiceCode = mahoadon;
			InitializeComponent();
		}

		//Lấy dữ liệu từ phiếu nhập hàng của sở truyền sang
		private bool isCopy = false;
		public ThanhToan(string mahoadon, string str_loai_don_hang, bool NhapHang)
		{
			// The cashier name comes from string pool entry 3352, not from a parameter.
			cashierName = StringPool.ReadString(3352);
			isCopy = true;
			this.orderType = str_loai_don_hang;
			invoiceCode = mahoadon;
			InitializeComponent();
		}
		
//        Form nhận datagridview để cập nhật hóa đơn khi bán hàng
		private DataGridView gridSource;
		/// <summary>
		/// Stays 0 for the invoice-code constructors, and the grid constructors set it to 1.
		/// </summary>
		private int orderMode = 0;
		public ThanhToan(string MaKH, DataGridView datagrid)
		{
			// Only the reference is stored, so later reads see the caller's grid as it is at that
			// moment.
			gridSource = datagrid;
			orderMode = 1;
			customerCode = MaKH;
			InitializeComponent();
		}
		
		//Lấy dữ liệu từ phiếu nhập hàng của sở truyền sang
		public ThanhToan(string MaKH, DataGridView datagrid, bool NhapHang)
		{
			cashierName = StringPool.ReadString(3352);
			isCopy = true;
			gridSource = datagrid;
			orderMode = 1;
			customerCode = MaKH;
			InitializeComponent();
		}

		/// <summary>
		/// components is disposed only on an explicit dispose, while base.Dispose runs in every
		/// case.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
