using System;

namespace DormeRa.SyncClient.QuickBooks
{
    public static class QBXMLObjectFactory
    {
        /// <summary>
        /// Late-binds the processor by its class id, so it needs the COM class registered on the
        /// machine and throws if it is missing.
        /// </summary>
        public static IRequestProcessor4 CreateRequestProcessor()
        {
            return (IRequestProcessor4)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{45f5708e-3b43-4fa8-be7e-a5f1849214cb}")));
        }
    }
}
