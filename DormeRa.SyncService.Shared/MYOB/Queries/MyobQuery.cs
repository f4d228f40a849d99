/*
 * Base for AccountRight queries. It limits valid file types to AccountRight and always reports an
 * empty class list, discarding any assignment. It narrows the generic Process(IConnection) to a
 * MyobConnection before calling the abstract typed Process, and throws StrongTypingException for
 * any other connection, including null.
 */
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.MYOB.Connection;
using DormeRa.SyncService.Shared.Quickbooks.Models;

namespace DormeRa.SyncService.Shared.MYOB.Queries
{
    [DataContract]
    public abstract class MyobQuery : Query
    {
        public override IList<FileType> ValidFileTypes
        {
            get { return new[] {FileType.AccountRight}; }
        }

        public override IList<ClassModel> Classes
        {
            get { return new ClassModel[] {}; }
            // ReSharper disable once ValueParameterNotUsed
            set { }
        }

        protected override void Process(IConnection connection)
        {
            var myobConnection = connection as MyobConnection;
            if (myobConnection == null)
            {
                throw new StrongTypingException("Unable to use non-MyobConnection in MyobQuery: " + connection);
            }

            Process(myobConnection);
        }

        public abstract void Process(MyobConnection myobConnection);
    }
}
