using System;
using System.Runtime.InteropServices;
using System.Security;
using System.ServiceModel;
using System.Threading;
using NLog;

namespace DormeRa.SyncClient.ServiceConnection
{
    /// <summary>
    /// Opens a channel to the client endpoint named after the contract (App.config, e.g.
    /// "IContributorService") with the user's Weltebex credentials, on a pool thread. The callback
    /// always runs; when opening failed, reading its Channel throws the failure.
    /// </summary>
    public static class CustomChannelFactory<T> where T : class
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static void BeginOpen(Action<ChannelMetadata<T>> onOpened, string username, SecureString password)
        {
            BeginOpen<object>((metadata, state) => onOpened(metadata), username, password, null);
        }

        public static void BeginOpen<TState>(Action<ChannelMetadata<T>, TState> onOpened, string username, SecureString password, TState state)
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                var metadata = Open(username, password);
                onOpened(metadata, state);
            });
        }

        private static ChannelMetadata<T> Open(string username, SecureString password)
        {
            ChannelFactory<T> factory = null;
            try
            {
                factory = new ChannelFactory<T>(typeof(T).Name);
                factory.Credentials.UserName.UserName = username;
                factory.Credentials.UserName.Password = ToPlainText(password);
                factory.Open();

                var channel = factory.CreateChannel();
                ((ICommunicationObject)channel).Open();
                return new ChannelMetadata<T>(factory, channel, null);
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Unable to open channel for " + typeof(T).Name, ex);
                return new ChannelMetadata<T>(factory, null, ex);
            }
        }

        private static string ToPlainText(SecureString password)
        {
            if (password == null)
            {
                return null;
            }

            var pointer = Marshal.SecureStringToGlobalAllocUnicode(password);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }
}
