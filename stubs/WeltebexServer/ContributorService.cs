// Stand-in for the Weltebex WCF service: implements the project's own IContributorService contract
// (DormeRa.SyncService.Shared) on a basicHttpBinding for the client's TransportCredentialOnly/Basic. Each call checks the HTTP
// Basic user and password against users.json (BasicChallenge answers 401 when they are missing or wrong)
// and then acts for that user: its locations with what is linked to them, linking a file or classes to
// its locations.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.GenericQueries;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;

namespace WeltebexServer
{
    /// <summary>
    /// Serves the contributor contract from one shared instance that takes concurrent calls, so
    /// every read or change of the store happens under _store.Lock. Each operation first resolves
    /// the caller through CurrentUser, which checks the request's Authorization header and throws
    /// UnauthorizedAccessException; BasicChallenge turns that exception into a 401 reply.
    /// GetLocationStream lists each of the user's locations once per connected file, or once with
    /// no file. LinkFileToLocation gives a file a whole-location link and disconnects the links it
    /// replaces, and LinkClasses turns a file into a container of per-class links, one record per
    /// class and location. Replaced links are flagged Disconnected rather than deleted.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ContributorService : IContributorService
    {
        private readonly Store _store;

        public ContributorService(Store store)
        {
            _store = store;
        }

        public static ServiceHost Host(Store store, Uri address)
        {
            var binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = 64 * 1024 * 1024
            };
            var host = new ServiceHost(new ContributorService(store), address);
            var endpoint = host.AddServiceEndpoint(typeof(IContributorService), binding, "");
            endpoint.Behaviors.Add(new BasicChallenge());
            return host;
        }

        public LocationStream GetLocationStream()
        {
            var user = CurrentUser();
            lock (_store.Lock)
            {
                var locations = new List<Location>();
                foreach (var location in user.Locations)
                {
                    var linked = _store.State.Files.Where(x => x.LocationId == location.Id && !x.Disconnected && x.UserName == user.UserName).ToList();
                    if (linked.Count == 0)
                        linked.Add(null);
                    locations.AddRange(linked.Select(file => ToLocation(user, location, file)));
                }
                Log.Write("WCF GetLocationStream {0}: {1} locations", user.UserName, locations.Count);
                return LocationStream.FromLocations(locations);
            }
        }

        public FileIdModel LinkFileToLocation(int locationId, string filePath, FileIdModel currentFileId, int fileTypeValue)
        {
            var user = CurrentUser();
            var location = UserLocation(user, locationId);
            lock (_store.Lock)
            {
                // The file gets a new id; the location's earlier file and this file's earlier links
                // (whole-file or its classes, as the client warns the user) are disconnected.
                var guid = currentFileId == null || currentFileId.Guid == Guid.Empty ? Guid.NewGuid() : currentFileId.Guid;
                foreach (var old in _store.State.Files.Where(x => x.UserName == user.UserName
                    && (x.ContainerFileId == null && x.LocationId == location.Id || x.Guid == guid)))
                    old.Disconnected = true;
                var file = _store.NewFile(user.UserName, guid, currentFileId?.SyncKey, filePath, (FileType)fileTypeValue);
                file.LocationId = location.Id;
                if (string.IsNullOrEmpty(file.SyncKey))
                    file.SyncKey = Guid.NewGuid().ToString("N").ToUpperInvariant();
                _store.Save();
                Log.Write("WCF LinkFileToLocation {0}: {1} -> location {2} '{3}', new file id {4}", user.UserName, filePath, location.Id, location.Name, file.Id);
                return ToModel(file, user);
            }
        }

