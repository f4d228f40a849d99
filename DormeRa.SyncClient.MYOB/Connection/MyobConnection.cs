using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using MelreNex.CyleBex.Shared.SharedUtility;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.MYOB.Models;
using DormeRa.SyncClient.MYOB.Utility;

namespace DormeRa.SyncClient.MYOB.Connection
{
    /// <summary>
    /// A MYOB AccountRight company file opened through the AccountRight ODBC driver. The connection
    /// opens on first use; a connection built from a link carries that link's FileId.
    /// </summary>
    public class MyobConnection : IConnection
    {
        private readonly OdbcConnection _connection;
        private readonly MyobLink _link;

        public MyobConnection(string driver, string file, string username, SecureString password)
        {
            DataSource = file;
            _connection = new OdbcConnection(GetConnectionString(driver, file, username, password));
        }

        public MyobConnection(MyobLink link) : this(link.Driver, link.FilePath, link.MyobUsername, link.MyobPassword)
        {
            _link = link;
        }

        public bool IsConnected => _connection.State == ConnectionState.Open;

        public bool CanConnect => File.Exists(DataSource);

        public string DataSource { get; private set; }

        /// <summary>
        /// AccountRight's connection string: the driver, the company file as DATABASE and the file's
        /// own user and password, without prompting.
        /// </summary>
        private static string GetConnectionString(string driver, string file, string username, SecureString password)
        {
            var builder = new OdbcConnectionStringBuilder { Driver = driver };
            builder["TYPE"] = "MYOB";
            builder["UID"] = username;
            builder["PWD"] = ToPlainText(password);
            builder["DATABASE"] = file;
            builder["NETWORK_PROTOCOL"] = "NONET";
            builder["DRIVER_COMPLETION"] = "DRIVER_NOPROMPT";
            return builder.ConnectionString;
        }

        private static string ToPlainText(SecureString secure)
        {
            if (secure == null)
            {
                return "";
            }

            IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try
            {
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }

        /// <summary>
        /// Runs the SQL and maps each row onto a new T, columns to properties by name.
        /// </summary>
        public IEnumerable<T> Query<T>(string sql)
        {
            OpenConnection();

            var mapper = new ObjectFromProperties<T>();
            var items = new List<T>();
            using (var command = new OdbcCommand(sql, _connection))
            using (var reader = command.ExecuteReader())
            {
                var columns = new string[reader.FieldCount];
                for (int i = 0; i < columns.Length; ++i)
                {
                    columns[i] = reader.GetName(i);
                }

                while (reader.Read())
                {
                    var values = new object[columns.Length];
                    reader.GetValues(values);
                    items.Add(mapper.GetItem(values, columns));
                }
            }

            return items;
        }

        public FileId GetFileId()
        {
            return _link?.FileId;
        }

        public DateTimeOffset GetDataSourceModified()
        {
            return File.GetLastWriteTime(DataSource);
        }

        public void OpenConnection()
        {
            if (!IsConnected)
            {
                _connection.Open();
            }
        }

        /// <summary>
        /// The FileId is kept with the link, so the link is saved again.
        /// </summary>
        public void UpdateFileId(FileId fileId)
        {
            _link.FileId = fileId;
            new MyobLinkPersister().CreateOrUpdate(_link);
        }

        public void Dispose()
        {
            _connection.Dispose();
        }

        public override string ToString()
        {
            return DataSource;
        }
    }
}
