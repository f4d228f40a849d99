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
    public partial class ColData
    {

        private string colIDField;

        private string valueField;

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
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
