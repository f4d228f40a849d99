/*
 * Defines a closed set of Excel column validation kinds as Enumeration instances, each a nested
 * subclass that writes one EPPlus data-validation rule onto a worksheet range. The five static
 * fields are the only instances, because the base constructor is private and only nested classes
 * can call it. TypeEnum ties each instance to a Set value, which is how ToExcelAttribute finds an
 * instance from the enum given in its attribute arguments. AddValidation is then called with the
 * cell range below a header; additionalParams is read only by the list kind.
 */
using System;
using System.Collections.Generic;
using OfficeOpenXml;
using JetBrains.Annotations;
using OfficeOpenXml.DataValidation;

namespace MelreNex.CyleBex.Shared.SharedUtility.ExcelSerialization {
    [Serializable]
    public abstract class ExcelValidationType : Enumeration.Enumeration {

        /// <summary>
        /// Each instance's integer value is its Set member cast to int, 0 for String up to 4 for
        /// Currency, so the value and TypeEnum agree.
        /// </summary>
        [UsedImplicitly]
        public static readonly ExcelValidationType String = new StringValidation((int) Set.AsString, "String");
        [UsedImplicitly]
        public static readonly ExcelValidationType Int = new IntValidation((int)Set.AsInt, "Int");

        [UsedImplicitly]
        public static readonly ExcelValidationType Date = new DateValidation((int)Set.AsDate, "Date");

        [UsedImplicitly]
        public static readonly ExcelValidationType List = new ListValidation((int)Set.AsList, "List");

        [UsedImplicitly]
        public static readonly ExcelValidationType Currency = new CurrencyValidation((int)Set.AsCurrency, "Currency");

        /// <summary>
        /// Lets callers pick an instance by enum; each subclass returns the Set member its static
        /// field was built with.
        /// </summary>
        public abstract Set TypeEnum { get; }

        /// <summary>
        /// Adds this kind's rule to the range at address; additionalParams defaults to null and is
        /// ignored by every kind except List.
        /// </summary>
        public abstract void AddValidation(ExcelWorksheet worksheet, ExcelAddress address, object additionalParams = null);

        /// <summary>
        /// Private so that only the nested kinds below can derive, keeping the five static fields
        /// the whole set.
        /// </summary>
        private ExcelValidationType(int value, string displayName) : base(value, displayName) {
        }

        [Serializable]
        public enum Set {
            AsString,
            AsInt,
            AsDate,
            AsList,
            AsCurrency
        }

        [Serializable]
        class StringValidation : ExcelValidationType {
            public StringValidation(int value, string displayName) : base(value, displayName) {
            }

            public override Set TypeEnum => Set.AsString;

            public override void AddValidation(ExcelWorksheet worksheet, ExcelAddress address,
                object additionalParams = null) {
                // Text length must be above 0, so "a" with length 1 passes; the stop style refuses
                // a failing entry rather than only warning.
                var validation = worksheet.DataValidations.AddTextLengthValidation(address.Address);
                validation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                validation.PromptTitle = "Required.";
                validation.ShowInputMessage = true;
                validation.ErrorTitle = "An invalid value was entered.";
                validation.Error = "Value is required.";
                validation.ShowErrorMessage = true;
                validation.Formula.Value = 0;
                validation.Operator = ExcelDataValidationOperator.greaterThan;
            }
        }

        [Serializable]
        class IntValidation : ExcelValidationType {

            public IntValidation(int value, string displayName) : base(value, displayName) {
            }

            public override Set TypeEnum => Set.AsInt;

            public override void AddValidation(ExcelWorksheet worksheet, ExcelAddress address,
                object additionalParams = null) {
                // Whole numbers greater than 0 are accepted: 7 passes, while 0, -3 or 2.5 are
                // refused by the stop style.
                var validation = worksheet.DataValidations.AddIntegerValidation(address.Address);
                validation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                validation.PromptTitle = "Please enter an numeric value.";
                validation.Prompt = "Value must be a number.";
                validation.ShowInputMessage = true;
                validation.ErrorTitle = "An invalid value was entered.";
                validation.Error = "Value must be between numeric.";
                validation.ShowErrorMessage = true;
                validation.Operator = ExcelDataValidationOperator.greaterThan;
                validation.Formula.Value = 0;
            }
        }

