using System;
using System.Configuration;

namespace DormeRa.SyncClient.QuickBooks
{
    public static class QBXMLObjectFactory
    {
        /// <summary>
        /// Creates the type the appSetting QBRequestProcessorType names (an assembly-qualified type
        /// name); without it, late-binds the processor by its class id, so it needs the COM class
        /// registered on the machine and throws if it is missing.
        /// </summary>
        public static IRequestProcessor4 CreateRequestProcessor()
        {
            var typeName = ConfigurationManager.AppSettings["QBRequestProcessorType"];
            return (IRequestProcessor4)Activator.CreateInstance(string.IsNullOrEmpty(typeName) ? Type.GetTypeFromCLSID(new Guid("{45f5708e-3b43-4fa8-be7e-a5f1849214cb}")) : Type.GetType(typeName, true));
        }
    }
}
