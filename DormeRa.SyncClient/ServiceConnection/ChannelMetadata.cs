using System;
using System.Runtime.ExceptionServices;
using System.ServiceModel;

namespace DormeRa.SyncClient.ServiceConnection
{
    /// <summary>
    /// The factory and channel that CustomChannelFactory opened; close the factory with SafeClose.
    /// </summary>
    public class ChannelMetadata<T>
    {
        private readonly T _channel;
        private readonly Exception _openException;

        public ChannelMetadata(ChannelFactory<T> channelFactory, T channel, Exception openException)
        {
            ChannelFactory = channelFactory;
            _channel = channel;
            _openException = openException;
        }

        public ChannelFactory<T> ChannelFactory { get; private set; }

        /// <summary>
        /// Throws the exception that opening the channel failed with, so callers handle it where
        /// they handle the calls' own failures.
        /// </summary>
        public T Channel
        {
            get
            {
                if (_openException != null)
                {
                    ExceptionDispatchInfo.Capture(_openException).Throw();
                }
                return _channel;
            }
        }
    }
}
