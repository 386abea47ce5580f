/*
 * Loads a local report into the viewer and shows it. The report definition path and window size
 * depend on two flags on Form1. The grid rows are copied into reportTable, padded to at least five
 * rows. A fixed set of 26 report parameters is built from the customer, company and total fields
 * held by this form. The table is then bound as the data source and the report is rendered.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Management;
using Microsoft.Reporting.WinForms;
namespace Quanlybanhang
{
    public partial class Print : Form
    {
        /// <summary>
        /// The report path has to be set before SetParameters runs, because the viewer matches
        /// parameter names against the loaded report definition.
        /// </summary>
        void  LoadReport() {
            reportName = (Form1.static_PhieuBaoGia);
            reportViewer.Clear();
			Size = new System.Drawing.Size(760, 580);
			// When bool_CheDoBaohanh is true, one path is used whatever the printer type is.
			// Otherwise a printer type of 0 picks one path, and any other value picks a second
			// path and shrinks the window to 600x550.
			if (Form1.bool_CheDoBaohanh == false)
			{
				if (Form1.int_CauHinhInHoaDon_LoaiMayIn == 0)
				{
					reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(139080);
				}
				else
				{
					reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(139103);
					Size = new System.Drawing.Size(600, 550);
				}
			}
			else
			{
				reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(139130);
			}
			PrepareReportTable();
			try
			{
				// This runs after PrepareReportTable, so rows left over from an earlier load are
				// dropped before refilling.
				reportTable.Clear();
			}
			catch
			{
			}

			int i = 0;
			i = 0;
			// Each grid row becomes a report row with a 1-based number, four empty columns, then
			// grid cells 0 to 5 as strings.
			while (i < itemsGrid.Rows.Count)
			{
				reportTable.Rows.Add(new object[] {
						(i + 1).ToString(),
						"",
						"",
						"",
						"",
						itemsGrid.Rows[i].Cells[0].Value.ToString(),
						itemsGrid.Rows[i].Cells[1].Value.ToString(),
						itemsGrid.Rows[i].Cells[2].Value.ToString(),
						itemsGrid.Rows[i].Cells[3].Value.ToString(),
						itemsGrid.Rows[i].Cells[4].Value.ToString(),
						itemsGrid.Rows[i].Cells[5].Value.ToString()
				});
				i++;
			}
			// Padding keeps the report at five numbered lines or more. With 2 grid rows, i is 2,
			// so rows 3, 4 and 5 are added. With 7 grid rows, nothing is added.
			while (i < 5)
			{
				i++;
				reportTable.Rows.Add(new object[] {
						(i).ToString(),
						"",
						"",
						"",
						"",
						"",
						"",
						"",
						"",
						""
				});
			}

			string p_1 = "";
			string p_2 = "";
			string p_3 = "";
			string p_4 = "";
			p_1 = customerCode;
			p_2 = CustomerAddress;
			p_4 = CustomerPhone;
			p_3 = CustomerTaxCode;
			string p_5 = "";
			// Three formatted views of DateTime.Now are joined with fixed pieces. Each Format call
			// reads the clock on its own.
			p_5 = Resources.StringPool.ReadString(111094) + string.Format(Resources.StringPool.ReadString(111105), DateTime.Now) + Resources.StringPool.ReadString(111118) + string.Format(Resources.StringPool.ReadString(111133), DateTime.Now) + Resources.StringPool.ReadString(111146) + string.Format(Resources.StringPool.ReadString(111157), DateTime.Now);
			string p_6 = reportTitle;
			string p_7 = "";
			reportParameters[0] = new ReportParameter(Resources.StringPool.ReadString(61538), p_1);
			reportParameters[1] = new ReportParameter(Resources.StringPool.ReadString(61547), p_2);
			reportParameters[2] = new ReportParameter(Resources.StringPool.ReadString(61558), p_3);
			reportParameters[3] = new ReportParameter(Resources.StringPool.ReadString(61571), p_4);
			reportParameters[4] = new ReportParameter(Resources.StringPool.ReadString(61590), p_5);
			reportParameters[5] = new ReportParameter(Resources.StringPool.ReadString(61440), p_6);
			reportParameters[6] = new ReportParameter(Resources.StringPool.ReadString(61611), customerName);
			reportParameters[7] = new ReportParameter(Resources.StringPool.ReadString(61624), companyAddress);
			reportParameters[8] = new ReportParameter(Resources.StringPool.ReadString(61643), companyPhone);
			string logoPath = "";
			// logoPath stays empty when there is no logo file name. Otherwise it is built from the
			// process's current working directory, so it changes if that directory changes.
			if (logoFileName != "")
			{
				logoPath = Resources.StringPool.ReadString(111287) + Directory.GetCurrentDirectory() + Resources.StringPool.ReadString(66419) + logoFileName;
			}

			// The report needs external images enabled to load the logo from a file path.
			reportViewer.LocalReport.EnableExternalImages = true;

			reportParameters[9] = new ReportParameter(Resources.StringPool.ReadString(61668), logoPath);
			reportParameters[10] = new ReportParameter(Resources.StringPool.ReadString(61677), preparedBy);
			reportParameters[11] = new ReportParameter(Resources.StringPool.ReadString(61700), totalAmountText);
            reportParameters[12] = new ReportParameter(Resources.StringPool.ReadString(61717), p_7);
			// Parameter 13 is empty only when all five header fields are empty. If any one of them
			// is set, it gets pool value 61812.
			if (customerName == "" && companyAddress == "" && companyPhone == "" && logoFileName == "" && extraNote == "")
			{
				reportParameters[13] = new ReportParameter(Resources.StringPool.ReadString(61744), "");
			}
			else
			{
				reportParameters[13] = new ReportParameter(Resources.StringPool.ReadString(61744), Resources.StringPool.ReadString(61812));
			}

			reportParameters[14] = new ReportParameter(Resources.StringPool.ReadString(61767), Resources.StringPool.ReadString(61840));
			reportParameters[15] = new ReportParameter(Resources.StringPool.ReadString(61815), extraNote);

			// reportMode chooses between the same two pool values, 61812 and 61840, that are used
			// as fixed settings in parameters 14, 21 and 22.
			if (reportMode == Resources.StringPool.ReadString(1377))
			{
				reportParameters[16] = new ReportParameter(Resources.StringPool.ReadString(61843), Resources.StringPool.ReadString(61812));
			}
			else
			{
				reportParameters[16] = new ReportParameter(Resources.StringPool.ReadString(61843), Resources.StringPool.ReadString(61840));
			}
			reportParameters[17] = new ReportParameter(Resources.StringPool.ReadString(61866), Resources.StringPool.ReadString(91596) + footerNote);
			reportParameters[18] = new ReportParameter(Resources.StringPool.ReadString(61897), signerName);
			reportParameters[19] = new ReportParameter(Resources.StringPool.ReadString(61920), totalAmount.ToString());
			reportParameters[20] = new ReportParameter(Resources.StringPool.ReadString(61941), reportMode.ToString());
			reportParameters[21] = new ReportParameter(Resources.StringPool.ReadString(61950), Resources.StringPool.ReadString(61840));
			reportParameters[22] = new ReportParameter(Resources.StringPool.ReadString(61985), Resources.StringPool.ReadString(61812));
			reportParameters[23] = new ReportParameter(Resources.StringPool.ReadString(62022), "");
			// The amount in words is derived from the text form of the total, not from
			// totalAmount.
			reportParameters[24] = new ReportParameter(Resources.StringPool.ReadString(62035), database.NumberToWords(totalAmountText));
			reportParameters[25] = new ReportParameter(Resources.StringPool.ReadString(62058), reportName);
			reportViewer.LocalReport.SetParameters(reportParameters);
			reportViewer.ProcessingMode = ProcessingMode.Local;
			// The data source name has to match the dataset name in the report definition, or the
			// table is not bound.
			reportViewer.LocalReport.DataSources.Add(new ReportDataSource(Resources.StringPool.ReadString(62104), reportTable));
			reportViewer.RefreshReport();
		}
	}
}
