using System;
using System.ServiceModel;

namespace DormeRa.SyncClient.ServiceConnection
{
    public static class CommunicationObjectExtensions
    {
        /// <summary>
        /// Closes the factory or channel, aborting it when closing fails (e.g. a faulted channel);
        /// never throws.
        /// </summary>
        public static void SafeClose(this ICommunicationObject communicationObject)
        {
            if (communicationObject == null)
            {
                return;
            }

            try
            {
                if (communicationObject.State == CommunicationState.Faulted)
                {
                    communicationObject.Abort();
                }
                else
                {
                    communicationObject.Close();
                }
            }
            catch (Exception)
            {
                communicationObject.Abort();
            }
        }
    }
}
