/*
 * Builds a one-sheet report by driving Excel through COM interop. The constructor starts Excel and
 * adds a new workbook, whose first sheet becomes the target for every later call. The write
 * methods put a value into one cell and then style or number-format a given range. SaveWorkbook
 * writes the file. The excelApp, workbook and worksheet fields are shared by all methods, so
 * initialization must succeed before any write, show/hide or save call, and ReleaseComObjects
 * comes last.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace Resources
{
    internal class ExcelReport
    {
        private Microsoft.Office.Interop.Excel.Application excelApp;

        private Workbook workbook;

        private Worksheet worksheet;

        /// <summary>
        /// Holds the range picked by the latest write call; each write call replaces it.
        /// </summary>
        private Range range;

        public ExcelReport()
        {
            InitializeExcel();
        }

        public void InitializeExcel()
        {
            try
            {
                excelApp = new ApplicationClass();
                workbook = (excelApp.Workbooks.Add(1) as Workbook);
                worksheet = (Worksheet)workbook.Sheets[1];
            }
            catch (Exception)
            {
                Console.Write(StringPool.ReadString(115712));
            }
        }

        public void ReleaseComObjects()
        {
            if (!Marshal.IsComObject(excelApp))
            {
                return;
            }
            // The application object is released after the workbook and worksheet obtained from
            // it.
            Marshal.ReleaseComObject(workbook);
            Marshal.ReleaseComObject(worksheet);
            Marshal.ReleaseComObject(excelApp);
        }

        public void HideExcel()
        {
            excelApp.Visible = false;
        }

        public void ShowExcel()
        {
            excelApp.Visible = true;
        }

        /// <summary>
        /// The value goes into the cell at row/column, while merge, fill, bold, width and font
        /// colour apply to the startCell:endCell range. A nonzero mergeAcross merges each row of
        /// the range separately.
        /// </summary>
        public void WriteMergedHeader(int row, int column, string value, string startCell, string endCell, int mergeAcross, string backColor, bool bold, int columnWidth, string fontColor)
        {
            worksheet.Cells[row, column] = value;
            range = worksheet.get_Range(startCell, endCell);
            range.Merge(mergeAcross);
            string text = backColor;
            // A null backColor, or one matching none of the five pooled names, leaves the fill
            // unchanged.
            if (text != null)
            {
                if (text == StringPool.ReadString(115723))
                {
                    range.Interior.Color = Color.Yellow.ToArgb();
                }
                else if (text == StringPool.ReadString(115736))
                {
                    range.Interior.Color = Color.Gray.ToArgb();
                }
                else if (text == StringPool.ReadString(115745))
                {
                    range.Interior.Color = Color.Gainsboro.ToArgb();
                }
                else if (text == StringPool.ReadString(115764))
                {
                    range.Interior.Color = Color.Turquoise.ToArgb();
                }
                else if (text == StringPool.ReadString(115783))
                {
                    range.Interior.Color = Color.PeachPuff.ToArgb();
                }
            }
            range.Font.Bold = bold;
            range.ColumnWidth = columnWidth;
            // Only the exact string "White" gives white text; any other value gives black.
            if (fontColor.Equals("White"))
            {
                range.Font.Color = Color.White.ToArgb();
                return;
            }
            range.Font.Color = Color.Black.ToArgb();
        }

        /// <summary>
        /// The value goes into the row/column cell, while numberFormat, for example "0.00", is
        /// applied to the startCell:endCell range.
        /// </summary>
        public void WriteCellWithFormat(int row, int column, string value, string startCell, string endCell, string numberFormat)
        {
            worksheet.Cells[row, column] = value;
            range = worksheet.get_Range(startCell, endCell);
            range.NumberFormat = numberFormat;
        }

        public void SaveWorkbook(string fileName)
        {
            // Missing.Value leaves each optional SaveAs argument at Excel's default, and
            // xlNoChange keeps the current access mode.
            workbook.SaveAs(fileName, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, XlSaveAsAccessMode.xlNoChange, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
        }
    }
}
