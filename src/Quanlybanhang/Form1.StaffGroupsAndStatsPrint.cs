/*
 * Code-behind for the statistics and employee-group screens of the main form. It switches
 * statistics tabs, swaps the side-menu labels on hover, and prints reports from the grids through
 * the Print dialog. It also adds, edits and deletes employee groups. Each report handler reloads
 * or checks its grid first, then builds a period caption from its two pickers. Group actions are
 * gated by the bool_ManHinh_NhanVien_* flags. After a NhomNhanVien dialog closes, the lists are
 * reloaded only when bool_refresh is true, and the flag is then cleared.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Media;
using System.Data.Common;
using System.Management;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel;
using Microsoft.Win32;
namespace Quanlybanhang
{
public partial class Form1 : Form
{
    /// <summary>
    /// Paint handler that outlines btnStat1's client area with a solid WhiteSmoke border.
    /// </summary>
    void DrawWhiteSmokeBorder(object sender, PaintEventArgs e)
	{
		ControlPaint.DrawBorder( e.Graphics, btnStat1.ClientRectangle, Color.WhiteSmoke, ButtonBorderStyle.Solid);
    }

    /// <summary>
    /// With permission, this resets currentMode to 0 and shows sub-tab 1. It disables btnStat1 so
    /// the open view's button can't be pressed again. Without permission it shows a 450x147 message
    /// whose last argument is false, so there is no confirm choice.
    /// </summary>
    void OpenSalesStatistics(object sender, EventArgs e)
	{
		if (bool_ManHinh_ThongKe_DoanhSo)
		{
			currentMode = 0;
			tabSub.SelectedIndex = 1;
			lblPanelOn.Enabled = true;
			btnStat1.Enabled = false;
			btnStat2.Enabled = true;
			lblPanelOff.Show();
			lblStat1.Hide();
			lblStat2.Show();
		}
		else
			ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
    }

    /// <summary>
    /// Label18 and label19 are enabled only when str_quanlybanhang differs from pooled string 1870.
    /// Focus moves to entryFocusBox last, so keyboard input lands there.
    /// </summary>
    void ShowMainMenu(object sender, EventArgs e)
	{
		tabEntry.SelectedIndex = 2;
		tabEntry.SelectedIndex = 2;
		lblMenu2.Enabled = false;
		lblDetailOff.Enabled = true;
		lblMenu1.Hide();
		lblOptionOneOn.Show();
		if(str_quanlybanhang != Resources.StringPool.ReadString(1870))
		{
			label18.Show();
			label19.Enabled = true;
		}
		entryFocusBox.Select();
    }

    /// <summary>
    /// Hover handler paired with HideSidePanel; the two swap the visibility of lblMenu1 and
    /// lblMenu2.
    /// </summary>
    void ShowSidePanel(object sender, MouseEventArgs e)
	{
		lblMenu2.Show();
		lblMenu1.Hide();
    }

    void HideSidePanel(object sender, EventArgs e)
	{
		lblMenu1.Show();
		lblMenu2.Hide();
    }

    void DrawSidePanelBorder(object sender, PaintEventArgs e)
	{
		ControlPaint.DrawBorder( e.Graphics, lblMenu2.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
    }

    /// <summary>
    /// The report is reloaded before the row check, so the printout matches the current pickers; an
    /// empty grid returns silently. The caption is the single date when both picker texts match,
    /// else from + pooled separator 70409 + to. The comparison uses displayed text, not date
    /// values.
    /// </summary>
    void PrintDetailReport(object sender, EventArgs e)
	{
		LoadDailyReport();
		if(reportGrid.RowCount == 0)
			return;
		Print objprint;
		if(fromDatePicker4.Text == toDatePicker.Text)
		{
			objprint = new Print(true,8,fromDatePicker4.Text,reportGrid,totalTextBox3.Text,Resources.StringPool.ReadString(1377),reportNoteTextBox.Text);
			objprint.ShowDialog();
		}
		else
		{
			objprint = new Print(true,8,fromDatePicker4.Text + Resources.StringPool.ReadString(70409) + toDatePicker.Text,reportGrid,totalTextBox3.Text,Resources.StringPool.ReadString(1377),reportNoteTextBox.Text);
			objprint.ShowDialog();
		}
    }

    /// <summary>
    /// Same flow as PrintDetailReport, but it reloads by month, uses the month pickers and passes
    /// title string 1867; it prints the same reportGrid and totalTextBox3.
    /// </summary>
    void PrintSummaryReport(object sender, EventArgs e)
	{
		LoadMonthlyReport();
		if(reportGrid.RowCount == 0)
			return;
		Print objprint;
		if(fromMonthPicker.Text == toMonthPicker.Text)
		{
			objprint = new Print(true,8,fromMonthPicker.Text,reportGrid,totalTextBox3.Text,Resources.StringPool.ReadString(1867),reportNoteTextBox.Text);
			objprint.ShowDialog();
		}
		else
		{
			objprint = new Print(true,8,fromMonthPicker.Text + Resources.StringPool.ReadString(70409) + toMonthPicker.Text,reportGrid,totalTextBox3.Text,Resources.StringPool.ReadString(1867),reportNoteTextBox.Text);
			objprint.ShowDialog();
		}
    }

    /// <summary>
    /// Year-range version of the same flow, using title string 1870.
    /// </summary>
    void PrintStaffReport(object sender, EventArgs e)
	{
		LoadYearlyReport();
		if(reportGrid.RowCount == 0)
			return;
		Print objprint;
		if(fromYearPicker.Text == toYearPicker.Text)
		{
			objprint = new Print(true,8,fromYearPicker.Text,reportGrid,totalTextBox3.Text,Resources.StringPool.ReadString(1870),reportNoteTextBox.Text);
			objprint.ShowDialog();
		}
		else
		{
			objprint = new Print(true,8,fromYearPicker.Text + Resources.StringPool.ReadString(70409) + toYearPicker.Text,reportGrid,totalTextBox3.Text,Resources.StringPool.ReadString(1870),reportNoteTextBox.Text);
			objprint.ShowDialog();
		}
    }

    /// <summary>
    /// This uses the other Print constructor, with 9 first, an empty product-code argument and the
    /// summary note.
    /// </summary>
    void PrintGridReport(object sender, EventArgs e)
	{
		LoadSalesReport();
		if(dgvSummary.RowCount == 0)
			return;
		Print objprint;
		if(dateTimePicker1.Text == dateTimePicker2.Text)
		{
			objprint = new Print(9,dateTimePicker1.Text,dgvSummary,txtSummaryTotal.Text,Resources.StringPool.ReadString(1377),true,"",txtSummaryNote.Text);
			objprint.ShowDialog();
		}
		else
		{
			objprint = new Print(9,dateTimePicker1.Text + Resources.StringPool.ReadString(70409) + dateTimePicker2.Text,dgvSummary,txtSummaryTotal.Text,Resources.StringPool.ReadString(1377),true,"",txtSummaryNote.Text);
			objprint.ShowDialog();
		}
    }

    /// <summary>
    /// An editable, non-empty product code blocks printing with a message before any reload. The
    /// total line joins txtDetailTotal and txtDetailSum with pooled separator 2580, and the product
    /// code goes into the printout.
    /// </summary>
    void PrintFilteredReport(object sender, EventArgs e)
	{
		if(!txtProductCode.ReadOnly)
			if(txtProductCode.Text != "")
			{
				ShowMessageDialog(Resources.StringPool.ReadString(72527), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
				return;
			}
		LoadDetailedReport();
		if(dgvDetail.RowCount == 0)
			return;
		Print objprint;
		if(dtpDetailFrom.Text == dtpDetailTo.Text)
		{
			objprint = new Print(9,dtpDetailFrom.Text,dgvDetail,txtDetailTotal.Text + Resources.StringPool.ReadString(2580) + txtDetailSum.Text,Resources.StringPool.ReadString(1867),true,txtProductCode.Text,txtDetailNote.Text);
			objprint.ShowDialog();
		}
		else
		{
			objprint = new Print(9,dtpDetailFrom.Text + Resources.StringPool.ReadString(70409) + dtpDetailTo.Text,dgvDetail,txtDetailTotal.Text + Resources.StringPool.ReadString(2580) + txtDetailSum.Text,Resources.StringPool.ReadString(1867),true,txtProductCode.Text,txtDetailNote.Text);
			objprint.ShowDialog();
		}
    }

    /// <summary>
    /// This does not reload. It prints whatever dataGridView4 holds, and an empty grid shows a
    /// message instead of returning silently.
    /// </summary>
    void PrintPaymentReport(object sender, EventArgs e)
	{
		if(dataGridView4.RowCount == 0)
		{
			ShowMessageDialog(Resources.StringPool.ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
			return;
		}
		Print objprint;
		if(dateTimePicker6.Text == dateTimePicker5.Text)
		{
			objprint = new Print(9,dateTimePicker6.Text,dataGridView4,label161.Text,Resources.StringPool.ReadString(1870),true,"","");
			objprint.ShowDialog();
		}
		else
		{
			objprint = new Print(9,dateTimePicker6.Text + Resources.StringPool.ReadString(70409) + dateTimePicker5.Text,dataGridView4,label161.Text,Resources.StringPool.ReadString(1870),true,"","");
			objprint.ShowDialog();
		}
    }

    /// <summary>
    /// The dialog is modal, so bool_refresh is read only after it closes. Lists reload inside an
    /// open/close connection pair, and the flag is reset so the next action starts from false.
    /// </summary>
    void AddEmployeeGroup(object sender, EventArgs e)
	{
		if(bool_ManHinh_NhanVien_ThemNhom)
		{
			NhomNhanVien objnew = new NhomNhanVien();
			objnew.ShowDialog();
			if(bool_refresh)
			{
				dataAccess.OpenConnection();
				Load_dsspmuansi();
				dataAccess.CloseConnection();
			}
			bool_refresh = false;
		}
		else
			ShowMessageDialog("", "", "", "", "", "", "Chú ý:", 450, 147, false);
    }

    /// <summary>
    /// Row index 0 is refused. Any exception from reading the first cell or opening the dialog
    /// shows the same "select a group" prompt. The refresh check still runs after a prompt.
    /// </summary>
    void EditEmployeeGroup(object sender, EventArgs e)
	{
		if(bool_ManHinh_NhanVien_SuaNhom)
		{
			if(EmployeeGrid.CurrentRow.Index != 0)
			{
				if(EmployeeGrid.CurrentRow.Selected)
					try
					{
						NhomNhanVien objedit = new NhomNhanVien(EmployeeGrid.CurrentRow.Cells[0].Value.ToString());
						objedit.ShowDialog();
					}
					catch{ShowMessageDialog("Hãy chọn một nhóm nhân viên!", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);}
				else
					ShowMessageDialog("Hãy chọn một nhóm nhân viên!", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
				if(bool_refresh)
				{
					dataAccess.OpenConnection();
					Load_dsspmuansi();
					ReloadAllLists2();
					dataAccess.CloseConnection();
				}
				bool_refresh = false;
			}
			else
				ShowMessageDialog("Hãy chọn một nhóm nhân viên!", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
		}
		else
			ShowMessageDialog("", "", "", "", "", "", "Chú ý:", 450, 147, false);
    }

    /// <summary>
    /// Opens the same NhomNhanVien dialog as EditEmployeeGroup, gated by the permission flag
    /// instead; the refresh and reset steps are identical.
    /// </summary>
    void SetEmployeeGroupPermissions(object sender, EventArgs e)
	{
		if(bool_ManHinh_NhanVien_PhanQuyen)
		{
			if(EmployeeGrid.CurrentRow.Index != 0)
			{
				if(EmployeeGrid.CurrentRow.Selected)
					try
					{
						NhomNhanVien objedit = new NhomNhanVien(EmployeeGrid.CurrentRow.Cells[0].Value.ToString());
						objedit.ShowDialog();
					}
					catch{ShowMessageDialog("Hãy chọn một nhóm nhân viên!", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);}
				else
					ShowMessageDialog("Hãy chọn một nhóm nhân viên!", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
				if(bool_refresh)
				{
					dataAccess.OpenConnection();
					Load_dsspmuansi();
					ReloadAllLists2();
					dataAccess.CloseConnection();
				}
				bool_refresh = false;
			}
			else
				ShowMessageDialog("Hãy chọn một nhóm nhân viên!", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
		}
		else
			ShowMessageDialog("", "", "", "", "", "", "Chú ý:", 450, 147, false);
    }

    /// <summary>
    /// A group whose name equals pooled string 6514 is refused, and so are row 0 and an unselected
    /// row. The confirm dialog (last argument true) returns the user's choice.
    /// </summary>
    void DeleteEmployeeGroup(object sender, EventArgs e)
	{
		if(bool_ManHinh_NhanVien_XoaNhom)
		{
			if(EmployeeGrid.CurrentRow.Cells[0].Value.ToString() != Resources.StringPool.ReadString(6514))
			{
				if(EmployeeGrid.CurrentRow.Index != 0)
				{
					if(EmployeeGrid.CurrentRow.Selected)
					{
						if(ShowMessageDialog("Bạn có chắc chắn muốn xóa", "nhóm người dùng này?", "", "", "", "YES", "CANCEL", 450, 147, true))
						{
							dataAccess.OpenConnection();
							//Còn người dùng trong nhóm thì không cho xóa
							if(dataAccess.QueryTable("SELECT * FROM users WHERE group_users = '" + EmployeeGrid.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + "'").Rows.Count > 0)
							{
								dataAccess.CloseConnection();
								ShowMessageDialog("Cần xóa hết người dùng pần mềm trong nhóm này trước khi thực hiện lệnh này.", "", "", "", "", "", "Chú ý:", 400, 147, false);
								return;
							}
						
							//Ngược lại thì xóa nhóm
							dataAccess.ExecuteUpdateRepairOnly("DELETE FROM group_users WHERE name = '" + EmployeeGrid.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + "'");
							// Lists reload while the connection is still open, and only then is it
							// closed.
							Load_dsspmuansi();
							ReloadAllLists2();
							dataAccess.CloseConnection();
						}
					}
					else
						ShowMessageDialog("Hãy chọn một nhóm nhân viên!", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
				}
				else
					ShowMessageDialog("Hãy chọn một nhóm nhân viên!", "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
			}
			else
				ShowMessageDialog("Bạn không thể xóa nhóm Quản trị hệ thống cả.", "", "", "", "", "", "Chú ý:", 600, 147, false);
		}
		else
			ShowMessageDialog("", "", "", "", "", "", "Chú ý:", 450, 147, false);
    }

    /// <summary>
    /// Each cell click re-filters the source rows by calling FilterSourceRows.
    /// </summary>
    void OnGroupGridCellClick(object sender, DataGridViewCellEventArgs e)
	{
		FilterSourceRows();
    }

    /// <summary>
    /// Unlike EditEmployeeGroup, there is no row-0 or selection check here.
    /// </summary>
    void OnGroupGridCellDoubleClick(object sender, DataGridViewCellEventArgs e)
	{
		if(bool_ManHinh_NhanVien_SuaNhom)
		{
			NhomNhanVien objedit = new NhomNhanVien(EmployeeGrid.CurrentRow.Cells[0].Value.ToString());
			objedit.ShowDialog();
			if(bool_refresh)
			{
				dataAccess.OpenConnection();
				Load_dsspmuansi();
				ReloadAllLists2();
				dataAccess.CloseConnection();
			}
			bool_refresh = false;
		}
		else
			ShowMessageDialog("", "", "", "", "", "", "Chú ý:", 450, 147, false);
    }

    /// <summary>
    /// A right-click makes the clicked cell current and selects its row, so the context menu acts
    /// on it. A header click gives index -1, and the exception from Rows[-1] is swallowed.
    /// </summary>
    void OnGroupGridMouseDown(object sender, DataGridViewCellMouseEventArgs e)
	{
		try
		{
			if(e.Button == MouseButtons.Right)
			{
				EmployeeGrid.CurrentCell = EmployeeGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
				EmployeeGrid.Rows[e.RowIndex].Selected = true;
				EmployeeGrid.Focus();
			}
		}
		catch { }
    }

    /// <summary>
    /// The menu opens only while the current row is selected. If there is no current row, the
    /// exception also cancels it.
    /// </summary>
    void OnContextMenuOpening(object sender, CancelEventArgs e)
	{
		try
		{
			if(!EmployeeGrid.CurrentRow.Selected)
			{
				e.Cancel = true;
			}
		}
		catch { e.Cancel = true; }
    }

    /// <summary>
    /// Clearing the selection on close means the next menu needs a fresh right-click, since
    /// OnContextMenuOpening cancels when no row is selected.
    /// </summary>
    void OnContextMenuClosed(object sender, ToolStripDropDownClosingEventArgs e)
	{
		try
		{
			EmployeeGrid.ClearSelection();
			EmployeeGrid.CurrentRow.Selected = false;
		}
		catch{}
    }
}
}
