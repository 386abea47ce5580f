/*
 * Exports the rows of productGrid to an Excel workbook through ExcelReport, and fills the product
 * detail text boxes when a product code or name is picked. ExportClick checks a permission flag,
 * asks for a file path and removes any existing file there. It then writes a header row and one
 * sheet row per grid row, in an 8-column or 11-column layout chosen by str_quanlybanhang, and
 * saves. The two selection handlers scan ProductTable for the first matching row, using the shared
 * rowIndex field as their loop counter, and copy its values into the text boxes.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Export is refused when bool_ManHinh_HangHoa_Export is false. Otherwise the ExcelReport
        /// calls run in a fixed order: HideExcel, the headers, the rows, then ShowExcel,
        /// SaveWorkbook and ReleaseComObjects.
        /// </summary>
        private void ExportClick(object sender, System.EventArgs e)
        {
            if (! bool_ManHinh_HangHoa_Export)
            {
                // The refusal message appears in a 450 by 147 dialog, and the method returns
                // before the save dialog opens, so no file is touched.
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }

            // Cancelling the save dialog skips everything below, so no workbook is created.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                System.IO.FileInfo newFile = new System.IO.FileInfo(saveFileDialog.FileName);

                // Any existing file at the chosen path is deleted before the workbook is built, so
                // nothing is left at that path when SaveWorkbook writes to it.
                if (newFile.Exists)
                {
                    newFile.Delete();

                }

                ExcelReport report = new ExcelReport();
                // Both layouts reuse these variables. Each is overwritten from the current grid
                // row on every pass of the loop.
                string soNgay, soLuong, tenSanPham, maSanPham, giaMua, giaBan, hangIndex, thangIndex;
                // An exact string comparison picks the layout: a match gives the 8-column sheet,
                // and any other value gives the 11-column sheet.
                if (str_quanlybanhang == StringPool.ReadString(1870))
                {
                    report.HideExcel();
                    // Row 1 is the header row. Each call passes the column number, one pooled
                    // label, the same pooled string twice, and the fixed arguments 0, "", true, 10
                    // and "".
                    report.WriteMergedHeader(1, 1, StringPool.ReadString(1455), StringPool.ReadString(92582), StringPool.ReadString(92582), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 2, StringPool.ReadString(64748), StringPool.ReadString(92587), StringPool.ReadString(92587), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 3, StringPool.ReadString(92958), StringPool.ReadString(92592), StringPool.ReadString(92592), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 4, StringPool.ReadString(92973), StringPool.ReadString(92612), StringPool.ReadString(92612), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 5, StringPool.ReadString(17067), StringPool.ReadString(92617), StringPool.ReadString(92617), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 6, StringPool.ReadString(64263), StringPool.ReadString(92622), StringPool.ReadString(92622), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 7, StringPool.ReadString(92988), StringPool.ReadString(92627), StringPool.ReadString(92627), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 8, StringPool.ReadString(92687), StringPool.ReadString(92632), StringPool.ReadString(92632), 0, "", true, 10, "");

                    // Grid row i is written to sheet row i + 2, because sheet row 1 holds the
                    // headers. For example, grid row 0 goes to sheet row 2, and its reference
                    // arguments become a pooled prefix followed by "2".
                    for (int forCount = 0; forCount < productGrid.Rows.Count; forCount++)
                    {
                        // Grid cells are read out of order. Cells 1, 3, 5, 6, 4, 10, 11 and 2 fill
                        // sheet columns 1 through 8.
                        soNgay = productGrid.Rows[forCount].Cells[1].Value.ToString();
                        soLuong = productGrid.Rows[forCount].Cells[3].Value.ToString();
                        // When bool_ManHinh_HangHoa_HienThiGiaMua is false, a fixed pooled string
                        // is written in place of the grid's cell 5, so the hidden value never
                        // reaches the sheet.
                        if (bool_ManHinh_HangHoa_HienThiGiaMua)
                        {
                            giaMua = productGrid.Rows[forCount].Cells[5].Value.ToString();
                        }
                        else
                        {
                            giaMua = StringPool.ReadString(1377);
                        }

                        giaBan = productGrid.Rows[forCount].Cells[6].Value.ToString();
                        string donViTinh = productGrid.Rows[forCount].Cells[7].Value.ToString();
                        var ngayThang = productGrid.Rows[forCount].Cells[8].Value.ToString();
                        tenSanPham = productGrid.Rows[forCount].Cells[4].Value.ToString();
                        string ghiChu = productGrid.Rows[forCount].Cells[9].Value.ToString();
                        maSanPham = productGrid.Rows[forCount].Cells[10].Value.ToString();
                        hangIndex = productGrid.Rows[forCount].Cells[2].Value.ToString();
                        thangIndex = productGrid.Rows[forCount].Cells[11].Value.ToString();
                        // The last argument is a format string. The columns written with an empty
                        // string get no extra format.
                        report.WriteCellWithFormat(forCount + 2, 1, soNgay, StringPool.ReadString(92804) + (forCount + 2), StringPool.ReadString(92804) + (forCount + 2), "");
                        report.WriteCellWithFormat(forCount + 2, 2, soLuong, StringPool.ReadString(92807) + (forCount + 2), StringPool.ReadString(92807) + (forCount + 2), "");
                        // Sheet columns 3 and 4 share the pooled format 93041.
                        report.WriteCellWithFormat(forCount + 2, 3, giaMua, StringPool.ReadString(92810) + (forCount + 2), StringPool.ReadString(92810) + (forCount + 2), StringPool.ReadString(93041));
                        report.WriteCellWithFormat(forCount + 2, 4, giaBan, StringPool.ReadString(92813) + (forCount + 2), StringPool.ReadString(92813) + (forCount + 2), StringPool.ReadString(93041));
                        // Column 5 gets format 93052 when the product name contains the pooled
                        // substring 1374. Otherwise it gets 93041.
                        if (tenSanPham.Contains(StringPool.ReadString(1374)))
                            report.WriteCellWithFormat(forCount + 2, 5, tenSanPham, StringPool.ReadString(92816) + (forCount + 2), StringPool.ReadString(92816) + (forCount + 2), StringPool.ReadString(93052));
                        else
                            report.WriteCellWithFormat(forCount + 2, 5, tenSanPham, StringPool.ReadString(92816) + (forCount + 2), StringPool.ReadString(92816) + (forCount + 2), StringPool.ReadString(93041));
                        report.WriteCellWithFormat(forCount + 2, 6, maSanPham, StringPool.ReadString(61840) + (forCount + 2), StringPool.ReadString(61840) + (forCount + 2), "");
                        report.WriteCellWithFormat(forCount + 2, 7, thangIndex, StringPool.ReadString(92819) + (forCount + 2), StringPool.ReadString(92819) + (forCount + 2), "");
                        report.WriteCellWithFormat(forCount + 2, 8, hangIndex, StringPool.ReadString(92822) + (forCount + 2), StringPool.ReadString(92822) + (forCount + 2), "");
                    }
                }
                else
                {
                    report.HideExcel();
                    report.WriteMergedHeader(1, 1, StringPool.ReadString(1455), StringPool.ReadString(92582), StringPool.ReadString(92582), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 2, StringPool.ReadString(64748), StringPool.ReadString(92587), StringPool.ReadString(92587), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 3, StringPool.ReadString(92958), StringPool.ReadString(92592), StringPool.ReadString(92592), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 4, StringPool.ReadString(93022), StringPool.ReadString(92612), StringPool.ReadString(92612), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 5, StringPool.ReadString(93069), StringPool.ReadString(92617), StringPool.ReadString(92617), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 6, StringPool.ReadString(93088), StringPool.ReadString(92622), StringPool.ReadString(92622), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 7, StringPool.ReadString(17067), StringPool.ReadString(92627), StringPool.ReadString(92627), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 8, StringPool.ReadString(27643), StringPool.ReadString(92632), StringPool.ReadString(92632), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 9, StringPool.ReadString(64263), StringPool.ReadString(92637), StringPool.ReadString(92637), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 10, StringPool.ReadString(92988), StringPool.ReadString(92667), StringPool.ReadString(92667), 0, "", true, 10, "");
                    report.WriteMergedHeader(1, 11, StringPool.ReadString(92687), StringPool.ReadString(92672), StringPool.ReadString(92672), 0, "", true, 10, "");

                    // The 11-column layout reads cells 1, 3, 5, 6, 7, 8, 4, 9, 10, 11 and 2 into
                    // sheet columns 1 through 11, with the same i + 2 row offset.
                    for (int forCount = 0; forCount < productGrid.Rows.Count; forCount++)
                    {
                        soNgay = productGrid.Rows[forCount].Cells[1].Value.ToString();
                        soLuong = productGrid.Rows[forCount].Cells[3].Value.ToString();
                        // The same hide rule applies here: the pooled string 1377 replaces cell 5
                        // when bool_ManHinh_HangHoa_HienThiGiaMua is false.
                        if (bool_ManHinh_HangHoa_HienThiGiaMua)
                        {
                            giaMua = productGrid.Rows[forCount].Cells[5].Value.ToString();
                        }
                        else
                        {
                            giaMua = StringPool.ReadString(1377);
                        }

                        giaBan = productGrid.Rows[forCount].Cells[6].Value.ToString();
                        string donViTinh = productGrid.Rows[forCount].Cells[7].Value.ToString();
                        string nsx = productGrid.Rows[forCount].Cells[8].Value.ToString();
                        tenSanPham = productGrid.Rows[forCount].Cells[4].Value.ToString();
                        var hsd = productGrid.Rows[forCount].Cells[9].Value.ToString();
                        string lot = productGrid.Rows[forCount].Cells[10].Value.ToString();
                        hangIndex = productGrid.Rows[forCount].Cells[2].Value.ToString();
                        thangIndex = productGrid.Rows[forCount].Cells[11].Value.ToString();
                        report.WriteCellWithFormat(forCount + 2, 1, soNgay, StringPool.ReadString(92804) + (forCount + 2), StringPool.ReadString(92804) + (forCount + 2), "");
                        report.WriteCellWithFormat(forCount + 2, 2, soLuong, StringPool.ReadString(92807) + (forCount + 2), StringPool.ReadString(92807) + (forCount + 2), "");
                        report.WriteCellWithFormat(forCount + 2, 3, giaMua, StringPool.ReadString(92810) + (forCount + 2), StringPool.ReadString(92810) + (forCount + 2), StringPool.ReadString(93041));
                        report.WriteCellWithFormat(forCount + 2, 4, giaBan, StringPool.ReadString(92813) + (forCount + 2), StringPool.ReadString(92813) + (forCount + 2), StringPool.ReadString(93041));
                        // Columns 3 to 6 share format 93041. Columns 8 to 11 are written with an
                        // empty format.
                        report.WriteCellWithFormat(forCount + 2, 5, donViTinh, StringPool.ReadString(92816) + (forCount + 2), StringPool.ReadString(92816) + (forCount + 2), StringPool.ReadString(93041));
                        report.WriteCellWithFormat(forCount + 2, 6, nsx, StringPool.ReadString(61840) + (forCount + 2), StringPool.ReadString(61840) + (forCount + 2), StringPool.ReadString(93041));
                        // The product name goes to column 7 here. A name containing the pooled
                        // substring 1374 gets format 93107 instead of 93041.
                        if (tenSanPham.Contains(StringPool.ReadString(1374)))
                            report.WriteCellWithFormat(forCount + 2, 7, tenSanPham, StringPool.ReadString(92819) + (forCount + 2), StringPool.ReadString(92819) + (forCount + 2), StringPool.ReadString(93107));
                        else
                            report.WriteCellWithFormat(forCount + 2, 7, tenSanPham, StringPool.ReadString(92819) + (forCount + 2), StringPool.ReadString(92819) + (forCount + 2), StringPool.ReadString(93041));
                        report.WriteCellWithFormat(forCount + 2, 8, hsd, StringPool.ReadString(92822) + (forCount + 2), StringPool.ReadString(92822) + (forCount + 2), "");
                        report.WriteCellWithFormat(forCount + 2, 9, lot, StringPool.ReadString(92825) + (forCount + 2), StringPool.ReadString(92825) + (forCount + 2), "");
                        report.WriteCellWithFormat(forCount + 2, 10, thangIndex, StringPool.ReadString(92828) + (forCount + 2), StringPool.ReadString(92828) + (forCount + 2), "");
                        report.WriteCellWithFormat(forCount + 2, 11, hangIndex, StringPool.ReadString(92831) + (forCount + 2), StringPool.ReadString(92831) + (forCount + 2), "");
                    }
                }

                // Saving comes after ShowExcel, and ReleaseComObjects is called last, once the
                // file has been written.
                report.ShowExcel();
                report.SaveWorkbook(saveFileDialog.FileName);
                report.ReleaseComObjects();
            }
        }

        /// <summary>
        /// Locks the detail fields, shows the chosen code, and then copies the name, unit, discount
        /// and CurrentCustomerType from the first ProductTable row whose column 1 equals the combo
        /// text.
        /// </summary>
        private void HandleCodeSelected(object sender, System.EventArgs e)
        {
            try
            {
                // The fields are locked and IsProductSelected is set before the lookup. They keep
                // these states even when no row matches.
                ProductCodeTextBox.ReadOnly = true;
                ProductNameTextBox.ReadOnly = true;
                UnitTextBox.ReadOnly = true;
                IsProductSelected = true;
                DiscountTextBox.ReadOnly = true;

                // The code box takes the combo text directly, so it holds the chosen code whether
                // or not a matching row is found.
                ProductCodeTextBox.Text = codeComboBox.Text;

                // rowIndex is a field, not a local. After the loop it holds the matched row index,
                // or ProductTable.Rows.Count when no row matches. When codes repeat, the first
                // match wins.
                for (rowIndex = 0; rowIndex < ProductTable.Rows.Count; rowIndex++)
                {
                    if (ProductTable.Rows[rowIndex][1].ToString() == codeComboBox.Text)
                    {
                        // If column 5 is not a valid integer, Convert.ToInt32 throws. The empty
                        // catch then ends the handler before the unit, discount and name boxes are
                        // filled, and before focus moves.
                        CurrentCustomerType = Convert.ToInt32(ProductTable.Rows[rowIndex][5].ToString());
                        UnitTextBox.Text = ProductTable.Rows[rowIndex][3].ToString();
                        DiscountTextBox.Text = ProductTable.Rows[rowIndex][4].ToString();
                        ProductNameTextBox.Text = ProductTable.Rows[rowIndex][0].ToString();
                        break;
                    }
                }

                // Focus moves to button09 only when the lookup completes without an exception.
                button09.Select();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works like HandleCodeSelected, but keyed by name. It matches ProductTable column 0
        /// against NameComboBox.Text and fills the code box from column 1.
        /// </summary>
        private void HandleNameSelected(object sender, System.EventArgs e)
        {
            try
            {
                ProductCodeTextBox.ReadOnly = true;
                ProductNameTextBox.ReadOnly = true;
                UnitTextBox.ReadOnly = true;
                IsProductSelected = true;
                DiscountTextBox.ReadOnly = true;

                // The name box takes the combo text before the search, so it shows the chosen name
                // even when no row matches.
                ProductNameTextBox.Text = NameComboBox.Text;

                // The scan uses the same shared rowIndex field, so this handler overwrites
                // whatever position HandleCodeSelected left there.
                for (rowIndex = 0; rowIndex < ProductTable.Rows.Count; rowIndex++)
                {
                    if (ProductTable.Rows[rowIndex][0].ToString() == NameComboBox.Text)
                    {
                        // As in the code handler, a non-integer column 5 throws. The catch then
                        // leaves the unit, discount and code boxes unchanged and skips the focus
                        // move.
                        CurrentCustomerType = Convert.ToInt32(ProductTable.Rows[rowIndex][5].ToString());
                        UnitTextBox.Text = ProductTable.Rows[rowIndex][3].ToString();
                        DiscountTextBox.Text = ProductTable.Rows[rowIndex][4].ToString();
                        ProductCodeTextBox.Text = ProductTable.Rows[rowIndex][1].ToString();
                        break;
                    }
                }

                button09.Select();
            }
            catch
            {
            }
        }
    }
}
