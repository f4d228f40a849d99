/*
 * Console routines that connect to the open QuickBooks Desktop file through QbIConnection and
 * either remove its embedded file id (CleanOpenFile) or only print it (GetOpenFileId). Both open
 * the connection, throw if it did not connect, and treat a null result from GetFileId as a file
 * with no embedded id. The clean routine reads the id again on the same connection after clearing,
 * to verify the removal. The using blocks dispose the connection on every exit path, including the
 * early returns and the thrown exceptions.
 */
using System;
using DormeRa.SyncClient.QuickBooks;

namespace DormeRa.SyncClient.FileCleaner
{
    public static class EmbeddedDataCleaner
    {
        public static void CleanOpenFile()
        {
            Console.WriteLine("===== Starting Clean Process =======");

            // Write without a newline, so "connected!" finishes this same console line.
            Console.Write("+ Establishing QBD connection to file...");
            using (var iConnection = new QbIConnection())
            {
                iConnection.OpenConnection();
                if (!iConnection.IsConnected)
                {
                    // The connection is disposed by the using block as this exception leaves it.
                    throw new Exception("Can not modify embedded data: not connected to QBD file, check to make sure the file is open");
                }
                Console.WriteLine("connected!");

                var fileIdInfo = iConnection.GetFileId();

                // A null id means there is nothing to clear, so ClearFileId is never called on
                // such a file.
                if (fileIdInfo == null)
                {
                    Console.WriteLine("*****File is already clear!*****");
                    return;
                }

                Console.WriteLine("+ Clearing the current QB FileId -------------------------|");
                // The values are printed before clearing because, on success, this output is their
                // only remaining record.
                Console.WriteLine($"| Id: {fileIdInfo.Id}");
                Console.WriteLine($"| Sync Key: {fileIdInfo.SyncKey}");
                Console.WriteLine($"| Guid: {fileIdInfo.Guid}");

                iConnection.ClearFileId();
                Console.WriteLine("+ ....");
                Console.WriteLine("+ ....");
                Console.WriteLine("+ ....");
                Console.WriteLine("+ ...Cleared!");
                Console.WriteLine();

                // The re-read on the same connection is the only verification. A remaining id is
                // reported as a failure with its values and no exception is thrown.
                var fileIdCheckInfo = iConnection.GetFileId();
                Console.WriteLine("+ Double checking the file id is removed -------------------------|");
                if (fileIdCheckInfo == null)
                {
                    Console.WriteLine("+++++++Success++++++++++");
                    Console.WriteLine("Please unlink your file and close Weltebex. The location this file was attached should be deleted asap.");
                }
                else
                {
                    Console.WriteLine("------Failure---------");
                    Console.WriteLine($"| Id: {fileIdCheckInfo.Id}");
                    Console.WriteLine($"| Sync Key: {fileIdCheckInfo.SyncKey}");
                    Console.WriteLine($"| Guid: {fileIdCheckInfo.Guid}");
                }
            }
        }

        /// <summary>
        /// Read-only counterpart of CleanOpenFile: it uses the same connection checks and leaves
        /// the file unchanged.
        /// </summary>
        public static void GetOpenFileId()
        {
            Console.WriteLine("===== Starting GetOpenFileId Process =======");

            Console.Write("+ Establishing QBD connection to file...");
            using (var iConnection = new QbIConnection())
            {
                iConnection.OpenConnection();
                if (!iConnection.IsConnected)
                {
                    throw new Exception("Can not get embedded data: not connected to QBD file, check to make sure the file is open");
                }

                Console.WriteLine("connected!");

                var fileIdInfo = iConnection.GetFileId();

                if (fileIdInfo == null)
                {
                    Console.WriteLine("*****File has no embedded FileID!*****");
                    return;
                }

                Console.WriteLine("Current QB FileId -------------------------|");
                Console.WriteLine($"| Id: {fileIdInfo.Id}");
                Console.WriteLine($"| Sync Key: {fileIdInfo.SyncKey}");
                Console.WriteLine($"| Guid: {fileIdInfo.Guid}");
            }
        }
    }
}
