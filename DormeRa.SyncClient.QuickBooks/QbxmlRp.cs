/*
 * Declares the COM contracts of the qbXML request processor and its auth-preference objects, with
 * the enums their arguments use. Each interface is dual and dispatchable with fixed DispIds.
 * Strings are marshaled as BSTR and string arrays as SAFEARRAYs of BSTR. QbSession uses
 * ProcessRequest, GetCurrentCompanyFileName and EndSession, passing its ticket to each. The enum
 * values cross the COM boundary as plain numbers, so they must keep their values.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeRa.SyncClient.QuickBooks
{
    //inherit from IDispatch, set Dual attribute as required so they can use as a late or early binded component in C#, VB, PHP
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("8DB91B17-D5A2-41DB-80A7-CC6F1E449A05")]
    public interface IRequestProcessor4
    {
        /// <summary>
        /// Sends one qbXML request under a ticket and returns the reply as a string; QbSession
        /// calls it once per request.
        /// </summary>
        [DispId(1)]
        string ProcessRequest([In, MarshalAs(UnmanagedType.BStr)] string ticket, [In, MarshalAs(UnmanagedType.BStr)] string inputRequest);

        [DispId(2)]
        void OpenConnection([In, MarshalAs(UnmanagedType.BStr)] string appID, [In, MarshalAs(UnmanagedType.BStr)] string appName);

        [DispId(3)]
        void CloseConnection();

        /// <summary>
        /// Opens a company file in the given QBFileMode; its integer value crosses the COM
        /// boundary.
        /// </summary>
        [DispId(4)]
        string BeginSession([In, MarshalAs(UnmanagedType.BStr)] string qbFileName, [In]QBFileMode reqFileMode);

        /// <summary>
        /// QbSession.Dispose calls this at most once per instance, because it clears its ticket
        /// afterward.
        /// </summary>
        [DispId(5)]
        void EndSession([In, MarshalAs(UnmanagedType.BStr)] string ticket);

        [DispId(6)]
        string GetCurrentCompanyFileName([In, MarshalAs(UnmanagedType.BStr)] string ticket);

        [DispId(7)]
        short MajorVersion { get; }

        [DispId(8)]
        short MinorVersion { get; }

        [DispId(9)]
        QBXMLRPReleaseLevel ReleaseLevel { get; }

        [DispId(10)]
        short ReleaseNumber { get; }

        /// <summary>
        /// DispId 11 takes a ticket argument, so it is declared as an indexer; the SAFEARRAY of
        /// BSTR it returns arrives as a string array.
        /// </summary>
        [DispId(11)]
        string[] this[string ticket] {
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
            get;
        }

        [DispId(12)]
        QBXMLRPConnectionType ConnectionType { get; }

        [DispId(13)]
        string ProcessSubscription([In, MarshalAs(UnmanagedType.BStr)] string inputRequest);

        [DispId(14)]
        string[] QBXMLVersionsForSubscription {
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
            get;
        }

        /// <summary>
        /// Takes the same arguments as OpenConnection plus a QBXMLRPConnectionType preference.
        /// </summary>
        [DispId(15)]
        void OpenConnection2([In, MarshalAs(UnmanagedType.BStr)] string appID, [In, MarshalAs(UnmanagedType.BStr)] string appName, [In]QBXMLRPConnectionType connPref);

        /// <summary>
        /// Returned as a COM interface pointer that implements IAuthPreferences.
        /// </summary>
        [DispId(16)]
        IAuthPreferences AuthPreferences {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }


    //IAuthPReferences and IAuthPReferences2 do not exist in SDK sample, but are required for use in an HTML OWHP

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("4277578A-9687-4EBC-8586-1CA4759B17C3")]
    public interface IAuthPreferences
    {
        [DispId(1)]
        bool WasAuthPreferencesObeyed([In, MarshalAs(UnmanagedType.BStr)] string ticket);

        [DispId(2)]
        bool GetIsReadOnly([In, MarshalAs(UnmanagedType.BStr)] string ticket);

        [DispId(3)]
        void PutIsReadOnly([In] bool isReadOnly);
     
        [DispId(4)]
        QBXMLRPUnattendedModePrefType GetUnattendedModePref([In, MarshalAs(UnmanagedType.BStr)] string ticket);

        [DispId(5)]
        void PutUnattendedModePref([In]QBXMLRPUnattendedModePrefType unattendedModePref);

        [DispId(6)]
        QBXMLRPPersonalDataPrefType GetPersonalDataPref([In, MarshalAs(UnmanagedType.BStr)] string ticket);

        [DispId(7)]
        void PutPersonalDataPref([In]QBXMLRPPersonalDataPrefType personalDataPref);
    }


    /// <summary>
    /// Repeats DispIds 1 to 7 of IAuthPreferences with the same signatures and adds PutAuthFlags as
    /// DispId 8; its own Guid makes it a separate interface.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("F810CC1A-151E-48A8-84C9-3F6978FB699C")]
    public interface IAuthPreferences2
    {
        [DispId(1)]
        bool WasAuthPreferencesObeyed([In, MarshalAs(UnmanagedType.BStr)] string ticket);

        [DispId(2)]
        bool GetIsReadOnly([In, MarshalAs(UnmanagedType.BStr)] string ticket);

        [DispId(3)]
        void PutIsReadOnly([In] bool isReadOnly);
     
        [DispId(4)]
        QBXMLRPUnattendedModePrefType GetUnattendedModePref([In, MarshalAs(UnmanagedType.BStr)] string ticket);

        [DispId(5)]
        void PutUnattendedModePref([In]QBXMLRPUnattendedModePrefType unattendedModePref);

        [DispId(6)]
        QBXMLRPPersonalDataPrefType GetPersonalDataPref([In, MarshalAs(UnmanagedType.BStr)] string ticket);

        [DispId(7)]
        void PutPersonalDataPref([In]QBXMLRPPersonalDataPrefType personalDataPref);

        /// <summary>
        /// Takes a plain int, so AuthFlags values are cast; for example SupportQBPro |
        /// SupportQBPremier passes 6.
        /// </summary>
        [DispId(8)]
        void PutAuthFlags([In]int authFlags);
    }

    /// <summary>
    /// Bits combine. ForceAuthDialog is int.MinValue, the top bit, so SupportQBSimpleStart |
    /// ForceAuthDialog still fits the int that PutAuthFlags takes.
    /// </summary>
    [Flags]
    public enum AuthFlags
    {
        SupportQBSimpleStart = 0x00000001,
        SupportQBPro = 0x00000002,
        SupportQBPremier = 0x00000004,
        SupportQBEnterprise = 0x00000008,
        ForceAuthDialog = int.MinValue
    }

    public enum QBXMLRPReleaseLevel
    {
        /// <summary>
        /// The values rise from 0 to 3 in declared order.
        /// </summary>
        preAlpha = 0,
        alpha = 1,
        beta = 2,
        release = 3,
    }

    public enum QBXMLRPConnectionType
    {
        unknown = 0,

        /// <summary>
        /// local non-networked QBD call
        /// </summary>
        localQBD = 1,

        /// <summary>
        /// remote networked QBD call
        /// </summary>
        remoteQBD = 2,

        /// <summary>
        /// QBD call where QBXMLRP launches QBUI if needed
        /// </summary>
        localQBDLaunchUI = 3,

        /// <summary>
        /// remote QBOE call
        /// </summary>
        remoteQBOE = 4,
    }

    /// <summary>
    /// determines the mode in which the company file gets opened - single or multi user.
    /// </summary>
    [Guid("1BF2FE55-3BE7-44F7-AEC4-157814B73ADB")]
    public enum QBFileMode
    {
        /// <summary>
        /// Passed to BeginSession as its integer value; 2 leaves the open mode unspecified.
        /// </summary>
        qbFileOpenSingleUser = 0,
        qbFileOpenMultiUser = 1,
        qbFileOpenDoNotCare = 2,
    }

    public enum QBXMLRPUnattendedModePrefType
    {
        /// <summary>
        /// Numbering starts at 1 with no 0 member, so default(QBXMLRPUnattendedModePrefType) is not
        /// a named value.
        /// </summary>
        umpRequired = 1,
        umpOptional = 2,
    }

    public enum QBXMLRPPersonalDataPrefType
    {
        /// <summary>
        /// Also starts at 1, so a default-initialized field holds no named member.
        /// </summary>
        pdpRequired = 1,
        pdpOptional = 2,
        pdpNotNeeded = 3,
    }

    /// <summary>
    /// used within query parameters to specify types of request parameters
    /// </summary>
    public enum QbType
    {
        /// <summary>
        /// Members get the implicit values 0 to 15 in declared order, so reordering them renumbers
        /// them.
        /// </summary>
        AMTTYPE,
        BOOLTYPE,
        DATETIMETYPE,
        DATETYPE,
        ENUMTYPE,
        FLOATTYPE,
        GUIDTYPE,
        IDTYPE,
        INTTYPE,
        MACROTYPE,
        PERCENTTYPE,
        PRICETYPE,
        QUANTYPE,
        STRTYPE,
        TIMEINTERVALTYPE,
        UUIDTYPE,
    }
}
