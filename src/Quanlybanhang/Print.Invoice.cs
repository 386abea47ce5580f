using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace Quanlybanhang
{
    public partial class Print : Form
    {
        private void BuildInvoiceReport()
        {
            int totalQuantity = 0;
            int rowNumber = 0;
            this.reportMode = Resources.StringPool.ReadString(1377);
            this.reportViewer.Clear();
            this.Size = new Size(760, 580);
            this.PrepareReportTable();
            try
            {
                this.reportTable.Clear();
            }
            catch
            {
            }
            bool hasPromotionItems = false;
            long netAmount = 0;
            string dateText = Resources.StringPool.ReadString(1964);
            string query = "";
            string voucherType = Resources.StringPool.ReadString(1377);
            string discountInfo = "";
            string staffCode = "";
            query = Resources.StringPool.ReadString(1535) + this.branchCode + Resources.StringPool.ReadString(1584) + this.reportTitle + Resources.StringPool.ReadString(1627);
            try
            {
                this.itemsTable = new DataTable();
                this.itemsTable = this.database.ExecuteQuery(query);
                if (this.itemsTable.Rows.Count > 0)
                {
                    voucherType = this.itemsTable.Rows[0][11].ToString();
                    this.totalAmountText = this.FormatNumber(this.itemsTable.Rows[0][1].ToString());
                    this.totalAmountWords = this.database.NumberToWords(this.totalAmountText);
                    dateText = this.itemsTable.Rows[0][7].ToString();
                    discountInfo = this.itemsTable.Rows[0][13].ToString();
                    staffCode = this.itemsTable.Rows[0][3].ToString();
                    dateText = string.Format(Resources.StringPool.ReadString(1724), Convert.ToDateTime(dateText));
                    this.customerCode = this.itemsTable.Rows[0][6].ToString();
                    this.footerNote = this.FormatNumber(this.itemsTable.Rows[0][5].ToString());
                    netAmount = Convert.ToInt64(this.itemsTable.Rows[0][1].ToString()) - Convert.ToInt64(this.itemsTable.Rows[0][5].ToString());
                    this.signerName = this.FormatNumber(netAmount.ToString());
                    double lineTotal = 0.0;
                    string itemMarker = "";
                    string itemName = "";
                    string itemUnit = "";
                    string itemPrice = "";
                    string itemQuantity = "";
                    string lineTotalText = "";
                    string itemNote = "";
                    totalQuantity = 0;
                    this.approvedBy = this.itemsTable.Rows[0][10].ToString() + Resources.StringPool.ReadString(138047) + Form1.static_TieuDe_BanHang + Resources.StringPool.ReadString(138047) + Form1.static_NoiDung_BanHang;
                    if (voucherType == Resources.StringPool.ReadString(1377) || voucherType == Resources.StringPool.ReadString(1867) || voucherType == Resources.StringPool.ReadString(1870) || voucherType == Resources.StringPool.ReadString(71910) || voucherType == Resources.StringPool.ReadString(71907))
                    {
                        this.paperSizeComboBox.Show();
                        string[] items = this.itemsTable.Rows[0][8].ToString().Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                        for (int index = 0; index < items.Length; index += 7)
                        {
                            ++rowNumber;
                            itemMarker = items[index].ToString();
                            itemName = items[index + 1].ToString();
                            itemUnit = items[index + 2].ToString();
                            itemQuantity = items[index + 3].ToString().Replace(Resources.StringPool.ReadString(1765), "");
                            totalQuantity += Convert.ToInt32(Convert.ToDouble(itemQuantity.Replace(Resources.StringPool.ReadString(1765), "")));
                            itemPrice = items[index + 4].ToString().Replace(Resources.StringPool.ReadString(1765), "");
                            itemNote = items[index + 6].ToString().Replace(Resources.StringPool.ReadString(1765), "");
                            try
                            {
                                lineTotal = Convert.ToDouble(itemQuantity) * Convert.ToInt64(itemPrice);
                            }
                            catch
                            {
                                lineTotal = 0.0;
                            }
                            try
                            {
                                itemQuantity = this.FormatCurrency(itemQuantity);
                            }
                            catch
                            {
                            }
                            try
                            {
                                itemPrice = this.FormatNumber(itemPrice);
                            }
                            catch
                            {
                            }
                            try
                            {
                                lineTotalText = this.FormatNumber(lineTotal.ToString());
                            }
                            catch
                            {
                            }
                            if (itemMarker == Resources.StringPool.ReadString(1377))
                            {
                                this.reportTable.Rows.Add(rowNumber.ToString(), "", "", "", "", itemName, itemUnit, itemQuantity, itemPrice, lineTotalText, itemNote);
                            }
                            else
                            {
                                hasPromotionItems = true;
                                this.reportTable.Rows.Add(rowNumber.ToString(), "", "", itemMarker, "", itemName, itemUnit, itemQuantity, itemPrice, lineTotalText, itemNote);
                            }
                        }
                        if (!this.isImportReport)
                        {
                            this.reportName = Form1.static_PhieuXuatHang;
                            if (Form1.int_CauHinhInHoaDon_LoaiMayIn == 0)
                            {
                                if (Form1.bool_KhuyenMai_BanHang && hasPromotionItems)
                                    this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138052);
                                else if (!Form1.bool_CheDoBaohanh)
                                    this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(62075);
                                else
                                    this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138099);
                                this.reportViewer.ShowToolBar = true;
                                this.reportViewer.Location = new Point(7, 3);
                            }
                            else if (Form1.int_CauHinhInHoaDon_LoaiMayIn == 1)
                            {
                                if (Form1.bool_KhuyenMai_BanHang && hasPromotionItems)
                                    this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138138);
                                else
                                    this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138193);
                                this.Size = new Size(600, 550);
                                this.PrepareReportTable();
                                this.reportViewer.ShowToolBar = true;
                                this.reportViewer.Location = new Point(7, 3);
                            }
                            else if (Form1.int_CauHinhInHoaDon_LoaiMayIn == 2)
                            {
                                this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138230);
                                this.reportViewer.ShowToolBar = false;
                                this.reportViewer.Location = new Point(100, 3);
                                this.Size = new Size(500, 516);
                                this.PrepareReportTable();
                                dateText = Resources.StringPool.ReadString(138259) + dateText.Substring(0, 10) + Resources.StringPool.ReadString(85607);
                            }
                            else if (Form1.int_CauHinhInHoaDon_LoaiMayIn == 3)
                            {
                                this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138262);
                                this.reportViewer.ShowToolBar = false;
                                this.reportViewer.Location = new Point(100, 3);
                                this.Size = new Size(500, 516);
                                this.PrepareReportTable();
                                dateText = Resources.StringPool.ReadString(138259) + dateText.Substring(0, 10) + Resources.StringPool.ReadString(85607);
                            }
                            else
                            {
                                this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138295);
                                this.reportViewer.ShowToolBar = false;
                                this.reportViewer.Location = new Point(100, 3);
                                this.Size = new Size(400, 516);
                                this.PrepareReportTable();
                                dateText = Resources.StringPool.ReadString(138259) + dateText.Substring(0, 10) + Resources.StringPool.ReadString(85607);
                            }
                        }
                        else
                        {
                            this.reportName = Form1.static_PhieuNhapHang;
                            if (Form1.int_CauHinhInHoaDon_LoaiMayIn_NhapHang == 0)
                            {
                                if (Form1.bool_KhuyenMai_NhapHang && hasPromotionItems)
                                    this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138324);
                                else if (!Form1.bool_CheDoBaohanh)
                                    this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138373);
                                else
                                    this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138404);
                                this.reportViewer.ShowToolBar = true;
                                this.reportViewer.Location = new Point(7, 3);
                            }
                            else if (Form1.int_CauHinhInHoaDon_LoaiMayIn_NhapHang == 1)
                            {
                                this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138445);
                                this.Size = new Size(600, 550);
                                this.PrepareReportTable();
                                this.reportViewer.ShowToolBar = true;
                                this.reportViewer.Location = new Point(7, 3);
                            }
                            else if (Form1.int_CauHinhInHoaDon_LoaiMayIn_NhapHang == 2)
                            {
                                this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138484);
                                this.reportViewer.ShowToolBar = false;
                                this.reportViewer.Location = new Point(100, 3);
                                this.Size = new Size(500, 516);
                                this.PrepareReportTable();
                                dateText = Resources.StringPool.ReadString(138259) + dateText.Substring(0, 10) + Resources.StringPool.ReadString(85607);
                            }
                            else if (Form1.int_CauHinhInHoaDon_LoaiMayIn_NhapHang == 3)
                            {
                                this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138515);
                                this.reportViewer.ShowToolBar = false;
                                this.reportViewer.Location = new Point(100, 3);
                                this.Size = new Size(500, 516);
                                this.PrepareReportTable();
                                dateText = Resources.StringPool.ReadString(138259) + dateText.Substring(0, 10) + Resources.StringPool.ReadString(85607);
                            }
                            else
                            {
                                this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138550);
                                this.reportViewer.ShowToolBar = false;
                                this.reportViewer.Location = new Point(100, 3);
                                this.Size = new Size(400, 516);
                                this.PrepareReportTable();
                                dateText = Resources.StringPool.ReadString(138259) + dateText.Substring(0, 10) + Resources.StringPool.ReadString(85607);
                            }
                        }
                        if (voucherType == Resources.StringPool.ReadString(71907))
                            this.reportName = Resources.StringPool.ReadString(138581);
                        if (!this.isImportReport)
                        {
                            if (Form1.int_CauHinhInHoaDon_LoaiMayIn == 0 || Form1.int_CauHinhInHoaDon_LoaiMayIn == 1)
                            {
                                while (rowNumber < 5)
                                {
                                    ++rowNumber;
                                    this.reportTable.Rows.Add(rowNumber.ToString(), "", "", "", "", "", "", "", "", "");
                                }
                            }
                        }
                        else
                        {
                            if (Form1.int_CauHinhInHoaDon_LoaiMayIn_NhapHang == 0 || Form1.int_CauHinhInHoaDon_LoaiMayIn_NhapHang == 1)
                            {
                                while (rowNumber < 5)
                                {
                                    ++rowNumber;
                                    this.reportTable.Rows.Add(rowNumber.ToString(), "", "", "", "", "", "", "", "", "");
                                }
                            }
                        }
                    }
                    else if (voucherType == Resources.StringPool.ReadString(1943) || voucherType == Resources.StringPool.ReadString(1946))
                    {
                        this.paperSizeComboBox.SelectedIndex = 0;
                        this.paperSizeComboBox.Enabled = false;
                        if (!this.isImportReport)
                        {
                            this.reportName = Form1.static_PhieuBaoNo;
                            this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(62075);
                        }
                        else
                        {
                            this.reportName = Form1.static_PhieuNo;
                            this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138373);
                        }
                        this.totalAmountText = this.FormatNumber(this.itemsTable.Rows[0][1].ToString());
                        if (voucherType == Resources.StringPool.ReadString(1943))
                        {
                            ++rowNumber;
                            this.reportTable.Rows.Add(rowNumber.ToString(), "", "", "", "", this.itemsTable.Rows[0][8].ToString(), "", "", "", this.totalAmountText, itemNote);
                        }
                        else
                        {
                            this.reportName = Resources.StringPool.ReadString(138610);
                            this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138657);
                            query = Resources.StringPool.ReadString(97408) + this.reportTitle + Resources.StringPool.ReadString(1627);
                            this.itemsTable = this.database.ExecuteQuery(query);
                            string[] items = this.itemsTable.Rows[0][0].ToString().Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                            for (int index = 0; index < items.Length; index += 12)
                            {
                                ++rowNumber;
                                itemName = items[index].ToString();
                                itemQuantity = items[index + 3].ToString();
                                lineTotalText = items[index + 4].ToString();
                                itemUnit = items[index + 7].ToString();
                                this.reportTable.Rows.Add(rowNumber.ToString(), "", "", "", "", itemName, itemUnit, itemQuantity, "", lineTotalText, itemNote);
                            }
                        }
                        this.totalAmountWords = this.database.NumberToWords(this.totalAmountText);
                        while (rowNumber < 5)
                        {
                            ++rowNumber;
                            this.reportTable.Rows.Add(rowNumber.ToString(), "", "", "", "", "", "", "", "", "");
                        }
                    }
                    else if (voucherType == Resources.StringPool.ReadString(63473))
                    {
                        if (!this.isImportReport)
                            this.reportName = Form1.static_PhieuThu;
                        else
                            this.reportName = Form1.static_PhieuChi;
                        ++rowNumber;
                        long difference = 0;
                        this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(138702);
                        string receiptCode = "";
                        receiptCode = this.itemsTable.Rows[0][8].ToString();
                        query = Resources.StringPool.ReadString(138729) + this.branchCode + Resources.StringPool.ReadString(1584) + receiptCode + Resources.StringPool.ReadString(1627);
                        this.itemsTable = new DataTable();
                        this.itemsTable = this.database.ExecuteQuery(query);
                        string paidText = this.itemsTable.Rows[0][0].ToString();
                        string receiptDate = this.itemsTable.Rows[0][1].ToString();
                        receiptDate = string.Format(Resources.StringPool.ReadString(2228), Convert.ToDateTime(receiptDate));
                        string remainingText = this.itemsTable.Rows[0][2].ToString();
                        difference = Convert.ToInt64(remainingText.Replace(Resources.StringPool.ReadString(1765), "")) - Convert.ToInt64(this.totalAmountText.Replace(Resources.StringPool.ReadString(1765), ""));
                        remainingText = difference.ToString();
                        this.footerNote = this.totalAmountText;
                        paidText = this.FormatNumber(paidText);
                        remainingText = this.FormatNumber(remainingText);
                        long balance = Convert.ToInt64(paidText.Replace(Resources.StringPool.ReadString(1765), "")) - Convert.ToInt64(remainingText.Replace(Resources.StringPool.ReadString(1765), ""));
                        this.totalAmountText = this.FormatNumber(balance.ToString());
                        netAmount = Convert.ToInt64(this.totalAmountText.Replace(Resources.StringPool.ReadString(1765), "")) - Convert.ToInt64(this.footerNote.Replace(Resources.StringPool.ReadString(1765), ""));
                        this.signerName = this.FormatNumber(netAmount.ToString());
                        this.reportTable.Rows.Add(Resources.StringPool.ReadString(1867), "", "", "", "", receiptCode, receiptDate, paidText, remainingText, this.FormatNumber(balance.ToString()), "");
                        while (rowNumber < 5)
                        {
                            ++rowNumber;
                            this.reportTable.Rows.Add(rowNumber.ToString(), "", "", "", "", "", "", "", "", "");
                        }
                        this.totalAmountWords = this.footerNote + Resources.StringPool.ReadString(137429) + this.database.NumberToWords(this.footerNote) + Resources.StringPool.ReadString(137440);
                    }
                    else
                    {
                        this.Size = new Size(820, 600);
                        this.PrepareReportTable();
                        this.reportName = Form1.static_NhieuDonHang;
                        this.reportViewer.LocalReport.ReportPath = Resources.StringPool.ReadString(137487);
                        string[] payments = this.itemsTable.Rows[0][8].ToString().Substring(5).Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                        string[] returns = this.itemsTable.Rows[0][9].ToString().Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                        DataGridView dataGridView = new DataGridView();
                        dataGridView.Columns.Add(Resources.StringPool.ReadString(138850), Resources.StringPool.ReadString(138850));
                        dataGridView.Columns.Add(Resources.StringPool.ReadString(138859), Resources.StringPool.ReadString(138859));
                        dataGridView.Columns.Add(Resources.StringPool.ReadString(138876), Resources.StringPool.ReadString(138876));
                        dataGridView.Columns[0].ValueType = typeof(string);
                        dataGridView.Columns[1].ValueType = typeof(DateTime);
                        dataGridView.Columns[2].ValueType = typeof(string);
                        for (int index = 0; index < payments.Length; index += 5)
                        {
                            try
                            {
                                dataGridView.Rows.Add(payments[index + 1].ToString(), Convert.ToDateTime(payments[index].ToString() + Resources.StringPool.ReadString(138887)), payments[index + 4].ToString());
                            }
                            catch
                            {
                            }
                        }
                        for (int index = 0; index < returns.Length; index += 5)
                        {
                            try
                            {
                                dataGridView.Rows.Add(returns[index + 1].ToString(), Convert.ToDateTime(returns[index].ToString() + Resources.StringPool.ReadString(138894)), returns[index + 4].ToString());
                            }
                            catch
                            {
                            }
                        }
                        dataGridView.Sort(dataGridView.Columns[Resources.StringPool.ReadString(138859)], ListSortDirection.Descending);
                        for (int rowIndex = 0; rowIndex < dataGridView.RowCount; ++rowIndex)
                        {
                            try
                            {
                                try
                                {
                                    Convert.ToDouble(dataGridView.Rows[rowIndex].Cells[0].Value.ToString());
                                    dateText = string.Format(Resources.StringPool.ReadString(2228), Convert.ToDateTime(dataGridView.Rows[rowIndex].Cells[1].Value.ToString()));
                                    this.reportTable.Rows.Add((rowIndex + 1).ToString(), dateText, "", "", "", Resources.StringPool.ReadString(10227), "", "", "", Resources.StringPool.ReadString(91596) + dataGridView.Rows[rowIndex].Cells[0].Value.ToString(), "");
                                }
                                catch
                                {
                                    if (dataGridView.Rows[rowIndex].Cells[0].Value.ToString().Contains(Resources.StringPool.ReadString(2214)))
                                    {
                                        dateText = string.Format(Resources.StringPool.ReadString(2228), Convert.ToDateTime(dataGridView.Rows[rowIndex].Cells[1].Value.ToString()));
                                        this.reportTable.Rows.Add((rowIndex + 1).ToString(), dateText, "", "", "", Resources.StringPool.ReadString(138901) + dataGridView.Rows[rowIndex].Cells[0].Value.ToString() + Resources.StringPool.ReadString(85607), "", "", "", dataGridView.Rows[rowIndex].Cells[2].Value.ToString(), "");
                                    }
                                    else
                                    {
                                        query = Resources.StringPool.ReadString(1535) + this.branchCode + Resources.StringPool.ReadString(1584) + dataGridView.Rows[rowIndex].Cells[0].Value.ToString() + Resources.StringPool.ReadString(1627);
                                        try
                                        {
                                            this.itemsTable = this.database.ExecuteQuery(query);
                                            if (this.itemsTable.Rows.Count > 0)
                                            {
                                                voucherType = this.itemsTable.Rows[0][11].ToString();
                                                string orderTotal = this.FormatNumber(this.itemsTable.Rows[0][1].ToString());
                                                dateText = this.itemsTable.Rows[0][7].ToString();
                                                discountInfo = this.itemsTable.Rows[0][13].ToString();
                                                dateText = string.Format(Resources.StringPool.ReadString(2228), Convert.ToDateTime(dateText));
                                                string[] orderPayments = this.itemsTable.Rows[0][9].ToString().Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                                                double paidSum = 0.0;
                                                for (int index = 0; index < orderPayments.Length; index += 5)
                                                {
                                                    try
                                                    {
                                                        paidSum += Convert.ToDouble(orderPayments[index + 1].ToString());
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                totalQuantity = 0;
                                                if (voucherType == Resources.StringPool.ReadString(1377) || voucherType == Resources.StringPool.ReadString(1867) || voucherType == Resources.StringPool.ReadString(1870) || voucherType == Resources.StringPool.ReadString(71910) || voucherType == Resources.StringPool.ReadString(71907))
                                                {
                                                    string[] items = this.itemsTable.Rows[0][8].ToString().Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                                                    int itemIndex = 0;
                                                    for (; itemIndex < items.Length; itemIndex += 7)
                                                    {
                                                        itemMarker = items[itemIndex].ToString();
                                                        itemName = items[itemIndex + 1].ToString();
                                                        itemUnit = items[itemIndex + 2].ToString();
                                                        itemQuantity = items[itemIndex + 3].ToString().Replace(Resources.StringPool.ReadString(1765), "");
                                                        totalQuantity += Convert.ToInt32(Convert.ToDouble(itemQuantity.Replace(Resources.StringPool.ReadString(1765), "")));
                                                        itemPrice = items[itemIndex + 4].ToString().Replace(Resources.StringPool.ReadString(1765), "");
                                                        try
                                                        {
                                                            lineTotal = Convert.ToDouble(itemQuantity) * Convert.ToInt64(itemPrice);
                                                        }
                                                        catch
                                                        {
                                                            lineTotal = 0.0;
                                                        }
                                                        try
                                                        {
                                                            itemQuantity = this.FormatCurrency(itemQuantity);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        try
                                                        {
                                                            itemPrice = this.FormatNumber(itemPrice);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        try
                                                        {
                                                            lineTotalText = this.FormatNumber(lineTotal.ToString());
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        if (itemIndex < 1)
                                                        {
                                                            this.reportTable.Rows.Add((rowIndex + 1).ToString(), dateText, "", "", "", itemName, itemUnit, itemQuantity, itemPrice, lineTotalText, "");
                                                        }
                                                        else
                                                        {
                                                            this.reportTable.Rows.Add("", "", "", "", "", itemName, itemUnit, itemQuantity, itemPrice, lineTotalText, "");
                                                        }
                                                    }
                                                    if (discountInfo != "")
                                                    {
                                                        try
                                                        {
                                                            string[] discountParts = discountInfo.Split('#');
                                                            this.reportTable.Rows.Add("", "", "", "", "", "", "", "", Resources.StringPool.ReadString(1873), discountParts[3].ToString(), "");
                                                            if (discountParts[0].ToString() == Resources.StringPool.ReadString(1377))
                                                            {
                                                                this.reportTable.Rows.Add("", "", "", "", "", "", "", "", Resources.StringPool.ReadString(1896) + discountParts[1].ToString() + Resources.StringPool.ReadString(1915), discountParts[2].ToString(), "");
                                                            }
                                                            else
                                                            {
                                                                this.reportTable.Rows.Add("", "", "", "", "", "", "", "", Resources.StringPool.ReadString(71913) + discountParts[1].ToString() + Resources.StringPool.ReadString(1915), discountParts[2].ToString(), "");
                                                            }
                                                            this.reportTable.Rows.Add("", "", "", "", "", "", "", "", Resources.StringPool.ReadString(1922), orderTotal, "");
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    else if (itemIndex >= 7)
                                                    {
                                                        this.reportTable.Rows.Add("", "", "", "", "", "", "", "", Resources.StringPool.ReadString(1922), orderTotal, "");
                                                    }
                                                    if (paidSum > 0.0)
                                                    {
                                                        this.reportTable.Rows.Add("", "", "", "", "", "", "", "", Resources.StringPool.ReadString(71972), Resources.StringPool.ReadString(91596) + this.FormatCurrency(paidSum.ToString()), "");
                                                        this.reportTable.Rows.Add("", "", "", "", "", "", "", "", Resources.StringPool.ReadString(71957), this.FormatCurrency((Convert.ToDouble(orderTotal) - paidSum).ToString()), "");
                                                    }
                                                }
                                                else if (voucherType == Resources.StringPool.ReadString(1943))
                                                {
                                                    this.reportTable.Rows.Add((rowIndex + 1).ToString(), dateText, "", "", "", this.itemsTable.Rows[0][8].ToString(), "", "", "", orderTotal, "");
                                                    if (paidSum > 0.0)
                                                    {
                                                        this.reportTable.Rows.Add("", "", "", "", "", "", "", "", Resources.StringPool.ReadString(71972), Resources.StringPool.ReadString(91596) + this.FormatCurrency(paidSum.ToString()), "");
                                                        this.reportTable.Rows.Add("", "", "", "", "", "", "", "", Resources.StringPool.ReadString(71957), this.FormatCurrency((Convert.ToDouble(orderTotal) - paidSum).ToString()), "");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                this.reportTable.Rows.Add((rowIndex + 1).ToString(), dateText, "", "", "", dataGridView.Rows[rowIndex].Cells[0].Value.ToString(), "", "", "", dataGridView.Rows[rowIndex].Cells[2].Value.ToString(), "");
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        this.totalAmountWords = this.database.NumberToWords(this.totalAmountText);
                    }
                    long debt = 0L;
                    query = Resources.StringPool.ReadString(110682) + this.branchCode + Resources.StringPool.ReadString(110854) + this.customerCode;
                    this.itemsTable = this.database.ExecuteQuery(query);
                    if (this.itemsTable.Rows.Count > 0)
                    {
                        debt = Convert.ToInt64(this.itemsTable.Rows[0][1].ToString().Replace(Resources.StringPool.ReadString(1765), "")) - Convert.ToInt64(this.itemsTable.Rows[0][0].ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                        this.totalAmount = debt.ToString();
                        debt = Convert.ToInt64(this.totalAmount.Replace(Resources.StringPool.ReadString(1765), "")) - Convert.ToInt64(this.signerName.Replace(Resources.StringPool.ReadString(1765), ""));
                        if (this.reportMode != Resources.StringPool.ReadString(1377))
                            debt += Convert.ToInt64(this.totalAmountText.Replace(Resources.StringPool.ReadString(1765), ""));
                        this.reportMode = this.FormatNumber(debt.ToString());
                        this.totalAmount = this.FormatNumber(this.totalAmount);
                    }
                    if (this.reportMode == Resources.StringPool.ReadString(1377))
                        this.printOptionCheckBox.Hide();
                    if (!this.printOptionCheckBox.Checked || this.fileExists)
                    {
                        if (!this.printOptionCheckBox.Checked || !this.fileExists || !this.printOnPaperCheckBox.Checked)
                        {
                            this.reportMode = Resources.StringPool.ReadString(1377);
                            this.totalAmount = Resources.StringPool.ReadString(1377);
                        }
                    }
                }
            }
            catch
            {
            }
            string partnerCode = "";
            string partnerName = "";
            string partnerAddress = "";
            string partnerPhone = "";
            string documentNumber = this.reportTitle;
            string emptyNote = "";
            if (this.customerCode != "")
            {
                try
                {
                    this.itemsTable = this.database.ExecuteQuery(Resources.StringPool.ReadString(111174) + this.branchCode + Resources.StringPool.ReadString(1697) + this.customerCode);
                    if (this.itemsTable.Rows.Count > 0)
                    {
                        partnerCode = this.customerCode;
                        partnerName = this.itemsTable.Rows[0][0].ToString();
                        partnerPhone = this.itemsTable.Rows[0][1].ToString();
                        partnerAddress = this.itemsTable.Rows[0][2].ToString();
                    }
                }
                catch
                {
                }
            }
            try
            {
                this.itemsTable = this.database.ExecuteQuery(Resources.StringPool.ReadString(2583) + staffCode + Resources.StringPool.ReadString(1627));
                if (this.itemsTable.Rows.Count > 0)
                    staffCode = this.itemsTable.Rows[0][0].ToString();
            }
            catch
            {
            }
            if (discountInfo != "")
            {
                try
                {
                    string[] discountParts = discountInfo.Split('#');
                    if (this.fileExists && !this.printOnPaperCheckBox.Checked)
                    {
                        this.totalAmountText = discountParts[3].ToString();
                        this.totalAmountWords = this.database.NumberToWords(this.totalAmountText);
                        this.reportParameters[10] = new ReportParameter(Resources.StringPool.ReadString(61677), this.preparedBy);
                        this.reportParameters[21] = new ReportParameter(Resources.StringPool.ReadString(61950), Resources.StringPool.ReadString(61987));
                        this.reportParameters[22] = new ReportParameter(Resources.StringPool.ReadString(61985), Resources.StringPool.ReadString(61987));
                    }
                    else if (discountParts[0].ToString() == Resources.StringPool.ReadString(1377))
                    {
                        this.reportParameters[10] = new ReportParameter(Resources.StringPool.ReadString(61677), discountParts[2].ToString());
                        this.reportParameters[21] = new ReportParameter(Resources.StringPool.ReadString(61950), discountParts[3].ToString());
                        if (Form1.int_CauHinhInHoaDon_LoaiMayIn == 3)
                            this.reportParameters[22] = new ReportParameter(Resources.StringPool.ReadString(61985), Resources.StringPool.ReadString(136488) + discountParts[1].ToString() + Resources.StringPool.ReadString(1915));
                        else
                            this.reportParameters[22] = new ReportParameter(Resources.StringPool.ReadString(61985), Resources.StringPool.ReadString(1896) + discountParts[1].ToString() + Resources.StringPool.ReadString(1915));
                    }
                    else
                    {
                        this.reportParameters[10] = new ReportParameter(Resources.StringPool.ReadString(61677), discountParts[2].ToString());
                        this.reportParameters[21] = new ReportParameter(Resources.StringPool.ReadString(61950), discountParts[3].ToString());
                        this.reportParameters[22] = new ReportParameter(Resources.StringPool.ReadString(61985), Resources.StringPool.ReadString(71913) + discountParts[1].ToString() + Resources.StringPool.ReadString(1915));
                    }
                }
                catch
                {
                }
            }
            else
            {
                this.printOnPaperCheckBox.Hide();
                this.printOptionCheckBox.Location = new Point(150, 10);
                this.reportParameters[10] = new ReportParameter(Resources.StringPool.ReadString(61677), this.preparedBy);
                this.reportParameters[21] = new ReportParameter(Resources.StringPool.ReadString(61950), Resources.StringPool.ReadString(61987));
                this.reportParameters[22] = new ReportParameter(Resources.StringPool.ReadString(61985), Resources.StringPool.ReadString(61987));
            }
            if (Form1.str_quanlybanhang != Resources.StringPool.ReadString(1870))
                this.reportParameters[0] = new ReportParameter(Resources.StringPool.ReadString(61538), partnerCode);
            else
                this.reportParameters[0] = new ReportParameter(Resources.StringPool.ReadString(61538), "");
            this.reportParameters[1] = new ReportParameter(Resources.StringPool.ReadString(61547), partnerName);
            this.reportParameters[2] = new ReportParameter(Resources.StringPool.ReadString(61558), partnerAddress);
            this.reportParameters[3] = new ReportParameter(Resources.StringPool.ReadString(61571), partnerPhone);
            this.reportParameters[4] = new ReportParameter(Resources.StringPool.ReadString(61590), dateText);
            if (voucherType == Resources.StringPool.ReadString(1377) || voucherType == Resources.StringPool.ReadString(1867) || voucherType == Resources.StringPool.ReadString(1870))
            {
                string[] numberParts;
                if (!this.isImportReport)
                {
                    numberParts = documentNumber.Split(new string[] { Resources.StringPool.ReadString(2570) }, StringSplitOptions.None);
                }
                else
                {
                    numberParts = documentNumber.Split(new string[] { Resources.StringPool.ReadString(2575) }, StringSplitOptions.None);
                }
                try
                {
                    documentNumber = numberParts[1];
                }
                catch
                {
                }
            }
            if (documentNumber.Length == 1)
                documentNumber = Resources.StringPool.ReadString(1377) + documentNumber;
            this.reportParameters[5] = new ReportParameter(Resources.StringPool.ReadString(61440), documentNumber);
            this.reportParameters[6] = new ReportParameter(Resources.StringPool.ReadString(61611), this.customerName);
            this.reportParameters[7] = new ReportParameter(Resources.StringPool.ReadString(61624), this.companyAddress);
            this.reportParameters[8] = new ReportParameter(Resources.StringPool.ReadString(61643), this.companyPhone);
            string logoPath = "";
            if (this.logoFileName != "")
            {
                logoPath = Resources.StringPool.ReadString(111287) + Directory.GetCurrentDirectory() + Resources.StringPool.ReadString(66419) + this.logoFileName;
            }
            this.reportViewer.LocalReport.EnableExternalImages = true;
            this.reportParameters[9] = new ReportParameter(Resources.StringPool.ReadString(61668), logoPath);
            this.reportParameters[11] = new ReportParameter(Resources.StringPool.ReadString(61700), this.totalAmountText);
            this.reportParameters[12] = new ReportParameter(Resources.StringPool.ReadString(61717), emptyNote);
            if (this.customerName == "" && this.companyAddress == "" && this.companyPhone == "" && this.logoFileName == "" && this.extraNote == "")
                this.reportParameters[13] = new ReportParameter(Resources.StringPool.ReadString(61744), "");
            else
                this.reportParameters[13] = new ReportParameter(Resources.StringPool.ReadString(61744), Resources.StringPool.ReadString(61812));
            if (Form1.bool_TenNhanVienPhieuIn)
                this.reportParameters[14] = new ReportParameter(Resources.StringPool.ReadString(61767), staffCode);
            else
                this.reportParameters[14] = new ReportParameter(Resources.StringPool.ReadString(61767), "");
            this.reportParameters[15] = new ReportParameter(Resources.StringPool.ReadString(61815), this.extraNote);
            this.reportParameters[16] = new ReportParameter(Resources.StringPool.ReadString(61843), staffCode);
            this.reportParameters[17] = new ReportParameter(Resources.StringPool.ReadString(61866), Resources.StringPool.ReadString(91596) + this.footerNote);
            this.reportParameters[18] = new ReportParameter(Resources.StringPool.ReadString(61897), this.signerName);
            this.reportParameters[19] = new ReportParameter(Resources.StringPool.ReadString(61920), this.totalAmount.ToString());
            this.reportParameters[20] = new ReportParameter(Resources.StringPool.ReadString(61941), this.reportMode);
            this.reportParameters[23] = new ReportParameter(Resources.StringPool.ReadString(62022), this.approvedBy + Resources.StringPool.ReadString(138047) + this.FormatNumber(totalQuantity.ToString()));
            this.reportParameters[24] = new ReportParameter(Resources.StringPool.ReadString(62035), this.totalAmountWords);
            this.reportParameters[25] = new ReportParameter(Resources.StringPool.ReadString(62058), this.reportName);
            this.reportViewer.LocalReport.SetParameters(this.reportParameters);
            this.reportViewer.ProcessingMode = ProcessingMode.Local;
            this.reportViewer.LocalReport.DataSources.Add(new ReportDataSource(Resources.StringPool.ReadString(62104), this.reportTable));
            this.reportViewer.RefreshReport();
            this.database.CloseConnection();
        }
    }
}
