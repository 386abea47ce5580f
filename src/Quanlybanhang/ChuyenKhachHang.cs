/*
 * Lets the user pick a customer from a searchable grid, either to move an existing order to that
 * customer or only to report the choice back to Form1. On load, every customer row is read once
 * into ckh_dt together with a lowercase, unaccented search key. FilterCustomers then rebuilds the
 * grid from that cache each time the search text changes. Clicking a row stores the choice in
 * fields and in Form1's static fields. Saving in order mode writes a log row, updates the order's
 * customer code and sets Form1.bool_refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public class ChuyenKhachHang : Form
    {
        /// <summary>
        /// Used with ReleaseCapture in TitleBar_MouseDown so the borderless window can be dragged.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		/// <summary>
		/// In-memory cache of all customers, filled by LoadCustomers. Column 0 holds the padded
		/// code, column 4 the search key, and column 5 the LoaiKhach value.
		/// </summary>
		private DataTable ckh_dt = new DataTable();
		/// <summary>
		/// Value 1 is picker mode, where the choice is only passed back through Form1. The order
		/// constructor leaves it at 0, which selects order-reassignment mode.
		/// </summary>
		private int int_function;
        private IContainer components;
        private Panel panel1;
        private Panel panel5;
        private PictureBox pictureBox3;
        private Button btnExit;
        private Label label42;
        private Button btnClose;
        private Button btnSave;
        private Label lblMKH;
        private TextBox txtMKH;
        private DataGridView dgvKhachHang;
        private Button btnDelete;
        private Label label16;
        private ComboBox cbxChooseType;

		/// <summary>
		/// A single connection object, opened and closed around each batch of queries rather than
		/// held open.
		/// </summary>
		private OleDbDataAccessBase dataAccess = new OleDbDataAccessBase();
        /// <summary>
        /// Standard Win32 values: the non-client left-button-down message and the caption hit-test
        /// code. Together they make Windows treat a click on a panel as a drag of the title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 161;
        public const int HT_CAPTION = 2;
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        private string str_ndh = "";
        private string str_loaiDonHang = "";
        /// <summary>
        /// Padded code and name of the clicked customer, set in dgvKhachHang_CellClick. An empty
        /// str_makh means nothing has been chosen yet.
        /// </summary>
        private string str_makh = "";
        private string str_tenkh = "";
        /// <summary>
        /// Shared result table, overwritten by each query.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// Scratch indexes used only inside RemoveDiacritics.
        /// </summary>
        private int tam = -1;
        private int tam2 = -1;
        public ChuyenKhachHang(string str_madonhang, string str_loaidonhang)
        {
            InitializeComponent();
            this.str_ndh = str_madonhang;
            this.str_loaiDonHang = str_loaidonhang;
        }

        public ChuyenKhachHang(int int_)
        {
            this.int_function = int_;
            InitializeComponent();
        }

        /// <summary>
        /// Grid columns are added here rather than in the designer, so they exist only after Load.
        /// The connection is closed straight after loading, because filtering works on the cache
        /// alone. Outside picker mode, the order id is appended to the captions and the discount
        /// combo is hidden.
        /// </summary>
        private void ChuyenKhachHang_Load(object sender, EventArgs e)
        {
			this.ckh_dt.Columns.Add("STT");
			this.ckh_dt.Columns.Add("Mã KH");
			this.ckh_dt.Columns.Add("Tên khách");
			this.ckh_dt.Columns.Add("ĐỊa chỉ");
			this.ckh_dt.Columns.Add("Điện thoại");
			this.ckh_dt.Columns.Add("Stt");

			dgvKhachHang.Columns.Add("Mã KH", "Mã KH");
			dgvKhachHang.Columns.Add("Tên khách", "Tên khách");
			dgvKhachHang.Columns.Add("ĐỊa chỉ", "ĐỊa chỉ");
			dgvKhachHang.Columns.Add("Điện thoại", "Điện thoại");
			dgvKhachHang.Columns.Add("Stt", "Stt");

			dgvKhachHang.Columns[4].Visible = false;
			dgvKhachHang.Columns[0].FillWeight = 30f;
			dgvKhachHang.Columns[1].FillWeight = 120f;

			dataAccess.OpenConnection();
			this.LoadCustomers();

			dataAccess.CloseConnection();
			if (this.int_function != 1)
			{
				this.Text = this.Text + " " + this.str_ndh;
				this.label42.Text = this.label42.Text + " " + this.str_ndh;
				this.label16.Hide();
				this.cbxChooseType.Hide();
				return;
			}
			this.cbxChooseType.SelectedIndex = Form1.int_LoaiKhachHang;
		}

		/// <summary>
		/// Left-pads codes of one to four characters to five with zeros, so "12" becomes "00012".
		/// Empty codes and codes of five or more characters come back unchanged.
		/// </summary>
		private string FormatCustomerCode(string code)
		{
			if (code.Length == 1)
			{
				return "0000" + code;
			}
			if (code.Length == 2)
			{
				return "000" + code;
			}
			if (code.Length == 3)
			{
				return "00" + code;
			}
			if (code.Length == 4)
			{
				return "0" + code;
			}
			return code;
		}

        /// <summary>
        /// A row is kept when its search key contains the unaccented, lowercased search text. An
        /// empty text box matches every row. The grid gets cache columns 0–3 plus column 5, which
        /// lands in the hidden fifth grid column.
        /// </summary>
        private void FilterCustomers()
        {
			dgvKhachHang.Rows.Clear();
			int index = 0;
			while (index < this.ckh_dt.Rows.Count)
			{
				if (this.ckh_dt.Rows[index][4].ToString().Contains(this.RemoveDiacritics(this.txtMKH.Text).ToLower()))
				{
					dgvKhachHang.Rows.Add(new object[]
					{
						this.ckh_dt.Rows[index][0].ToString(),
						this.ckh_dt.Rows[index][1].ToString(),
						this.ckh_dt.Rows[index][2].ToString(),
						this.ckh_dt.Rows[index][3].ToString(),
						this.ckh_dt.Rows[index][5].ToString()
					});
				}
				index++;
			}
			// CurrentRow is null when no row matched, so that exception is swallowed.
			try
			{
				dgvKhachHang.ClearSelection();
				dgvKhachHang.CurrentRow.Selected = false;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Any query or conversion error is swallowed, leaving whatever rows were added before it.
		/// The grid is still refreshed.
		/// </summary>
		private void LoadCustomers()
		{
			this.ckh_dt.Clear();
			try
			{
				this.dt = this.dataAccess.QueryTable("select Ma,Ten,DiaChi,DienThoai,LoaiKhach from KhachHang");
				int index = 0;
				while (index < this.dt.Rows.Count)
				{
					// The search key joins the raw unpadded code, the lowercase name, the
					// unaccented name and the unaccented phone with dots. For example, code 12,
					// name "An" and phone 0901 give "12.an.an.0901".
					this.ckh_dt.Rows.Add(new object[]
					{
						this.FormatCustomerCode(this.dt.Rows[index][0].ToString()),
						this.dt.Rows[index][1].ToString(),
						this.dt.Rows[index][2].ToString(),
						this.dt.Rows[index][3].ToString(),
						this.dt.Rows[index][0].ToString() + "." + this.dt.Rows[index][1].ToString().ToLower() + "." + this.RemoveDiacritics(this.dt.Rows[index][1].ToString()).ToLower() + "." + this.RemoveDiacritics(this.dt.Rows[index][3].ToString()).ToLower(),
						this.dt.Rows[index][4].ToString()
					});
					index++;
				}
			}
			catch (Exception)
			{
			}
			this.FilterCustomers();
		}

		/// <summary>
		/// Only the lowercase letters in the list are mapped, so callers lowercase afterwards. Each
		/// pass replaces every occurrence of the first accented letter found, so the loop ends once
		/// none remain.
		/// </summary>
		private string RemoveDiacritics(string text)
		{
			this.tam = -1;
			char[] anyOf = "áàạảãâấầậẩẫăắằặẳẵéèẹẻẽêếềệểễíìịỉĩóòọỏõôốồộổỗơớờợởỡúùụủũưứừựửữýỳỵỷỹđñ".ToCharArray();
			while ((this.tam = text.IndexOfAny(anyOf)) != -1)
			{
				this.tam2 = "áàạảãâấầậẩẫăắằặẳẵéèẹẻẽêếềệểễíìịỉĩóòọỏõôốồộổỗơớờợởỡúùụủũưứừựửữýỳỵỷỹđñ".IndexOf(text[this.tam]);
				text = text.Replace(text[this.tam], "aaaaaaaaaaaaaaaaaeeeeeeeeeeeiiiiiooooooooooooooooouuuuuuuuuuuyyyyyddn"[this.tam2]);
			}
			return text;
		}

		/// <summary>
		/// Clears Form1.bool_ok before the modal dialog and returns whatever value it holds after
		/// the dialog closes.
		/// </summary>
		private bool ShowMessage(string message, string text2, string text3, string text4, string text5, string text6, string text7, int width, int height, bool option)
		{
			Form1.bool_ok = false;
			ThongBao thongBao = new ThongBao(message, text2, text3, text4, text5, text6, text7, width, height, option);
			thongBao.ShowDialog();
			return Form1.bool_ok;
		}

		private void TitleBar_MouseDown(object sender, MouseEventArgs e)
		{
			ChuyenKhachHang.ReleaseCapture();
			ChuyenKhachHang.SendMessage(base.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
		}

		/// <summary>
		/// Draws a one-pixel border, since the form has FormBorderStyle.None.
		/// </summary>
		private void ChuyenKhachHang_Paint(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.DimGray, ButtonBorderStyle.Solid);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void lblMKH_Click(object sender, EventArgs e)
		{
			this.txtMKH.Select();
		}

		/// <summary>
		/// lblMKH sits over the text box as placeholder text. It is hidden on focus and shown again
		/// only when the box is left empty.
		/// </summary>
		private void txtMKH_Enter(object sender, EventArgs e)
		{
			this.lblMKH.Hide();
		}

		private void txtMKH_Leave(object sender, EventArgs e)
		{
			if (this.txtMKH.Text == "")
			{
				this.lblMKH.Show();
			}
		}

		private void txtMKH_TextChanged(object sender, EventArgs e)
		{
			this.FilterCustomers();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			this.FilterCustomers();
		}

		/// <summary>
		/// Down arrow moves focus into the grid and selects its first row. An empty grid throws,
		/// and the exception is ignored.
		/// </summary>
		private void txtMKH_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Down)
			{
				try
				{
					this.dgvKhachHang.Focus();
					this.dgvKhachHang.Rows[0].Selected = true;
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Enter on a row with a non-empty code suppresses the key press, so the grid does not move
		/// to the next row.
		/// </summary>
		private void dgvKhachHang_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				try
				{
					if (this.dgvKhachHang.CurrentRow.Cells[0].Value.ToString() == "")
					{
						return;
					}
					e.SuppressKeyPress = true;
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Strings longer than three characters are reformatted with N0 grouping in the current
		/// culture. For example, "1500000" becomes "1,500,000" under en-US. Shorter or unparsable
		/// strings are returned as given.
		/// </summary>
		private string PriceFormat(string string_)
		{
			try
			{
				if (string_.Length > 3)
				{
					string_ = $"{decimal.Parse(string_):N0}";
				}
			}
			catch (Exception)
			{
			}
			return string_;
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value == null)
			{
				return value;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Row 0 of the order lookup throws if the order id is missing. The finally block still
		/// closes the connection, but bool_refresh is then not set.
		/// </summary>
		private void SaveCustomerChange()
		{
			this.dataAccess.OpenConnection();
			try
			{
			this.dt = this.dataAccess.QueryTable("SELECT MaKH, ThoiGian, HangHoa, TongTien, DaTra, GhiChu FROM BangHoaDon WHERE Ma='" + SqlText(this.str_ndh) + "'");
			string value = string.Format("{0:dd/MM/yyyy HH:mm:ss}", Convert.ToDateTime(this.dt.Rows[0][1].ToString()));
			string text = this.dt.Rows[0][0].ToString();
			string detail = this.dt.Rows[0][2].ToString();
			string amount = this.PriceFormat(this.dt.Rows[0][3].ToString());
			string paid = this.PriceFormat(this.dt.Rows[0][4].ToString());
			string debt = this.PriceFormat(this.dt.Rows[0][5].ToString());
			if (debt == "")
			{
				debt = "0";
			}
			this.dt = this.dataAccess.QueryTable("SELECT Ten FROM KhachHang WHERE Ma='" + SqlText(text) + "'");
			string customerName = this.dt.Rows.Count > 0 ? this.dt.Rows[0][0].ToString() : "";
			// The log record joins, with "~|~": order id, old customer name, time, order type,
			// total, paid amount, the sixth column (line breaks turned into "~"), new code and new
			// name.
			string[] fields = new string[17];
			fields[0] = this.str_ndh;
			fields[1] = "~|~";
			fields[2] = customerName;
			fields[3] = "~|~";
			fields[4] = value;
			fields[5] = "~|~";
			fields[6] = this.str_loaiDonHang;
			fields[7] = "~|~";
			fields[8] = amount;
			fields[9] = "~|~";
			fields[10] = paid;
			fields[11] = "~|~";
			fields[12] = debt.Replace("\r\n", "~");
			fields[13] = "~|~";
			fields[14] = this.str_makh;
			fields[15] = "~|~";
			fields[16] = this.str_tenkh;
			string record = string.Concat(fields);
			string str_chitiethangban = "";
			if (this.str_loaiDonHang == "0" || this.str_loaiDonHang == "1" || this.str_loaiDonHang == "2" || this.str_loaiDonHang == "6" || this.str_loaiDonHang == "5")
			{
				try
				{
					// Item details are split on "---->", and the element after each group start
					// (indexes 1, 8, 15, …) is collected. If the parts run out mid-group, the
					// index error is caught and the names gathered so far are kept.
					string[] array = detail.Split(new string[]
					{
						"---->"
					}, StringSplitOptions.None);
					for (int i = 0; i < array.Length; i += 7)
					{
						str_chitiethangban = str_chitiethangban + "." + array[i + 1].ToString();
					}
				}
				catch
				{
				}
			}
			string str_message = this.str_ndh + Form1.static_str_user + string.Format(" {0:dd/MM/yyyy HH:mm:ss}", DateTime.Now);

			OleDbDataAccessBase da = this.dataAccess;
			string[] array2 = new string[17];
			array2[0] = "INSERT INTO NhatKyBanHang VALUES ('";
			array2[1] = SqlText(str_message);
			array2[2] = "','";
			array2[3] = SqlText(Form1.static_str_user);
			array2[4] = "','";
			array2[5] = SqlText(text);
			array2[6] = "','";
			array2[7] = SqlText(record);
			array2[8] = "','";
			array2[9] = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
			array2[10] = "','";
			array2[11] = SqlText(detail);
			array2[12] = "','','";
			array2[13] = SqlText(this.RemoveDiacritics(customerName).ToLower());
			array2[14] = "','";
			array2[15] = SqlText(this.RemoveDiacritics(str_chitiethangban).ToLower());
			array2[16] = "','2')";
			// The log row stores the old customer code. The order update that follows replaces it
			// with the padded new code.
			da.ExecuteUpdateRepairOnly(string.Concat(array2));
			OleDbDataAccessBase orderAccess = this.dataAccess;
			string[] array3 = new string[5];
			array3[0] = "UPDATE BangHoaDon SET MaKH='";
			array3[1] = SqlText(this.str_makh);
			array3[2] = "' WHERE Ma='";
			array3[3] = SqlText(this.str_ndh);
			array3[4] = "'";
			orderAccess.ExecuteUpdateRepairOnly(string.Concat(array3));
			}
			finally
			{
				this.dataAccess.CloseConnection();
			}
			Form1.bool_refresh = true;
		}

		/// <summary>
		/// In picker mode, Save only closes the form; the choice has already been copied into Form1
		/// by the cell click.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			if (this.str_makh == "")
			{
				this.ShowMessage("Chưa chọn khách hàng.\r\nPlease, select customer.", "", "", "", "", "", "days 3", 350, 147, false);
			}
			else
			{
				if (this.int_function != 1)
				{
					this.SaveCustomerChange();
				}
				this.Close();
			}
		}

		/// <summary>
		/// Column 4 holds LoaiKhach, used as the combo index, so it must be an integer within the
		/// three items. The same index and code are copied to Form1 for the caller.
		/// </summary>
		private void dgvKhachHang_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (this.dgvKhachHang.CurrentRow == null)
			{
				return;
			}
			this.str_makh = this.dgvKhachHang.CurrentRow.Cells[0].Value.ToString();
			this.cbxChooseType.SelectedIndex = Convert.ToInt32(this.dgvKhachHang.CurrentRow.Cells[4].Value.ToString());
			Form1.static_int_giamacdinh = this.cbxChooseType.SelectedIndex;
			Form1.static_Str_MKH = this.str_makh;
			this.str_tenkh = this.dgvKhachHang.CurrentRow.Cells[1].Value.ToString();
		}

		/// <summary>
		/// Relies on the click before it having set str_makh; there is no empty-selection check
		/// here.
		/// </summary>
		private void dgvKhachHang_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (this.int_function != 1)
			{
				this.SaveCustomerChange();
			}
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// btnExit shares btnClose_Click. The top panel, its icon and its caption label all route
		/// MouseDown to TitleBar_MouseDown, so dragging anywhere on the strip moves the window.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ChuyenKhachHang));
			this.panel1 = new Panel();
			this.label16 = new Label();
			this.cbxChooseType = new ComboBox();
			this.btnDelete = new Button();
			this.lblMKH = new Label();
			this.txtMKH = new TextBox();
			this.dgvKhachHang = new DataGridView();
			this.btnClose = new Button();
			this.btnSave = new Button();
			this.panel5 = new Panel();
			this.pictureBox3 = new PictureBox();
			this.btnExit = new Button();
			this.label42 = new Label();
			this.panel1.SuspendLayout();
			((ISupportInitialize)this.dgvKhachHang).BeginInit();
			this.panel5.SuspendLayout();
			((ISupportInitialize)this.pictureBox3).BeginInit();
			base.SuspendLayout();
			this.panel1.BackColor = SystemColors.Control;
			this.panel1.Controls.Add(this.label16);
			this.panel1.Controls.Add(this.cbxChooseType);
			this.panel1.Controls.Add(this.btnDelete);
			this.panel1.Controls.Add(this.lblMKH);
			this.panel1.Controls.Add(this.txtMKH);
			this.panel1.Controls.Add(this.dgvKhachHang);
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Controls.Add(this.btnSave);
			this.panel1.Location = new Point(5, 34);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(897, 467);
			this.panel1.TabIndex = 91;
			this.label16.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.label16.AutoSize = true;
			this.label16.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label16.Location = new Point(590, 441);
			this.label16.Name = "label16";
			this.label16.Size = new Size(57, 16);
			this.label16.TabIndex = 129;
			this.label16.Text = "Giảm giá";
			this.cbxChooseType.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.cbxChooseType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbxChooseType.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.cbxChooseType.FormattingEnabled = true;
			this.cbxChooseType.Items.AddRange(new object[]
			{
				"Đặc biệt",
				"Bình thường",
				"Việc lẻ"
			});
			this.cbxChooseType.Location = new Point(652, 436);
			this.cbxChooseType.Name = "cbxChooseType";
			this.cbxChooseType.Size = new Size(70, 24);
			this.cbxChooseType.TabIndex = 128;
			this.btnDelete.FlatAppearance.BorderSize = 0;
			this.btnDelete.FlatStyle = FlatStyle.Flat;
			this.btnDelete.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btnDelete.Image = ImageResources.Search;
			this.btnDelete.Location = new Point(869, 9);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new Size(24, 24);
			this.btnDelete.TabIndex = 126;
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
			this.lblMKH.AutoSize = true;
			this.lblMKH.BackColor = Color.White;
			this.lblMKH.Cursor = Cursors.IBeam;
			this.lblMKH.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblMKH.ForeColor = Color.Gray;
			this.lblMKH.Location = new Point(9, 11);
			this.lblMKH.Name = "lblMKH";
			this.lblMKH.Size = new Size(87, 20);
			this.lblMKH.TabIndex = 125;
			this.lblMKH.Text = "Mã khách, tên khách hoặc điện thoại";
			this.lblMKH.Click += new EventHandler(this.lblMKH_Click);
			this.txtMKH.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.txtMKH.ForeColor = Color.DimGray;
			this.txtMKH.Location = new Point(6, 8);
			this.txtMKH.Name = "txtMKH";
			this.txtMKH.RightToLeft = RightToLeft.No;
			this.txtMKH.Size = new Size(888, 26);
			this.txtMKH.TabIndex = 124;
			this.txtMKH.TextChanged += new EventHandler(this.txtMKH_TextChanged);
			this.txtMKH.Enter += new EventHandler(this.txtMKH_Enter);
			this.txtMKH.KeyDown += new KeyEventHandler(this.txtMKH_KeyDown);
			this.txtMKH.Leave += new EventHandler(this.txtMKH_Leave);
			this.dgvKhachHang.AllowUserToAddRows = false;
			this.dgvKhachHang.AllowUserToDeleteRows = false;
			this.dgvKhachHang.AllowUserToResizeRows = false;
			this.dgvKhachHang.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.dgvKhachHang.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvKhachHang.BackgroundColor = Color.White;
			dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle.BackColor = SystemColors.Control;
			dataGridViewCellStyle.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			dataGridViewCellStyle.ForeColor = SystemColors.Highlight;
			dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
			this.dgvKhachHang.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
			this.dgvKhachHang.ColumnHeadersHeight = 25;
			this.dgvKhachHang.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = SystemColors.Window;
			dataGridViewCellStyle2.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
			this.dgvKhachHang.DefaultCellStyle = dataGridViewCellStyle2;
			this.dgvKhachHang.Location = new Point(3, 40);
			this.dgvKhachHang.MultiSelect = false;
			this.dgvKhachHang.Name = "dgvKhachHang";
			this.dgvKhachHang.ReadOnly = true;
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = SystemColors.Control;
			dataGridViewCellStyle3.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			dataGridViewCellStyle3.ForeColor = SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
			this.dgvKhachHang.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgvKhachHang.RowHeadersVisible = false;
			this.dgvKhachHang.RowHeadersWidth = 45;
			this.dgvKhachHang.RowTemplate.Height = 24;
			this.dgvKhachHang.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvKhachHang.Size = new Size(891, 390);
			this.dgvKhachHang.TabIndex = 123;
			this.dgvKhachHang.CellClick += new DataGridViewCellEventHandler(this.dgvKhachHang_CellClick);
			this.dgvKhachHang.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvKhachHang_CellDoubleClick);
			this.dgvKhachHang.KeyDown += new KeyEventHandler(this.dgvKhachHang_KeyDown);
			this.btnClose.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnClose.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btnClose.Image = ImageResources.Delete;
			this.btnClose.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnClose.Location = new Point(819, 433);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 28);
			this.btnClose.TabIndex = 122;
			this.btnClose.Text = "Đóng";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			this.btnSave.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnSave.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btnSave.Image = ImageResources.Save;
			this.btnSave.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnSave.Location = new Point(742, 433);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 28);
			this.btnSave.TabIndex = 121;
			this.btnSave.Text = "Lưu";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			this.panel5.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.panel5.BackColor = Color.FromArgb(52, 193, 241);
			this.panel5.Controls.Add(this.pictureBox3);
			this.panel5.Controls.Add(this.btnExit);
			this.panel5.Controls.Add(this.label42);
			this.panel5.Location = new Point(1, 1);
			this.panel5.Name = "panel5";
			this.panel5.Size = new Size(904, 35);
			this.panel5.TabIndex = 96;
			this.panel5.MouseDown += new MouseEventHandler(this.TitleBar_MouseDown);
			this.pictureBox3.BackgroundImage = ImageResources.BanHangPro;
			this.pictureBox3.BackgroundImageLayout = ImageLayout.Stretch;
			this.pictureBox3.Location = new Point(7, 10);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new Size(16, 16);
			this.pictureBox3.TabIndex = 54;
			this.pictureBox3.TabStop = false;
			this.pictureBox3.MouseDown += new MouseEventHandler(this.TitleBar_MouseDown);
			this.btnExit.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnExit.BackColor = Color.Maroon;
			this.btnExit.BackgroundImage = ImageResources.window_close;
			this.btnExit.BackgroundImageLayout = ImageLayout.Center;
			this.btnExit.Cursor = Cursors.Hand;
			this.btnExit.FlatAppearance.BorderSize = 0;
			this.btnExit.FlatAppearance.MouseOverBackColor = Color.Maroon;
			this.btnExit.FlatStyle = FlatStyle.Flat;
			this.btnExit.Location = new Point(874, 0);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new Size(30, 26);
			this.btnExit.TabIndex = 55;
			this.btnExit.UseVisualStyleBackColor = false;
			this.btnExit.Click += new EventHandler(this.btnClose_Click);
			this.label42.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.label42.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label42.ForeColor = Color.Black;
			this.label42.Location = new Point(25, 6);
			this.label42.Name = "label42";
			this.label42.Size = new Size(837, 24);
			this.label42.TabIndex = 56;
			this.label42.Text = "Chuyển đến khách hàng";
			this.label42.TextAlign = ContentAlignment.MiddleCenter;
			this.label42.MouseDown += new MouseEventHandler(this.TitleBar_MouseDown);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(52, 193, 241);
			base.ClientSize = new Size(906, 504);
			base.Controls.Add(this.panel5);
			base.Controls.Add(this.panel1);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ChuyenKhachHang";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Chuyển đến khách hàng";
			base.Load += new EventHandler(this.ChuyenKhachHang_Load);
			base.Paint += new PaintEventHandler(this.ChuyenKhachHang_Paint);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((ISupportInitialize)this.dgvKhachHang).EndInit();
			this.panel5.ResumeLayout(false);
			((ISupportInitialize)this.pictureBox3).EndInit();
			base.ResumeLayout(false);
		}
	}
}
