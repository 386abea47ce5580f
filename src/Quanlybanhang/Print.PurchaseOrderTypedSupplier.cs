/*
 * Builds a local report from the rows of itemsGrid and a set of header fields on this Print form,
 * then shows it in reportViewer. BuildReport3 points the viewer at a report definition and refills
 * reportTable, one row per grid row. While it does so, it sums grid column 2 and column 4. It then
 * fills slots 0 to 25 of reportParameters from form fields, the two sums and paperSizeComboBox,
 * passes them to the report, attaches reportTable as the data source and refreshes the viewer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Reporting.WinForms;

namespace Quanlybanhang
{
    public partial class Print : Form
    {
        private void BuildReport3()
        {
            reportName = Resources.StringPool.ReadString(140294);
            // The viewer is cleared before the new ReportPath is set, so it renders the new
            // definition rather than the previously loaded one.
            reportViewer.Clear();
            reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(140323);
           
            Size = new System.Drawing.Size(600, 550);
            // PrepareReportTable runs before the Clear below, so reportTable has its columns
            // ready; any exception from Clear is swallowed, and the rows are then rebuilt.
            PrepareReportTable();
            try
            {
                reportTable.Clear();
            }
            catch { }
            // The totals use different types: total is a double, while ttgKM uses Convert.ToInt64,
            // so column 4 text with a fractional part throws a FormatException. With no grid rows,
            // both stay 0 and the table is left empty.
            double total=0 ;
            long ttgKM = 0;
            for (int i = 0; i < itemsGrid.Rows.Count; i++)
            {
                // Each row needs non-null values in cells 0 to 5, and the text must still parse
                // once the pooled substring is removed. For example, two rows whose column 2
                // parses to 1500 and 2000 give a total of 3500.
                total += Convert.ToDouble(itemsGrid.Rows[i].Cells[2].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                ttgKM += Convert.ToInt64(itemsGrid.Rows[i].Cells[4].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                // When index 0 is selected in paperSizeComboBox, the two table columns taken from
                // grid cells 3 and 4 are filled with 0. These rows still add column 4 to ttgKM.
                if (paperSizeComboBox.SelectedIndex == 0)
                {
                    reportTable.Rows.Add((i + 1).ToString(), "", "", "", "", itemsGrid.Rows[i].Cells[0].Value.ToString(), itemsGrid.Rows[i].Cells[1].Value.ToString(), itemsGrid.Rows[i].Cells[2].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""), 0, 0, 
                        itemsGrid.Rows[i].Cells[5].Value.ToString());
                }
                else
                {
                    reportTable.Rows.Add((i + 1).ToString(), "", "", "", "", itemsGrid.Rows[i].Cells[0].Value.ToString(), itemsGrid.Rows[i].Cells[1].Value.ToString(), itemsGrid.Rows[i].Cells[2].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""), itemsGrid.Rows[i].Cells[3].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""), itemsGrid.Rows[i].Cells[4].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""),
                        itemsGrid.Rows[i].Cells[5].Value.ToString());
                }
            }
            
           string manv = "";
           string tennv = "";
           string phuongthuctt = "";
           string ghichu = "";
            // The four header values are copied from the customer fields into local variables,
            // which feed parameters 0 to 3 in this order.
            manv=customerCode;
            tennv=CustomerAddress;
            ghichu=CustomerPhone;
            phuongthuctt=CustomerTaxCode;
          
            // The three parts are joined around three separate reads of DateTime.Now, one for each
            // pooled format string.
            string dateText=Resources.StringPool.ReadString(111094) + String.Format(Resources.StringPool.ReadString(111105), DateTime.Now) + Resources.StringPool.ReadString(111118) + String.Format(Resources.StringPool.ReadString(111133), DateTime.Now) + Resources.StringPool.ReadString(111146) + String.Format(Resources.StringPool.ReadString(111157), DateTime.Now);

            // reportParameters must hold at least 26 slots, because indices 0 to 25 are all
            // written before SetParameters sends the whole array.
            reportParameters[0] = new ReportParameter(Resources.StringPool.ReadString(61538), manv);
            reportParameters[1] = new ReportParameter(Resources.StringPool.ReadString(61547), tennv);          
            reportParameters[2] = new ReportParameter(Resources.StringPool.ReadString(61558), phuongthuctt);
            reportParameters[3] = new ReportParameter(Resources.StringPool.ReadString(61571), ghichu);

            reportParameters[4] = new ReportParameter(Resources.StringPool.ReadString(61590), dateText);

            reportParameters[5] = new ReportParameter(Resources.StringPool.ReadString(61440), reportTitle);
            reportParameters[6] = new ReportParameter(Resources.StringPool.ReadString(61611), customerName);
            reportParameters[7] = new ReportParameter(Resources.StringPool.ReadString(61624), companyAddress);
            reportParameters[8] = new ReportParameter(Resources.StringPool.ReadString(61643), companyPhone);
           
            string f8 = "";
            // If logoFileName is empty, parameter 9 gets an empty string. Otherwise, it gets a
            // path built from the current working directory, so the result depends on the
            // directory the process runs in.
            if (logoFileName != "")
                f8 = Resources.StringPool.ReadString(111287) + System.IO.Directory.GetCurrentDirectory() + Resources.StringPool.ReadString(66419) + logoFileName;
            // External images must be enabled for the report to load an image from the path held
            // in parameter 9.
            reportViewer.LocalReport.EnableExternalImages = true;
            reportParameters[9] = new ReportParameter(Resources.StringPool.ReadString(61668), f8);

            reportParameters[10] = new ReportParameter(Resources.StringPool.ReadString(61677), preparedBy);
            
            // This follows the same paper size choice as the row loop. Index 0 gives a fixed
            // pooled string, and any other index gives the formatted ttgKM sum.
            if (paperSizeComboBox.SelectedIndex == 0)
            {
                reportParameters[11] = new ReportParameter(Resources.StringPool.ReadString(61700), Resources.StringPool.ReadString(1377));


            }
            else
            {
                reportParameters[11] = new ReportParameter(Resources.StringPool.ReadString(61700), FormatNumber(ttgKM.ToString()));

            }
            reportParameters[12] = new ReportParameter(Resources.StringPool.ReadString(61717), FormatNumber(total.ToString()));
            // Parameter 13 is empty only when all five header fields are empty. Any non-empty
            // field gives it the pooled value 61812.
            if (customerName == "" && companyAddress == "" && companyPhone == "" && logoFileName == "" && extraNote == "")
                reportParameters[13] = new ReportParameter(Resources.StringPool.ReadString(61744), "");
            else
                reportParameters[13] = new ReportParameter(Resources.StringPool.ReadString(61744), Resources.StringPool.ReadString(61812));

            reportParameters[14] = new ReportParameter(Resources.StringPool.ReadString(61767), Resources.StringPool.ReadString(61840));
                        reportParameters[15] = new ReportParameter(Resources.StringPool.ReadString(61815), extraNote);

            // Parameter 16 gets one of two pooled values, chosen by whether reportMode equals the
            // same pooled string used in the paper size branch.
            if (reportMode != Resources.StringPool.ReadString(1377))
            {
                reportParameters[16] = new ReportParameter(Resources.StringPool.ReadString(61843), Resources.StringPool.ReadString(61840));
            }
            else
            {
                reportParameters[16] = new ReportParameter(Resources.StringPool.ReadString(61843), Resources.StringPool.ReadString(61812));
            }
             
            // The pooled prefix is joined to footerNote, even when footerNote is empty.
            string HanBaoHanh = Resources.StringPool.ReadString(91596) + footerNote;
            reportParameters[17] = new ReportParameter(Resources.StringPool.ReadString(61866), HanBaoHanh);

            reportParameters[18] = new ReportParameter(Resources.StringPool.ReadString(61897), signerName);

            reportParameters[19] = new ReportParameter(Resources.StringPool.ReadString(61920),totalAmount.ToString() );

            reportParameters[20] = new ReportParameter(Resources.StringPool.ReadString(61941), reportMode.ToString());

            reportParameters[21] = new ReportParameter(Resources.StringPool.ReadString(61950), Resources.StringPool.ReadString(61840));

            reportParameters[22] = new ReportParameter(Resources.StringPool.ReadString(61985), Resources.StringPool.ReadString(61812));
            reportParameters[23] = new ReportParameter(Resources.StringPool.ReadString(62022), "");
             reportParameters[24] = new ReportParameter(Resources.StringPool.ReadString(62035), Resources.StringPool.ReadString(1377));
             reportParameters[25] = new ReportParameter(Resources.StringPool.ReadString(62058), reportName);
             // The parameters are set before the data source is added and the report is refreshed.
             // The viewer renders only after RefreshReport.
             reportViewer.LocalReport.SetParameters(reportParameters);

             this.reportViewer.ProcessingMode = ProcessingMode.Local;

            reportViewer.LocalReport.DataSources.Add(new ReportDataSource(Resources.StringPool.ReadString(62104), reportTable));
            this.reportViewer.RefreshReport();
        }
    }
}