        [Serializable]
        class DateValidation : ExcelValidationType {

            public DateValidation(int value, string displayName) : base(value, displayName) {
            }

            public override Set TypeEnum => Set.AsDate;

            /// <summary>
            /// This override has no default for additionalParams, but a call through an
            /// ExcelValidationType reference still gets the base default of null.
            /// </summary>
            public override void AddValidation(ExcelWorksheet worksheet, ExcelAddress address, object additionalParams) {
                var validation = worksheet.DataValidations.AddDateTimeValidation(address.Address);
                var minDate = new DateTime(1900, 1,1);
                // Today is read when the rule is added, so the latest allowed date is fixed in the
                // workbook; a sheet made yesterday refuses today's date.
                var maxDate = DateTime.Today;
                validation.ShowErrorMessage = true;
                validation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                validation.PromptTitle = "An invalid date was entered";
                validation.Prompt = $"The date must be between {minDate} and {maxDate}";
                validation.ShowInputMessage = true;
                validation.ShowErrorMessage = true;
                validation.ErrorTitle = "An invalid date was entered";
                validation.Error = $"The date must be between {minDate} and {maxDate}";
                // Replaces the prompt set above, so the input message shows this text while the
                // error message keeps the date range.
                validation.Prompt = "Enter date here";
                validation.Formula.Value = minDate;
                validation.Formula2.Value = maxDate;
                // Between is inclusive, so 1900-01-01 and the generation day both pass.
                validation.Operator = ExcelDataValidationOperator.between;
            }
        }

        [Serializable]
        class ListValidation : ExcelValidationType {
            public ListValidation(int value, string displayName) : base(value, displayName) {
            }

            public override Set TypeEnum => Set.AsList;

            public override void AddValidation(ExcelWorksheet worksheet, ExcelAddress address, object additionalParams = null) {
                // The caller must pass the options as an IEnumerable<string>; null or any other
                // type leaves options null and the loop below throws a NullReferenceException.
                var options = additionalParams as IEnumerable<string>;
                var validation = worksheet.DataValidations.AddListValidation(address.Address);
                // Set validation manually
                foreach (var item in options) {
                    // Each option becomes one entry of the cell's drop-down, in the order
                    // enumerated.
                    validation.Formula.Values.Add(item);
                }

                validation.ShowErrorMessage = true;
                validation.ErrorTitle = "An invalid option was selected";
                validation.Error = string.Format("Please select a valid value");
                validation.ErrorStyle = ExcelDataValidationWarningStyle.stop;
                validation.PromptTitle = "An invalid option was selected";
                validation.Prompt = string.Format("Please select a valid value");
                validation.ShowInputMessage = true;
            }
        }

        [Serializable]
        class CurrencyValidation : ExcelValidationType {

            public CurrencyValidation(int value, string displayName) : base(value, displayName) {
            }

            public override Set TypeEnum => Set.AsCurrency;

            public override void AddValidation(ExcelWorksheet worksheet, ExcelAddress address, object additionalParams = null) {
                // A custom rule is decided only by its formula, set below; the prompt and error
                // texts just describe it.
                var validation = worksheet.DataValidations.AddCustomValidation(address.Address);
                validation.ErrorStyle = ExcelDataValidationWarningStyle.stop;

                validation.PromptTitle = "Please enter a dollar amount.";
                validation.Prompt = "Value must be as dollars ($).";
                validation.ShowInputMessage = true;
                validation.ErrorTitle = "An invalid value was entered.";
                validation.Error = "Value must be between numeric with a maximum of 2 decimal places.";
                validation.ShowErrorMessage = true;
                // The rule accepts a value only when it has at most two decimal places, e.g. 12.34
                // passes and 12.345 fails. It refers to the range's first cell, relative, so each
                // cell is checked itself (a sheet's formula is kept without its leading "=").
                validation.Formula.ExcelFormula = $"{address.Start.Address}=INT({address.Start.Address}*100)/100";
                // EPPlus refuses to save its default operator (between) without a second formula;
                // Excel ignores the operator of a custom rule.
                validation.Operator = ExcelDataValidationOperator.equal;
            }
        }

    }
}
