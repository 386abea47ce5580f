/*
 * When the select-all box changes, the handler either enters mode 6 and locks the editing
 * controls, or rejects the change and shows a notice. Once in mode 6 it sets or clears column 8 on
 * every grid row, then recomputes totals.
 */
using System;
using System.Windows.Forms;

namespace Quanlybanhang
{

    public partial class CapNhatBaoHanh : Form
    {
        void SelectAllCheckedChanged(object sender, EventArgs e)
        {
            // Only modes 0 and 6 may use select-all; mode 6 also stays allowed so the box can be
            // unticked again.
            if (editMode==0 ||  editMode==6)
            {
                editMode = 6;
                recordsGrid.ContextMenuStrip = null;
                categoryComboBox.Enabled = false;
                dateTextBox.ReadOnly = true;
                amountTextBox.ReadOnly = true;
            }
            else
            {
                // Undo the user's tick so the box does not show a selection the rejected mode
                // never applied.
                selectAllCheckBox.Checked = false;
				ShowNotification(Resources.StringPool.ReadString(123531), Resources.StringPool.ReadString(123622), "", "", "", "", Resources.StringPool.ReadString(2203), 450, 167, false);
                return;
            }

            if(selectAllCheckBox.Checked == true)
            {
                for (int i = 0; i < recordsGrid.RowCount; i++)
                {
                    recordsGrid.Rows[i].Cells[8].Value = true;
                    // When ticking, any row whose column 4 is empty gets a pooled default text.
                    if(recordsGrid.Rows[i].Cells[4].Value.ToString() == "")
                    {
                        recordsGrid.Rows[i].Cells[4].Value = Resources.StringPool.ReadString(1377);
                    }
                }
            }
            else
            {
                int i = 0;
                while (i < recordsGrid.RowCount)
                {
                    recordsGrid.Rows[i].Cells[8].Value = false;
                    i++;
                }
            }
            // Runs after both ticking and unticking.
            UpdateTotal();
        }
    }
}
