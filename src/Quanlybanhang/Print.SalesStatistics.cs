/*
 * Builds and shows one of three sales-statistics reports in the form's report viewer. BuildReport
 * picks a report definition from reportKind, copies the rows of itemsGrid into reportTable, and
 * pads the table to at least five rows. It then fills all 26 parameter slots from the form's
 * fields, an optional customer lookup and the current time. Last, it binds reportTable as the data
 * source and refreshes the viewer.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.IO;
using System;

namespace Quanlybanhang
{
	public partial class Print : Form
	{























		private void BuildReport()
		{
			// Stays empty except for the second report kind, where it takes the part of
			// totalAmountText after '#'; it becomes parameter 23.
			string text = "";
			reportViewer.Clear();
			// Each branch sets both the report definition path and reportName; a kind matching
			// none of the three leaves both unchanged.
			if (reportKind == Resources.StringPool.ReadString(1377))
			{
				reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(140562);
				reportName = Form1.static_BaoCaoDoanhSoKhachHang;
			}
			if (reportKind == Resources.StringPool.ReadString(1867))
			{
				// This kind needs totalAmountText to contain '#': "1500#3" leaves totalAmountText
				// "1500" and text "3".
				amountParts = totalAmountText.Split('#');
				totalAmountText = amountParts[0];
				text = amountParts[1];
				reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(140605);
				reportName = Form1.static_BaoCaoDoanhSoHangHoa;
			}
			if (reportKind == Resources.StringPool.ReadString(1870))
			{
				reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(140644);
				reportName = Form1.static_BaoCaoDoanhSoNhanVien;
			}
			base.Size = new Size(760, 550);
			// Errors from Clear are swallowed, so a table that cannot be cleared is filled as is.
			PrepareReportTable();
			try
			{
				reportTable.Clear();
			}
			catch
			{
			}
			int i = 0;
			// Grid cell 2 goes to the third column, cell 1 to the fourth and cell 3 to the tenth.
			// Only the second kind passes cells 1 and 2 through FormatNumber.
			for (; i < itemsGrid.Rows.Count; i++)
			{
				if (reportKind == Resources.StringPool.ReadString(1377) || reportKind == Resources.StringPool.ReadString(1870))
				{
					reportTable.Rows.Add((i + 1).ToString(), "", itemsGrid.Rows[i].Cells[2].Value.ToString(), itemsGrid.Rows[i].Cells[1].Value.ToString(), "", "", "", "", "", FormatNumber(itemsGrid.Rows[i].Cells[3].Value.ToString()), "");
					continue;
				}
				reportTable.Rows.Add((i + 1).ToString(), "", FormatNumber(itemsGrid.Rows[i].Cells[2].Value.ToString()), FormatNumber(itemsGrid.Rows[i].Cells[1].Value.ToString()), "", "", "", "", "", FormatNumber(itemsGrid.Rows[i].Cells[3].Value.ToString()), "");
			}
			// Pads to at least five numbered rows: with two grid rows, rows 3, 4 and 5 are added
			// empty.
			while (i < 5)
			{
				i++;
				reportTable.Rows.Add(i.ToString(), "", "", "", "", "", "", "", "", "");
			}
			string text2 = "";
			string text3 = "";
			string text4 = "";
			string text5 = "";
			// Three pooled format strings are each applied to DateTime.Now, with pooled text
			// between them.
			string text6 = Resources.StringPool.ReadString(111094) + string.Format(Resources.StringPool.ReadString(111105), DateTime.Now) + Resources.StringPool.ReadString(111118) + string.Format(Resources.StringPool.ReadString(111133), DateTime.Now) + Resources.StringPool.ReadString(111146) + string.Format(Resources.StringPool.ReadString(111157), DateTime.Now);
			string text7 = reportTitle;
			string text8 = "";
			// The code is added to the query with single quotes doubled. Columns 0, 1 and 2 of the
			// first row fill text3, text5 and text4, in that order. If the query fails or returns
			// no rows, the four customer fields stay empty.
			if (customerCode != "")
			{
				try
				{
					itemsTable = new DataTable();
					itemsTable = database.ExecuteQuery(Resources.StringPool.ReadString(126641) + (customerCode ?? "").Replace("'", "''"));
					if (itemsTable.Rows.Count > 0)
					{
						text2 = customerCode;
						text3 = itemsTable.Rows[0][0].ToString();
						text5 = itemsTable.Rows[0][1].ToString();
						text4 = itemsTable.Rows[0][2].ToString();
					}
				}
				catch
				{
				}
			}
			reportParameters[0] = new ReportParameter(Resources.StringPool.ReadString(61538), text2);
			reportParameters[1] = new ReportParameter(Resources.StringPool.ReadString(61547), text3);
			reportParameters[2] = new ReportParameter(Resources.StringPool.ReadString(61558), text4);
			reportParameters[3] = new ReportParameter(Resources.StringPool.ReadString(61571), text5);
			reportParameters[4] = new ReportParameter(Resources.StringPool.ReadString(61590), text6);
			reportParameters[5] = new ReportParameter(Resources.StringPool.ReadString(61440), text7);
			reportParameters[6] = new ReportParameter(Resources.StringPool.ReadString(61611), customerName);
			reportParameters[7] = new ReportParameter(Resources.StringPool.ReadString(61624), companyAddress);
			reportParameters[8] = new ReportParameter(Resources.StringPool.ReadString(61643), companyPhone);
			string text9 = "";
			// With no logo file name, parameter 9 is empty. Otherwise it is a pooled prefix, then
			// the current working directory, a pooled separator and the file name.
			if (logoFileName != "")
			{
				text9 = Resources.StringPool.ReadString(111287) + Directory.GetCurrentDirectory() + Resources.StringPool.ReadString(66419) + logoFileName;
			}
			// Lets the local report load the logo from the external path built above.
			reportViewer.LocalReport.EnableExternalImages = true;
			reportParameters[9] = new ReportParameter(Resources.StringPool.ReadString(61668), text9);
			reportParameters[10] = new ReportParameter(Resources.StringPool.ReadString(61677), preparedBy);
			reportParameters[11] = new ReportParameter(Resources.StringPool.ReadString(61700), totalAmountText);
			reportParameters[12] = new ReportParameter(Resources.StringPool.ReadString(61717), text8);
			// Parameter 13 is empty only when all five header fields are empty; otherwise it takes
			// the pooled value 61812.
			if (customerName == "" && companyAddress == "" && companyPhone == "" && logoFileName == "" && extraNote == "")
			{
				reportParameters[13] = new ReportParameter(Resources.StringPool.ReadString(61744), "");
			}
			else
			{
				reportParameters[13] = new ReportParameter(Resources.StringPool.ReadString(61744), Resources.StringPool.ReadString(61812));
			}
			reportParameters[14] = new ReportParameter(Resources.StringPool.ReadString(61767), approver);
			reportParameters[15] = new ReportParameter(Resources.StringPool.ReadString(61815), extraNote);
			// Chooses between the same two pooled values that parameters 21 and 22 use.
			if (reportMode != Resources.StringPool.ReadString(1377))
			{
				reportParameters[16] = new ReportParameter(Resources.StringPool.ReadString(61843), Resources.StringPool.ReadString(61840));
			}
			else
			{
				reportParameters[16] = new ReportParameter(Resources.StringPool.ReadString(61843), Resources.StringPool.ReadString(61812));
			}
			reportParameters[17] = new ReportParameter(Resources.StringPool.ReadString(61866), Resources.StringPool.ReadString(91596) + footerNote);
			reportParameters[18] = new ReportParameter(Resources.StringPool.ReadString(61897), signerName);
			reportParameters[19] = new ReportParameter(Resources.StringPool.ReadString(61920), totalAmount.ToString());
			reportParameters[20] = new ReportParameter(Resources.StringPool.ReadString(61941), reportMode.ToString());
			reportParameters[21] = new ReportParameter(Resources.StringPool.ReadString(61950), Resources.StringPool.ReadString(61840));
			reportParameters[22] = new ReportParameter(Resources.StringPool.ReadString(61985), Resources.StringPool.ReadString(61812));
			reportParameters[23] = new ReportParameter(Resources.StringPool.ReadString(62022), text);
			// For the second kind this converts only the part before '#', since totalAmountText
			// was overwritten above.
			reportParameters[24] = new ReportParameter(Resources.StringPool.ReadString(62035), database.NumberToWords(totalAmountText));
			reportParameters[25] = new ReportParameter(Resources.StringPool.ReadString(62058), reportName);
			// Indexes 0 to 25 are all assigned first, so reportParameters must hold at least 26
			// entries.
			reportViewer.LocalReport.SetParameters(reportParameters);
			reportViewer.ProcessingMode = ProcessingMode.Local;
			reportViewer.LocalReport.DataSources.Add(new ReportDataSource(Resources.StringPool.ReadString(62104), reportTable));
			reportViewer.RefreshReport();
		}
	}
}
