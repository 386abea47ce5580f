/*
 * A borderless WinForms dialog that either moves the open order of one restaurant table to another
 * table or merges it into another table, all through SQL on the BanAn and BanAn_ChiTiet tables.
 * The constructor receives the source table name, and the two-argument constructor switches on
 * merge mode. On load it opens the database connection, fills panel2 with one 80x80 button per
 * candidate table, then closes the connection. Clicking a button records its text as the target; a
 * double-click or the action button runs ApplyTableChange, which writes the change, sets
 * Form1.bool_refresh and closes the form. Prompts go through the ThongBao dialog, whose answer
 * comes back in the static Form1.bool_ok.
 */
namespace Quanlybanhang
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    public class GopBan : Form
    {
        private IContainer components;
        private Panel panel12;
        private Label label13;
        private Button button3;
        private Panel panel2;
        private Button button2;
        private Button button1;
        private Panel panel3;
        /// <summary>
        /// These Win32 imports and the two constants are used by Header_MouseDown so the user can
        /// drag the borderless form by its header.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        public const int WM_NCLBUTTONDOWN = 0xa1;
        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        public static extern bool ReleaseCapture();
        
        public const int HT_CAPTION = 2;
        
        /// <summary>
        /// Source table name from the constructor; every query treats it as the table being moved
        /// or merged away.
        /// </summary>
        private string currentTable;
        
        /// <summary>
        /// Every generated table button is appended here in creation order.
        /// </summary>
        private ArrayList tableButtons = new ArrayList();
        
        private Resources.OleDbDataAccessBase db = new Resources.OleDbDataAccessBase();
        
        /// <summary>
        /// Name of the clicked target table; an empty string means nothing is picked, which
        /// ApplyTableChange checks before writing.
        /// </summary>
        private string selectedTable = "";
        
        private string sql = "";
        
        /// <summary>
        /// Reused for each order line during a merge; it ends up holding the summed quantity that
        /// is written to the target.
        /// </summary>
        private double quantity = 1d;
        
        private bool isMerge;
        
        /// <summary>
        /// Reset to 0 by each loader and stored as the button's ImageKey string, so buttons carry
        /// keys "0", "1", "2" and so on.
        /// </summary>
        private int buttonIndex;
        
        /// <summary>
        /// Overwritten by both loaders and by ApplyTableChange; it holds whichever query result ran
        /// last.
        /// </summary>
        private DataTable dataTable;
        
        /// <summary>
        /// Holds the last button created or clicked, because the event handlers reassign it to
        /// their sender.
        /// </summary>
        private Button tableButton;
        
        private int price;
        
        public GopBan(string str_ban)
        {
            InitializeComponent();
            currentTable = str_ban;
        }
        
        public GopBan(string str_ban, bool bool_gopban)
        {
            InitializeComponent();
            currentTable = str_ban;
            // isMerge is set to true whatever bool_gopban holds.
            isMerge = true;
        }
        
        /// <summary>
        /// Lists every table except the source as a target for merging, laid out left to right in
        /// rows.
        /// </summary>
        private void LoadMergeTables()
        {
            int column = 0;
            int left = 0;
            int top = 0;
            string tableName = "";
            int index = 0;
            // Buttons per row; with the designer width of 560 this is 560 / 87 = 6. If panel2 were
            // narrower than 87, the modulo below would divide by zero, and the empty catch would
            // leave the panel blank.
            int columns = (panel2.Size.Width / 87);
            buttonIndex = 0;
            // Any exception stops the layout silently, keeping whatever buttons were already
            // added.
            try
            {
                // The first row starts 30 pixels down.
                top = (top + 30);
                // EscapeSql doubles quotes so the name stays inside its string literal.
                dataTable = db.ExecuteQuery("SELECT Ban FROM BanAn WHERE Ban <> '" + EscapeSql(currentTable) + "' ORDER BY Ban");
                tableName = "";
                for (index = 0; (index < dataTable.Rows.Count); index = (index + 1))
                {
                    column = (index % columns);
                    tableName = dataTable.Rows[index][0].ToString();
                    this.tableButton = new Button();
                    this.tableButton.BackgroundImage = Resources.ImageResources.Ban_icon;
                    this.tableButton.BackgroundImageLayout = ImageLayout.None;
                    this.tableButton.FlatAppearance.BorderSize = 0;
                    this.tableButton.FlatStyle = FlatStyle.Flat;
                    this.tableButton.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    this.tableButton.Location = new Point(0, 0);
                    this.tableButton.Name = tableName;
                    this.tableButton.Size = new Size(80, 80);
                    this.tableButton.TabIndex = 0;
                    this.tableButton.Text = tableName;
                    this.tableButton.TextAlign = ContentAlignment.BottomCenter;
                    this.tableButton.UseVisualStyleBackColor = true;
                    // Columns 0 to 5 land at x = 10, 95, 180, 265, 350, 435.
                    left = (((85 * column) + 10));
                    this.tableButton.Location = new Point(left, top);
                    this.tableButton.ImageKey = buttonIndex.ToString();
                    this.tableButton.Click += new EventHandler(this.TableButton_Click);
                    this.tableButton.Leave += new EventHandler(this.TableButton_Leave);
                    this.tableButton.MouseDown += new MouseEventHandler(this.TableButton_MouseDown);
                    this.tableButtons.Add(this.tableButton);
                    panel2.Controls.Add(this.tableButton);
                    // After the last column, the next row starts 90 pixels lower, unless this was
                    // the final table, so no empty row is added.
                    if ((index % columns) == (columns - 1))
                    {
                        if ((index != (dataTable.Rows.Count - 1)))
                        {
                            top = (top + 90);
                        }
                    }
                    buttonIndex = (buttonIndex + 1);
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Builds the list of targets for a move: all tables that have no order lines.
        /// </summary>
        private void LoadFreeTables()
        {
            int column = 0;
            int left = 0;
            int top = 0;
            string tableName = "";
            int index = 0;
            int columns = (panel2.Size.Width / 87);
            buttonIndex = 0;
            try
            {
                top = (top + 30);
                dataTable = db.ExecuteQuery("SELECT Ban FROM BanAn ORDER BY Ban");
                tableName = "";
                // Tables that appear in BanAn_ChiTiet have open orders.
                DataTable table = db.ExecuteQuery("SELECT DISTINCT Ban FROM BanAn_ChiTiet");
                // For each busy table, only the first BanAn row with the same name is removed, and
                // the scan stops there; names are compared as strings.
                for (int i = 0; (i < table.Rows.Count); i = (i + 1))
                {
                    index = 0;
                    while ((index < dataTable.Rows.Count))
                    {
                        if ((dataTable.Rows[index][0].ToString() == table.Rows[i][0].ToString()))
                        {
                            dataTable.Rows.RemoveAt(index);
                            break;
                        }
                        index = (index + 1);
                    }
                }
                index = 0;
                while ((index < dataTable.Rows.Count))
                {
                    column = (index % columns);
                    tableName = dataTable.Rows[index][0].ToString();
                    this.tableButton = new Button();
                    // This mode uses the Ban image, while merge mode uses Ban_icon.
                    this.tableButton.BackgroundImage = Resources.ImageResources.Ban;
                    this.tableButton.BackgroundImageLayout = ImageLayout.None;
                    this.tableButton.FlatAppearance.BorderSize = 0;
                    this.tableButton.FlatStyle = FlatStyle.Flat;
                    this.tableButton.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    this.tableButton.Location = new Point(0, 0);
                    this.tableButton.Name = tableName;
                    this.tableButton.Size = new Size(80, 80);
                    this.tableButton.TabIndex = 0;
                    this.tableButton.Text = tableName;
                    this.tableButton.TextAlign = ContentAlignment.BottomCenter;
                    this.tableButton.UseVisualStyleBackColor = true;
                    left = (((85 * column) + 10));
                    this.tableButton.Location = new Point(left, top);
                    this.tableButton.ImageKey = buttonIndex.ToString();
                    this.tableButton.Click += new EventHandler(this.TableButton_Click);
                    this.tableButton.MouseDown += new MouseEventHandler(this.TableButton_MouseDown);
                    this.tableButton.Leave += new EventHandler(this.TableButton_Leave);
                    this.tableButtons.Add(this.tableButton);
                    panel2.Controls.Add(this.tableButton);
                    if (((index % columns) == (columns - 1)))
                    {
                        if ((index != (dataTable.Rows.Count - 1)))
                        {
                            top = (top + 90);
                        }
                    }
                    buttonIndex = (buttonIndex + 1);
                    index = (index + 1);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Highlights the clicked button and takes its caption as the target table name.
        /// </summary>
        private void TableButton_Click(object sender, EventArgs e)
        {
            this.tableButton = ((Button)(sender));
            this.tableButton.BackColor = System.Drawing.SystemColors.ControlLight;
            this.selectedTable = this.tableButton.Text;
        }
        
        /// <summary>
        /// Returns the button to white when focus moves away. selectedTable keeps its value.
        /// </summary>
        private void TableButton_Leave(object sender, EventArgs e)
        {
            this.tableButton = ((Button)(sender));
            this.tableButton.BackColor = Color.White;
        }
        
        /// <summary>
        /// On a double-click, the Click from the first press has already set selectedTable, so the
        /// change is applied at once.
        /// </summary>
        private void TableButton_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Clicks == 2))
            {
                this.ApplyTableChange();
            }
        }
        
        /// <summary>
        /// The connection is held open only while the loader runs.
        /// </summary>
        private void GopBan_Load(object sender, EventArgs e)
        {
            db.OpenConnection();
            if (this.isMerge)
            {
                // Merge mode relabels the header and the action button and swaps their images;
                // move mode keeps the designer images.
                label13.Text = ("Gộp bàn: " + currentTable);
                button1.Text = "Chuyển bàn";
                this.label13.Image = Resources.ImageResources.Gop_Ban_32;
                this.button1.Image = Resources.ImageResources.Gop_Ban;
                this.LoadMergeTables();
            }
            else
            {
                label13.Text = ("Chuyển bàn: " + currentTable);
                this.LoadFreeTables();
            }
            db.CloseConnection();
        }
        
        /// <summary>
        /// A single press frees the mouse capture and sends a caption-area button-down, so Windows
        /// drags the form. Double presses are ignored.
        /// </summary>
        private void Header_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Clicks == 1))
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }
        
        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// bool_ok is cleared first, so the result is false unless the modal ThongBao sets it
        /// before closing.
        /// </summary>
        private bool ShowMessage(string message, string detail1, string detail2, string detail3, string detail4, string acceptText, string cancelText, int width, int height, bool showAccept)
        {
            Form1.bool_ok = false;
            ThongBao thongBao = new ThongBao(message, detail1, detail2, detail3, detail4, acceptText, cancelText, width, height, showAccept);
            thongBao.ShowDialog();
            return Form1.bool_ok;
        }
        
        /// <summary>
        /// Doubles single quotes, for example A'1 becomes A''1.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value.Replace("'", "''");
        }
        
        /// <summary>
        /// Move mode renames the source's rows to the target. Merge mode asks for confirmation,
        /// then adds the source's lines into the target and deletes the source.
        /// </summary>
        private void ApplyTableChange()
        {
            DataTable dataTable;
            int row;
            if ((!this.isMerge))
            {
                if ((this.selectedTable == ""))
                {
                    this.ShowMessage("Bạn chưa chọn bàn chuyển đến!", "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                }
                else
                {
                    // The refresh flag is raised before any write.
                    Form1.bool_refresh = true;
                    db.OpenConnection();
                    // Order lines are reassigned first, then the BanAn row; both statements go
                    // through QueryTable.
                    this.sql = ("UPDATE BanAn_ChiTiet SET Ban = '" + ((EscapeSql(this.selectedTable) + ("' WHERE Ban = '" + (EscapeSql(currentTable) + "'")))));
                    this.dataTable = db.QueryTable(this.sql);
                    this.sql = ("UPDATE BanAn SET Ban = '" + ((EscapeSql(this.selectedTable) + ("' WHERE Ban = '" + (EscapeSql(currentTable) + "'")))));
                    this.dataTable = db.QueryTable(this.sql);
                    db.CloseConnection();
                    this.Close();
                }
            }
            else if ((this.selectedTable == ""))
            {
                this.ShowMessage("Bạn chưa chọn bàn để gộp!", "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
            }
            else if (this.ShowMessage(((("Gộp bàn " + currentTable) 
                        + " vào bàn ") 
                        + this.selectedTable) + " không?", "", "", "", "", 
                    "Đồng ý", "Hủy", 450, 147, true))
            {
                Form1.bool_refresh = true;
                db.OpenConnection();
                bool mergeFailed = false;
                // The column order matters: MaHang is 0, SoLuong 1, DonGia 2 and TenHang 3, and
                // the loop reads them by these indexes.
                this.sql = (("SELECT MaHang, SoLuong, DonGia, TenHang FROM BanAn_ChiTiet WHERE Ban = '" + EscapeSql(currentTable)) 
                            + "'");
                this.dataTable = db.QueryTable(this.sql);
                if ((this.dataTable.Rows.Count > 0))
                {
                    for (row = 0; (row < this.dataTable.Rows.Count); row = (row + 1))
                    {
                        // These two parses sit outside the try below, so their exceptions are not
                        // turned into mergeFailed.
                        this.quantity = Convert.ToDouble(this.dataTable.Rows[row][1].ToString());
                        this.price = Convert.ToInt32(this.dataTable.Rows[row][2].ToString());
                        try
                        {
                            // The local dataTable, not the field, receives the target's existing
                            // line for the same item code.
                            this.sql = (("SELECT SoLuong FROM BanAn_ChiTiet WHERE Ban = '" + EscapeSql(this.selectedTable)) + ("' AND MaHang = '" + (EscapeSql(this.dataTable.Rows[row][0].ToString()) + "'")));
                            dataTable = db.QueryTable(this.sql);
                            if ((dataTable.Rows.Count > 0))
                            {
                                // For example, a source quantity of 2 plus a target quantity of 3
                                // is written as SoLuong = 5. InvariantCulture keeps a decimal
                                // point, such as 1.5, in the SQL.
                                this.quantity = (this.quantity + Convert.ToDouble(dataTable.Rows[0][0].ToString()));
                                this.sql = (((("UPDATE BanAn_ChiTiet SET SoLuong = " + this.quantity.ToString(System.Globalization.CultureInfo.InvariantCulture)) + " WHERE Ban = '") + EscapeSql(this.selectedTable)) + ("' AND MaHang = '" + (EscapeSql(this.dataTable.Rows[row][0].ToString()) + "'")));
                                if (!db.ExecuteUpdateRepairOnly(this.sql)) { mergeFailed = true; }
                            }
                            else
                            {
                                // With no matching line, a new line is inserted at the target
                                // carrying the source name, quantity and price.
                                this.sql = (((((((((("INSERT INTO BanAn_ChiTiet (Ban, MaHang, TenHang, SoLuong, DonGia) VALUES ('" + EscapeSql(this.selectedTable)) + "', '") + EscapeSql(this.dataTable.Rows[row][0].ToString())) + "', '") + EscapeSql(this.dataTable.Rows[row][3].ToString())) + "', ") + this.quantity.ToString(System.Globalization.CultureInfo.InvariantCulture)) + ", ") + this.price) + ")");
                                bool inserted = db.ExecuteUpdateRepairOnly(this.sql);
                                if (!inserted) { mergeFailed = true; }
                            }
                        }
                        catch
                        {
                            // A failing line marks the merge as failed, but the loop still
                            // processes the remaining lines.
                            mergeFailed = true;
                        }
                    }
                }
                // The source lines and the source table are deleted only when every line
                // succeeded. A source with no lines is deleted at once. On failure, writes already
                // made to the target stay, and the source is left as it was.
                if (!mergeFailed)
                {
                    this.sql = ("DELETE FROM BanAn_ChiTiet WHERE Ban = '" + EscapeSql(currentTable)) + "'";
                    db.ExecuteUpdateRepairOnly(this.sql);
                    this.sql = ("DELETE FROM BanAn WHERE Ban = '" + EscapeSql(currentTable)) + "'";
                    db.ExecuteUpdateRepairOnly(this.sql);
                }
                else
                {
                    this.ShowMessage(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                }
                // Both outcomes close the connection and the form.
                db.CloseConnection();
                this.Close();
            }
        }
        
        /// <summary>
        /// Same path as double-clicking a table button.
        /// </summary>
        private void ActionButton_Click(object sender, EventArgs e)
        {
            this.ApplyTableChange();
        }
        
        /// <summary>
        /// Draws a dim gray outline, because FormBorderStyle is None.
        /// </summary>
        private void GopBan_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.DimGray, ButtonBorderStyle.Solid);
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout: panel12 is the draggable header, button3 and button2 both close the
        /// form, and button1 runs ApplyTableChange. panel2's 560 width sets the loaders' column
        /// count.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GopBan));
            panel12 = new Panel();
            label13 = new Label();
            button3 = new Button();
            panel2 = new Panel();
            panel3 = new Panel();
            button2 = new Button();
            button1 = new Button();
            panel12.SuspendLayout();
            panel3.SuspendLayout();
            SuspendLayout();
            panel12.BackColor = Color.FromArgb(0, 148, 0xff);
            panel12.BackgroundImageLayout = ImageLayout.Stretch;
            panel12.Controls.Add(label13);
            panel12.Controls.Add(button3);
            panel12.Location = new Point(1, 1);
            panel12.Name = "panel12";
            panel12.Size = new Size(572, 40);
            panel12.TabIndex = 0x81;
            panel12.MouseDown += new MouseEventHandler(this.Header_MouseDown);
            label13.Font = new Font("Tahoma", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label13.ForeColor = Color.White;
            label13.Image = Resources.ImageResources.chuyen_ban_32;
            label13.ImageAlign = ContentAlignment.MiddleLeft;
            label13.Location = new Point(4, 4);
            label13.Name = "label13";
            label13.Size = new Size(0x218, 0x1d);
            label13.TabIndex = 0x73;
            label13.Text = "Gộp bàn";
            label13.MouseDown += new MouseEventHandler(this.Header_MouseDown);
            button3.BackColor = Color.Maroon;
            button3.BackgroundImage = ((Image)(resources.GetObject("button3.BackgroundImage")));
            button3.BackgroundImageLayout = ImageLayout.Center;
            button3.Cursor = Cursors.Hand;
            button3.FlatAppearance.BorderSize = 0;
            button3.FlatAppearance.MouseOverBackColor = Color.Maroon;
            button3.FlatStyle = FlatStyle.Flat;
            button3.Location = new Point(0x222, 0);
            button3.Name = "button3";
            button3.Size = new Size(0x1b, 0x18);
            button3.TabIndex = 0x34;
            button3.UseVisualStyleBackColor = false;
            button3.Click += new EventHandler(this.CloseButton_Click);
            panel2.Anchor = (AnchorStyles.Top | (AnchorStyles.Bottom | (AnchorStyles.Left | AnchorStyles.Right)));
            panel2.AutoScroll = true;
            panel2.BackColor = Color.White;
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.Location = new Point(3, 3);
            panel2.Name = "panel2";
            panel2.Size = new Size(560, 0x1dc);
            panel2.TabIndex = 0x82;
            panel3.Anchor = (AnchorStyles.Top | (AnchorStyles.Bottom | (AnchorStyles.Left | AnchorStyles.Right)));
            panel3.BackColor = SystemColors.Control;
            panel3.Controls.Add(panel2);
            panel3.Controls.Add(button2);
            panel3.Controls.Add(button1);
            panel3.Location = new Point(4, 0x25);
            panel3.Name = "panel3";
            panel3.Size = new Size(0x236, 0x20f);
            panel3.TabIndex = 0x82;
            button2.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            button2.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button2.Image = Resources.ImageResources.Delete;
            button2.ImageAlign = ContentAlignment.MiddleLeft;
            button2.Location = new Point(480, 489);
            button2.Name = "button2";
            button2.Size = new Size(80, 0x1c);
            button2.TabIndex = 0x84;
            button2.Text = "Hủy";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(this.CloseButton_Click);
            button1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            button1.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button1.Image = Resources.ImageResources.chuyen_ban;
            button1.ImageAlign = ContentAlignment.MiddleLeft;
            button1.Location = new Point(0x179, 0x1E9);
            button1.Name = "button1";
            button1.Size = new Size(0x61, 0x1C);
            button1.TabIndex = 131;
            button1.Text = "Gộp bàn";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(this.ActionButton_Click);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(0, 148, 0xff);
            ClientSize = new Size(0x23e, 0x239);
            Controls.Add(panel3);
            Controls.Add(panel12);
            FormBorderStyle = FormBorderStyle.None;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GopBan";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Gộp bàn";
            Load += new EventHandler(this.GopBan_Load);
            Paint += new PaintEventHandler(this.GopBan_Paint);
            panel12.ResumeLayout(false);
            panel3.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
