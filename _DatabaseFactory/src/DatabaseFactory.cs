/*
 * Builds an IDataBase backend from a type code and credentials, and manages database files around
 * it. CreateIDatabase picks a class name and connection string for the code, creates the class by
 * reflection, opens it and keeps it in m_IDatabase. ReConnectDatabase and CloseDatabase act on
 * that kept instance, and the backup and delete methods write their log rows through it, so it
 * must exist before they can report true. Compact and Compact3 compact a Jet file through the JRO
 * engine, and DatabaseRecover restores a file while holding the current one aside.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace _DatabaseFactory
{    
    /// <summary>
    /// Summary description for Database.
    /// </summary>
    public class DatabaseFactory
    {
        /// <summary>
        /// Default class name, used only when the type code is not 0, 1 or 4.
        /// </summary>
        private string m_objectType  = "_DatabaseFactory.DatabaseEx.MsSql, _DatabaseFactory";
        private string m_connectString = "";

        private string m_databaseName = "";
        private string m_userName     = "";
        private string m_userPassword = "";
        private string m_serverName   = "";

        private int   m_dbType        = 1;  // 0 = ACCESS , 1 = SQLSERVER
        private int m_Timeout = 50;
        private IDataBase m_IDatabase = null;

        public DatabaseFactory(string database, string user, string password, string server, int databasetype)
        {
            m_databaseName = database;
            m_userName     = user;
            m_userPassword = password;
            m_serverName   = server;
            m_dbType       = databasetype;
        }

        public IDataBase CreateIDatabase()
        {
            // For Access the database argument is the file path and the password is the database
            // password, while user and server go unused. Any other code leaves the connection
            // string empty.
            switch (m_dbType)
            {
                case 0:
                    m_objectType = "_DatabaseFactory.MsAccess, _DatabaseFactory";
                    m_connectString = String.Format("provider=microsoft.jet.oledb.4.0;Jet OLEDB:Database Password={0};data source={1}", m_userPassword, m_databaseName);
                    break;
                case 1:
                    m_objectType = "_DatabaseFactory.MsSql, _DatabaseFactory";
                    m_connectString = String.Format("database={0};data source={1};uid={2};pwd={3};Connect Timeout={4};Pooling=true", m_databaseName, m_serverName, m_userName, m_userPassword, m_Timeout);
                    break;
                case 4:
                    m_objectType = "_DatabaseFactory.Oracle, _DatabaseFactory";
                    m_connectString = String.Format("database={0};data source={1};uid={2};pwd={3};Connect Timeout={4};Pooling=true;connection reset=false", m_databaseName, m_serverName, m_userName, m_userPassword, m_Timeout);
                    break;
            }


            // Type.GetType gives null when the assembly-qualified name cannot be resolved;
            // CreateInstance then throws, and the catch below shows the message.
            Type type = Type.GetType(m_objectType);

            bool bOpenDatabase = false;
            try
            {
                // m_IDatabase keeps the instance even when Open fails, so CloseDatabase and
                // ReConnectDatabase can still act on it while the caller gets null.
                m_IDatabase = (IDataBase)Activator.CreateInstance(type);
                bOpenDatabase = m_IDatabase.Open(m_connectString);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
            return bOpenDatabase ? m_IDatabase : null;
        }

        public void CloseDatabase()
        {
            if (m_IDatabase != null)
            {
                m_IDatabase.Close();
                m_IDatabase = null;
            }
        }

        /// <summary>
        /// Reopens the kept instance with the connection string from the last CreateIDatabase, and
        /// returns false if none was created.
        /// </summary>
        public bool ReConnectDatabase()
        {
            if (m_IDatabase != null)
            {
                return m_IDatabase.Open(m_connectString);
            }
            return false;
        }

        public bool Compact(string mdbPath)
        {
            bool bret = false;
            object o = null;
            // Each try appends to the previous name, so for a.mdb the loop tries a.mdb.bak, then
            // a.mdb.bak(2).bak, then a.mdb.bak(2).bak(3).bak, until it finds a name no file uses.
            string des = String.Format("{0}.bak", mdbPath);
            int i = 1;
            while (File.Exists(des))
            {
                i++;
                des = String.Format("{0}({1}).bak", des, i);
            }
            try
            {
                // The engine is created late-bound from its ProgID, and CompactDatabase is called
                // through reflection with the source and target connection strings.
                o = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
                string src = String.Format("provider=microsoft.jet.oledb.4.0;Jet OLEDB:Database Password={0};data source={1};Jet OLEDB:Engine Type=5", m_userPassword, mdbPath);
                string desConn = String.Format("provider=microsoft.jet.oledb.4.0;Jet OLEDB:Database Password={0};data source={1};Jet OLEDB:Engine Type=5", m_userPassword, des);
                object[] oArr = new object[2];
                oArr[0] = src;
                oArr[1] = desConn;
                o.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, o, oArr);
                // The original is deleted and replaced only after the compacted file is found on
                // disk.
                if (File.Exists(des))
                {
                    File.Delete(mdbPath);
                    File.Move(des, mdbPath);
                    bret = true;
                }
            }
            catch
            {
                bret = false;
            }
            if (o != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
                o = null;
            }
            return bret;
        }

        /// <summary>
        /// Performs the same compaction through the early-bound JRO interop types, but errors reach
        /// the caller instead of returning false, and the compacted copy is copied over the
        /// original and then deleted.
        /// </summary>
        public void Compact3(string mdbPath)
        {
            if (!File.Exists(mdbPath))
            {
                throw new Exception("目标数据库不存在,无法压缩");
            }
            // The temporary name grows the same way as in Compact: a.mdb.bak.mdb, then
            // a.mdb.bak.mdb(2).bak.mdb.
            string des = String.Format("{0}.bak.mdb", mdbPath);
            int i = 1;
            while (File.Exists(des))
            {
                i++;
                des = String.Format("{0}({1}).bak.mdb", des, i);
            }
            // Uses the stored password for both the source and the compacted copy.
            string src = String.Format("provider=microsoft.jet.oledb.4.0;Jet OLEDB:Database Password={0};data source={1};Jet OLEDB:Engine Type=5", m_userPassword, mdbPath);
            string desConn = String.Format("provider=microsoft.jet.oledb.4.0;Jet OLEDB:Database Password={0};data source={1};Jet OLEDB:Engine Type=5", m_userPassword, des);
            JRO.JetEngine engine = new JRO.JetEngineClass();
            engine.CompactDatabase(src, desConn);
            File.Copy(des, mdbPath, true);
            File.Delete(des);
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; null stays
        /// null, and String.Format writes it as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public bool DatabaseBackup(string strAccountName, string strFromPath, string strToDir, string backupUser)
        {
            // The target directory is created first, even when the source file later proves
            // missing.
            if (!System.IO.Directory.Exists(strToDir))
            {
                System.IO.Directory.CreateDirectory(strToDir);
            }
            bool bOk = false;
            string strToPath = "";
            string strFileName = "";
                DateTime now = DateTime.Now;
                // Names take the form account_yyyyMMdd(n).BAK, with n starting at 1 and rising
                // until no file in strToDir has that name, so backups on one day get (1), (2),
                // (3).
                strFileName = String.Format("{0}_{1:0000}{2:00}{3:00}(1).BAK", strAccountName, now.Year, now.Month, now.Day);

                strToPath = String.Format("{0}\\{1}", strToDir, strFileName);

                int i = 1;
                while (File.Exists(strToPath))
                {
                    i++;
                    strFileName = String.Format("{0}_{1:0000}{2:00}{3:00}({4}).BAK", strAccountName, now.Year, now.Month, now.Day, i);
                    strToPath = String.Format("{0}\\{1}", strToDir, strFileName);
                }
            if (!System.IO.File.Exists(strFromPath))
            {
                return false;
            }
            try
            {
                System.IO.File.Copy(strFromPath, strToPath, true);
                if (File.Exists(strToPath))
                {
                    // The row stores the file name, its full path, the time read once above and
                    // who made the backup; DatabaseDelete matches on this stored path.
                    string strExec = String.Format("insert into BackupLog(S_AccountName,S_FILENAME,S_CREATEDATETIME,S_FILEPATH,S_WhoBackup) Values('{0}','{1}','{2}','{3}','{4}')",
                        EscapeSql(strAccountName), EscapeSql(strFileName), String.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second),
                        EscapeSql(strToPath), EscapeSql(backupUser));
                    // The result is true only when the copy exists and the insert through the
                    // backend changed a row; if the insert fails, the copied file stays on disk.
                    if (m_IDatabase != null
                        && m_IDatabase.ExecuteNonquery(strExec) > 0)
                    {
                        bOk = true;
                    }
                }
            }
            catch (IOException)
            {
                // On an I/O error the possibly partial copy is removed, while other exception
                // types pass to the caller.
                File.Delete(strToPath);
            }
            return bOk;
        }

        public bool DatabaseDelete(string strAccountName, string strFilePath)
        {
            bool bOk = false;
            try
            {
                // The file goes first, and since File.Delete does not throw for a missing file,
                // the log row is still removed in that case. An IOException skips the log delete
                // and returns false.
                File.Delete(strFilePath);
                string strExec = String.Format("delete from BackupLog where S_AccountName='{0}' AND S_FILEPATH='{1}'", EscapeSql(strAccountName), EscapeSql(strFilePath));
                if (m_IDatabase != null
                    && m_IDatabase.ExecuteNonquery(strExec) > 0)
                {
                    bOk = true;
                }
            }
            catch (IOException)
            {
            }
            return bOk;
        }


        public bool DatabaseRecover(string strFromPath, string strToPath)
        {
            if (!System.IO.File.Exists(strFromPath))
            {
                return false;
            }

            bool bOk = false;
            // The current target is moved aside to strToPath(n).BAK, with n the first number from
            // 1 that has no such file, for example data.mdb(1).BAK.
            string strBakDir = String.Format("{0}(1).BAK", strToPath);
            int i = 1;
            while (File.Exists(strBakDir))
            {
                i++;
                strBakDir = String.Format("{0}({1}).BAK", strToPath, i);
            }

            try
            {
                if (System.IO.File.Exists(strToPath))
                {
                    System.IO.File.Move(strToPath, strBakDir);
                }
                // Copy overwrites the target, and the aside copy is deleted only after the
                // restored file is found.
                System.IO.File.Copy(strFromPath, strToPath, true);
                if (File.Exists(strToPath))
                {
                    File.Delete(strBakDir);
                    bOk = true;
                }
            }
            catch
            {
                // On any failure the aside copy is copied back over the target and removed; errors
                // during that step are ignored and false is returned.
                if (File.Exists(strBakDir))
                {
                    try
                    {
                        File.Copy(strBakDir, strToPath, true);
                        File.Delete(strBakDir);
                    }
                    catch
                    {
                    }
                }
            }

            return bOk;
        }
    }
}
