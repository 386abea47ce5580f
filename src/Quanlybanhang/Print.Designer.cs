using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace Quanlybanhang
{
    public partial class Print : Form
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            this.reportViewer = new ReportViewer();
            this.optionsPanel = new Panel();
            this.paperSizeComboBox = new ComboBox();
            this.printOnPaperCheckBox = new CheckBox();
            this.printOptionCheckBox = new CheckBox();
            this.noteCheckBox = new CheckBox();
            this.checkBoxFirstFlag = new CheckBox();
            this.checkBoxSecondFlag = new CheckBox();
            this.dateLabel = new Label();
            this.optionComboBox = new ComboBox();
            this.printButton = new Button();
            this.closeButton = new Button();
            this.SuspendLayout();
            this.reportViewer.Name = "reportViewer";
            this.reportViewer.Dock = DockStyle.Fill;
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Dock = DockStyle.Top;
            this.optionsPanel.Height = 40;
            this.paperSizeComboBox.Name = "paperSizeComboBox";
            this.paperSizeComboBox.SetBounds(6, 6, 140, 22);
            this.paperSizeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.paperSizeComboBox.Items.AddRange(new object[] { "Khổ A4","Khổ A5","Máy in nhiệt K80","Máy in nhiệt K58" });
            this.printOnPaperCheckBox.Name = "printOnPaperCheckBox";
            this.printOnPaperCheckBox.Text = "In chiết khấu";
            this.printOnPaperCheckBox.SetBounds(152, 6, 117, 22);
            this.printOnPaperCheckBox.AutoSize = true;
            this.printOptionCheckBox.Name = "printOptionCheckBox";
            this.printOptionCheckBox.Text = "In công nợ";
            this.printOptionCheckBox.SetBounds(275, 6, 96, 22);
            this.printOptionCheckBox.AutoSize = true;
            this.noteCheckBox.Name = "noteCheckBox";
            this.noteCheckBox.Text = "In ghi chú";
            this.noteCheckBox.SetBounds(377, 6, 96, 22);
            this.noteCheckBox.AutoSize = true;
            this.checkBoxFirstFlag.Name = "checkBoxFirstFlag";
            this.checkBoxFirstFlag.Text = "In từng hóa đơn";
            this.checkBoxFirstFlag.SetBounds(479, 6, 131, 22);
            this.checkBoxFirstFlag.AutoSize = true;
            this.checkBoxSecondFlag.Name = "checkBoxSecondFlag";
            this.checkBoxSecondFlag.Text = "Gộp hàng hóa";
            this.checkBoxSecondFlag.SetBounds(616, 6, 110, 22);
            this.checkBoxSecondFlag.AutoSize = true;
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Text = "Sắp xếp theo:";
            this.dateLabel.SetBounds(732, 6, 99, 20);
            this.dateLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.dateLabel.AutoSize = true;
            this.optionComboBox.Name = "optionComboBox";
            this.optionComboBox.SetBounds(6, 34, 130, 22);
            this.optionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.optionComboBox.Items.AddRange(new object[] { "Theo tên hàng","Theo giá bán" });
            this.printButton.Name = "printButton";
            this.printButton.Text = "In";
            this.printButton.SetBounds(142, 34, 80, 28);
            this.printButton.Click += new EventHandler(this.PrintButton_Click);
            this.closeButton.Name = "closeButton";
            this.closeButton.Text = "Đóng";
            this.closeButton.SetBounds(228, 34, 80, 28);
            this.closeButton.Click += new EventHandler(this.CloseButton_Click);
            this.optionsPanel.Controls.Add(this.paperSizeComboBox);
            this.optionsPanel.Controls.Add(this.printOnPaperCheckBox);
            this.optionsPanel.Controls.Add(this.printOptionCheckBox);
            this.optionsPanel.Controls.Add(this.noteCheckBox);
            this.optionsPanel.Controls.Add(this.checkBoxFirstFlag);
            this.optionsPanel.Controls.Add(this.checkBoxSecondFlag);
            this.optionsPanel.Controls.Add(this.dateLabel);
            this.optionsPanel.Controls.Add(this.optionComboBox);
            this.optionsPanel.Controls.Add(this.printButton);
            this.optionsPanel.Controls.Add(this.closeButton);
            this.Controls.Add(this.reportViewer);
            this.Controls.Add(this.optionsPanel);
            this.optionsPanel.SendToBack();
            this.reportViewer.BringToFront();
            this.Size = new Size(760, 580);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AcceptButton = printButton;
            this.CancelButton = closeButton;
            this.ShowInTaskbar = false;
            this.Text = "Xem trước bản in";
            this.Load += new EventHandler(this.ConfigureReportOptions);
            this.Name = "Print";
            this.ResumeLayout(false);
        }

    }
}
