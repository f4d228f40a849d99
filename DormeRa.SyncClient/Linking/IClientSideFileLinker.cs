/*
 * Declares a disposable contract for a client-side file object that exposes its type, location id,
 * path and id, and that can return a null connection.
 */
namespace DormeRa.SyncClient.Linking
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using JetBrains.Annotations;

    using DormeRa.SyncClient.ExternalConnections;

    interface IClientSideFileLinker : IDisposable
    {
        [NotNull]
        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global", Justification = "Reviewed. Must keep set for inheritance")]
        MelreNex.CyleBex.Shared.Reporting.FileType FileType { get; }

        int LocationId { get; set; }
        string FilePath { get; set; }

        FileId FileId { get; }

        /// <summary>
        /// The result comes back as a bool, with a message through the out parameter.
        /// </summary>
        bool BeforeServerLink(out string abortMessage);

        void AfterServerLink(FileId fileId);

        /// <summary>
        /// Callers must check for null.
        /// </summary>
        [CanBeNull]
        IConnection GetConnection();
    }
}
