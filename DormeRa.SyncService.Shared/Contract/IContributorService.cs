/*
 * WCF contract that a client calls without a session, so each operation stands alone. Through it a
 * client fetches the location stream, links a file path to a location, links classes, and gets the
 * other file ids for a FileIdModel.
 */
using System.Collections.Generic;
using System.ServiceModel;
using DormeRa.SyncService.Shared.GenericQueries;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;

namespace DormeRa.SyncService.Shared.Contract
{
    [ServiceContract(SessionMode = SessionMode.NotAllowed, ConfigurationName = "IContributorService")]
    public interface IContributorService
    {
        [OperationContract]
        LocationStream GetLocationStream();

        [OperationContract]
        FileIdModel LinkFileToLocation(int locationId, string filePath, FileIdModel currentFileId, int fileTypeValue);

        [OperationContract]
        ClassLinkStream LinkClasses(ClassLinkStream input);

        [OperationContract]
        List<int> GetOtherFiles(FileIdModel fileId);
    }
}
