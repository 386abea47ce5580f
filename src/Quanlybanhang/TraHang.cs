/*
 * Lets the user return goods against one existing invoice, either a sales invoice (so_hd 0) or a
 * purchase invoice (so_hd 1). TraHang_Load builds the grid columns and calls LoadInvoice.
 * LoadInvoice lists the invoice lines in dataGridView1 and lowers each line's quantity by the
 * amounts of earlier return records. The user moves lines and quantities into dataGridView7 by
 * clicks, double-clicks or the two input boxes; every change ends in UpdateTotal. Checkout then
 * writes a return record, one update per returned item and possibly a refund record, using
 * sequence numbers from CreateInvoiceCode and CreateRefundCode. dt_b is kept alongside
 * dataGridView1 as the source that FilterItems rebuilds the left grid from.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Media;
using System.Drawing.Printing;
using Resources;

namespace Quanlybanhang
{
    /// <summary>
    /// Borderless form that draws its own frame and title bar. It keeps all of its working state in
    /// instance fields shared between the event handlers below.
    /// </summary>
    public class TraHang : Form
    {
        private IContainer components = null;
        private SplitContainer splitContainer1;
        private DataGridView dataGridView1;
        private Panel panel1;
        private TextBox textBox27;
        private Label label3;
        private TextBox textBox427;
        private Label label828;
        private DataGridView dataGridView7;
        private Button button213;
        private ContextMenuStrip contextMenuStrip32;
        private ToolStripMenuItem traToolStripMenuItem;
        private Panel panel3;
        private Panel panel4;
        private Button button214;
        private PictureBox pictureBox1;
        private Label label7;
        private ToolTip toolTip1;
        private Label label1443;
        private TextBox textBox429;
        private Panel panel2;
        private Button button212;
        private Button button211;
        private TextBox textBox441;
        private Label label2016;
        private TextBox textBox436;
        private Label label787;
        private TextBox textBox3;
        private Label label150;
        private Label label1489;
        private TextBox textBox2;
        private Label label1462;
        private TextBox textBox1;
        private Label label4;
        private TextBox textBox425;
        private TextBox textBox437;
        private Label label5;

        /// <summary>
        /// A single data access object is shared by the whole form; every query runs between the
        /// OpenConnection and CloseConnection calls made by TraHang_Load and Checkout.
        /// </summary>
        OleDbDataAccessBase dataAccess = new OleDbDataAccessBase();
        /// <summary>
        /// Scratch result table that LoadInvoice, CreateInvoiceCode, CreateRefundCode and Checkout
        /// all reassign, so its contents only mean something right after the query that filled it.
        /// </summary>
        DataTable dt_ban;
        /// <summary>
        /// 0 selects BangHoaDon and KhachHang, 1 selects the _NhapHang tables; the constructor sets
        /// it and it is not changed afterwards.
        /// </summary>
        int so_hd;
        double thanhtien;
        /// <summary>
        /// Holds the current item string split on "----&gt;"; each item takes seven consecutive
        /// fields.
        /// </summary>
        string[] arr_hdb;
        /// <summary>
        /// Scratch count used by both double-click handlers and by LoadInvoice's subtraction of
        /// earlier returns.
        /// </summary>
        double tt;
        bool bool_kt;
        /// <summary>
        /// Scratch line total in the add paths, and the running grand total in UpdateTotal, which
        /// resets it to 0 first.
        /// </summary>
        double lo;
        long tongsl;
        long gianhap;
        long giaxuat;

        /// <summary>
        /// Holds the SQL text about to run; LoadInvoice and Checkout overwrite it freely.
        /// </summary>
        string str_noidung = "";
        string str_hd = "";
        string str_hdmt = "";
        string ch1_ma = "";
        string chtt_ma = "";
        /// <summary>
        /// Code of the invoice being returned against; it keys every lookup and is written into the
        /// return record.
        /// </summary>
        string str_madon = "";
        DataTable dt_luutam = new DataTable();
        /// <summary>
        /// Shared scratch values: LoadInvoice fills them per line, and AddReturnItem reuses
        /// str_tenhang and str_ck when it adds a new row to dataGridView7.
        /// </summary>
        string str_mh = "";
        string str_tenhang = "";
        string str_sl = "";
        string str_ck = "";
        string str_gia = "";
        string str_thanhtien = "";
        string str_nhap = "";
        /// <summary>
        /// Sequence number set by CreateInvoiceCode; Checkout concatenates it into the insert text
        /// right after the call, so the call must come first.
        /// </summary>
        int so_hd_1 = 1;
        /// <summary>
        /// Sequence number set by CreateRefundCode and consumed the same way by the refund insert
        /// in Checkout.
        /// </summary>
        int so_hd_2 = 1;
        /// <summary>
        /// Six-column copy of the invoice lines built by LoadInvoice. Column 3 holds the
        /// lowercased, escaped item code that FilterItems searches; the other columns are copied
        /// back into dataGridView1.
        /// </summary>
        DataTable dt_b = new DataTable();


        /// <summary>
        /// Standard Win32 values: WM_NCLBUTTONDOWN is the non-client left-button-down message and
        /// HT_CAPTION is the caption hit-test code. Together they make the OS treat a press as a
        /// drag of the title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Imports used only by panel4_MouseDown to let the user drag the borderless window.
        /// </summary>
        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Builds the controls, then stores the invoice kind and invoice code. Nothing is loaded
        /// until the Load event runs TraHang_Load.
        /// </summary>
        public TraHang(int int_so, string madonhang)
        {
            InitializeComponent();
            so_hd = int_so;
            str_madon = madonhang;
        }

        /// <summary>
        /// Disposes the designer container, which owns the context menu and the tooltip, before the
        /// base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the search box and the left grid in the split container's first panel, and the
        /// invoice header fields, return grid, inputs and total in the second panel. It also builds
        /// the custom title bar and wires every event handler used below.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraHang));
            this.splitContainer1 = new SplitContainer();
            this.label1443 = new Label();
            this.textBox429 = new TextBox();
            this.dataGridView1 = new DataGridView();
            this.panel1 = new Panel();
            this.label4 = new Label();
            this.textBox425 = new TextBox();
            this.textBox441 = new TextBox();
            this.button213 = new Button();
            this.panel2 = new Panel();
            this.textBox437 = new TextBox();
            this.label5 = new Label();
            this.button212 = new Button();
            this.button211 = new Button();
            this.label2016 = new Label();
            this.label1462 = new Label();
            this.textBox27 = new TextBox();
            this.textBox2 = new TextBox();
            this.textBox436 = new TextBox();
            this.textBox1 = new TextBox();
            this.label828 = new Label();
            this.label1489 = new Label();
            this.label787 = new Label();
            this.dataGridView7 = new DataGridView();
            this.contextMenuStrip32 = new ContextMenuStrip(this.components);
            this.traToolStripMenuItem = new ToolStripMenuItem();
            this.label3 = new Label();
            this.label150 = new Label();
            this.textBox3 = new TextBox();
            this.textBox427 = new TextBox();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.button214 = new Button();
            this.pictureBox1 = new PictureBox();
            this.label7 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView7)).BeginInit();
            this.contextMenuStrip32.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = StringPool.ReadString(16092);
            this.splitContainer1.Panel1.Controls.Add(this.label1443);
            this.splitContainer1.Panel1.Controls.Add(this.textBox429);
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel2.BackColor = SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Size = new Size(975, 572);
            this.splitContainer1.SplitterDistance = 418;
            this.splitContainer1.TabIndex = 1;
            // 
            // label1443
            // 
            this.label1443.AutoSize = true;
            this.label1443.BackColor = Color.White;
            this.label1443.Cursor = Cursors.IBeam;
            this.label1443.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1443.ForeColor = Color.Gray;
            this.label1443.Location = new Point(10, 9);
            this.label1443.Name = StringPool.ReadString(16289);
            this.label1443.Size = new Size(87, 20);
            this.label1443.TabIndex = 94;
            this.label1443.Text = StringPool.ReadString(10385);
            this.label1443.Click += new EventHandler(this.label1443_Click);
            // 
            // textBox429
            // 
            this.textBox429.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox429.Location = new Point(6, 6);
            this.textBox429.Name = StringPool.ReadString(16348);
            this.textBox429.RightToLeft = RightToLeft.No;
            this.textBox429.Size = new Size(413, 26);
            this.textBox429.TabIndex = 93;
            this.textBox429.TextChanged += new EventHandler(this.textBox429_TextChanged);
            this.textBox429.Enter += new EventHandler(this.textBox429_Enter);
            this.textBox429.KeyDown += new KeyEventHandler(this.textBox429_KeyDown);
            this.textBox429.Leave += new EventHandler(this.textBox429_Leave);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = Color.White;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font(StringPool.ReadString(14), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeight = 30;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Location = new Point(3, 3);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = StringPool.ReadString(16395);
            this.dataGridView1.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font(StringPool.ReadString(14), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(415, 565);
            this.dataGridView1.TabIndex = 11;
            this.dataGridView1.CellClick += new DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.dataGridView1_ColumnWidthChanged);
            this.dataGridView1.KeyDown += new KeyEventHandler(this.dataGridView1_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel1.BackColor = SystemColors.Control;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.textBox425);
            this.panel1.Controls.Add(this.textBox441);
            this.panel1.Controls.Add(this.button213);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label2016);
            this.panel1.Controls.Add(this.label1462);
            this.panel1.Controls.Add(this.textBox27);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.textBox436);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.label828);
            this.panel1.Controls.Add(this.label1489);
            this.panel1.Controls.Add(this.label787);
            this.panel1.Controls.Add(this.dataGridView7);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label150);
            this.panel1.Controls.Add(this.textBox3);
            this.panel1.Controls.Add(this.textBox427);
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = StringPool.ReadString(396);
            this.panel1.Size = new Size(548, 566);
            this.panel1.TabIndex = 74;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = Color.Black;
            this.label4.Location = new Point(186, 106);
            this.label4.Name = StringPool.ReadString(123846);
            this.label4.Size = new Size(68, 20);
            this.label4.TabIndex = 96;
            this.label4.Text = StringPool.ReadString(17011);
            // 
            // textBox425
            // 
            this.textBox425.BackColor = Color.White;
            this.textBox425.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox425.Location = new Point(254, 102);
            this.textBox425.Name = StringPool.ReadString(17551);
            this.textBox425.RightToLeft = RightToLeft.No;
            this.textBox425.Size = new Size(119, 26);
            this.textBox425.TabIndex = 95;
            this.textBox425.TextAlign = HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.textBox425, StringPool.ReadString(1490));
            this.textBox425.TextChanged += new EventHandler(this.textBox425_TextChanged);
            this.textBox425.KeyDown += new KeyEventHandler(this.textBox425_KeyDown);
            this.textBox425.KeyPress += new KeyPressEventHandler(this.textBox425_KeyPress);
            // 
            // textBox441
            // 
            this.textBox441.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(210)))));
            this.textBox441.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox441.Location = new Point(68, 61);
            this.textBox441.Name = StringPool.ReadString(409);
            this.textBox441.ReadOnly = true;
            this.textBox441.RightToLeft = RightToLeft.No;
            this.textBox441.Size = new Size(208, 26);
            this.textBox441.TabIndex = 93;
            // 
            // button213
            // 
            this.button213.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button213.Image = ImageResources.add_icon;
            this.button213.ImageAlign = ContentAlignment.MiddleLeft;
            this.button213.Location = new Point(379, 101);
            this.button213.Name = StringPool.ReadString(17588);
            this.button213.Size = new Size(75, 28);
            this.button213.TabIndex = 37;
            this.button213.Text = StringPool.ReadString(123949);
            this.button213.UseVisualStyleBackColor = true;
            this.button213.Click += new EventHandler(this.button213_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel2.BackColor = SystemColors.GradientActiveCaption;
            this.panel2.Controls.Add(this.textBox437);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.button212);
            this.panel2.Controls.Add(this.button211);
            this.panel2.Location = new Point(-5, 491);
            this.panel2.Name = StringPool.ReadString(503);
            this.panel2.Size = new Size(557, 73);
            this.panel2.TabIndex = 73;
            // 
            // textBox437
            // 
            this.textBox437.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.textBox437.BackColor = Color.Gainsboro;
            this.textBox437.Font = new Font(StringPool.ReadString(14), 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox437.ForeColor = Color.Red;
            this.textBox437.Location = new Point(297, 5);
            this.textBox437.Margin = new Padding(3, 1, 30, 3);
            this.textBox437.Name = StringPool.ReadString(17121);
            this.textBox437.ReadOnly = true;
            this.textBox437.RightToLeft = RightToLeft.No;
            this.textBox437.Size = new Size(252, 31);
            this.textBox437.TabIndex = 126;
            this.textBox437.TextAlign = HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label5.Location = new Point(199, 16);
            this.label5.Name = StringPool.ReadString(50317);
            this.label5.Size = new Size(98, 20);
            this.label5.TabIndex = 125;
            this.label5.Text = StringPool.ReadString(1922);
            // 
            // button212
            // 
            this.button212.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.button212.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button212.Image = ImageResources.Save;
            this.button212.ImageAlign = ContentAlignment.MiddleLeft;
            this.button212.Location = new Point(397, 40);
            this.button212.Name = StringPool.ReadString(17478);
            this.button212.Size = new Size(75, 28);
            this.button212.TabIndex = 24;
            this.button212.Text = StringPool.ReadString(277);
            this.button212.UseVisualStyleBackColor = true;
            this.button212.Click += new EventHandler(this.button212_Click);
            // 
            // button211
            // 
            this.button211.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.button211.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button211.Image = ImageResources.Delete;
            this.button211.ImageAlign = ContentAlignment.MiddleLeft;
            this.button211.Location = new Point(474, 40);
            this.button211.Name = StringPool.ReadString(17507);
            this.button211.Size = new Size(75, 28);
            this.button211.TabIndex = 26;
            this.button211.Text = StringPool.ReadString(243);
            this.button211.UseVisualStyleBackColor = true;
            this.button211.Click += new EventHandler(this.button211_Click);
            // 
            // label2016
            // 
            this.label2016.AutoSize = true;
            this.label2016.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2016.ForeColor = Color.Black;
            this.label2016.Location = new Point(-2, 66);
            this.label2016.Name = StringPool.ReadString(123795);
            this.label2016.Size = new Size(53, 20);
            this.label2016.TabIndex = 91;
            this.label2016.Text = StringPool.ReadString(37794);
            // 
            // label1462
            // 
            this.label1462.AutoSize = true;
            this.label1462.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1462.ForeColor = Color.Black;
            this.label1462.Location = new Point(276, 37);
            this.label1462.Name = StringPool.ReadString(123960);
            this.label1462.Size = new Size(34, 20);
            this.label1462.TabIndex = 87;
            this.label1462.Text = StringPool.ReadString(123991);
            // 
            // textBox27
            // 
            this.textBox27.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textBox27.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox27.Location = new Point(61, 459);
            this.textBox27.Name = StringPool.ReadString(16957);
            this.textBox27.RightToLeft = RightToLeft.No;
            this.textBox27.Size = new Size(483, 26);
            this.textBox27.TabIndex = 80;
            this.textBox27.TextAlign = HorizontalAlignment.Right;
            // 
            // textBox2
            // 
            this.textBox2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textBox2.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(210)))));
            this.textBox2.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox2.Location = new Point(313, 32);
            this.textBox2.Name = StringPool.ReadString(16569);
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(231, 26);
            this.textBox2.TabIndex = 90;
            // 
            // textBox436
            // 
            this.textBox436.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textBox436.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(210)))));
            this.textBox436.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox436.Location = new Point(313, 61);
            this.textBox436.Name = StringPool.ReadString(438);
            this.textBox436.ReadOnly = true;
            this.textBox436.Size = new Size(231, 26);
            this.textBox436.TabIndex = 94;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textBox1.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(210)))));
            this.textBox1.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new Point(68, 3);
            this.textBox1.Name = StringPool.ReadString(16645);
            this.textBox1.ReadOnly = true;
            this.textBox1.RightToLeft = RightToLeft.No;
            this.textBox1.Size = new Size(476, 26);
            this.textBox1.TabIndex = 88;
            // 
            // label828
            // 
            this.label828.AutoSize = true;
            this.label828.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label828.ForeColor = Color.Black;
            this.label828.Location = new Point(0, 105);
            this.label828.Name = StringPool.ReadString(3934);
            this.label828.Size = new Size(76, 20);
            this.label828.TabIndex = 74;
            this.label828.Text = StringPool.ReadString(21449);
            this.toolTip1.SetToolTip(this.label828, StringPool.ReadString(17067));
            // 
            // label1489
            // 
            this.label1489.AutoSize = true;
            this.label1489.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1489.ForeColor = Color.Black;
            this.label1489.Location = new Point(-2, 37);
            this.label1489.Name = StringPool.ReadString(123911);
            this.label1489.Size = new Size(69, 20);
            this.label1489.TabIndex = 86;
            this.label1489.Text = StringPool.ReadString(123932);
            // 
            // label787
            // 
            this.label787.AutoSize = true;
            this.label787.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label787.ForeColor = Color.Black;
            this.label787.Location = new Point(273, 66);
            this.label787.Name = StringPool.ReadString(123816);
            this.label787.Size = new Size(44, 20);
            this.label787.TabIndex = 92;
            this.label787.Text = StringPool.ReadString(123837);
            // 
            // dataGridView7
            // 
            this.dataGridView7.AllowUserToAddRows = false;
            this.dataGridView7.AllowUserToDeleteRows = false;
            this.dataGridView7.AllowUserToResizeRows = false;
            this.dataGridView7.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dataGridView7.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView7.BackgroundColor = Color.White;
            this.dataGridView7.BorderStyle = BorderStyle.Fixed3D;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font(StringPool.ReadString(14), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dataGridView7.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView7.ColumnHeadersHeight = 25;
            this.dataGridView7.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView7.ContextMenuStrip = this.contextMenuStrip32;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = SystemColors.Window;
            dataGridViewCellStyle5.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.False;
            this.dataGridView7.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView7.Location = new Point(1, 134);
            this.dataGridView7.MultiSelect = false;
            this.dataGridView7.Name = StringPool.ReadString(994);
            this.dataGridView7.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = SystemColors.Control;
            dataGridViewCellStyle6.Font = new Font(StringPool.ReadString(14), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
            this.dataGridView7.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridView7.RowHeadersVisible = false;
            this.dataGridView7.RowHeadersWidth = 45;
            this.dataGridView7.RowTemplate.Height = 24;
            this.dataGridView7.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView7.Size = new Size(543, 319);
            this.dataGridView7.TabIndex = 7;
            this.dataGridView7.CellClick += new DataGridViewCellEventHandler(this.dataGridView7_CellClick);
            this.dataGridView7.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView7_CellDoubleClick);
            this.dataGridView7.CellMouseDown += new DataGridViewCellMouseEventHandler(this.dataGridView7_CellMouseDown);
            // 
            // contextMenuStrip32
            // 
            this.contextMenuStrip32.Items.AddRange(new ToolStripItem[] {
            this.traToolStripMenuItem});
            this.contextMenuStrip32.Name = StringPool.ReadString(7039);
            this.contextMenuStrip32.Size = new Size(104, 30);
            this.contextMenuStrip32.Closing += new ToolStripDropDownClosingEventHandler(this.contextMenuStrip32_Closing);
            this.contextMenuStrip32.Opening += new CancelEventHandler(this.contextMenuStrip32_Opening);
            // 
            // traToolStripMenuItem
            // 
            this.traToolStripMenuItem.Font = new Font(StringPool.ReadString(7074), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.traToolStripMenuItem.Image = ImageResources.Delete;
            this.traToolStripMenuItem.Name = StringPool.ReadString(7091);
            this.traToolStripMenuItem.Size = new Size(103, 26);
            this.traToolStripMenuItem.Text = StringPool.ReadString(7128);
            this.traToolStripMenuItem.Click += new EventHandler(this.traToolStripMenuItem_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = Color.Black;
            this.label3.Location = new Point(-3, 463);
            this.label3.Name = StringPool.ReadString(463);
            this.label3.Size = new Size(64, 20);
            this.label3.TabIndex = 79;
            this.label3.Text = StringPool.ReadString(8257);
            // 
            // label150
            // 
            this.label150.AutoSize = true;
            this.label150.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label150.ForeColor = Color.Black;
            this.label150.Location = new Point(-3, 9);
            this.label150.Name = StringPool.ReadString(123871);
            this.label150.Size = new Size(70, 20);
            this.label150.TabIndex = 85;
            this.label150.Text = StringPool.ReadString(123894);
            // 
            // textBox3
            // 
            this.textBox3.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(210)))));
            this.textBox3.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox3.Location = new Point(68, 32);
            this.textBox3.Name = StringPool.ReadString(16612);
            this.textBox3.ReadOnly = true;
            this.textBox3.RightToLeft = RightToLeft.No;
            this.textBox3.Size = new Size(208, 26);
            this.textBox3.TabIndex = 89;
            // 
            // textBox427
            // 
            this.textBox427.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox427.Location = new Point(79, 101);
            this.textBox427.Name = StringPool.ReadString(17028);
            this.textBox427.RightToLeft = RightToLeft.No;
            this.textBox427.Size = new Size(105, 26);
            this.textBox427.TabIndex = 77;
            this.textBox427.TextAlign = HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.textBox427, StringPool.ReadString(17067));
            this.textBox427.TextChanged += new EventHandler(this.textBox427_TextChanged);
            this.textBox427.KeyDown += new KeyEventHandler(this.textBox427_KeyDown);
            this.textBox427.KeyPress += new KeyPressEventHandler(this.textBox427_KeyPress);
            // 
            // panel3
            // 
            this.panel3.BackColor = SystemColors.Control;
            this.panel3.Controls.Add(this.splitContainer1);
            this.panel3.Location = new Point(5, 34);
            this.panel3.Name = StringPool.ReadString(728);
            this.panel3.Size = new Size(975, 572);
            this.panel3.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel4.BackColor = SystemColors.MenuHighlight;
            this.panel4.Controls.Add(this.button214);
            this.panel4.Controls.Add(this.pictureBox1);
            this.panel4.Controls.Add(this.label7);
            this.panel4.Location = new Point(1, 1);
            this.panel4.Name = StringPool.ReadString(1129);
            this.panel4.Size = new Size(982, 35);
            this.panel4.TabIndex = 76;
            this.panel4.MouseDown += new MouseEventHandler(this.panel4_MouseDown);
            // 
            // button214
            // 
            this.button214.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.button214.BackColor = Color.Maroon;
            this.button214.BackgroundImage = ImageResources.window_close;
            this.button214.BackgroundImageLayout = ImageLayout.Center;
            this.button214.Cursor = Cursors.Hand;
            this.button214.FlatAppearance.BorderSize = 0;
            this.button214.FlatAppearance.MouseOverBackColor = Color.Maroon;
            this.button214.FlatStyle = FlatStyle.Flat;
            this.button214.Location = new Point(952, 0);
            this.button214.Name = StringPool.ReadString(1161);
            this.button214.Size = new Size(30, 30);
            this.button214.TabIndex = 57;
            this.button214.UseVisualStyleBackColor = false;
            this.button214.Click += new EventHandler(this.button211_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ImageResources.BanHangPro;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox1.Location = new Point(7, 10);
            this.pictureBox1.Name = StringPool.ReadString(1203);
            this.pictureBox1.Size = new Size(16, 16);
            this.pictureBox1.TabIndex = 54;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new MouseEventHandler(this.panel4_MouseDown);
            // 
            // label7
            // 
            this.label7.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label7.Font = new Font(StringPool.ReadString(14), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = Color.Black;
            this.label7.Location = new Point(25, 6);
            this.label7.Name = StringPool.ReadString(1226);
            this.label7.Size = new Size(915, 24);
            this.label7.TabIndex = 56;
            this.label7.Text = StringPool.ReadString(100093);
            this.label7.TextAlign = ContentAlignment.MiddleCenter;
            this.label7.MouseDown += new MouseEventHandler(this.panel4_MouseDown);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.ReshowDelay = 100;
            // 
            // TraHang
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.MenuHighlight;
            this.ClientSize = new Size(984, 610);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject(StringPool.ReadString(1319))));
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = StringPool.ReadString(145682);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = StringPool.ReadString(100093);
            this.Load += new EventHandler(this.TraHang_Load);
            this.Paint += new PaintEventHandler(this.TraHang_Paint);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView7)).EndInit();
            this.contextMenuStrip32.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Resets Form1.bool_ok before showing the modal ThongBao dialog and returns whatever the
        /// flag holds once it closes. The reset stops a true left over from an earlier dialog being
        /// returned.
        /// </summary>
        private bool ShowMessage(string line1, string line2, string line3, string line4, string line5, string line6, string title, int width, int height, bool confirm)
        {
            Form1.bool_ok = false;
            ThongBao thongBao = new ThongBao(line1, line2, line3, line4, line5, line6, title, width, height, confirm);
            thongBao.ShowDialog();
            return Form1.bool_ok;
        }

        /// <summary>
        /// Adds group separators only when the text is longer than three characters; for example
        /// "12500" becomes "12,500" under a comma-grouping culture. Text that decimal.Parse rejects
        /// comes back unchanged.
        /// </summary>
        private string FormatNumber(string value)
        {
            try
            {
                if (value.Length > 3)
                {
                    value = String.Format("{0:#,###,###,###}", decimal.Parse(value));
                }
            }
            catch { }
            return value;
        }

        /// <summary>
        /// Fills the header boxes, dataGridView1 and dt_b from the invoice named by str_madon. It
        /// then subtracts the quantities of every earlier return record (Loai '5') that points at
        /// this invoice. Any exception ends loading silently with whatever rows were already added.
        /// </summary>
        private void LoadInvoice()
        {
            try
            {
                // Starts the search table empty so the rows added below are the only ones
                // FilterItems can show.
                dt_b.Rows.Clear();

                switch (so_hd)
                {
                    case 0:
                        // For a sales invoice in the "THUCAN" mode, the customer fields are hidden
                        // and the remaining fields and the return grid move up to use the freed
                        // space.
                        switch (Form1.str_quanlybanhang == "THUCAN")
                        {
                            case true:
                                label150.Hide();
                                label1489.Hide();
                                label1462.Hide();
                                textBox1.Hide();
                                textBox3.Hide();
                                textBox2.Hide();
                                label2016.Location = new Point(-1, 8);
                                label787.Location = new Point(274, 8);
                                textBox441.Location = new Point(69, 3);
                                textBox436.Location = new Point(314, 3);
                                label828.Location = new Point(0, 47);
                                label4.Location = new Point(186, 48);
                                textBox427.Location = new Point(79, 43);
                                textBox425.Location = new Point(254, 44);
                                button213.Location = new Point(379, 43);
                                dataGridView7.Location = new Point(1, 77);
                                dataGridView7.Size = new Size(543, 376);
                                break;
                        }

                        // Rows[0] throws when no invoice matches, and the outer catch then leaves
                        // the form empty.
                        dt_ban = dataAccess.QueryTable("select * from BangHoaDon where Ma='" + str_madon + "'");
                        // Column 6 of the invoice row is used as the customer key and is also
                        // shown in textBox3.
                        str_noidung = "select Ten,DiaChi,DienThoai from KhachHang where Ma=" + dt_ban.Rows[0][6].ToString();
                        break;

                    case 1:

                        dt_ban = dataAccess.QueryTable("select * from BangHoaDon_NhapHang where Ma='" + str_madon + "'");
                        str_noidung = "select Ten,DiaChi,DienThoai from KhachHang_NhapHang where Ma=" + dt_ban.Rows[0][6].ToString();
                        break;

                }

                DataTable dt_s = new DataTable();

                dt_s = dataAccess.QueryTable(str_noidung);
                textBox1.Text = dt_s.Rows[0][0].ToString();
                textBox2.Text = dt_s.Rows[0][2].ToString();
                // Column 7 is converted to a date and shown as day/month/year.
                textBox441.Text = string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(dt_ban.Rows[0][7].ToString()));
                textBox436.Text = str_madon;
                textBox3.Text = dt_ban.Rows[0][6].ToString();
                // Column 10 goes into textBox27; button212_Click checks this text before allowing
                // checkout, and Checkout writes it back escaped.
                textBox27.Text = dt_ban.Rows[0][10].ToString();

                // Column 8 holds every line of the invoice joined with "---->".
                arr_hdb = dt_ban.Rows[0][8].ToString().Split(new string[] { "---->" }, StringSplitOptions.None);

                // Each item takes seven fields and the first of them is skipped. For example, a
                // 14-field string gives i = 0 and i = 7, which read fields 1–5 and 8–12. A count
                // that is not a multiple of seven makes an index run past the end, and the outer
                // catch stops the load there.
                for (int i = 0; i < arr_hdb.Length; i += 7)
                {

                    str_mh = arr_hdb[i + 1].ToString();
                    str_tenhang = arr_hdb[i + 2].ToString();
                    // Commas are stripped so the Convert calls below see plain numbers.
                    str_gia = arr_hdb[i + 3].ToString().Replace(",", "");

                    str_sl = arr_hdb[i + 4].ToString().Replace(",", "");

                    str_ck = arr_hdb[i + 5].ToString().Replace(",", "");
                    try
                    {
                        // A value that does not convert leaves the product at 0 instead of
                        // aborting the line.
                        thanhtien = Convert.ToDouble(str_gia) * Convert.ToInt64(str_sl);
                    }

                    catch
                    {
                        thanhtien = 0;
                    }
                    try
                    {
                        // The value at position i+3 becomes grid column 2 and dt_b column 2. It is
                        // the quantity that CheckQuantity limits returns to and that earlier
                        // returns subtract from.
                        str_gia = FormatDecimal(str_gia);

                    }
                    catch { }
                    try
                    {
                        str_sl = FormatNumber(str_sl);

                    }
                    catch { }
                    try
                    {
                        str_thanhtien = FormatNumber(thanhtien.ToString());

                    }
                    catch { }

                    // The grid and dt_b get their rows in the same order, so grid row k matches
                    // dt_b row k; the subtraction loop below relies on that to update both by one
                    // index.
                    dataGridView1.Rows.Add(str_mh, str_tenhang, str_gia, str_sl, str_ck);
                    dt_b.Rows.Add(str_mh, str_tenhang, str_gia, EscapeString(str_mh).ToLower(), str_sl, str_ck);
                }


                // Loads the item strings of every earlier return record that points at this
                // invoice, from the table matching so_hd.
                switch (so_hd == 0)
                {
                    case true:
                        dt_ban = dataAccess.QueryTable("select HangHoa from BangHoaDon where ThanhToan='" + str_madon + "' and Loai='5'");
                        break;

                }

                switch (so_hd == 1)
                {
                    case true:
                        dt_ban = dataAccess.QueryTable("select HangHoa from BangHoaDon_NhapHang where ThanhToan='" + str_madon + "' and Loai='5'");
                        break;

                }

                try
                {


                    // An earlier return lists items in the same seven-field layout, with its
                    // returned quantity at position j+3.
                    for (int i = 0; i < dt_ban.Rows.Count; i++)
                    {

                        arr_hdb = dt_ban.Rows[i][0].ToString().Split(new string[] { "---->" }, StringSplitOptions.None);

                        for (int j = 0; j < arr_hdb.Length; j += 7)
                        {

                            str_mh = arr_hdb[j + 1].ToString();

                            str_gia = arr_hdb[j + 3].ToString().Replace(",", "");

                            for (int k = 0; k < dt_b.Rows.Count; k++)
                            {
                                // Only the first line with the same item code is reduced, and the
                                // break moves on to the next item of the return.
                                if (str_mh == dt_b.Rows[k][0].ToString())
                                {
                                    // Worked example: an invoice line of 10 with earlier returns
                                    // of 3 and 2 is reduced to 7 and then to 5, so at most 5 more
                                    // can be returned.
                                    tt = Convert.ToDouble(dt_b.Rows[k][2].ToString().Replace(",", "")) - Convert.ToDouble(str_gia.Replace(",", ""));
                                    dataGridView1.Rows[k].Cells[2].Value = FormatDecimal(tt.ToString());
                                    dt_b.Rows[k][2] = FormatDecimal(tt.ToString());
                                    break;
                                }
                            }

                        }

                    }
                }
                catch { }

            }
            catch { }

            // Leaves no row selected, so AddReturnItem does not treat a row as chosen until the
            // user picks one.
            try
            {
                dataGridView1.ClearSelection();
                dataGridView1.CurrentRow.Selected = false;
            }
            catch { }
        }

        /// <summary>
        /// On a key-down message (0x100, WM_KEYDOWN), Ctrl+L runs the same path as the save button
        /// and Ctrl+T moves focus to the search box. Both are reported as handled; every other key
        /// returns false.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {


            switch (msg.Msg)
            {
                case 0x100:
                    switch (keyData == (Keys.L | Keys.Control))
                    {
                        case true:
                            button212_Click(this, EventArgs.Empty);
                            return true;
                    }

                    switch (keyData == (Keys.T | Keys.Control))
                    {
                        case true:
                            textBox429.Focus();
                            return true;
                    }

                    break;
            }

            return false;
        }


        /// <summary>
        /// Column setup has to come first, because LoadInvoice adds rows by position and both grids
        /// need their columns to exist.
        /// </summary>
        private void TraHang_Load(object sender, EventArgs e)
        {
            // The column names are only labels; LoadInvoice and FilterItems use the columns by
            // index 0–5.
            dt_b.Columns.Add("stt");
            dt_b.Columns.Add("mh");
            dt_b.Columns.Add("tenhang");
            dt_b.Columns.Add("timkiem");
            dt_b.Columns.Add("tt");
            dt_b.Columns.Add("tong");

            // Only columns 0 and 2 of dataGridView1 stay visible: the item code and the remaining
            // returnable quantity. Columns 3 and 4 are hidden but still read by the click and key
            // handlers.
            dataGridView1.Columns.Add("mahang", "Mã hàng");
            dataGridView1.Columns.Add("stt", "stt");
            dataGridView1.Columns.Add("tenhang", "Tên hàng");
            dataGridView1.Columns.Add("soluong", "Số lượng");
            dataGridView1.Columns.Add("tongtien", "Tổng tiền");

            dataGridView1.Columns[2].FillWeight = 30;
            dataGridView1.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dataGridView1.Columns[1].Visible = false;
            dataGridView1.Columns[3].Visible = false;
            dataGridView1.Columns[4].Visible = false;


            // dataGridView7 holds the pending return: column 0 code, 1 name (hidden), 2 count, 3
            // price, 4 line total, 5 a value carried from the source line (hidden). Checkout
            // serialises columns 0, 1, 2, 3 and 5.
            dataGridView7.Columns.Add("mahanghoa", "Mã hàng hóa");
            dataGridView7.Columns.Add("stt", "stt");
            dataGridView7.Columns.Add("tenhanghoa", "Tên hàng hóa");
            dataGridView7.Columns.Add("cot4", "Số lượng");
            dataGridView7.Columns.Add("cot5", "Tổng tiền");
            dataGridView7.Columns.Add("cot10", "Lý do");

            dataGridView7.Columns[1].Visible = false;
            dataGridView7.Columns[5].Visible = false;
            dataGridView7.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView7.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView7.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView7.Columns[0].FillWeight = 200;
            dataGridView7.Columns[2].FillWeight = 50;

            // The connection is open only around LoadInvoice, which queries several times in a
            // row.
            dataAccess.OpenConnection();

            LoadInvoice();

            dataAccess.CloseConnection();

            try
            {
                dataGridView7.ClearSelection();
                dataGridView7.CurrentRow.Selected = false;

            }
            catch { }

            try
            {
                dataGridView7.ClearSelection();
                dataGridView7.CurrentRow.Selected = false;
            }
            catch { }

        }

        /// <summary>
        /// Also wired to the title-bar close button, so both just close the form without saving.
        /// </summary>
        private void button211_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Copies the hidden column 3 of the clicked line into textBox425. The CellClick that comes
        /// before a double-click means dataGridView1_CellDoubleClick sees this value. Clearing the
        /// dataGridView7 selection makes AddReturnItem take its item from dataGridView1.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                textBox425.Text = FormatNumber(dataGridView1.CurrentRow.Cells[3].Value.ToString());
                dataGridView7.ClearSelection();
                dataGridView7.CurrentRow.Selected = false;
            }
            catch { }
        }

        /// <summary>
        /// Text containing "." is shown with at most one decimal digit, so "1234.56" becomes
        /// "1,234.6". Otherwise leading zeros are stripped and groups are added past three digits,
        /// so "0012345" becomes "12,345".
        /// </summary>
        private string FormatDecimal(string value)
        {
            switch (value.Contains("."))
            {
                case true:
                    value = String.Format("{0:#,###,###,###.#}", double.Parse(value));
                    break;
                default:
                    try
                    {

                        // Strips zeros one at a time but keeps the last character, so "000"
                        // becomes "0". Empty text throws on value[0] and is returned as is by the
                        // catch.
                        while (value[0] == '0' && value.Length > 1)
                        {
                            value = value.Remove(0, 1);
                        }

                        switch (value.Length > 3)
                        {
                            case true:
                                value = String.Format("{0:#,###}", decimal.Parse(value));
                                break;
                        }
                    }
                    catch { }
                    break;
            }

            return value;
        }

        /// <summary>
        /// Adds one unit of the double-clicked line to the pending return, or creates the return
        /// row with a count of 1. The price comes from textBox425, which the preceding CellClick
        /// filled.
        /// </summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || dataGridView1.CurrentRow == null)
            {
                return;
            }
            // Starts from 0 so that an item not yet in dataGridView7 ends up with a count of 1
            // after the increment.
            tt = 0;
            try
            {

                for (int i = 0; i < dataGridView7.Rows.Count; i++)
                {
                    if (dataGridView7.Rows[i].Cells[0].Value.ToString() == dataGridView1.CurrentRow.Cells[0].Value.ToString())
                    {
                        tt = Convert.ToDouble(dataGridView7.Rows[i].Cells[2].Value.ToString().Replace(",", ""));
                        break;
                    }
                }

            }
            catch { }

            tt++;

            // Example: with 5 returnable and 5 already pending, tt becomes 6 and the addition is
            // refused with a message.
            switch (CheckQuantity(dataGridView1.CurrentRow.Cells[0].Value.ToString(), tt))
            {
                case false:
                    ShowMessage("Số lượng trả không thể lớn hơn số lượng khi bán !", "", "", "", "", "", "VƯỢT QUÁ SỐ LƯỢNG", 400, 147, false);
                    return;

            }

            try
            {

                // Line total is the new count times the price box; for example, 3 × 10,000 gives
                // 30000.
                lo = tt * Convert.ToDouble(textBox425.Text.Replace(",", ""));
            }

            catch { }

            // Updates the existing return row for the item code if there is one, and adds a new
            // row otherwise, so each code appears at most once.
            bool_kt = false;
            for (int i = 0; i < dataGridView7.Rows.Count; i++)
            {
                if (dataGridView7.Rows[i].Cells[0].Value.ToString() == dataGridView1.CurrentRow.Cells[0].Value.ToString())
                {
                    bool_kt = true;
                    dataGridView7.Rows[i].Cells[2].Value = FormatDecimal(tt.ToString());
                    dataGridView7.Rows[i].Cells[3].Value = textBox425.Text;
                    dataGridView7.Rows[i].Cells[4].Value = FormatNumber(lo.ToString());
                    break;
                }

            }

            switch (bool_kt)
            {
                case false:

                    // A new row takes the name from source column 1, the price without commas and
                    // source column 4 into the hidden column 5.
                    dataGridView7.Rows.Add(dataGridView1.CurrentRow.Cells[0].Value.ToString(), dataGridView1.CurrentRow.Cells[1].Value.ToString(), FormatDecimal(tt.ToString()), textBox425.Text.Replace(",", ""), FormatNumber(lo.ToString()), dataGridView1.CurrentRow.Cells[4].Value.ToString());
                    break;
            }

            try
            {

                dataGridView7.ClearSelection();


                dataGridView7.CurrentRow.Selected = false;
            }
            catch { }

            try
            {

                dataGridView1.ClearSelection();


                dataGridView1.CurrentRow.Selected = false;
            }
            catch { }

            // Clearing both boxes fires FormatTextBox, which returns early through its catch on
            // empty text.
            textBox427.Text = "";
            textBox425.Text = "";


            UpdateTotal();

        }

        /// <summary>
        /// Sums column 4 of every return row after removing commas. For example, "30,000" and
        /// "12,500" give 42500, shown as "42,500".
        /// </summary>
        private void UpdateTotal()
        {
            lo = 0;
            for (int i = 0; i < dataGridView7.Rows.Count; i++)
            {

                lo = lo + Convert.ToDouble(dataGridView7.Rows[i].Cells[4].Value.ToString().Replace(",", ""));

            }
            textBox437.Text = FormatNumber(lo.ToString());
        }

        /// <summary>
        /// Returns false as soon as a dataGridView1 row with this code has a column 2 value below
        /// the requested count. A code that matches no row returns true.
        /// </summary>
        private bool CheckQuantity(string mahang, double soluong)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                if (mahang == dataGridView1.Rows[i].Cells[0].Value.ToString())
                {
                    if (soluong > Convert.ToDouble(dataGridView1.Rows[i].Cells[2].Value.ToString()))
                    {
                        return false;
                    }
                }
            }

            return true;

        }

        /// <summary>
        /// Adds or updates a return line from the two input boxes. A selected row in dataGridView7
        /// (editing) wins over a selected row in dataGridView1 (new line).
        /// </summary>
        private void AddReturnItem()
        {

            str_nhap = "";
            try
            {

                // CurrentRow is null when the grid is empty, and the catch leaves str_nhap empty.
                switch (dataGridView7.CurrentRow.Selected)
                {
                    case true:

                        str_nhap = dataGridView7.CurrentRow.Cells[0].Value.ToString();

                        break;
                }
            }
            catch { }

            switch (str_nhap == "")
            {
                case true:

                    try
                    {
                        // Only a new line from dataGridView1 refreshes the name and the column 4
                        // value. An item taken from dataGridView7 already has a row, so the update
                        // branch runs and those values are not needed.
                        switch (dataGridView1.CurrentRow.Selected)
                        {
                            case true:
                                str_nhap = dataGridView1.CurrentRow.Cells[0].Value.ToString();
                                str_tenhang = dataGridView1.CurrentRow.Cells[1].Value.ToString();
                                str_ck = dataGridView1.CurrentRow.Cells[4].Value.ToString();
                                break;
                        }

                    }
                    catch
                    {

                    }
                    break;
            }


            switch (str_nhap == "")
            {
                case true:
                    ShowMessage("Chọn mặt hàng muốn trả !", "", "", "", "", "", "VƯỢT QUÁ SỐ LƯỢNG", 250, 147, false);

                    return;
            }

            // Rejects an empty quantity and the exact text "0", and focuses the box so the user
            // can retype it.
            switch (textBox427.Text == "0" || textBox427.Text == "")
            {
                case true:
                    ShowMessage("Số lượng không được để 0 !", "", "", "", "", "", "VƯỢT QUÁ SỐ LƯỢNG", 250, 147, false);
                    textBox427.Focus();
                    return;
            }

            switch (textBox425.Text == "")
            {
                case true:

                    ShowMessage("Nhập giá !", "", "", "", "", "", "VƯỢT QUÁ SỐ LƯỢNG", 250, 147, false);
                    textBox425.Focus();

                    return;
            }

            // Commas are stripped because FormatTextBox may already have grouped the quantity.
            switch (CheckQuantity(str_nhap, Convert.ToDouble(textBox427.Text.Replace(",", ""))))
            {
                case false:
                    ShowMessage("Số lượng trả không thể lớn hơn số lượng khi bán !", "", "", "", "", "", "VƯỢT QUÁ SỐ LƯỢNG", 400, 147, false);
                    return;
            }

            try
            {

                // Example: quantity "2" and price "12,500" give 25000 before formatting.
                lo = Convert.ToDouble(textBox427.Text.Replace(",", "")) * Convert.ToDouble(textBox425.Text.Replace(",", ""));
            }

            catch { }

            // As in the double-click path, the item code is unique in dataGridView7, so an
            // existing row is overwritten rather than duplicated.
            bool_kt = false;
            for (int i = 0; i < dataGridView7.Rows.Count; i++)
            {
                if (dataGridView7.Rows[i].Cells[0].Value.ToString() == str_nhap)
                {
                    bool_kt = true;
                    dataGridView7.Rows[i].Cells[2].Value = textBox427.Text;
                    dataGridView7.Rows[i].Cells[3].Value = textBox425.Text;
                    dataGridView7.Rows[i].Cells[4].Value = FormatNumber(lo.ToString());
                    break;
                }

            }

            switch (bool_kt)
            {
                case false:

                    dataGridView7.Rows.Add(str_nhap, str_tenhang, textBox427.Text, textBox425.Text, FormatNumber(lo.ToString()), str_ck);
                    break;
            }

            try
            {

                dataGridView7.ClearSelection();

                dataGridView7.CurrentRow.Selected = false;

            }
            catch { }

            try
            {

                dataGridView1.ClearSelection();

                dataGridView1.CurrentRow.Selected = false;
            }
            catch { }


            // Resets the inputs, recomputes the total and sends focus back to the search box ready
            // for the next item.
            textBox427.Text = "";
            textBox425.Text = "";


            UpdateTotal();

            textBox429.Focus();
            textBox429.SelectAll();
        }

        private void button213_Click(object sender, EventArgs e)
        {
            AddReturnItem();
        }

        /// <summary>
        /// Loads the clicked return row's count and price into the input boxes for editing.
        /// Clearing the dataGridView1 selection makes AddReturnItem edit this row.
        /// </summary>
        private void dataGridView7_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                dataGridView1.ClearSelection();
                dataGridView1.CurrentRow.Selected = false;
            }
            catch { }
            if (dataGridView7.CurrentRow == null)
            {
                return;
            }
            textBox427.Text = dataGridView7.CurrentRow.Cells[2].Value.ToString();
            textBox425.Text = dataGridView7.CurrentRow.Cells[3].Value.ToString();
        }

        /// <summary>
        /// A right click selects the row under the mouse, so the context menu's Opening check and
        /// the remove command act on that row. The header row index -1 throws and is ignored.
        /// </summary>
        private void dataGridView7_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                switch (e.Button == MouseButtons.Right)
                {
                    case true:

                        dataGridView7.CurrentCell = dataGridView7.Rows[e.RowIndex].Cells[e.ColumnIndex];
                        dataGridView7.Rows[e.RowIndex].Selected = true;

                        dataGridView7.Focus();
                        break;
                }

            }
            catch { }
        }

        /// <summary>
        /// The menu only opens when the current return row is selected; an empty grid or no
        /// selection cancels it.
        /// </summary>
        private void contextMenuStrip32_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                switch (dataGridView7.CurrentRow.Selected)
                {
                    case true:

                        break;
                    default:

                        e.Cancel = true;
                        break;
                }

            }
            catch
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clears the selection when the menu closes. CurrentRow stays where it is, because
        /// clearing the selection does not move the current cell.
        /// </summary>
        private void contextMenuStrip32_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                dataGridView7.ClearSelection();
                dataGridView7.CurrentRow.Selected = false;
            }
            catch { }
        }

        /// <summary>
        /// Removes the current return row and recomputes the total.
        /// </summary>
        private void traToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView7.Rows.RemoveAt(dataGridView7.CurrentRow.Index);
            UpdateTotal();
        }

        private void textBox427_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode == Keys.Enter)
            {
                case true:
                    AddReturnItem();
                    break;
            }
        }

        private void textBox427_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberKeyPress(sender, e);
        }

        private void textBox427_TextChanged(object sender, EventArgs e)
        {
            FormatTextBox(textBox427);
        }

        /// <summary>
        /// Filters keystrokes for the quantity and price boxes. A key is allowed when its
        /// character, alone, parses as a double.
        /// </summary>
        private void NumberKeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            double so = 0;
            string c = e.KeyChar.ToString();
            // ASCII 3, 8, 22 and 24 are Ctrl+C, Backspace, Ctrl+V and Ctrl+X; they always pass.
            int[] arrKeys = { 3, 8, 22, 24 };
            foreach (int item in arrKeys)
            {
                switch (e.KeyChar.Equals(Convert.ToChar(item)))
                {
                    case true:
                        return;
                }

            }

            // A first dot becomes ".00", which parses and is allowed. Once the text has a dot
            // after position 0, the lone "." fails TryParse and is blocked.
            switch (c == ".")
            {
                case true:

                    switch (textBox.Text.IndexOf(".") <= 0)
                    {
                        case true:
                            c += "00";
                            break;
                    }

                    break;
            }


            e.Handled = !Double.TryParse(c, out so);
        }

        /// <summary>
        /// Reformats a box as the user types and moves the caret to the end. Setting Text inside
        /// TextChanged re-enters this method, and the recursion stops once the text formats to
        /// itself.
        /// </summary>
        private void FormatTextBox(TextBox textBox)
        {
            switch (textBox.Text.Contains("."))
            {
                case true:

                    // Waits while the text ends in a dot or has more than one dot, so "12." can be
                    // typed before its fraction.
                    switch (textBox.Text[textBox.Text.Length - 1] != '.' && textBox.Text.Split('.').Length == 2)
                    {
                        case true:
                            // Only one decimal digit survives: typing a second digit after
                            // "1,234.5" gives "1,234.56", which is redisplayed as "1,234.6".
                            textBox.Text = String.Format("{0:#,###,###,###.#}", double.Parse(textBox.Text));
                            break;
                    }
                    break;


                default:
                    try
                    {

                        while (textBox.Text[0] == '0' && textBox.Text.Length > 1)
                        {
                            textBox.Text = textBox.Text.Remove(0, 1);
                        }

                        switch (textBox.Text.Length > 3)
                        {
                            case true:
                                // decimal.Parse accepts the existing separators, so typing 5 after
                                // "1,234" turns "1,2345" into "12,345".
                                textBox.Text = String.Format("{0:#,###}", decimal.Parse(textBox.Text));
                                break;
                        }

                    }
                    catch { }

                    break;

            }

            // Puts the caret at the end because replacing Text moves it to the start.
            textBox.SelectionStart = textBox.Text.Length;

        }

        /// <summary>
        /// Returns the code for a new return record: the short date with '-' removed, then str_b,
        /// then one more than the highest STT among Loai '5' records in both tables. Other date
        /// separators are left in place.
        /// </summary>
        private string CreateInvoiceCode(bool si)
        {

            string str_ngay = String.Format("{0:dd_MM_yyyy_hh:mm:ss}", DateTime.Now);

            string str_ngay_2 = DateTime.Now.ToShortDateString();
            string str_kh = "";
            string str_b = "thường";

            switch (si)
            {
                case true:
                    str_b = "sỉ";
                    str_kh = "ss";
                    break;
            }

            so_hd_1 = 1;
            string str_code = "";
            try
            {
                str_code = "select MAX(STT) from (select STT from BangHoaDon where Loai='5' union all select STT from BangHoaDon_NhapHang where Loai='5')";
                dt_ban = dataAccess.QueryTable(str_code);

                switch (dt_ban.Rows.Count > 0)
                {
                    case true:
                        // Example: a highest STT of 41 gives so_hd_1 = 42, and the code ends with
                        // str_b followed by 42.
                        so_hd_1 = Convert.ToInt32(dt_ban.Rows[0][0].ToString()) + 1;
                        str_code = str_ngay_2.Replace("-", "") + str_b + so_hd_1;
                        break;
                    default:
                        str_code = str_ngay_2.Replace("-", "") + str_b + "1";
                        break;
                }
            }
            catch
            {
                // When no return record exists yet, MAX yields an empty value that Convert.ToInt32
                // rejects; the code then ends in "1" and so_hd_1 stays 1.
                str_code = str_ngay_2.Replace("-", "") + str_b + "1";
            }



            return str_code;
        }

        /// <summary>
        /// Saves the pending return. The steps are: check against the invoice's two totals, insert
        /// the return record, run one update per returned item, and re-query. The refund record and
        /// payment update are then written only when the difference between those totals covers the
        /// return total.
        /// </summary>
        private void Checkout()
        {
            // Stops before opening a connection when nothing is pending.
            switch (dataGridView7.Rows.Count == 0)
            {
                case true:
                    ShowMessage("Không có hàng hóa nào để thanh toán !", "", "", "", "", "", "Không có hóa đơn", 250, 147, false);
                    textBox429.Focus();

                    return;
            }


            string code = "";
            double lu_ca = 0;

            // From here on, every early return closes the connection before showing its message.
            dataAccess.OpenConnection();

            try
            {
                code = "";
                lu_ca = 0;
                string str_noidung_2 = "";

                string str_ngay_1 = DateTime.Now.ToString("yyyy-MM-dd");
                string str_ngay_2 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Serialises each row's columns 0, 1, 2, 3 and 5 between pooled prefix and suffix
                // strings, in the seven-field layout LoadInvoice reads back. A row whose cell is
                // null throws, and only that row is left out.
                for (int i = 0; i < dataGridView7.RowCount; i++)
                {
                    try
                    {
                        code = code + StringPool.ReadString(82301) + dataGridView7.Rows[i].Cells[0].Value.ToString() + "---->" + dataGridView7.Rows[i].Cells[1].Value.ToString() + "---->" + dataGridView7.Rows[i].Cells[2].Value.ToString() + "---->" + dataGridView7.Rows[i].Cells[3].Value.ToString() + "---->" + dataGridView7.Rows[i].Cells[5].Value.ToString() + StringPool.ReadString(146585);


                    }
                    catch { }

                }

                // Drops the last five characters of the joined string.
                code = code.Remove(code.Length - 5);

                // Both branches build the same insert from different pooled fragments.
                // CreateInvoiceCode(false) is used for sales and CreateInvoiceCode(true) for
                // purchases, and so_hd_1 is read after the call that sets it.
                switch (so_hd == 0)
                {
                    case true:
                        str_noidung_2 = CreateInvoiceCode(false);
                        str_noidung = StringPool.ReadString(82405) + str_noidung_2 + StringPool.ReadString(2848) + textBox437.Text.Replace(",", "") + StringPool.ReadString(2853) + str_ngay_1 + StringPool.ReadString(2858) + Form1.static_str_user + StringPool.ReadString(2848) + so_hd_1 + "," + textBox437.Text.Replace(",", "") + "," + textBox3.Text + StringPool.ReadString(2853) + str_ngay_2 + StringPool.ReadString(2858) + code + StringPool.ReadString(2858) + str_madon + StringPool.ReadString(2858) + EscapeString(textBox27.Text) + StringPool.ReadString(146608) + EscapeString(textBox27.Text) + StringPool.ReadString(1964) + EscapeString(textBox27.Text) + StringPool.ReadString(82483);
                        break;
                    default:
                        str_noidung_2 = CreateInvoiceCode(true);
                        str_noidung = StringPool.ReadString(82767) + str_noidung_2 + StringPool.ReadString(2848) + textBox437.Text.Replace(",", "") + StringPool.ReadString(2853) + str_ngay_1 + StringPool.ReadString(2858) + Form1.static_str_user + StringPool.ReadString(2848) + so_hd_1 + "," + textBox437.Text.Replace(",", "") + "," + textBox3.Text + StringPool.ReadString(2853) + str_ngay_2 + StringPool.ReadString(2858) + code + StringPool.ReadString(2858) + str_madon + StringPool.ReadString(2858) + EscapeString(textBox27.Text) + StringPool.ReadString(146608) + EscapeString(textBox27.Text) + StringPool.ReadString(1964) + EscapeString(textBox27.Text) + StringPool.ReadString(82483);
                        break;

                }

                // Reads two values of the source invoice; when they differ and their difference is
                // below the return total, nothing is written and the user gets a warning.
                dt_ban = dataAccess.QueryTable((so_hd == 0 ? StringPool.ReadString(146623) : StringPool.ReadString(146761)) + str_madon + StringPool.ReadString(1627));
                if (dt_ban.Rows[0][0].ToString() != dt_ban.Rows[0][1].ToString() && Convert.ToDouble(dt_ban.Rows[0][0].ToString()) - Convert.ToDouble(dt_ban.Rows[0][1].ToString()) < Convert.ToDouble(textBox437.Text.Replace(",", "")))
                {
                    dataAccess.CloseConnection();
                    ShowMessage("Sai số lượng trả !", "Vui lòng kiểm tra lại ", "", "", "", "", "CẢNH BÁO", 450, 147, false);
                    return;
                }

                // A false result from the insert aborts before any item update runs.
                bool kt = dataAccess.ExecuteUpdateRepairOnly(str_noidung);

                switch (kt == false)
                {
                    case true:
                        dataAccess.CloseConnection();
                        ShowMessage("Thanh toán thất bại ! Vui lòng kiểm tra lỗi.", "", "", "", "", "", "Không có hóa đơn", 400, 147, false);
                        return;
                    default:
                        break;
                }


                // Each item's count (column 2, commas removed) goes into its own update statement
                // keyed by the item code; the results are not checked.
                for (int i = 0; i < dataGridView7.RowCount; i++)
                {
                    lu_ca = Convert.ToDouble(dataGridView7.Rows[i].Cells[2].Value.ToString().Replace(",", ""));

                    switch (so_hd == 0)
                    {
                        case true:
                            str_noidung = StringPool.ReadString(73819) + lu_ca + StringPool.ReadString(73780) + dataGridView7.Rows[i].Cells[0].Value.ToString() + StringPool.ReadString(1627);

                            break;
                        default:
                            str_noidung = StringPool.ReadString(73689) + lu_ca + StringPool.ReadString(73780) + dataGridView7.Rows[i].Cells[0].Value.ToString() + StringPool.ReadString(1627);
                            break;
                    }

                    dataAccess.ExecuteUpdateRepairOnly(str_noidung);


                }

                // Re-reads the same two values so the comparison below reflects what the item
                // updates changed.
                switch (so_hd == 0)
                {
                    case true:
                        dt_ban = dataAccess.QueryTable(StringPool.ReadString(146623) + str_madon + StringPool.ReadString(1627));
                        break;
                    default:
                        dt_ban = dataAccess.QueryTable(StringPool.ReadString(146761) + str_madon + StringPool.ReadString(1627));
                        break;
                }

                switch (dt_ban.Rows[0][0].ToString() != dt_ban.Rows[0][1].ToString())
                {
                    case true:
                        double chenhlech = 0;
                        try
                        {
                            chenhlech = Convert.ToDouble(dt_ban.Rows[0][0].ToString()) - Convert.ToDouble(dt_ban.Rows[0][1].ToString());
                        }
                        catch { }
                        // Example: values 500000 and 300000 give a difference of 200000, so a
                        // return total of 150000 passes here, and 250000 does not.
                        switch (chenhlech >= Convert.ToDouble(textBox437.Text.Replace(",", "")))
                        {
                            case true:
                                // Generates the refund code and sets so_hd_2 before the insert
                                // text reads it.
                                str_noidung_2 = CreateRefundCode();

                                str_noidung = StringPool.ReadString(82405) + str_noidung_2 + StringPool.ReadString(2848) + textBox437.Text.Replace(",", "") + StringPool.ReadString(2853) + string.Format(StringPool.ReadString(2228), DateTime.Now) + StringPool.ReadString(2858) + Form1.static_str_user + StringPool.ReadString(2848) + so_hd_2 + "," + textBox437.Text.Replace(",", "") + "," + textBox3.Text + StringPool.ReadString(2853) + string.Format(StringPool.ReadString(2865), DateTime.Now) + StringPool.ReadString(2858) + str_madon + StringPool.ReadString(2912);

                                // A purchase invoice replaces the sales insert with its own
                                // fragments; the values are the same.
                                switch (so_hd == 1)
                                {
                                    case true:
                                        str_noidung = StringPool.ReadString(82767) + str_noidung_2 + StringPool.ReadString(2848) + textBox437.Text.Replace(",", "") + StringPool.ReadString(2853) + string.Format(StringPool.ReadString(2228), DateTime.Now) + StringPool.ReadString(2858) + Form1.static_str_user + StringPool.ReadString(2848) + so_hd_2 + "," + textBox437.Text.Replace(",", "") + "," + textBox3.Text + StringPool.ReadString(2853) + string.Format(StringPool.ReadString(2865), DateTime.Now) + StringPool.ReadString(2858) + str_madon + StringPool.ReadString(2912);
                                        break;
                                }

                                bool kt3 = dataAccess.ExecuteUpdateRepairOnly(str_noidung);


                                switch (kt3 == false)
                                {
                                    case true:
                                        dataAccess.CloseConnection();
                                        ShowMessage("Thanh toán thất bại ! Vui lòng kiểm tra lỗi.", "", "", "", "", "", "Không có hóa đơn", 400, 147, false);
                                        return;
                                    default:
                                        break;
                                }


                                str_ngay_2 = String.Format("{0:yyyy-MM-dd HH:mm:ss}", System.DateTime.Now);
                                string str_tomtat = "";
                                // A different pooled fragment is chosen when the return total
                                // equals the difference exactly.
                                string str_loai = StringPool.ReadString(146917);
                                switch (chenhlech == Convert.ToDouble(textBox437.Text.Replace(",", "")))
                                {
                                    case true:
                                        str_loai = StringPool.ReadString(146944);
                                        break;
                                }
                                // The summary joins timestamp, total, user code, user name and
                                // refund code with "---->" and ends with a trailing separator.
                                str_tomtat = str_ngay_2 + "---->" + textBox437.Text.Replace(StringPool.ReadString(1768), "") + "---->" + Form1.static_str_user + "---->" + Form1.static_str_ten_user + "---->" + str_noidung_2 + "---->";


                                // Adds the return total to the source invoice and prefixes the
                                // summary to its ThanhToan text through SQL string concatenation.
                                // The purchase table uses its own fragment.
                                str_noidung = StringPool.ReadString(146971) + textBox437.Text.Replace(",", "") + StringPool.ReadString(74344) + str_tomtat + "' || ThanhToan" + str_loai + StringPool.ReadString(147068) + str_madon + StringPool.ReadString(1627);

                                switch (so_hd == 1)
                                {
                                    case true:
                                        str_noidung = StringPool.ReadString(147113) + textBox437.Text.Replace(",", "") + StringPool.ReadString(74344) + str_tomtat + "' || ThanhToan" + str_loai + StringPool.ReadString(147068) + str_madon + StringPool.ReadString(1627);
                                        break;
                                }

                                dataAccess.ExecuteUpdateRepairOnly(str_noidung);

                                break;
                            default:
                                // The warning does not return, so control continues to the success
                                // path below.
                                ShowMessage("Sai số lượng trả !", "Vui lòng kiểm tra lại ", "", "", "", "", "CẢNH BÁO", 450, 147, false);
                                break;
                        }
                        break;
                }

            }
            catch
            {
                dataAccess.CloseConnection();
                ShowMessage("Thanh toán thất bại ! Vui lòng kiểm tra lỗi.", "", "", "", "", "", "Không có hóa đơn", 400, 147, false);
                return;
            }

            dataAccess.CloseConnection();

            ShowMessage("Thanh toán thành công", "", "", "", "", "", "TỚI BẢNG GIÁ", 300, 147, false);


            // Raises Form1.bool_refresh before closing.
            Form1.bool_refresh = true;
            Close();

        }

        /// <summary>
        /// Returns the refund code: a 12-hour timestamp, then str_kh_2, then one more than the
        /// highest Loai '3' STT. For sales both tables are searched; for purchases only
        /// BangHoaDon_NhapHang, with "m" in the code. so_hd_2 receives the number.
        /// </summary>
        private string CreateRefundCode()
        {
            string str_code_2 = "";

            str_code_2 = "select MAX(STT) from (select STT from BangHoaDon where Loai='3' union all select STT from BangHoaDon_NhapHang where Loai='3')";
            string str_kh_2 = "";

            switch (so_hd == 1)
            {
                case true:
                    str_code_2 = "select MAX(STT) from BangHoaDon_NhapHang where Loai='3'";
                    str_kh_2 = "m";
                    break;
            }

            so_hd_2 = 1;
            // This format contains no '-', so the Replace calls below leave the timestamp as it
            // is.
            string str_code = String.Format("{0:dd_MM_yyyy_hh:mm:ss}", DateTime.Now);
            try
            {

                dt_ban = dataAccess.QueryTable(str_code_2);

                switch (dt_ban.Rows.Count > 0)
                {
                    case true:
                        so_hd_2 = Convert.ToInt32(dt_ban.Rows[0][0].ToString()) + 1;
                        str_code_2 = str_code.Replace("-", "") + str_kh_2 + so_hd_2;
                        break;
                    default:
                        str_code_2 = str_code.Replace("-", "") + str_kh_2 + "1";
                        break;
                }
            }
            catch
            {
                // An empty MAX or a failed query falls back to number 1 while so_hd_2 keeps 1.
                str_code_2 = str_code.Replace("-", "") + str_kh_2 + "1";
            }


            return str_code_2;
        }

        /// <summary>
        /// Runs Checkout only when textBox27 contains no "."; otherwise it shows a message and
        /// focuses that box.
        /// </summary>
        private void button212_Click(object sender, EventArgs e)
        {

            switch (textBox27.Text.Contains("."))
            {
                case true:
                    ShowMessage("Hóa đơn bán hàng sỉ không thể trả lại ! Vui lòng truy cập: Form hóa đơn có nút 'Trả hàng' đằng cuối bảng.", "", "", "", "", "", "HÓA ĐƠN SỈ", 450, 147, false);
                    textBox27.Focus();

                    break;
                default:
                    Checkout();
                    break;
            }
        }

        /// <summary>
        /// Replaces every double quote, single quote and backslash with a space, in a chain of
        /// steps: '"' becomes '\', '\'' becomes '"', and '\' becomes ' '. Each loop pass replaces
        /// all copies of one character. For example, "O'Neil" goes to O"Neil, then O\Neil, then "O
        /// Neil". The loop ends because a space is not in the set.
        /// </summary>
        private string EscapeString(string value)
        {

            var idx = -1;
            char[] escapeCodes = { '"', '\'', '\\' };

            while ((idx = value.IndexOfAny(escapeCodes)) != -1)
            {
                var index = "\"'\\".IndexOf(value[idx]);
                value = value.Replace(value[idx], "\\\" '"[index]);
            }

            return value;
        }

        /// <summary>
        /// Raises the double-clicked return row's count by one, within the CheckQuantity limit. The
        /// price comes from textBox425, which the preceding CellClick loaded from this row.
        /// </summary>
        private void dataGridView7_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            tt = 0;
            try
            {

                for (int i = 0; i < dataGridView7.Rows.Count; i++)
                {
                    if (dataGridView7.Rows[i].Cells[0].Value.ToString() == dataGridView7.CurrentRow.Cells[0].Value.ToString())
                    {
                        tt = Convert.ToDouble(dataGridView7.Rows[i].Cells[2].Value.ToString().Replace(",", ""));
                        break;
                    }

                }

            }
            catch { }

            tt++;

            // Uses the same limit as the left grid, so with 5 returnable a row at 5 cannot grow to
            // 6.
            switch (CheckQuantity(dataGridView7.CurrentRow.Cells[0].Value.ToString(), tt))
            {
                case false:
                    ShowMessage("Số lượng trả không thể lớn hơn số lượng khi bán !", "", "", "", "", "", "VƯỢT QUÁ SỐ LƯỢNG", 400, 147, false);
                    return;

            }

            try
            {

                lo = tt * Convert.ToDouble(textBox425.Text.Replace(",", ""));
            }

            catch { }

            for (int i = 0; i < dataGridView7.Rows.Count; i++)
            {
                if (dataGridView7.Rows[i].Cells[0].Value.ToString() == dataGridView7.CurrentRow.Cells[0].Value.ToString())
                {
                    // The count is formatted with FormatNumber here, while the left-grid
                    // double-click uses FormatDecimal.
                    dataGridView7.Rows[i].Cells[2].Value = FormatNumber(tt.ToString());
                    dataGridView7.Rows[i].Cells[3].Value = textBox425.Text;
                    dataGridView7.Rows[i].Cells[4].Value = FormatNumber(lo.ToString());
                    break;
                }

            }

            try
            {

                dataGridView7.ClearSelection();

                dataGridView7.CurrentRow.Selected = false;

            }
            catch { }

            try
            {

                dataGridView1.ClearSelection();

                dataGridView1.CurrentRow.Selected = false;
            }
            catch { }

            textBox427.Text = "";
            textBox425.Text = "";


            UpdateTotal();
        }

        /// <summary>
        /// Releases the mouse capture and sends a caption press, so dragging the title panel, icon
        /// or title label moves the window.
        /// </summary>
        private void panel4_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }

        /// <summary>
        /// Draws a one-pixel frame because the form has no border of its own.
        /// </summary>
        private void TraHang_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.DimGray, ButtonBorderStyle.Solid);

        }

        /// <summary>
        /// The grey label sits over the search box as a placeholder; clicking it gives the box
        /// focus, and Enter then hides it.
        /// </summary>
        private void label1443_Click(object sender, EventArgs e)
        {
            textBox429.Select();
        }

        private void textBox429_Enter(object sender, EventArgs e)
        {
            label1443.Hide();
        }

        /// <summary>
        /// Rebuilds dataGridView1 from dt_b, keeping rows whose search column contains the escaped,
        /// lowercased query. An empty query matches every row. Only the item code is searched,
        /// because column 3 holds only the code.
        /// </summary>
        private void FilterItems()
        {
            dataGridView1.Rows.Clear();

            for (int i = 0; i < dt_b.Rows.Count; i++)
            {

                switch (dt_b.Rows[i][3].ToString().Contains(EscapeString(textBox429.Text).ToLower()))
                {
                    case true:
                        // Copies dt_b columns 0, 1, 2, 4 and 5 back into grid columns 0–4,
                        // skipping the search column.
                        dataGridView1.Rows.Add(dt_b.Rows[i][0].ToString(), dt_b.Rows[i][1].ToString(), dt_b.Rows[i][2].ToString(), dt_b.Rows[i][4].ToString(), dt_b.Rows[i][5].ToString());
                        break;
                }
            }

            try
            {
                dataGridView1.ClearSelection();
                dataGridView1.CurrentRow.Selected = false;

            }
            catch { }
        }

        /// <summary>
        /// Down moves focus into the grid with the first row selected, and does nothing on an empty
        /// grid. Enter re-runs the filter.
        /// </summary>
        private void textBox429_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode == Keys.Down)
            {
                case true:
                    try
                    {
                        dataGridView1.Focus();
                        dataGridView1.Rows[0].Selected = true;
                    }
                    catch { }
                    break;

                default:
                    switch (e.KeyCode == Keys.Enter)
                    {
                        case true:
                            FilterItems();
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the placeholder again only when the user leaves the box empty.
        /// </summary>
        private void textBox429_Leave(object sender, EventArgs e)
        {
            switch (textBox429.Text == "")
            {
                case true:
                    label1443.Show();
                    break;
            }
        }

        /// <summary>
        /// Filters on every keystroke.
        /// </summary>
        private void textBox429_TextChanged(object sender, EventArgs e)
        {
            FilterItems();
        }

        /// <summary>
        /// Enter on a line prepares it for AddReturnItem: the quantity box is set to "0" and
        /// selected, and the price box gets column 3.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {

            switch (e.KeyCode == Keys.Enter)
            {

                case true:

                    try
                    {
                        switch (dataGridView1.CurrentRow.Cells[0].Value.ToString() == "")
                        {
                            case true:
                                return;
                            default:
                                // Suppressing the key stops the grid from also moving to the next
                                // row, so the selected row stays the one AddReturnItem reads.
                                e.SuppressKeyPress = true;

                                textBox427.Text = "0";
                                textBox425.Text = dataGridView1.CurrentRow.Cells[3].Value.ToString();

                                textBox427.Focus();

                                textBox427.SelectAll();

                                break;
                        }
                    }
                    catch { }
                    try
                    {
                        // Clearing dataGridView7's selection makes the source row in dataGridView1
                        // the one AddReturnItem uses.
                        dataGridView7.ClearSelection();
                        dataGridView7.CurrentRow.Selected = false;
                    }
                    catch { }
                    break;
            }


        }

        /// <summary>
        /// Keeps the search box as wide as the code column, minus two pixels.
        /// </summary>
        private void dataGridView1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            textBox429.Width = dataGridView1.Columns[0].Width - 2;
        }

        /// <summary>
        /// Enter in the price box adds or updates the line, the same as the add button.
        /// </summary>
        private void textBox425_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode == Keys.Enter)
            {
                case true:
                    AddReturnItem();
                    break;
            }
        }

        /// <summary>
        /// Regroups the price as it is typed.
        /// </summary>
        private void textBox425_TextChanged(object sender, EventArgs e)
        {
            FormatTextBox(textBox425);
        }

        /// <summary>
        /// Allows only the keys NumberKeyPress permits.
        /// </summary>
        private void textBox425_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberKeyPress(sender, e);
        }
    }
}
