/*
 * Declares the fields of a Windows Forms window for orders: its controls, an OleDb data access
 * object, tables for order rows and details, and text and numeric state for amounts, discounts and
 * totals. The constructors record an order code and order type, and one of them also switches the
 * form into import mode, before InitializeComponent builds the controls. Win32 SendMessage and
 * ReleaseCapture imports are declared with two message constants. Dispose releases the designer
 * component container and then the base form.
 */
using Resources;
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class CapNhatDonHang : global::System.Windows.Forms.Form
	{
		/// <summary>
		/// In the Win32 API, 161 is WM_NCLBUTTONDOWN and 2 is the HTCAPTION hit-test code. Sent
		/// together through SendMessage after ReleaseCapture, they let a window be dragged as if by
		/// its title bar.
		/// </summary>
		public const int WM_NCLBUTTONDOWN = 161;
		public const int HT_CAPTION = 2;

		private System.ComponentModel.IContainer components = null;

		private SplitContainer splitContainer;

		private DataGridView OrderGrid;

		private Panel panelTop;

		private TextBox textBoxOrderCode;

		private Label labelOrderCode;

		private TextBox textBoxCustomerName;

		private Label labelCustomerName;

		private TextBox textBoxDate;

		private Label labelDate;

		private Label labelTotal;

		private TextBox priceTextBox2;

		private ComboBox comboBoxStatus;

		private Panel panelFooter;

		private Label labelFooter;

		private Button buttonSave;

		private Button buttonCancel;

		private Label labelNote;

		private TextBox searchTextBox;

		private TextBox priceTextBox;

		private DataGridView ItemGrid;

		private Label labelDetails;

		private Label labelSearch;

		private Button ActionButton;

		private TextBox textBoxQuantity;

		private Label labelQuantity;

		private TextBox textBoxPrice;

		private ContextMenuStrip contextMenuRows;

		private ToolStripMenuItem menuItemDelete;

		private Panel panelHeader;

		private Panel panelTitle;

		private Button buttonClose;

		private PictureBox pictureBoxLogo;

		private Label labelTitle;

		private ComboBox comboBoxPaymentMethod;

		private TextBox PromotionTextBox;

		private Label PromotionLabel;

		private ToolTip toolTip;

		private ComboBox comboBoxEmployee;

		private Label labelEmployee;

		private ComboBox comboBoxCustomer;

		private Label hintLabel;

		private TextBox SearchTextBox;

		private ComboBox OptionComboBox;

		private Label labelProduct;

		private TextBox originalAmountTextBox;

		private TextBox balanceTextBox;

		private TextBox discountTextBox;

		private ComboBox comboBoxUnit;

		private DataTable OrderTable;

		private bool isImport;

		private string[] AmountParts;

		private double Amount;

		private bool canCalculate;

		private bool rowFound;

		private double itemQuantity;

		private double discountRate;

		private double lineTotal;

		private string[] itemNames;

		private double subtotal;

		private double shippingFee;

		private double grandTotal;

		private long discountValue;

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		[DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
		public static extern bool ReleaseCapture();

		private OleDbDataAccessBase dataAccess = new OleDbDataAccessBase();

		private string orderCode = "";

		private string searchText = "";

		private string productNote = "";

		private string productName = "";

		private string documentType = "";

		private int priceLevel = 2;

		/// <summary>
		/// Default order type, read from the string pool. The two- and three-argument constructors
		/// replace it.
		/// </summary>
		private string orderType = StringPool.ReadString(1377);

		private DataTable dataTableDetails = new DataTable();

		private string searchKeyword = "";

		private string oldOrderCode = "";

		private string oldCustomerCode = "";

		private string employeeCode = "";

		private string productName2 = "";

		private string unitName = "";

		private string paymentMethod = "";

		private string addressLine = "";

		private string phoneNumber = "";

		private string discountCode = "";

		private DataTable DisplayTable = new DataTable();

		public CapNhatDonHang()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Stores the order code and type before InitializeComponent runs, so both are already set
		/// when the controls are created.
		/// </summary>
		public CapNhatDonHang(string mahoadon, string loaidonhang)
		{
			orderCode = mahoadon;
			orderType = loaidonhang;
			InitializeComponent();
		}

		/// <summary>
		/// Import variant that also sets documentType from the string pool and sets isImport to
		/// true. The NhapHang value is never read, so passing false still selects import mode.
		/// </summary>
		public CapNhatDonHang(string mahoadon, string loaidonhang, bool NhapHang)
		{
			documentType = StringPool.ReadString(3352);
			isImport = true;
			orderCode = mahoadon;
			orderType = loaidonhang;
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the components container only on an explicit dispose, not during finalization.
		/// It then lets the base Form release its own resources.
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
