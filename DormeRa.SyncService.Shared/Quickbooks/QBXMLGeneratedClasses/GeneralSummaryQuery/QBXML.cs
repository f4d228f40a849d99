using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace DormeRa.SyncService.Shared.Quickbooks.QBXMLGeneratedClasses.GeneralSummaryQuery
{

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class QBXML
    {

        private object[] itemsField;

        /// <remarks/>
        [XmlElementAttribute("ColData", typeof(ColData))]
        [XmlElementAttribute("QBXMLMsgsRs", typeof(QBXMLQBXMLMsgsRs), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class QBXMLQBXMLMsgsRs
    {

        private GeneralSummaryReportQueryRs[] generalSummaryReportQueryRsField;

        /// <remarks/>
        [XmlElementAttribute("GeneralSummaryReportQueryRs", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GeneralSummaryReportQueryRs[] GeneralSummaryReportQueryRs
        {
            get
            {
                return this.generalSummaryReportQueryRsField;
            }
            set
            {
                this.generalSummaryReportQueryRsField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class GeneralSummaryReportQueryRs
    {

        private QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRet[] reportRetField;

        private string requestIDField;

        private string statusCodeField;

        private string statusSeverityField;

        private string statusMessageField;

        /// <remarks/>
        [XmlElementAttribute("ReportRet", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRet[] ReportRet
        {
            get
            {
                return this.reportRetField;
            }
            set
            {
                this.reportRetField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string requestID
        {
            get
            {
                return this.requestIDField;
            }
            set
            {
                this.requestIDField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string statusCode
        {
            get
            {
                return this.statusCodeField;
            }
            set
            {
                this.statusCodeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string statusSeverity
        {
            get
            {
                return this.statusSeverityField;
            }
            set
            {
                this.statusSeverityField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string statusMessage
        {
            get
            {
                return this.statusMessageField;
            }
            set
            {
                this.statusMessageField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRet
    {

        private string reportTitleField;

        private string reportSubtitleField;

        private string reportBasisField;

        private string numRowsField;

        private string numColumnsField;

        private string numColTitleRowsField;

        private QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRetColDesc[] colDescField;

        private QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRetReportData[] reportDataField;

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ReportTitle
        {
            get
            {
                return this.reportTitleField;
            }
            set
            {
                this.reportTitleField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ReportSubtitle
        {
            get
            {
                return this.reportSubtitleField;
            }
            set
            {
                this.reportSubtitleField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ReportBasis
        {
            get
            {
                return this.reportBasisField;
            }
            set
            {
                this.reportBasisField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumRows
        {
            get
            {
                return this.numRowsField;
            }
            set
            {
                this.numRowsField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumColumns
        {
            get
            {
                return this.numColumnsField;
            }
            set
            {
                this.numColumnsField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumColTitleRows
        {
            get
            {
                return this.numColTitleRowsField;
            }
            set
            {
                this.numColTitleRowsField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("ColDesc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRetColDesc[] ColDesc
        {
            get
            {
                return this.colDescField;
            }
            set
            {
                this.colDescField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("ReportData", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRetReportData[] ReportData
        {
            get
            {
                return this.reportDataField;
            }
            set
            {
                this.reportDataField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRetColDesc
    {

        private string colTypeField;

        private QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRetColDescColTitle[] colTitleField;

        private string colIDField;

        private string dataTypeField;

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ColType
        {
            get
            {
                return this.colTypeField;
            }
            set
            {
                this.colTypeField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("ColTitle", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRetColDescColTitle[] ColTitle
        {
            get
            {
                return this.colTitleField;
            }
            set
            {
                this.colTitleField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string colID
        {
            get
            {
                return this.colIDField;
            }
            set
            {
                this.colIDField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string dataType
        {
            get
            {
                return this.dataTypeField;
            }
            set
            {
                this.dataTypeField = value;
            }
        }
    }
}