        public ClassLinkStream LinkClasses(ClassLinkStream input)
        {
            var user = CurrentUser();
            var classes = input.GetClasses();
            lock (_store.Lock)
            {
                var container = _store.FindFile(input.FileId);
                if (container == null || container.Guid != input.FileGuid || container.UserName != user.UserName)
                {
                    container = _store.NewFile(user.UserName, input.FileGuid == Guid.Empty ? Guid.NewGuid() : input.FileGuid,
                        input.SyncKey, input.Filename, FileType.Quickbooks);
                }
                container.Disconnected = false;
                // Linking classes replaces the file's whole-file link (the client warns the user so).
                container.LocationId = 0;
                foreach (var model in classes)
                {
                    var existing = _store.State.Files.FirstOrDefault(x => x.ContainerFileId == container.Id && x.ClassListId == model.ListId && !x.Disconnected);
                    if (model.LocationId == 0)
                    {
                        // An unlinked class drops its link.
                        if (existing != null) existing.Disconnected = true;
                        model.FileId = 0;
                        continue;
                    }
                    var location = UserLocation(user, model.LocationId);
                    if (existing == null || existing.LocationId != location.Id)
                    {
                        if (existing != null) existing.Disconnected = true;
                        existing = _store.NewFile(user.UserName, container.Guid, container.SyncKey, input.Filename, FileType.QuickBooksByClass);
                        existing.ContainerFileId = container.Id;
                        existing.ClassListId = model.ListId;
                        existing.LocationId = location.Id;
                    }
                    existing.ClassName = model.FullName;
                    existing.Address = model.Address ?? existing.Address;
                    model.FileId = existing.Id;
                }
                _store.Save();
                Log.Write("WCF LinkClasses {0}: file {1} ({2}), {3} classes linked", user.UserName, container.Id, input.Filename,
                    classes.Count(x => x.FileId != 0));
                return ClassLinkStream.FromClasses(classes, ToModel(container, user), input.Filename);
            }
        }

        public List<int> GetOtherFiles(FileIdModel fileId)
        {
            CurrentUser();
            lock (_store.Lock)
                return OtherFiles(_store, fileId);
        }

        /// <summary>The other linked files that share this file's identity (its linked classes).</summary>
        public static List<int> OtherFiles(Store store, FileIdModel fileId)
        {
            var file = store.FindFile(fileId.Id);
            if (file == null || file.Guid != fileId.Guid)
                return new List<int>();
            return store.State.Files.Where(x => x.Id != file.Id && !x.Disconnected && x.Guid == file.Guid && x.ContainerFileId == file.Id)
                .Select(x => x.Id).ToList();
        }

        public static FileIdModel ToModel(FileRecord file, UserRecord user) => new FileIdModel(file.Id, file.Guid, file.SyncKey)
        {
            MaxSyncYearsAllowed = user?.MaxSyncYearsAllowed ?? 3,
            SyncReqIsQBD = file.FileType == FileType.Quickbooks.Value || file.FileType == FileType.QuickBooksByClass.Value
        };

        private Location ToLocation(UserRecord user, LocationRecord location, FileRecord file) => new Location
        {
            Id = location.Id,
            Name = location.Name,
            CompanyId = user.CompanyId,
            CompanyName = user.CompanyName,
            FileId = file?.Id ?? 0,
            FilePath = file?.FilePath,
            FileGuid = file?.Guid ?? Guid.Empty,
            FileType = file == null ? null : (FileType)file.FileType,
            ClassName = file?.ClassName,
            ClassListId = file?.ClassListId,
            ContainerFileId = file?.ContainerFileId,
            IsByClass = file?.ContainerFileId != null,
            Address = file?.Address
        };

        private static LocationRecord UserLocation(UserRecord user, int locationId) =>
            user.Locations.FirstOrDefault(x => x.Id == locationId)
            ?? throw new FaultException($"Location {locationId} does not belong to {user.UserName}");

        private UserRecord CurrentUser()
        {
            var request = (HttpRequestMessageProperty)OperationContext.Current.IncomingMessageProperties[HttpRequestMessageProperty.Name];
            return _store.CheckBasic(request.Headers["Authorization"]) ?? throw new UnauthorizedAccessException("Unauthorized");
        }

        /// <summary>
        /// Answers a call without the user's HTTP Basic credentials with 401 and a Basic challenge (the
        /// client sends them only then). Mono's HttpListener, left to challenge, answered before reading
        /// the request's body, kept the connection alive and dropped it when the body was not in within
        /// a second; the client's retry on it failed with ReceiveFailure (ReadDoneAsync2).
        /// </summary>
        private class BasicChallenge : IEndpointBehavior, IErrorHandler
        {
            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters) { }

            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) =>
                endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(this);

            public void Validate(ServiceEndpoint endpoint) { }

            public bool HandleError(Exception error) => false;

            public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
            {
                if (!(error is UnauthorizedAccessException))
                    return;
                fault = Message.CreateMessage(version, null);
                var reply = new HttpResponseMessageProperty { StatusCode = HttpStatusCode.Unauthorized };
                reply.Headers[HttpResponseHeader.WwwAuthenticate] = "Basic realm=\"ContributorService\"";
                fault.Properties[HttpResponseMessageProperty.Name] = reply;
            }
        }
    }
}
