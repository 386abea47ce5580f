/*
 * Builds and shows a quotation report in the form's report viewer from the codes in codeTable. It
 * picks a report layout and window size, then fills reportTable with one header row per code
 * followed by that code's item rows, queried through the shared database connection. Each item's
 * line amount is summed into a grand total that feeds two report parameters. It then looks up the
 * customer, fills 26 report parameters and binds reportTable as the data source before refreshing.
 * PrepareReportTable runs before the table is cleared and filled, and parameters are set before
 * the data source is added and the viewer refreshed.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
namespace Quanlybanhang
{
	public partial class Print : Form
	{
		private void LoadReport3()
		{
			reportName = Form1.static_PhieuBaoGia;
			reportViewer.Clear();
			// Default window size; only the second paper-size layout shrinks it to 600x550, and
			// when Form1.bool_CheDoBaohanh is set the third layout is used whatever paper size is
			// selected.
			Size = new Size(760, 580);
			if (!Form1.bool_CheDoBaohanh)
			{
				if (paperSizeComboBox.SelectedIndex == 0)
				{
					reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(139172);
				}
				else
				{
					reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(139203);
					Size = new Size(600, 550);
				}
			}
			else
			{
				reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(139238);
			}
			// PrepareReportTable must run before the clear and the row adds below; the empty catch
			// ignores any error from clearing.
			PrepareReportTable();
			try
			{
				reportTable.Clear();
			}
			catch
			{
			}
			long inp = 0L;
			double lineAmount = 0.0;
			double runningTotal = 0.0;
			string text = "";
			// text and priceLevel are set together for Form1.static_int_giamacdinh values 0, 1 and
			// 2. For any other value text stays empty and priceLevel keeps this default. Option
			// index 0 then overrides priceLevel only, so the two can differ; they go into
			// different places in each item query.
			priceLevel = Resources.StringPool.ReadString(139283);
			if (Form1.static_int_giamacdinh == 0)
			{
				text = Resources.StringPool.ReadString(139283);
				priceLevel = Resources.StringPool.ReadString(139283);
			}
			else if (Form1.static_int_giamacdinh == 1)
			{
				text = Resources.StringPool.ReadString(139300);
				priceLevel = Resources.StringPool.ReadString(139300);
			}
			else if (Form1.static_int_giamacdinh == 2)
			{
				text = Resources.StringPool.ReadString(139317);
				priceLevel = Resources.StringPool.ReadString(139317);
			}
			if (optionComboBox.SelectedIndex == 0)
			{
				priceLevel = Resources.StringPool.ReadString(139334);
			}
			// flag is set if any code in column 0 contains the pooled marker string, wherever that
			// row sits; the branch below then starts at row 1, skipping row 0.
			bool flag = false;
			for (int i = 0; i < codeTable.Rows.Count; i++)
			{
				if (codeTable.Rows[i][0].ToString().Contains(Resources.StringPool.ReadString(68809)))
				{
					flag = true;
				}
			}
			// One connection stays open for all item queries and is closed only after both
			// branches finish.
			database.OpenConnection();
			if (flag)
			{
				for (int i = 1; i < codeTable.Rows.Count; i++)
				{
					// Both values are reset per group, so every header row shows a formatted zero
					// in columns 3 and 4.
					inp = 0L;
					lineAmount = 0.0;
					// Single quotes in the code are doubled so it can sit inside a quoted literal
					// in the query text.
					itemsTable = database.QueryTable(Resources.StringPool.ReadString(139355) + text + Resources.StringPool.ReadString(139434) + codeTable.Rows[i][0].ToString().Replace("'", "''") + Resources.StringPool.ReadString(139525) + priceLevel + Resources.StringPool.ReadString(139548));
					// Header row for one code: the code goes in column 2 and the item rows below
					// use the same 11-column layout.
					reportTable.Rows.Add(new object[]
					{
						"",
						"",
						codeTable.Rows[i][0].ToString(),
						FormatNumber(inp.ToString()),
						FormatNumber(lineAmount.ToString()),
						"",
						"",
						"",
						"",
						"",
						""
					});
					for (int j = 0; j < itemsTable.Rows.Count; j++)
					{
						lineAmount = Convert.ToDouble(itemsTable.Rows[j][2].ToString()) * Convert.ToDouble(itemsTable.Rows[j][3].ToString());
						runningTotal += lineAmount;
						// Item row: the number j+1 restarts at 1 in each group; item columns 0 and
						// 1 go to report columns 5 and 6, and columns 2, 3 and the amount are
						// formatted into 7 to 9.
						reportTable.Rows.Add(new object[]
						{
							(j + 1).ToString(),
							"",
							"",
							itemsTable.Rows[j][4].ToString(),
							"",
							itemsTable.Rows[j][0].ToString(),
							itemsTable.Rows[j][1].ToString(),
							FormatNumber(itemsTable.Rows[j][2].ToString()),
							FormatNumber(itemsTable.Rows[j][3].ToString()),
							FormatNumber(lineAmount.ToString()),
							""
						});
					}
				}
				inp = 0L;
				lineAmount = 0.0;
				// Extra query used only in the flagged branch, built without a code filter; its
				// group gets a fixed pooled label and is added only if it returns rows.
				itemsTable = database.QueryTable(string.Concat(Resources.StringPool.ReadString(139355), text, Resources.StringPool.ReadString(139557), priceLevel, Resources.StringPool.ReadString(139548)));
				if (itemsTable.Rows.Count > 0)
				{
					reportTable.Rows.Add(new object[]
					{
						"",
						"",
						Resources.StringPool.ReadString(139717),
						FormatNumber(inp.ToString()),
						FormatNumber(lineAmount.ToString()),
						"",
						"",
						"",
						"",
						"",
						""
					});
					for (int j = 0; j < itemsTable.Rows.Count; j++)
					{
						lineAmount = Convert.ToDouble(itemsTable.Rows[j][2].ToString()) * Convert.ToDouble(itemsTable.Rows[j][3].ToString()); runningTotal += lineAmount; reportTable.Rows.Add(new object[]
						{
							(j + 1).ToString(),
							"",
							"",
							itemsTable.Rows[j][4].ToString(),
							"",
							itemsTable.Rows[j][0].ToString(),
							itemsTable.Rows[j][1].ToString(),
							FormatNumber(itemsTable.Rows[j][2].ToString()),
							FormatNumber(itemsTable.Rows[j][3].ToString()),
							FormatNumber(lineAmount.ToString()),
							""
						});
					}
				}
			}
			else
			{
				for (int j = 0; j < codeTable.Rows.Count; j++)
				{
					inp = 0L;
					lineAmount = 0.0;
					itemsTable = database.QueryTable(Resources.StringPool.ReadString(139355) + text + Resources.StringPool.ReadString(139434) + codeTable.Rows[j][0].ToString().Replace("'", "''") + Resources.StringPool.ReadString(139525) + priceLevel + Resources.StringPool.ReadString(139548));
					reportTable.Rows.Add(new object[]
					{
						"",
						"",
						codeTable.Rows[j][0].ToString(),
						FormatNumber(inp.ToString()),
						FormatNumber(lineAmount.ToString()),
						"",
						"",
						"",
						"",
						"",
						""
					});
					for (int i = 0; i < itemsTable.Rows.Count; i++)
					{
						lineAmount = Convert.ToDouble(itemsTable.Rows[i][2].ToString()) * Convert.ToDouble(itemsTable.Rows[i][3].ToString()); runningTotal += lineAmount; reportTable.Rows.Add(new object[]
						{
							(i + 1).ToString(),
							"",
							"",
							itemsTable.Rows[i][4].ToString(),
							"",
							itemsTable.Rows[i][0].ToString(),
							itemsTable.Rows[i][1].ToString(),
							FormatNumber(itemsTable.Rows[i][2].ToString()),
							FormatNumber(itemsTable.Rows[i][3].ToString()),
							FormatNumber(lineAmount.ToString()),
							""
						});
					}
				}
			}
			database.CloseConnection();
			string partnerCode = "";
			string partnerPhone = "";
			string partnerName = "";
			string partnerAddress = "";
			// This initial value is replaced by the six-part concatenation below, which
			// interleaves three DateTime.Now formats with fixed pooled strings.
			string dateText = Resources.StringPool.ReadString(1964);
			string[] array3 = new string[6]
			{
				Resources.StringPool.ReadString(111094),
				string.Format(Resources.StringPool.ReadString(111105), DateTime.Now),
				Resources.StringPool.ReadString(111118),
				string.Format(Resources.StringPool.ReadString(111133), DateTime.Now),
				Resources.StringPool.ReadString(111146),
				null
			};
			array3[5] = string.Format(Resources.StringPool.ReadString(111157), DateTime.Now);
			dateText = string.Concat(array3);
			string emptyNote = "";
			// Partner fields stay empty when no customer code is set, the lookup finds no row or
			// the query throws, since the catch discards the error.
			if (customerCode != "")
			{
				try
				{
					itemsTable = new DataTable();
					// Result columns 0, 1 and 2 are read below as name, phone and address.
					itemsTable = database.QueryTable(Resources.StringPool.ReadString(111174) + branchCode + Resources.StringPool.ReadString(1697) + customerCode.Replace("'", "''"));
					if (itemsTable.Rows.Count > 0)
					{
						partnerCode = customerCode;
						partnerName = itemsTable.Rows[0][0].ToString();
						partnerAddress = itemsTable.Rows[0][2].ToString();
						partnerPhone = itemsTable.Rows[0][1].ToString();
					}
				}
				catch
				{
				}
			}
			reportParameters[0] = new ReportParameter(Resources.StringPool.ReadString(61538), partnerCode);
			reportParameters[1] = new ReportParameter(Resources.StringPool.ReadString(61547), partnerName);
			reportParameters[2] = new ReportParameter(Resources.StringPool.ReadString(61558), partnerAddress);
			reportParameters[3] = new ReportParameter(Resources.StringPool.ReadString(61571), partnerPhone);
			reportParameters[4] = new ReportParameter(Resources.StringPool.ReadString(61590), dateText);
			reportParameters[5] = new ReportParameter(Resources.StringPool.ReadString(61440), FormatNumber("0"));
			reportParameters[6] = new ReportParameter(Resources.StringPool.ReadString(61611), customerName);
			reportParameters[7] = new ReportParameter(Resources.StringPool.ReadString(61624), companyAddress);
			reportParameters[8] = new ReportParameter(Resources.StringPool.ReadString(61643), companyPhone);
			string text6 = "";
			// The logo parameter is a pooled prefix, the current directory and the file name
			// joined together; external images are enabled so the report can load it, and an empty
			// file name leaves the parameter empty.
			if (logoFileName != "")
			{
				text6 = Resources.StringPool.ReadString(111287) + Directory.GetCurrentDirectory() + Resources.StringPool.ReadString(66419) + logoFileName;
			}
			reportViewer.LocalReport.EnableExternalImages = true;
			reportParameters[9] = new ReportParameter(Resources.StringPool.ReadString(61668), text6);
			reportParameters[10] = new ReportParameter(Resources.StringPool.ReadString(61677), Resources.StringPool.ReadString(139736) + string.Format(Resources.StringPool.ReadString(2228), DateTime.Now) + Resources.StringPool.ReadString(85607));
			// runningTotal is used twice: formatted here and passed to database.NumberToWords for
			// parameter 24.
			reportParameters[11] = new ReportParameter(Resources.StringPool.ReadString(61700), FormatNumber(runningTotal.ToString()));
			reportParameters[12] = new ReportParameter(Resources.StringPool.ReadString(61717), emptyNote);
			// Parameter 13 is empty only when all five header fields are empty; otherwise it takes
			// a fixed pooled value.
			if (customerName == "" && companyAddress == "" && companyPhone == "" && logoFileName == "" && extraNote == "")
			{
				reportParameters[13] = new ReportParameter(Resources.StringPool.ReadString(61744), "");
			}
			else
			{
				reportParameters[13] = new ReportParameter(Resources.StringPool.ReadString(61744), Resources.StringPool.ReadString(61812));
			}
			// Parameter 14 takes the value also used for 15 and 21 only when fallbackAmount equals
			// cashAmount and approvalStatus matches pooled string 1377.
			if (fallbackAmount == cashAmount && approvalStatus == Resources.StringPool.ReadString(1377))
			{
				reportParameters[14] = new ReportParameter(Resources.StringPool.ReadString(61767), Resources.StringPool.ReadString(61840));
			}
			else
			{
				reportParameters[14] = new ReportParameter(Resources.StringPool.ReadString(61767), Resources.StringPool.ReadString(61812));
			}
			reportParameters[15] = new ReportParameter(Resources.StringPool.ReadString(61815), Resources.StringPool.ReadString(61840));
			// Parameter 16 checks reportMode against that same pooled string, with the two
			// outcomes reversed relative to parameter 14.
			if (reportMode != Resources.StringPool.ReadString(1377))
			{
				reportParameters[16] = new ReportParameter(Resources.StringPool.ReadString(61843), Resources.StringPool.ReadString(61840));
			}
			else
			{
				reportParameters[16] = new ReportParameter(Resources.StringPool.ReadString(61843), Resources.StringPool.ReadString(61812));
			}
			reportParameters[17] = new ReportParameter(Resources.StringPool.ReadString(61866), Resources.StringPool.ReadString(91596) + footerNote);
			reportParameters[18] = new ReportParameter(Resources.StringPool.ReadString(61897), cashAmount);
			reportParameters[19] = new ReportParameter(Resources.StringPool.ReadString(61920), approvalStatus);
			reportParameters[20] = new ReportParameter(Resources.StringPool.ReadString(61941), reportMode.ToString());
			reportParameters[21] = new ReportParameter(Resources.StringPool.ReadString(61950), Resources.StringPool.ReadString(61840));
			reportParameters[22] = new ReportParameter(Resources.StringPool.ReadString(61985), Resources.StringPool.ReadString(61812));
			reportParameters[23] = new ReportParameter(Resources.StringPool.ReadString(62022), approvedBy);
			reportParameters[24] = new ReportParameter(Resources.StringPool.ReadString(62035), database.NumberToWords(runningTotal.ToString()));
			reportParameters[25] = new ReportParameter(Resources.StringPool.ReadString(62058), reportName);
			// Parameters are applied before the data source is added and the viewer is refreshed.
			reportViewer.LocalReport.SetParameters(reportParameters);
			reportViewer.ProcessingMode = ProcessingMode.Local;
			reportViewer.LocalReport.DataSources.Add(new ReportDataSource(Resources.StringPool.ReadString(62104), reportTable));
			reportViewer.RefreshReport();
		}
	}
}
