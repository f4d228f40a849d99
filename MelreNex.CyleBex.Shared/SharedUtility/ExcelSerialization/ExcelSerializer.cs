using System.Drawing;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Style;
using JetBrains.Annotations;

namespace MelreNex.CyleBex.Shared.SharedUtility.ExcelSerialization {
    public class ExcelSerializer {

        [NotNull]
        private readonly string _title;
        #region -- Basic Fields --
        /// <summary>
        /// Caps records taken from user-defined cell references to keep performance acceptable.
        /// </summary>
        private const int MAX = 50000; // max records from user defined cell references - If higher, performance issues may arise
        private const int HeaderRow = 1;
        private const int DataRowStart = 2;
        private const int StartCol = 1;
        private const string CompanyName = "Weltebex";
        #endregion


        public ExcelSerializer([NotNull] string title) {
            _title = title;
        }

        [NotNull]
        public Stream GenerateFor<T>([NotNull] T item) {
            // The package is tied to a file named after the title, but nothing is saved; the
            // workbook is returned as a new stream, as disposing the package closes its own.
            using (var pck = new ExcelPackage(new FileInfo(_title + ".xlsx"))) {
                var worksheet = pck.Workbook.Worksheets.Add(_title);
                // Columns are laid out in ascending Order, one per attribute, starting at column
                // 1.
                var attributes = GetAttributes<T>();
                var col = StartCol;
                foreach (var attribute in attributes) {
                    var address = new ExcelAddress(HeaderRow, col, HeaderRow, col);
                    attribute.InsertHeader(worksheet, address);
                    // After the loop col is one past the last header column.
                    col ++;
                }
                pck.Workbook.Properties.Title = _title;
                pck.Workbook.Properties.Company = CompanyName;
                SetPrinterSettings(worksheet);
                SetFormat(worksheet, StartCol, System.Math.Max(StartCol, col - 1));
                return new MemoryStream(pck.GetAsByteArray());
            }
        }

        private static IEnumerable<ToExcelAttribute> GetAttributes<T> ( ) {
            // Properties whose attributes are not ToExcelAttribute are skipped, so a type with
            // none yields an empty header row.
            return from prop in typeof(T).GetProperties()
                   from attr in prop.GetCustomAttributes(true).OfType<ToExcelAttribute>() // Enumerate all properties, assigning attributes if the exist to a custom object "f"
                   orderby attr.Order
                   select attr; // Order them by custom Order property
        }
        [NotNull]
        private ExcelWorksheet SetPrinterSettings([NotNull] ExcelWorksheet worksheet) {
            // HEADER and FOOTER
            // &[Tab] : Insert the name of the worksheet where the header or footer is being printed. 
            // &[Pages] : Insert the total number of pages to print for the worksheet. 
            // &D or &[Date] : Insert the current date. 
            // &F or &[File] : Insert the name of the workbook file. 
            // &G or &[Picture] : Insert a picture at the position. 
            // &P or &[Page]: Insert the current page number. 
            // &T or &[Time]: Insert the current time. 
            // &U: Start underlining or stop underlinig the text. 
            // &"<FontName>,<FontType>": Change the font style. 
            worksheet.HeaderFooter.OddFooter.CenteredText = "&24&U&\"Calibri,Regular Bold\"" + _title;
            worksheet.HeaderFooter.OddFooter.RightAlignedText = string.Format("Page {0} of {1}", ExcelHeaderFooter.PageNumber, ExcelHeaderFooter.NumberOfPages);
            // This overwrites the centered footer set just above, so only the sheet name is
            // printed in the center.
            worksheet.HeaderFooter.OddFooter.CenteredText = ExcelHeaderFooter.SheetName;
            worksheet.HeaderFooter.OddFooter.LeftAlignedText = ExcelHeaderFooter.FilePath + ExcelHeaderFooter.FileName;
            // Column A is repeated on every printed page.
            worksheet.PrinterSettings.RepeatColumns = worksheet.Cells["A:A"];
            return worksheet;
        }
        // FORMAT EXCEL
        [NotNull]
        private ExcelWorksheet SetFormat([NotNull] ExcelWorksheet worksheet, int colStart, int colEnd ) {
            // Styles only row 1, the header row, across the given columns.
            using (ExcelRange format = worksheet.Cells[HeaderRow, colStart, HeaderRow, colEnd]) {
                format.Style.Fill.PatternType = ExcelFillStyle.Solid;
                format.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                format.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                format.Style.Border.Bottom.Color.SetColor(Color.FromArgb(191, 191, 191));
                format.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                format.Style.Border.Top.Color.SetColor(Color.FromArgb(191, 191, 191));
            }
            return worksheet;
        }


    }
}
