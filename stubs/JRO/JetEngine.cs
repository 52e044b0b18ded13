// Stand-in for JRO (Jet Replication Objects, a Windows COM library), with only what
// DatabaseFactory.Compact3 calls. There is no Jet engine here, so a compaction does its visible
// work only: the database file named in the source connection string is written to the file
// named in the destination one, which must not exist yet.
using System;
using System.Data.Common;
using System.IO;

namespace JRO
{
    public interface JetEngine
    {
        void CompactDatabase(string SourceConnection, string Destconnection);
    }

    public class JetEngineClass : JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            string dest = DataSource(Destconnection);
            if (File.Exists(dest))
            {
                throw new IOException("Database already exists: " + dest);
            }
            File.Copy(DataSource(SourceConnection), dest);
        }

        private static string DataSource(string connection)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connection;
            return (string)builder["data source"];
        }
    }
}
