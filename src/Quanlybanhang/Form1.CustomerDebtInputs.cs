/*
 * Moves focus on Enter in two key handlers and looks up a record by the text in amountTextBox,
 * filling that box and codeTextBox from the first result row; errors are ignored.
 */
using System;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class Form1: System.Windows.Forms.Form
	{
		private void DatePickerKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				try
				{
					datePicker.Focus();
					}
					catch{ /* Ignore */ }
				}
			}
			private void ActionButtonKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Return)
				{
					try
					{
						salesDebtViewButton.Focus();
				}
				catch{ /* Ignore */ }
			}
		}
		private void SearchRecord(object sender, System.EventArgs e)
		{
			try
			{
				// Single quotes are doubled before the text is appended to the pooled query
				// string.
				resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(70489) + amountTextBox.Text.Replace("'", "''"));
				
				if (resultTable.Rows.Count > 0)
				{
				    {
var withBlock = resultTable;
						// The searched text is replaced by the formatted column 2 value.
						amountTextBox.Text = FormatCode(withBlock.Rows[0][2].ToString());
						codeTextBox.Text = withBlock.Rows[0][0].ToString();
						}
					}
				}
				catch{ /* Ignore */ }
			}
	}
}
