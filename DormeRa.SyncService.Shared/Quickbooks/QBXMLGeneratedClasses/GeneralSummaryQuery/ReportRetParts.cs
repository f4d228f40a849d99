using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace DormeRa.SyncService.Shared.Quickbooks.QBXMLGeneratedClasses.GeneralSummaryQuery
{
    /// <summary>
    /// The ColTitle and ReportData element types that QBXML.cs names; no member of theirs is read.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRetColDescColTitle
    {
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class QBXMLQBXMLMsgsRsGeneralSummaryReportQueryRsReportRetReportData
    {
    }
}
