/*
 * A borderless WinForms dialog that runs one database query, keeps only the rows whose first two
 * columns differ, and lists each with the difference of those two values in a checkbox grid. The
 * differences are also summed into a read-only total box. The load handler builds the grid columns
 * and a header checkbox at runtime, and both checkbox paths write into column 0. The filled grid
 * is passed to PhieuBaoNo for printing, or written row by row into a workbook through ExcelReport.
 * Mouse-down on the title panel, logo or title label lets the frameless form be dragged.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public class DanhSachNoTien : Form
    {
        /// <summary>
        /// Used only together with ReleaseCapture in panelTitle_MouseDown to start a window move.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// The Windows message for a left-button press in the non-client area; paired with
        /// HT_CAPTION, it makes the press count as a click on a title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 161;

        public const int HT_CAPTION = 2;

        private DataTable datatable_temp;

        private IContainer components = null;

        private DataGridView dgvDanhSach;

        private Button btThoat;

        private Button btnInPhieu;

        private Panel panel1;

        private Label label1;

        private Panel panelTitle;

        private PictureBox logo;

        private Button btThoatForm;

        private Label lbTieuDe;

        private SaveFileDialog saveFileDialog1;

        private Button btnExcell;

        private TextBox txtdata;

        private Label label3;

        /// <summary>
        /// Empty unless the bool constructor runs; it is spliced into the query text and compared
        /// in btnInPhieu_Click to pick the PhieuBaoNo overload.
        /// </summary>
        private string StrUser = "";

        private OleDbDataAccessBase DataAccess = new OleDbDataAccessBase();

        public DanhSachNoTien()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The argument's value is never read; calling this overload is what sets StrUser.
        /// </summary>
        public DanhSachNoTien(bool bool_temp)
        {
            StrUser = StringPool.ReadString(3352);
            InitializeComponent();
        }

        /// <summary>
        /// Text longer than three characters is parsed as decimal and formatted with the pooled
        /// format string, so "1100" is reformatted but "500" is returned as is. Text that fails to
        /// parse is also returned unchanged, because the catch swallows the error.
        /// </summary>
        private string dinhdangso(string str_temp)
        {
            try
            {
                if (str_temp.Length > 3)
                {
                    str_temp = string.Format(StringPool.ReadString(1359), decimal.Parse(str_temp));
                }
            }
            catch
            {
            }
            return str_temp;
        }

        /// <summary>
        /// Looks up the header checkbox by name and copies its Checked state into column 0 of every
        /// row. EndEdit then commits the values.
        /// </summary>
        private void CheckAllBox_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dgvDanhSach.RowCount; i++)
            {
                dgvDanhSach[0, i].Value = ((CheckBox)dgvDanhSach.Controls.Find(StringPool.ReadString(64686), searchAllChildren: true)[0]).Checked;
            }
            dgvDanhSach.EndEdit();
        }

        private void DanhSachNoTien_Load(object sender, EventArgs e)
        {
            // Added first so the checkbox column is index 0, which CheckAllBox_Click, the rows
            // added below and the export all rely on.
            DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
            dataGridViewCheckBoxColumn.Width = 30;
            dataGridViewCheckBoxColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvDanhSach.Columns.Add(dataGridViewCheckBoxColumn);
            // Row -1 is the header row; the checkbox is placed 12,6 inside column 0's header cell.
            // The position is worked out only once, here.
            Rectangle cellDisplayRectangle = dgvDanhSach.GetCellDisplayRectangle(0, -1, cutOverflow: true);
            cellDisplayRectangle.X += 12;
            cellDisplayRectangle.Y += 6;
            CheckBox checkBox = new CheckBox();
            // Starts checked to match the true value given to every added row.
            checkBox.Checked = true;
            checkBox.Name = StringPool.ReadString(64686);
            checkBox.Size = new Size(13, 13);
            checkBox.Location = cellDisplayRectangle.Location;
            checkBox.CheckedChanged += CheckAllBox_Click;
            dgvDanhSach.Controls.Add(checkBox);
            dgvDanhSach.Columns.Add(StringPool.ReadString(10726), StringPool.ReadString(10726));
            dgvDanhSach.Columns.Add(StringPool.ReadString(10804), StringPool.ReadString(10804));
            dgvDanhSach.Columns.Add(StringPool.ReadString(1949), StringPool.ReadString(1949));
            dgvDanhSach.Columns.Add(StringPool.ReadString(64943), StringPool.ReadString(64943));
            dgvDanhSach.Columns[0].ValueType = typeof(string);
            dgvDanhSach.Columns[1].ValueType = typeof(string);
            dgvDanhSach.Columns[2].ValueType = typeof(string);
            dgvDanhSach.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dgvDanhSach.Columns[0].FillWeight = 20f;
            dgvDanhSach.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvDanhSach.Columns[0].Resizable = DataGridViewTriState.False;
            dgvDanhSach.Columns[1].FillWeight = 70f;
            dgvDanhSach.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvDanhSach.EnableHeadersVisualStyles = false;
            // The fifth column is hidden; each row stores a pooled string there.
            dgvDanhSach.Columns[4].Visible = false;
            // StrUser is concatenated into the query text in two places.
            string commandText = StringPool.ReadString(119511) + StrUser + StringPool.ReadString(119717) + StrUser + StringPool.ReadString(119784);
            long num = 0L;
            long num2 = 0L;
            long num3 = 0L;
            datatable_temp = DataAccess.ExecuteQuery(commandText);
            // Rows whose first two values are equal as text are skipped. Otherwise the row shows
            // column0 − column1, and the same amount is added to num2. For example, 1500 and 400
            // give 1100, which is shown through dinhdangso and added to the total. A row that
            // fails conversion is dropped silently. num2 is updated before Rows.Add runs.
            for (int i = 0; i < datatable_temp.Rows.Count; i++)
            {
                if (!(datatable_temp.Rows[i][0].ToString() == datatable_temp.Rows[i][1].ToString()))
                {
                    try
                    {
                        num = Convert.ToInt64(datatable_temp.Rows[i][0].ToString());
                        num3 = Convert.ToInt64(datatable_temp.Rows[i][1].ToString());
                        num -= num3;
                        num2 += num;
                        dgvDanhSach.Rows.Add(true, datatable_temp.Rows[i][2].ToString(), datatable_temp.Rows[i][3].ToString(), dinhdangso(num.ToString()), StringPool.ReadString(119948));
                    }
                    catch
                    {
                    }
                }
            }
            // With no rows CurrentRow can be null; the catch absorbs that case.
            try
            {
                dgvDanhSach.ClearSelection();
                dgvDanhSach.CurrentRow.Selected = false;
            }
            catch
            {
            }
            // label1 stays visible only when the list is empty, and in that case printing and
            // export are disabled.
            if (dgvDanhSach.RowCount > 0)
            {
                label1.Hide();
            }
            else
            {
                btnInPhieu.Enabled = false;
                btnExcell.Enabled = false;
            }
            txtdata.Text = dinhdangso(num2.ToString());
        }

        private void btnInPhieu_Click(object sender, EventArgs e)
        {
            Form form;
            // Compares against the same pooled string set by the bool constructor. That instance
            // uses the two-argument PhieuBaoNo; the parameterless instance uses the one-argument
            // form. Both receive the live grid.
            if (StrUser != StringPool.ReadString(3352))
            {
                form = new PhieuBaoNo(dgvDanhSach);
                form.ShowDialog();
                return;
            }
            form = new PhieuBaoNo(dgvDanhSach, true);
            form.ShowDialog();
        }

        /// <summary>
        /// The grid is ReadOnly, so checkbox cells do not toggle on their own; this handler flips
        /// the clicked cell. Clicking a text cell makes the bool cast throw, the catch swallows it,
        /// and nothing changes.
        /// </summary>
        private void dgvDanhSach_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (!(bool)dgvDanhSach.CurrentCell.Value)
                {
                    dgvDanhSach.CurrentCell.Value = true;
                }
                else
                {
                    dgvDanhSach.CurrentCell.Value = false;
                }
            }
            catch
            {
            }
        }

        private void btThoat_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Releasing mouse capture and then posting a caption press lets Windows run its own move
        /// loop for the borderless form.
        /// </summary>
        private void panelTitle_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(base.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }

        /// <summary>
        /// Attached to the form's Paint event; it draws a dim gray border around the form's whole
        /// client area.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.DimGray, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Any existing file is deleted first. Row 1 holds the headers, and grid row i goes to
        /// sheet row i+2, numbered i+1: the first grid row becomes sheet row 2, numbered "1". Every
        /// grid row is written, whatever its checkbox state. The amount has a pooled substring
        /// removed before it is written.
        /// </summary>
        private void btnExcell_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                FileInfo fileInfo = new FileInfo(saveFileDialog1.FileName);
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }
                ExcelReport excelReport = new ExcelReport();
                excelReport.HideExcel();
                excelReport.WriteMergedHeader(1, 1, StringPool.ReadString(61376), StringPool.ReadString(92582), StringPool.ReadString(92582), 0, "", true, 10, "");
                excelReport.WriteMergedHeader(1, 2, StringPool.ReadString(10726), StringPool.ReadString(92587), StringPool.ReadString(92587), 0, "", true, 10, "");
                excelReport.WriteMergedHeader(1, 3, StringPool.ReadString(10804), StringPool.ReadString(92592), StringPool.ReadString(92592), 0, "", true, 40, "");
                excelReport.WriteMergedHeader(1, 4, StringPool.ReadString(1949), StringPool.ReadString(92612), StringPool.ReadString(92612), 0, "", true, 10, "");
                string text = "";
                for (int i = 0; i < dgvDanhSach.Rows.Count; i++)
                {
                    int num = i + 1;
                    text = num.ToString();
                    excelReport.WriteCellWithFormat(i + 2, 1, text, StringPool.ReadString(92804) + (i + 2), StringPool.ReadString(92804) + (i + 2), StringPool.ReadString(93041));
                    excelReport.WriteCellWithFormat(i + 2, 2, dgvDanhSach.Rows[i].Cells[1].Value.ToString(), StringPool.ReadString(92807) + (i + 2), StringPool.ReadString(92807) + (i + 2), "");
                    excelReport.WriteCellWithFormat(i + 2, 3, dgvDanhSach.Rows[i].Cells[2].Value.ToString(), StringPool.ReadString(92810) + (i + 2), StringPool.ReadString(92810) + (i + 2), "");
                    excelReport.WriteCellWithFormat(i + 2, 4, dgvDanhSach.Rows[i].Cells[3].Value.ToString().Replace(StringPool.ReadString(1765), ""), StringPool.ReadString(92813) + (i + 2), StringPool.ReadString(92813) + (i + 2), StringPool.ReadString(93041));
                }
                // The workbook is shown, saved to the chosen path, and then its COM objects are
                // released.
                excelReport.ShowExcel();
                excelReport.SaveWorkbook(saveFileDialog1.FileName);
                excelReport.ReleaseComObjects();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is read-only, single full-row select, with no user-added rows. The event wiring
        /// here links Load to DanhSachNoTien_Load and both close buttons to btThoat_Click.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DanhSachNoTien));
            dgvDanhSach = new DataGridView();
            btnInPhieu = new Button();
            btThoat = new Button();
            panel1 = new Panel();
            btnExcell = new Button();
            label1 = new Label();
            panelTitle = new Panel();
            logo = new PictureBox();
            btThoatForm = new Button();
            lbTieuDe = new Label();
            saveFileDialog1 = new SaveFileDialog();
            txtdata = new TextBox();
            label3 = new Label();
            ((ISupportInitialize)dgvDanhSach).BeginInit();
            panel1.SuspendLayout();
            panelTitle.SuspendLayout();
            ((ISupportInitialize)logo).BeginInit();
            SuspendLayout();
            dgvDanhSach.AllowUserToAddRows = false;
            dgvDanhSach.AllowUserToDeleteRows = false;
            dgvDanhSach.AllowUserToResizeRows = false;
            dgvDanhSach.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvDanhSach.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvDanhSach.BackgroundColor = Color.White;
            dgvDanhSach.BorderStyle = BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font(StringPool.ReadString(14), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            dgvDanhSach.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dgvDanhSach.ColumnHeadersHeight = 25;
            dgvDanhSach.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font(StringPool.ReadString(14), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            dgvDanhSach.DefaultCellStyle = dataGridViewCellStyle2;
            dgvDanhSach.Location = new Point(5, 3);
            dgvDanhSach.MultiSelect = false;
            dgvDanhSach.Name = StringPool.ReadString(994);
            dgvDanhSach.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font(StringPool.ReadString(14), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            dgvDanhSach.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dgvDanhSach.RowHeadersVisible = false;
            dgvDanhSach.RowHeadersWidth = 45;
            dgvDanhSach.RowTemplate.Height = 25;
            dgvDanhSach.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvDanhSach.Size = new Size(824, 355);
            dgvDanhSach.TabIndex = 46;
            dgvDanhSach.CellClick += dgvDanhSach_CellClick;
            btnInPhieu.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnInPhieu.Font = new Font(StringPool.ReadString(14), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnInPhieu.Image = ImageResources.print;
            btnInPhieu.ImageAlign = ContentAlignment.MiddleLeft;
            btnInPhieu.Location = new Point(576, 396);
            btnInPhieu.Name = StringPool.ReadString(111568);
            btnInPhieu.Size = new Size(80, 28);
            btnInPhieu.TabIndex = 49;
            btnInPhieu.Text = StringPool.ReadString(13052);
            btnInPhieu.TextAlign = ContentAlignment.MiddleLeft;
            btnInPhieu.UseVisualStyleBackColor = true;
            btnInPhieu.Click += btnInPhieu_Click;
            btThoat.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btThoat.Font = new Font(StringPool.ReadString(14), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btThoat.Image = ImageResources.Delete;
            btThoat.ImageAlign = ContentAlignment.MiddleLeft;
            btThoat.Location = new Point(749, 396);
            btThoat.Name = StringPool.ReadString(934);
            btThoat.Size = new Size(80, 28);
            btThoat.TabIndex = 48;
            btThoat.Text = StringPool.ReadString(6825);
            btThoat.UseVisualStyleBackColor = true;
            btThoat.Click += btThoat_Click;
            panel1.BackColor = SystemColors.Control;
            panel1.Controls.Add(txtdata);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(btnExcell);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(dgvDanhSach);
            panel1.Controls.Add(btThoat);
            panel1.Controls.Add(btnInPhieu);
            panel1.Location = new Point(4, 35);
            panel1.Name = StringPool.ReadString(396);
            panel1.Size = new Size(834, 428);
            panel1.TabIndex = 51;
            btnExcell.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnExcell.Font = new Font(StringPool.ReadString(14), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnExcell.Image = ImageResources.Excel_icon;
            btnExcell.ImageAlign = ContentAlignment.MiddleLeft;
            btnExcell.Location = new Point(666, 396);
            btnExcell.Name = StringPool.ReadString(14404);
            btnExcell.Size = new Size(75, 28);
            btnExcell.TabIndex = 106;
            btnExcell.Text = StringPool.ReadString(14421);
            btnExcell.UseVisualStyleBackColor = true;
            btnExcell.Click += btnExcell_Click;
            label1.AutoSize = true;
            label1.BackColor = Color.White;
            label1.Font = new Font(StringPool.ReadString(14), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.Location = new Point(326, 158);
            label1.Name = StringPool.ReadString(516);
            label1.Size = new Size(159, 24);
            label1.TabIndex = 52;
            label1.Text = StringPool.ReadString(72041);
            panelTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelTitle.BackColor = Color.FromArgb(52, 193, 241);
            panelTitle.Controls.Add(logo);
            panelTitle.Controls.Add(btThoatForm);
            panelTitle.Controls.Add(lbTieuDe);
            panelTitle.Location = new Point(1, 1);
            panelTitle.Name = StringPool.ReadString(503);
            panelTitle.Size = new Size(840, 35);
            panelTitle.TabIndex = 55;
            panelTitle.MouseDown += panelTitle_MouseDown;
            logo.BackgroundImage = ImageResources.BanHangPro;
            logo.BackgroundImageLayout = ImageLayout.Stretch;
            logo.Location = new Point(7, 10);
            logo.Name = StringPool.ReadString(1203);
            logo.Size = new Size(16, 16);
            logo.TabIndex = 54;
            logo.TabStop = false;
            logo.MouseDown += panelTitle_MouseDown;
            btThoatForm.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btThoatForm.BackColor = Color.Maroon;
            btThoatForm.BackgroundImage = ImageResources.window_close;
            btThoatForm.BackgroundImageLayout = ImageLayout.Center;
            btThoatForm.Cursor = Cursors.Hand;
            btThoatForm.FlatAppearance.BorderSize = 0;
            btThoatForm.FlatAppearance.MouseOverBackColor = Color.Maroon;
            btThoatForm.FlatStyle = FlatStyle.Flat;
            btThoatForm.Location = new Point(810, 0);
            btThoatForm.Name = StringPool.ReadString(1161);
            btThoatForm.Size = new Size(30, 26);
            btThoatForm.TabIndex = 55;
            btThoatForm.UseVisualStyleBackColor = false;
            btThoatForm.Click += btThoat_Click;
            lbTieuDe.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lbTieuDe.Font = new Font(StringPool.ReadString(14), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbTieuDe.ForeColor = Color.Black;
            lbTieuDe.Location = new Point(25, 6);
            lbTieuDe.Name = StringPool.ReadString(1226);
            lbTieuDe.Size = new Size(773, 24);
            lbTieuDe.TabIndex = 56;
            lbTieuDe.Text = StringPool.ReadString(11742);
            lbTieuDe.TextAlign = ContentAlignment.MiddleCenter;
            lbTieuDe.MouseDown += panelTitle_MouseDown;
            saveFileDialog1.Filter = StringPool.ReadString(59944);
            txtdata.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            txtdata.BackColor = Color.Gainsboro;
            txtdata.Font = new Font(StringPool.ReadString(14), 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtdata.ForeColor = Color.Red;
            txtdata.Location = new Point(577, 362);
            txtdata.Margin = new Padding(3, 1, 30, 3);
            txtdata.Name = StringPool.ReadString(17121);
            txtdata.ReadOnly = true;
            txtdata.RightToLeft = RightToLeft.No;
            txtdata.Size = new Size(252, 31);
            txtdata.TabIndex = 128;
            txtdata.TextAlign = HorizontalAlignment.Right;
            label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label3.AutoSize = true;
            label3.Font = new Font(StringPool.ReadString(14), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.ForeColor = Color.FromArgb(192, 0, 0);
            label3.Location = new Point(479, 373);
            label3.Name = StringPool.ReadString(50317);
            label3.Size = new Size(98, 20);
            label3.TabIndex = 127;
            label3.Text = StringPool.ReadString(1922);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(52, 193, 241);
            ClientSize = new Size(842, 467);
            Controls.Add(panelTitle);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject(StringPool.ReadString(1319));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringPool.ReadString(119967);
            StartPosition = FormStartPosition.CenterScreen;
            Text = StringPool.ReadString(119996);
            Load += DanhSachNoTien_Load;
            Paint += panel1_Paint;
            ((ISupportInitialize)dgvDanhSach).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panelTitle.ResumeLayout(false);
            ((ISupportInitialize)logo).EndInit();
            ResumeLayout(false);
        }
    }
}
