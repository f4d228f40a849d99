using System.Collections.Generic;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.GenericQueries;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;

namespace DormeRa.SyncClient.ServiceConnection
{
    public static class ContributorServiceExtensions
    {
        public static IList<Location> GetLocations(this IContributorService service)
        {
            return service.GetLocationStream().GetLocations();
        }

        /// <summary>
        /// Sends the classes with the file's identity; the server's answer replaces both, so the
        /// caller holds the FileId the server gave the file.
        /// </summary>
        public static void LinkClasses(this IContributorService service, ref IList<ClassModel> classModels, ref FileIdModel fileIdModel, string filename)
        {
            var result = service.LinkClasses(ClassLinkStream.FromClasses(classModels, fileIdModel, filename));

            fileIdModel = new FileIdModel(result.FileId, result.FileGuid, result.SyncKey);
            classModels = result.GetClasses();
        }
    }
}
