using System.Linq;
using JetBrains.Annotations;
using OfficeOpenXml;
using MelreNex.CyleBex.Shared.Enumeration;

namespace MelreNex.CyleBex.Shared.SharedUtility.ExcelSerialization {
    public class ToExcelAttribute : System.Attribute {

        /**
         *  <summary>
         *   Creates an attribute for excel with a specific order, name, and validation mechanism if specified.
         *  </summary>
         *  
         *  <param name="displayName">
         *   The name of the attribute that will be put into the header row of the excel serialized column.
         *  </param>
         *  
         *  <param name="order">
         *   The position of the column from the start column in excel.
         *  </param>
         *  
         *  <param name="asValidation">
         *   (Optional) The validation type that should be used on the column if validation should occur regardless of record type.
         *   An ExcelValidationType.Set, taken as object: a nullable enum is no valid attribute parameter type.
         *  </param>
         **/
        public ToExcelAttribute([NotNull] string displayName, int order, object asValidation = null) {
            DisplayName = displayName;
            Order = order;
            if (asValidation is ExcelValidationType.Set set) {
                // First throws if no registered validation has a matching TypeEnum.
                ValidationType =
                    Enumeration.Enumeration.GetAll<ExcelValidationType>()
                        .First(m => m.TypeEnum == set);
            }
        }

        public virtual void InsertHeader([NotNull] ExcelWorksheet worksheet, [NotNull] ExcelAddress address) {
            worksheet.Cells[address.Address].Value = DisplayName;
            if (ValidationType != null) {
                // Validation covers from the row under the header down to row 5000 in the same
                // column.
                ValidationType.AddValidation(worksheet,worksheet.Cells[address.Start.Row+1,address.Start.Column,5000,address.Start.Column]);
            }
        }

        public int Order { get; set; } 
        private string DisplayName { get; set; }
        private ExcelValidationType ValidationType { get; set; }
    }
}
