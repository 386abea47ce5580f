using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Resources;

namespace Quanlybanhang
{
    public partial class CapNhatDonHang : Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle orderGridHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle orderGridCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle orderGridRowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle itemGridHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle itemGridCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle itemGridRowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CapNhatDonHang));
            splitContainer = new System.Windows.Forms.SplitContainer();
            OptionComboBox = new System.Windows.Forms.ComboBox();
            labelProduct = new System.Windows.Forms.Label();
            hintLabel = new System.Windows.Forms.Label();
            SearchTextBox = new System.Windows.Forms.TextBox();
            OrderGrid = new System.Windows.Forms.DataGridView();
            panelTop = new System.Windows.Forms.Panel();
            PromotionTextBox = new System.Windows.Forms.TextBox();
            PromotionLabel = new System.Windows.Forms.Label();
            textBoxOrderCode = new System.Windows.Forms.TextBox();
            labelOrderCode = new System.Windows.Forms.Label();
            textBoxCustomerName = new System.Windows.Forms.TextBox();
            labelCustomerName = new System.Windows.Forms.Label();
            textBoxDate = new System.Windows.Forms.TextBox();
            labelDate = new System.Windows.Forms.Label();
            labelTotal = new System.Windows.Forms.Label();
            priceTextBox2 = new System.Windows.Forms.TextBox();
            comboBoxStatus = new System.Windows.Forms.ComboBox();
            panelFooter = new System.Windows.Forms.Panel();
            discountTextBox = new System.Windows.Forms.TextBox();
            balanceTextBox = new System.Windows.Forms.TextBox();
            originalAmountTextBox = new System.Windows.Forms.TextBox();
            comboBoxEmployee = new System.Windows.Forms.ComboBox();
            labelEmployee = new System.Windows.Forms.Label();
            comboBoxCustomer = new System.Windows.Forms.ComboBox();
            comboBoxPaymentMethod = new System.Windows.Forms.ComboBox();
            labelFooter = new System.Windows.Forms.Label();
            buttonSave = new System.Windows.Forms.Button();
            buttonCancel = new System.Windows.Forms.Button();
            labelNote = new System.Windows.Forms.Label();
            searchTextBox = new System.Windows.Forms.TextBox();
            priceTextBox = new System.Windows.Forms.TextBox();
            ItemGrid = new System.Windows.Forms.DataGridView();
            contextMenuRows = new System.Windows.Forms.ContextMenuStrip(components);
            menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            labelDetails = new System.Windows.Forms.Label();
            labelSearch = new System.Windows.Forms.Label();
            ActionButton = new System.Windows.Forms.Button();
            textBoxQuantity = new System.Windows.Forms.TextBox();
            labelQuantity = new System.Windows.Forms.Label();
            textBoxPrice = new System.Windows.Forms.TextBox();
            panelHeader = new System.Windows.Forms.Panel();
            panelTitle = new System.Windows.Forms.Panel();
            buttonClose = new System.Windows.Forms.Button();
            pictureBoxLogo = new System.Windows.Forms.PictureBox();
            labelTitle = new System.Windows.Forms.Label();
            toolTip = new System.Windows.Forms.ToolTip(components);
            comboBoxUnit = new System.Windows.Forms.ComboBox();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)OrderGrid).BeginInit();
            panelTop.SuspendLayout();
            panelFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ItemGrid).BeginInit();
            contextMenuRows.SuspendLayout();
            panelHeader.SuspendLayout();
            panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            splitContainer.Location = new System.Drawing.Point(0, 0);
            splitContainer.Name = "Lilly_.Lilly";
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.Controls.Add(OptionComboBox);
            splitContainer.Panel1.Controls.Add(labelProduct);
            splitContainer.Panel1.Controls.Add(hintLabel);
            splitContainer.Panel1.Controls.Add(SearchTextBox);
            splitContainer.Panel1.Controls.Add(OrderGrid);
            // 
            // splitContainer.Panel2
            // 
            splitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            splitContainer.Panel2.Controls.Add(panelTop);
            splitContainer.Size = new System.Drawing.Size(975, 572);
            splitContainer.SplitterDistance = 446;
            splitContainer.TabIndex = 1;
            // 
            // OptionComboBox
            // 
            OptionComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            OptionComboBox.BackColor = System.Drawing.Color.White;
            OptionComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            OptionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            OptionComboBox.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            OptionComboBox.FormattingEnabled = true;
            OptionComboBox.Location = new System.Drawing.Point(64, 7);
            OptionComboBox.Name = "deleted_1";
            OptionComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            OptionComboBox.Size = new System.Drawing.Size(382, 27);
            OptionComboBox.TabIndex = 122;
            OptionComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(DrawComboItem);
            OptionComboBox.SelectionChangeCommitted += new System.EventHandler(OnFilterChanged);
            // 
            // labelProduct
            // 
            labelProduct.AutoSize = true;
            labelProduct.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelProduct.ForeColor = System.Drawing.Color.Black;
            labelProduct.Location = new System.Drawing.Point(3, 14);
            labelProduct.Name = "deleted_2";
            labelProduct.Size = new System.Drawing.Size(59, 20);
            labelProduct.TabIndex = 121;
            labelProduct.Text = "label24";
            toolTip.SetToolTip(labelProduct, "Chọn vào nút ở đầu của bảng để sắp xếp theo cột danh sách đơn hàng.\nChọn vào nút ở đ" +
                    "ầu dòng của bảng để xem chi tiết đơn hàng");

            // 
            // hintLabel
            // 
            hintLabel.AutoSize = true;
            hintLabel.BackColor = System.Drawing.Color.White;
            hintLabel.Cursor = System.Windows.Forms.Cursors.IBeam;
            hintLabel.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            hintLabel.ForeColor = System.Drawing.Color.Gray;
            hintLabel.Location = new System.Drawing.Point(10, 45);
            hintLabel.Name = "deleted_3";
            hintLabel.Size = new System.Drawing.Size(87, 20);
            hintLabel.TabIndex = 94;
            hintLabel.Text = "Giá trị tìm";
            hintLabel.Click += new System.EventHandler(FocusSearchBox);
            // 
            // SearchTextBox
            // 
            SearchTextBox.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            SearchTextBox.Location = new System.Drawing.Point(6, 42);
            SearchTextBox.Name = "deleted_4";
            SearchTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            SearchTextBox.Size = new System.Drawing.Size(439, 26);
            SearchTextBox.TabIndex = 93;
            SearchTextBox.TextChanged += new System.EventHandler(OnFilterChanged);
            SearchTextBox.Enter += new System.EventHandler(HideHint);
            SearchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(OnSearchKeyDown);
            SearchTextBox.Leave += new System.EventHandler(ShowHintIfEmpty);
            // 
            // OrderGrid
            // 
            OrderGrid.AllowUserToAddRows = false;
            OrderGrid.AllowUserToDeleteRows = false;
            OrderGrid.AllowUserToResizeRows = false;
            OrderGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            OrderGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            OrderGrid.BackgroundColor = System.Drawing.Color.White;
            orderGridHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            orderGridHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            orderGridHeaderStyle.Font = new System.Drawing.Font("Lilly_.Lilly", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            orderGridHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            orderGridHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            orderGridHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            orderGridHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            OrderGrid.ColumnHeadersDefaultCellStyle = orderGridHeaderStyle;
            OrderGrid.ColumnHeadersHeight = 30;
            OrderGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            orderGridCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            orderGridCellStyle.BackColor = System.Drawing.SystemColors.Window;
            orderGridCellStyle.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            orderGridCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            orderGridCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            orderGridCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            orderGridCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            OrderGrid.DefaultCellStyle = orderGridCellStyle;
            OrderGrid.Location = new System.Drawing.Point(3, 39);
            OrderGrid.MultiSelect = false;
            OrderGrid.Name = "deleted_6";
            OrderGrid.ReadOnly = true;
            orderGridRowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            orderGridRowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            orderGridRowHeaderStyle.Font = new System.Drawing.Font("Lilly_.Lilly", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            orderGridRowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            orderGridRowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            orderGridRowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            orderGridRowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            OrderGrid.RowHeadersDefaultCellStyle = orderGridRowHeaderStyle;
            OrderGrid.RowHeadersVisible = false;
            OrderGrid.RowTemplate.Height = 24;
            OrderGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            OrderGrid.Size = new System.Drawing.Size(443, 530);
            OrderGrid.TabIndex = 11;
            OrderGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(LoadProductDetails);
            OrderGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(AddOrUpdateItem);
            OrderGrid.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(OnGridColumnResized);
            OrderGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(OnProductGridKeyDown);
            // 
            // panelTop
            // 
            panelTop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panelTop.BackColor = System.Drawing.SystemColors.Control;
            panelTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelTop.Controls.Add(PromotionTextBox);
            panelTop.Controls.Add(PromotionLabel);
            panelTop.Controls.Add(textBoxOrderCode);
            panelTop.Controls.Add(labelOrderCode);
            panelTop.Controls.Add(textBoxCustomerName);
            panelTop.Controls.Add(labelCustomerName);
            panelTop.Controls.Add(textBoxDate);
            panelTop.Controls.Add(labelDate);
            panelTop.Controls.Add(labelTotal);
            panelTop.Controls.Add(priceTextBox2);
            panelTop.Controls.Add(comboBoxStatus);
            panelTop.Controls.Add(panelFooter);
            panelTop.Controls.Add(labelNote);
            panelTop.Controls.Add(searchTextBox);
            panelTop.Controls.Add(priceTextBox);
            panelTop.Controls.Add(ItemGrid);
            panelTop.Controls.Add(labelDetails);
            panelTop.Controls.Add(labelSearch);
            panelTop.Controls.Add(ActionButton);
            panelTop.Controls.Add(textBoxQuantity);
            panelTop.Controls.Add(labelQuantity);
            panelTop.Controls.Add(textBoxPrice);
            panelTop.Location = new System.Drawing.Point(3, 3);
            panelTop.Name = "deleted_7";
            panelTop.Size = new System.Drawing.Size(520, 566);
            panelTop.TabIndex = 74;
            // 
            // PromotionTextBox
            // 
            PromotionTextBox.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            PromotionTextBox.Location = new System.Drawing.Point(356, 125);
            PromotionTextBox.Name = "deleted_8";
            PromotionTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            PromotionTextBox.Size = new System.Drawing.Size(82, 26);
            PromotionTextBox.TabIndex = 81;
            PromotionTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            toolTip.SetToolTip(PromotionTextBox, "Số điện thoại");

            PromotionTextBox.TextChanged += new System.EventHandler(OnQuantityEnter);

            PromotionTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(OnPriceKeyDown);
            PromotionTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(OnDigitOnlyKeyPress);
            // 
            // PromotionLabel
            // 
            PromotionLabel.AutoSize = true;
            PromotionLabel.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            PromotionLabel.ForeColor = System.Drawing.Color.Black;
            PromotionLabel.Location = new System.Drawing.Point(302, 130);
            PromotionLabel.Name = "deleted_9";
            PromotionLabel.Size = new System.Drawing.Size(56, 20);
            PromotionLabel.TabIndex = 80;
            PromotionLabel.Text = "Số fax";
            toolTip.SetToolTip(PromotionLabel, "Số điện thoại");
            // 
            // textBoxOrderCode
            // 
            textBoxOrderCode.BackColor = System.Drawing.Color.FromArgb(255, 255, 210);
            textBoxOrderCode.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            textBoxOrderCode.Location = new System.Drawing.Point(69, 68);
            textBoxOrderCode.Name = "deleted_10";
            textBoxOrderCode.ReadOnly = true;
            textBoxOrderCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            textBoxOrderCode.Size = new System.Drawing.Size(208, 26);
            textBoxOrderCode.TabIndex = 83;
            // 
            // labelOrderCode
            // 
            labelOrderCode.AutoSize = true;
            labelOrderCode.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelOrderCode.ForeColor = System.Drawing.Color.Black;
            labelOrderCode.Location = new System.Drawing.Point(-1, 73);
            labelOrderCode.Name = "deleted_13";
            labelOrderCode.Size = new System.Drawing.Size(53, 20);
            labelOrderCode.TabIndex = 81;
            labelOrderCode.Text = "Email";
            // 
            // textBoxCustomerName
            // 
            textBoxCustomerName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBoxCustomerName.BackColor = System.Drawing.Color.FromArgb(255, 255, 210);
            textBoxCustomerName.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            textBoxCustomerName.Location = new System.Drawing.Point(314, 68);
            textBoxCustomerName.Name = "deleted_14";
            textBoxCustomerName.ReadOnly = true;
            textBoxCustomerName.Size = new System.Drawing.Size(202, 26);
            textBoxCustomerName.TabIndex = 84;
            // 
            // labelCustomerName
            // 
            labelCustomerName.AutoSize = true;
            labelCustomerName.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelCustomerName.ForeColor = System.Drawing.Color.Black;
            labelCustomerName.Location = new System.Drawing.Point(274, 74);
            labelCustomerName.Name = "deleted_15";
            labelCustomerName.Size = new System.Drawing.Size(44, 20);
            labelCustomerName.TabIndex = 82;
            labelCustomerName.Text = "Website";
            // 
            // textBoxDate
            // 
            textBoxDate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBoxDate.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            textBoxDate.Location = new System.Drawing.Point(63, 403);
            textBoxDate.Name = "deleted_16";
            textBoxDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            textBoxDate.Size = new System.Drawing.Size(453, 26);
            textBoxDate.TabIndex = 80;
            textBoxDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelDate
            // 
            labelDate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            labelDate.AutoSize = true;
            labelDate.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelDate.ForeColor = System.Drawing.Color.Black;
            labelDate.Location = new System.Drawing.Point(-1, 407);
            labelDate.Name = "deleted_17";
            labelDate.Size = new System.Drawing.Size(64, 20);
            labelDate.TabIndex = 79;
            labelDate.Text = "Ghi chú";
            // 
            // labelTotal
            // 
            labelTotal.AutoSize = true;
            labelTotal.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelTotal.ForeColor = System.Drawing.Color.Black;
            labelTotal.Location = new System.Drawing.Point(114, 129);
            labelTotal.Name = "deleted_18";
            labelTotal.Size = new System.Drawing.Size(68, 20);
            labelTotal.TabIndex = 78;
            labelTotal.Text = "Khu vực:";
            // 
            // priceTextBox2
            // 
            priceTextBox2.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            priceTextBox2.Location = new System.Drawing.Point(32, 125);
            priceTextBox2.Name = "deleted_19";
            priceTextBox2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            priceTextBox2.Size = new System.Drawing.Size(82, 26);
            priceTextBox2.TabIndex = 77;
            priceTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            toolTip.SetToolTip(priceTextBox2, "Shift + F8 cập nhật\n\nShift + F10 Ngày vừa nhập");
            priceTextBox2.Click += new System.EventHandler(OnProductComboEnter);

            priceTextBox2.TextChanged += new System.EventHandler(OnPriceEnter);

            priceTextBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(OnProductComboKeyDown);
            priceTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(OnProductComboKeyPress);
            // 
            // comboBoxStatus
            // 
            comboBoxStatus.Font = new System.Drawing.Font("Lilly_.Lilly", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            comboBoxStatus.FormattingEnabled = true;
            comboBoxStatus.Location = new System.Drawing.Point(32, 125);
            comboBoxStatus.Name = "deleted_20";
            comboBoxStatus.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            comboBoxStatus.Size = new System.Drawing.Size(82, 26);
            comboBoxStatus.TabIndex = 76;
            comboBoxStatus.SelectedValueChanged += new System.EventHandler(OnProductSelected);
            // 
            // panelFooter
            // 
            panelFooter.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panelFooter.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            panelFooter.Controls.Add(comboBoxUnit);
            panelFooter.Controls.Add(discountTextBox);
            panelFooter.Controls.Add(balanceTextBox);
            panelFooter.Controls.Add(originalAmountTextBox);
            panelFooter.Controls.Add(comboBoxEmployee);
            panelFooter.Controls.Add(labelEmployee);
            panelFooter.Controls.Add(comboBoxCustomer);
            panelFooter.Controls.Add(comboBoxPaymentMethod);
            panelFooter.Controls.Add(labelFooter);
            panelFooter.Controls.Add(buttonSave);
            panelFooter.Controls.Add(buttonCancel);
            panelFooter.Location = new System.Drawing.Point(-5, 432);
            panelFooter.Name = "deleted_21";
            panelFooter.Size = new System.Drawing.Size(529, 133);
            panelFooter.TabIndex = 73;
            // 
            // discountTextBox
            // 
            discountTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            discountTextBox.Font = new System.Drawing.Font("Lilly_.Lilly", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            discountTextBox.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            discountTextBox.Location = new System.Drawing.Point(366, 34);
            discountTextBox.Margin = new System.Windows.Forms.Padding(3, 1, 30, 3);
            discountTextBox.Name = "deleted_22";
            discountTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            discountTextBox.Size = new System.Drawing.Size(152, 31);
            discountTextBox.TabIndex = 86;
            discountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            discountTextBox.TextChanged += new System.EventHandler(OnQuantityEnter);
            discountTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(OnDiscountKeyDown2);
            discountTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(OnDigitOnlyKeyPress);
            discountTextBox.Leave += new System.EventHandler(OnDiscountLeave);
            // 
            // balanceTextBox
            // 
            balanceTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            balanceTextBox.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            balanceTextBox.Font = new System.Drawing.Font("Lilly_.Lilly", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            balanceTextBox.ForeColor = System.Drawing.Color.Red;
            balanceTextBox.Location = new System.Drawing.Point(203, 67);
            balanceTextBox.Margin = new System.Windows.Forms.Padding(3, 1, 30, 3);
            balanceTextBox.Name = "deleted_23";
            balanceTextBox.ReadOnly = true;
            balanceTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            balanceTextBox.Size = new System.Drawing.Size(315, 31);
            balanceTextBox.TabIndex = 85;
            balanceTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // originalAmountTextBox
            // 
            originalAmountTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            originalAmountTextBox.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            originalAmountTextBox.Font = new System.Drawing.Font("Lilly_.Lilly", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            originalAmountTextBox.Location = new System.Drawing.Point(203, 2);
            originalAmountTextBox.Margin = new System.Windows.Forms.Padding(3, 1, 30, 3);
            originalAmountTextBox.Name = "deleted_24";
            originalAmountTextBox.ReadOnly = true;
            originalAmountTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            originalAmountTextBox.Size = new System.Drawing.Size(315, 31);
            originalAmountTextBox.TabIndex = 84;
            originalAmountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // comboBoxEmployee
            // 
            comboBoxEmployee.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            comboBoxEmployee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxEmployee.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            comboBoxEmployee.FormattingEnabled = true;
            comboBoxEmployee.Items.AddRange(new object[] {
                "Thùng Allen",
                "Thùng Sino"});
            comboBoxEmployee.Location = new System.Drawing.Point(203, 35);
            comboBoxEmployee.Name = "deleted_25";
            comboBoxEmployee.RightToLeft = System.Windows.Forms.RightToLeft.No;
            comboBoxEmployee.Size = new System.Drawing.Size(90, 28);
            comboBoxEmployee.TabIndex = 83;
            comboBoxEmployee.SelectedValueChanged += new System.EventHandler(OnDiscountLeave);
            // 
            // labelEmployee
            // 
            labelEmployee.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            labelEmployee.AutoSize = true;
            labelEmployee.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelEmployee.Location = new System.Drawing.Point(98, 9);
            labelEmployee.Name = "deleted_26";
            labelEmployee.Size = new System.Drawing.Size(94, 20);
            labelEmployee.TabIndex = 82;
            labelEmployee.Text = "Số lượng đơn";
            // 
            // comboBoxCustomer
            // 
            comboBoxCustomer.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            comboBoxCustomer.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            comboBoxCustomer.FormattingEnabled = true;
            comboBoxCustomer.Items.AddRange(new object[] {
                "1 tháng",
                "3 tháng",
                "6 tháng",
                "9 tháng",
                "1 năm",
                "Đăng ký mới"});
            comboBoxCustomer.Location = new System.Drawing.Point(294, 35);
            comboBoxCustomer.Name = "deleted_27";
            comboBoxCustomer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            comboBoxCustomer.Size = new System.Drawing.Size(70, 28);
            comboBoxCustomer.TabIndex = 79;
            comboBoxCustomer.SelectedValueChanged += new System.EventHandler(OnOperationChanged);
            comboBoxCustomer.Click += new System.EventHandler(OnPercentComboClick);
            comboBoxCustomer.KeyDown += new System.Windows.Forms.KeyEventHandler(OnPercentKeyDown);
            comboBoxCustomer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(OnDigitOnlyKeyPress);
            comboBoxCustomer.Leave += new System.EventHandler(OnOperationChanged);
            // 
            // comboBoxPaymentMethod
            // 
            comboBoxPaymentMethod.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            comboBoxPaymentMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxPaymentMethod.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            comboBoxPaymentMethod.FormattingEnabled = true;
            comboBoxPaymentMethod.Items.AddRange(new object[] {
                "Hiệu lực",
                "Hết hạn"});
            comboBoxPaymentMethod.Location = new System.Drawing.Point(203, 101);
            comboBoxPaymentMethod.Name = "deleted_28";
            comboBoxPaymentMethod.RightToLeft = System.Windows.Forms.RightToLeft.No;
            comboBoxPaymentMethod.Size = new System.Drawing.Size(90, 28);
            comboBoxPaymentMethod.TabIndex = 73;
            // 
            // labelFooter
            // 
            labelFooter.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            labelFooter.AutoSize = true;
            labelFooter.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelFooter.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            labelFooter.Location = new System.Drawing.Point(104, 74);
            labelFooter.Name = "deleted_29";
            labelFooter.Size = new System.Drawing.Size(93, 20);
            labelFooter.TabIndex = 72;
            labelFooter.Text = "Tổng thu:";
            // 
            // buttonSave
            // 
            buttonSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonSave.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            buttonSave.Image = Resources.ImageResources.Save;
            buttonSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonSave.Location = new System.Drawing.Point(369, 100);
            buttonSave.Name = "deleted_30";
            buttonSave.Size = new System.Drawing.Size(75, 28);
            buttonSave.TabIndex = 24;
            buttonSave.Text = "     Lưu";
            buttonSave.UseVisualStyleBackColor = true;
            buttonSave.Click += new System.EventHandler(OnFormLoaded);
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonCancel.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            buttonCancel.Image = Resources.ImageResources.Delete;
            buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonCancel.Location = new System.Drawing.Point(446, 100);
            buttonCancel.Name = "deleted_31";
            buttonCancel.Size = new System.Drawing.Size(75, 28);
            buttonCancel.TabIndex = 26;
            buttonCancel.Text = "     Đóng";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new System.EventHandler(OnCloseClick);
            // 
            // labelNote
            // 
            labelNote.AutoSize = true;
            labelNote.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelNote.ForeColor = System.Drawing.Color.Black;
            labelNote.Location = new System.Drawing.Point(-1, 129);
            labelNote.Name = "deleted_32";
            labelNote.Size = new System.Drawing.Size(33, 20);
            labelNote.TabIndex = 74;
            labelNote.Text = "Kho:";
            toolTip.SetToolTip(labelNote, "Shift + F8 cập nhật\n\nShift + F10 Ngày vừa nhập");
            // 
            // searchTextBox
            // 
            searchTextBox.BackColor = System.Drawing.Color.FromArgb(255, 255, 210);
            searchTextBox.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            searchTextBox.Location = new System.Drawing.Point(69, 36);
            searchTextBox.Name = "deleted_33";
            searchTextBox.ReadOnly = true;
            searchTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            searchTextBox.Size = new System.Drawing.Size(208, 26);
            searchTextBox.TabIndex = 66;

            // 
            // priceTextBox
            // 
            priceTextBox.BackColor = System.Drawing.Color.White;
            priceTextBox.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            priceTextBox.Location = new System.Drawing.Point(182, 125);
            priceTextBox.Name = "deleted_34";
            priceTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            priceTextBox.Size = new System.Drawing.Size(119, 26);
            priceTextBox.TabIndex = 75;
            priceTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            toolTip.SetToolTip(priceTextBox, "f3");

            priceTextBox.TextChanged += new System.EventHandler(OnQuantityEnter);

            priceTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(OnDiscountKeyDown);
            priceTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(OnDigitOnlyKeyPress);
            // 
            // ItemGrid
            // 
            ItemGrid.AllowUserToAddRows = false;
            ItemGrid.AllowUserToDeleteRows = false;
            ItemGrid.AllowUserToResizeRows = false;
            ItemGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ItemGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            ItemGrid.BackgroundColor = System.Drawing.Color.White;
            ItemGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            itemGridHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            itemGridHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            itemGridHeaderStyle.Font = new System.Drawing.Font("Lilly_.Lilly", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            itemGridHeaderStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            itemGridHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            itemGridHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            itemGridHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            ItemGrid.ColumnHeadersDefaultCellStyle = itemGridHeaderStyle;
            ItemGrid.ColumnHeadersHeight = 25;
            ItemGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ItemGrid.ContextMenuStrip = contextMenuRows;
            itemGridCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            itemGridCellStyle.BackColor = System.Drawing.SystemColors.Window;
            itemGridCellStyle.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            itemGridCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            itemGridCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            itemGridCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            itemGridCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            ItemGrid.DefaultCellStyle = itemGridCellStyle;
            ItemGrid.Location = new System.Drawing.Point(3, 155);
            ItemGrid.MultiSelect = false;
            ItemGrid.Name = "deleted_36";
            ItemGrid.ReadOnly = true;
            itemGridRowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            itemGridRowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            itemGridRowHeaderStyle.Font = new System.Drawing.Font("Lilly_.Lilly", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            itemGridRowHeaderStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            itemGridRowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            itemGridRowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            itemGridRowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            ItemGrid.RowHeadersDefaultCellStyle = itemGridRowHeaderStyle;
            ItemGrid.RowHeadersVisible = false;
            ItemGrid.RowHeadersWidth = 45;
            ItemGrid.RowTemplate.Height = 24;
            ItemGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            ItemGrid.Size = new System.Drawing.Size(513, 245);
            ItemGrid.TabIndex = 7;
            ItemGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(OnProductCellClick);
            ItemGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(AddOrUpdateItem);
            ItemGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(OnCartMouseDown);
            // 
            // contextMenuRows
            // 
            contextMenuRows.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            menuItemDelete});
            contextMenuRows.Name = "deleted_39";
            contextMenuRows.Size = new System.Drawing.Size(104, 30);
            contextMenuRows.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(OnDropDownClosing);
            contextMenuRows.Opening += new System.ComponentModel.CancelEventHandler(OnContextMenuOpening);
            // 
            // menuItemDelete
            // 
            menuItemDelete.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            menuItemDelete.Image = Resources.ImageResources.Delete;
            menuItemDelete.Name = "deleted_40";
            menuItemDelete.Size = new System.Drawing.Size(103, 26);
            menuItemDelete.Text = "Xóa";
            menuItemDelete.Click += new System.EventHandler(OnRemoveItemClick);
            // 
            // labelDetails
            // 
            labelDetails.AutoSize = true;
            labelDetails.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelDetails.ForeColor = System.Drawing.Color.Black;
            labelDetails.Location = new System.Drawing.Point(-2, 9);
            labelDetails.Name = "deleted_41";
            labelDetails.Size = new System.Drawing.Size(70, 20);
            labelDetails.TabIndex = 62;
            labelDetails.Text = "Khách hàng";
            // 
            // labelSearch
            // 
            labelSearch.AutoSize = true;
            labelSearch.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelSearch.ForeColor = System.Drawing.Color.Black;
            labelSearch.Location = new System.Drawing.Point(-1, 41);
            labelSearch.Name = "deleted_42";
            labelSearch.Size = new System.Drawing.Size(69, 20);
            labelSearch.TabIndex = 63;
            labelSearch.Text = "Mã KH:";
            // 
            // ActionButton
            // 
            ActionButton.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            ActionButton.Image = Resources.ImageResources.add_icon;
            ActionButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ActionButton.Location = new System.Drawing.Point(442, 124);
            ActionButton.Name = "deleted_43";
            ActionButton.Size = new System.Drawing.Size(75, 28);
            ActionButton.TabIndex = 37;
            ActionButton.Text = "Thêm";
            ActionButton.UseVisualStyleBackColor = true;
            ActionButton.Click += new System.EventHandler(OnAddClick);
            // 
            // textBoxQuantity
            // 
            textBoxQuantity.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBoxQuantity.BackColor = System.Drawing.Color.FromArgb(255, 255, 210);
            textBoxQuantity.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            textBoxQuantity.Location = new System.Drawing.Point(314, 36);
            textBoxQuantity.Name = "deleted_44";
            textBoxQuantity.ReadOnly = true;
            textBoxQuantity.Size = new System.Drawing.Size(202, 26);
            textBoxQuantity.TabIndex = 67;

            // 
            // labelQuantity
            // 
            labelQuantity.AutoSize = true;
            labelQuantity.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelQuantity.ForeColor = System.Drawing.Color.Black;
            labelQuantity.Location = new System.Drawing.Point(275, 42);
            labelQuantity.Name = "deleted_47";
            labelQuantity.Size = new System.Drawing.Size(34, 20);
            labelQuantity.TabIndex = 64;
            labelQuantity.Text = "Mã số";
            // 
            // textBoxPrice
            // 
            textBoxPrice.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBoxPrice.BackColor = System.Drawing.Color.FromArgb(255, 255, 210);
            textBoxPrice.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            textBoxPrice.Location = new System.Drawing.Point(69, 3);
            textBoxPrice.Name = "deleted_48";
            textBoxPrice.ReadOnly = true;
            textBoxPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            textBoxPrice.Size = new System.Drawing.Size(447, 26);
            textBoxPrice.TabIndex = 65;
            // 
            // panelHeader
            // 
            panelHeader.BackColor = System.Drawing.SystemColors.Control;
            panelHeader.Controls.Add(splitContainer);
            panelHeader.Location = new System.Drawing.Point(5, 34);
            panelHeader.Name = "deleted_49";
            panelHeader.Size = new System.Drawing.Size(975, 572);
            panelHeader.TabIndex = 2;
            // 
            // panelTitle
            // 
            panelTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panelTitle.BackColor = System.Drawing.SystemColors.MenuHighlight;
            panelTitle.Controls.Add(buttonClose);
            panelTitle.Controls.Add(pictureBoxLogo);
            panelTitle.Controls.Add(labelTitle);
            panelTitle.Location = new System.Drawing.Point(1, 1);
            panelTitle.Name = "deleted_57";
            panelTitle.Size = new System.Drawing.Size(982, 35);
            panelTitle.TabIndex = 76;
            panelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(DragWindow);
            // 
            // buttonClose
            // 
            buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonClose.BackColor = System.Drawing.Color.Maroon;
            buttonClose.BackgroundImage = Resources.ImageResources.window_close;
            buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            buttonClose.Cursor = System.Windows.Forms.Cursors.Hand;
            buttonClose.FlatAppearance.BorderSize = 0;
            buttonClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Maroon;
            buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonClose.Location = new System.Drawing.Point(952, 0);
            buttonClose.Name = "deleted_58";
            buttonClose.Size = new System.Drawing.Size(30, 30);
            buttonClose.TabIndex = 57;
            buttonClose.UseVisualStyleBackColor = false;
            buttonClose.Click += new System.EventHandler(OnCloseClick);
            // 
            // pictureBoxLogo
            // 
            pictureBoxLogo.BackgroundImage = Resources.ImageResources.BanHangPro;
            pictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            pictureBoxLogo.Location = new System.Drawing.Point(7, 10);
            pictureBoxLogo.Name = "deleted_59";
            pictureBoxLogo.Size = new System.Drawing.Size(16, 16);
            pictureBoxLogo.TabIndex = 54;
            pictureBoxLogo.TabStop = false;
            pictureBoxLogo.MouseDown += new System.Windows.Forms.MouseEventHandler(DragWindow);
            // 
            // labelTitle
            // 
            labelTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelTitle.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            labelTitle.ForeColor = System.Drawing.Color.Black;
            labelTitle.Location = new System.Drawing.Point(25, 6);
            labelTitle.Name = "deleted_60";
            labelTitle.Size = new System.Drawing.Size(915, 24);
            labelTitle.TabIndex = 56;
            labelTitle.Text = "label1";
            labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            labelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(DragWindow);
            // 
            // toolTip
            // 
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 100;
            toolTip.ReshowDelay = 100;
            // 
            // comboBoxUnit
            // 
            comboBoxUnit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxUnit.Font = new System.Drawing.Font("Lilly_.Lilly", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            comboBoxUnit.FormattingEnabled = true;
            comboBoxUnit.Location = new System.Drawing.Point(108, 102);
            comboBoxUnit.Name = "deleted_56";
            comboBoxUnit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            comboBoxUnit.Size = new System.Drawing.Size(89, 28);
            comboBoxUnit.TabIndex = 88;
            // 
            // CapNhatDonHang
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.MenuHighlight;
            ClientSize = new System.Drawing.Size(984, 610);
            this.Controls.Add(panelTitle);
            this.Controls.Add(panelHeader);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = (System.Drawing.Icon)resources.GetObject("Favicon");
            KeyPreview = true;
            MinimizeBox = false;
            this.Name = "CapNhatDonHang";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "label1";
            Load += new System.EventHandler(OnFormLoad);
            this.Paint += new System.Windows.Forms.PaintEventHandler(OnPaintBorder);
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel1.PerformLayout();
            splitContainer.Panel2.ResumeLayout(false);
            splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)OrderGrid).EndInit();
            panelTop.ResumeLayout(false);
            panelTop.PerformLayout();
            panelFooter.ResumeLayout(false);
            panelFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ItemGrid).EndInit();
            contextMenuRows.ResumeLayout(false);
            panelHeader.ResumeLayout(false);
            panelTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).EndInit();
            this.ResumeLayout(false);
        }
    }
}
