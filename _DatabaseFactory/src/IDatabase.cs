/*
 * Declares the abstract contract for database backends and implements it for OLE DB in MsAccess.
 * MsAccess keeps one connection, which Open creates and Close drops. Most of its methods report
 * failure through -1, 0 or null while storing the exception text for GetLastError, instead of
 * throwing. TransBegin hands out transactions as integer IDs and keeps each with its
 * OleDbTransaction in transList. Methods that take a TransID look it up there, and an ID with no
 * match runs outside any transaction.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Collections;

namespace _DatabaseFactory
{

    /// <summary>
    /// Backend contract; DatabaseFactory creates implementations by reflection and drives them
    /// through these members.
    /// </summary>
    public abstract class IDataBase
    {
        
        public abstract string GetLastError();

        public abstract int GetRecordCount(string SQL);

        public abstract int GetRecordCount(string SQL, int TransID);

        public abstract int ExecuteNonquery(string SQL);

        public abstract int ExecuteNonquery(string SQL, int TransID);

        public abstract int ExecuteNonquery(System.Data.IDbCommand cmd);

        /// <summary>
        /// Returns whether the connection opened, and DatabaseFactory treats false as failure.
        /// </summary>
        public abstract bool Open(string conn);

        public abstract bool Close();
       
        public abstract IDbConnection GetConnection();

        public abstract DataSet GetDataSet(string SqlStatement, int TransID);

        public abstract DataSet GetDataSet(string SqlStatement);

        public abstract IDataReader GetDataReader(string SqlStatement, int TransID);

        public abstract IDataReader GetDataReader(string SqlStatement);

        public abstract string GetDatabaseType();

        /// <summary>
        /// Returns an ID to pass to the TransID overloads and finally to one of TransCommit or
        /// TransRollback.
        /// </summary>
        public abstract int TransBegin();

        public abstract void TransCommit(int TransID);

        public abstract void TransRollback(int TransID);

        public abstract int UpdateDataSet( string strSql , System.Data.DataSet ds );

        public abstract int UpdateDataSet(string strSql, System.Data.DataSet ds, int TransID );

        public abstract int LogonSystem(string strID, string strPassword);

        /// <summary>
        /// The same three calls with values: values[i] goes in as the parameter @pi of the
        /// statement (null as DBNull), never into its text. TransID 0 runs outside any transaction.
        /// </summary>
        public abstract DataSet GetDataSet(string SqlStatement, int TransID, params object[] values);

        public abstract int ExecuteNonquery(string SQL, int TransID, params object[] values);

        public abstract int GetRecordCount(string SQL, int TransID, params object[] values);
    }

    /// <summary>
    /// Summary description for Access.
    /// </summary>
    public class MsAccess : IDataBase
    {
        public override string GetDatabaseType()
        {
            return "Micorsoft Data Access Object.";
        }

        /// <summary>
        /// The finalizer closes the connection when the object is collected without an explicit
        /// Close.
        /// </summary>
        ~MsAccess()
        {
            Close();
        }

        public override string GetLastError()
        {
            return m_strLastError;
        }

        public override bool Open(string strConnectionString)
        {
            /*open the connection*/
            bool bOpenSuccessed = true;
            // Each call creates a fresh connection in m_conn; on failure m_conn keeps the unopened
            // object, which the state checks elsewhere see as not open.
            m_ConnectionString = strConnectionString;
            m_conn = new OleDbConnection(strConnectionString);
            try
            {
                m_conn.Open();
            }
            catch (Exception err)
            {
                bOpenSuccessed = false;
                m_strLastError = err.ToString();
            }

            return bOpenSuccessed;

        }



        public override bool Close()
        {
            bool bCloseSuccessed = true;

            try
            {
                // Close is skipped for an already closed connection, and m_conn is then set to
                // null either way, so Open must run again before commands can work.
                if ((m_conn != null) && (m_conn.State != System.Data.ConnectionState.Closed))
                    m_conn.Close();
            }
            catch (Exception err)
            {
                bCloseSuccessed = false;
                m_strLastError = err.ToString();
            }

            if (m_conn != null)
                m_conn = null;

            return bCloseSuccessed;
        }

        public override int ExecuteNonquery(string SQL, int TransID)
        {
            IDbCommand cmd = new OleDbCommand(SQL, m_conn);
            OleDbTransaction tran = GetTransaction(TransID);
            // The command joins the transaction only when TransID is found, and otherwise runs on
            // its own.
            if (tran != null) cmd.Transaction = tran;
            int iCount = -1;
            try
            {
                iCount = cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                m_strLastError = err.ToString();
                iCount = -1;
            }

            return iCount;
        }

        public override int ExecuteNonquery(System.Data.IDbCommand cmd)
        {
            int iCount;
            try
            {
                // The command is pointed at this connection and run as a scalar, not a non-query.
                // The result is the first column of the first row as an int, or 0 when there is no
                // row, which suits count queries such as LogonSystem. No transaction is attached.
                cmd.Connection = ( System.Data.IDbConnection ) m_conn;
                iCount = Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception err)
            {
                m_strLastError = err.ToString();
                iCount = -1;
            }

            return iCount;
        }

        public override int LogonSystem(string loginID, string strPassword)
        {
            // Counts ADMI03 rows matching both values with MD008 equal to 0, giving that count, 0
            // for no match or -1 on error. The parameters bind in the order added, so that order
            // must match their markers.
            OleDbCommand cmd = new OleDbCommand("select count(*) from ADMI03 where MD001=@loginID and MD003=@loginPwd AND MD008=0");
            cmd.Parameters.Add(new OleDbParameter("@loginID", OleDbType.VarChar, 32));
            cmd.Parameters["@loginID"].Value = loginID;

            cmd.Parameters.Add(new OleDbParameter("@loginPwd", OleDbType.VarChar, 64));
            cmd.Parameters["@loginPwd"].Value = strPassword;

            return ExecuteNonquery(cmd);
        }

        public override int ExecuteNonquery(string SQL)
        {

            // While a transaction from TransBegin is pending on this connection, OLE DB rejects
            // commands that lack it, so this overload then returns -1.
            OleDbCommand cmd = new OleDbCommand(SQL, m_conn);
            int iCount = -1;
            try
            {
                iCount = cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                m_strLastError = err.ToString();
                iCount = -1;
            }

            return iCount;
        }
        

        public override DataSet GetDataSet(string SQLStatement, int TransID)
        {
            DataSet retDataSet = new DataSet();
            OleDbTransaction tran = GetTransaction(TransID);
            try
            {
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(SQLStatement, m_conn);
                // The transaction is assigned as looked up, so an unknown ID gives null and the
                // query runs outside any transaction. On failure the partly filled DataSet is
                // disposed and null is returned.
                dataAdapter.SelectCommand.Transaction = tran;
                dataAdapter.Fill(retDataSet);
            }
            catch (Exception err)
            {
                m_strLastError = err.ToString();
                retDataSet.Dispose();
                retDataSet = null;
            }

            return retDataSet;
        }

        public override DataSet GetDataSet(string SQLStatement)
        {
            DataSet retDataSet = new DataSet();
            try
            {
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(SQLStatement, m_conn);
                dataAdapter.Fill(retDataSet);
            }
            catch (Exception err)
            {
                m_strLastError = err.ToString();
                retDataSet.Dispose();
                retDataSet = null;
            }

            return retDataSet;
        }
        public DataSet GetDataSet2(string SQLStatement, string strBindTableName)
        {
            DataSet retDataSet = new DataSet();
            
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(SQLStatement, m_conn);
                try
                {
                // Rows go into a table with the given name instead of the default one.
                dataAdapter.Fill(retDataSet, strBindTableName);
                }
                catch (Exception err)
                {
                    m_strLastError = err.ToString();
                    retDataSet.Dispose();
                    retDataSet = null;
                }
                finally
                {
                }
            

            return retDataSet;
        }


        public override IDataReader GetDataReader(string SQLStatement, int TransID)
        {
            OleDbCommand cmd = new OleDbCommand(SQLStatement, m_conn);
            OleDbTransaction tran = GetTransaction(TransID);
            if (tran != null) cmd.Transaction = tran;
            IDataReader dataReader;
            try
            {
                // The reader comes back open, and the caller must close it.
                dataReader = cmd.ExecuteReader();
            }
            catch (Exception err)
            {
                m_strLastError = err.ToString();
                dataReader = null;
            }

            return dataReader;
        }

        public override IDataReader GetDataReader(string SQLStatement)
        {
            OleDbCommand cmd = new OleDbCommand(SQLStatement, m_conn);
            IDataReader dataReader;
            try
            {
                dataReader = cmd.ExecuteReader();
            }
            catch (Exception err)
            {
                m_strLastError = err.ToString();
                dataReader = null;
            }

            return dataReader;
        }

        public override IDbConnection GetConnection()
        {
            return m_conn; ;
        }

        public override int TransBegin()
        {
            // m_TransID is static, so IDs are unique across all MsAccess objects in the process;
            // the first is 1 and 0 is never issued. The counter moves before BeginTransaction,
            // whose exceptions, such as on a null or closed connection, reach the caller.
            int iTransID = m_TransID++;
            OleDbTransaction tran = m_conn.BeginTransaction();
            Tran_item item = new Tran_item();
            item.ID = iTransID;
            item.TRANS = tran;
            transList.Add(item);
            return iTransID;
        }

        public override void TransCommit(int TransID)
        {
            int iCount = transList.Count;
            // This is a linear search by ID, and the return right after RemoveAt stops the loop
            // before it reads past the shortened list; an unknown ID does nothing.
            for (int i = 0; i < iCount; i++)
            {
                Tran_item item = transList[i] as Tran_item;
                if (item.ID == TransID)
                {
                    item.TRANS.Commit();
                    item.TRANS.Dispose();
                    item.TRANS = null;
                    transList.RemoveAt(i);
                    return;
                }
            }
        }

        public override void TransRollback(int TransID)
        {
            int iCount = transList.Count;
            for (int i = 0; i < iCount; i++)
            {
                Tran_item item = transList[i] as Tran_item;
                if (item.ID == TransID)
                {
                    item.TRANS.Rollback();
                    item.TRANS.Dispose();
                    item.TRANS = null;
                    transList.RemoveAt(i);
                    return;
                }
            }
        }

        public OleDbTransaction GetTransaction(int TransID)
        {
            // Returns null when no entry has the ID, for example 0 or an ID already committed or
            // rolled back.
            int iCount = transList.Count;
            for (int i = 0; i < iCount; i++)
            {
                Tran_item item = transList[i] as Tran_item;
                if (item.ID == TransID)
                {
                    return item.TRANS;
                }
            }
            return null;
        }

        public override int GetRecordCount(string SQL, int TransID)
        {
            int iCount=0;
            // 0 comes back for a null or closed connection, a count of zero or an error, and only
            // an error sets m_strLastError.
            if (m_conn == null) return 0;
            if (m_conn.State != ConnectionState.Open) return 0;
            try
            {
                OleDbCommand Cmd = new OleDbCommand(SQL, m_conn);
                OleDbTransaction Tran = this.GetTransaction(TransID);
                if (Tran != null)
                    Cmd.Transaction = Tran;
                if (Cmd.Connection.State == ConnectionState.Open )
                {
                    // ExecuteScalar gives the first column of the first row, so SQL is expected to
                    // select a count.
                    iCount = Convert.ToInt32(Cmd.ExecuteScalar());
                    Cmd.Dispose();
                }
            }
            catch (Exception err)
            {
                iCount = 0;
                m_strLastError = err.ToString();
            }
            return iCount;
        }

        public override int GetRecordCount(string SQL)
        {
            int iCount = 0;
            if (m_conn == null) return 0;
            if (m_conn.State != ConnectionState.Open) return 0;

            try
            {
                OleDbCommand Cmd = new OleDbCommand(SQL, m_conn);
                if (Cmd.Connection.State == ConnectionState.Open )
                {
                    iCount = Convert.ToInt32(Cmd.ExecuteScalar());
                    Cmd.Dispose();
                }
            }
            catch (Exception err)
            {
                iCount = 0;
                m_strLastError = err.ToString();
            }
            return iCount;
        }


        public override int UpdateDataSet(string strSql, System.Data.DataSet ds)
        {

            int iCount = 0;
            if (m_conn == null) return 0;
            if (m_conn.State != ConnectionState.Open) return 0;
            OleDbDataAdapter oleAdapter = new OleDbDataAdapter(strSql, m_conn);
            // The builder derives insert, update and delete commands from strSql, a select over
            // one keyed table. Update writes the changes of the table named Table, the name Fill
            // gives by default. Exceptions are not caught here.
            OleDbCommandBuilder odbCmdBld = new OleDbCommandBuilder(oleAdapter);
            iCount = oleAdapter.Update(ds);
            return iCount;
        }

        public override int UpdateDataSet(string strSql, System.Data.DataSet ds, int TransID)
        {
            int iCount = 0;
            if (m_conn == null) return 0;
            if (m_conn.State != ConnectionState.Open) return 0;
            OleDbDataAdapter oleAdapter = new OleDbDataAdapter(strSql, m_conn);
            OleDbTransaction Tran = this.GetTransaction(TransID);
            if (Tran != null)  oleAdapter.SelectCommand.Transaction = Tran;
            OleDbCommandBuilder odbCmdBld = new OleDbCommandBuilder(oleAdapter);
            iCount =  oleAdapter.Update(ds);
            return iCount;
        }

	
	
        /// <summary>
        /// OLE DB binds by position, so each @pi must stand once, in order.
        /// </summary>
        private OleDbCommand NewCommand(string SQL, int TransID, object[] values)
        {
            OleDbCommand cmd = new OleDbCommand(SQL, m_conn);
            // Transaction is assigned even when the lookup gives null, which leaves the command
            // outside any transaction.
            cmd.Transaction = GetTransaction(TransID);
            // values[i] becomes @p0, @p1 and so on in order; a null values array throws here, and
            // each caller turns that into its failure value.
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        public override DataSet GetDataSet(string SqlStatement, int TransID, params object[] values)
        {
            DataSet ds = new DataSet();
            try
            {
                // The adapter uses the built command as its select command, and an error gives
                // null rather than an empty DataSet.
                new OleDbDataAdapter(NewCommand(SqlStatement, TransID, values)).Fill(ds);
            }
            catch (Exception err)
            {
                m_strLastError = err.ToString();
                ds = null;
            }
            return ds;
        }

        public override int ExecuteNonquery(string SQL, int TransID, params object[] values)
        {
            try
            {
                return NewCommand(SQL, TransID, values).ExecuteNonQuery();
            }
            catch (Exception err)
            {
                m_strLastError = err.ToString();
                return -1;
            }
        }

        public override int GetRecordCount(string SQL, int TransID, params object[] values)
        {
            try
            {
                // Unlike the other count overloads, this one has no connection-state check, so a
                // null or closed connection throws and the catch returns 0.
                return Convert.ToInt32(NewCommand(SQL, TransID, values).ExecuteScalar());
            }
            catch (Exception err)
            {
                m_strLastError = err.ToString();
                return 0;
            }
        }

        /// <summary>
        /// Single connection that every method uses; it is null until Open and again after Close.
        /// </summary>
        private OleDbConnection m_conn = null;
        private string m_ConnectionString = "";
        /// <summary>
        /// Holds the full exception text of the latest failure, and it is not cleared when a later
        /// call succeeds.
        /// </summary>
        private string m_strLastError = "";
        /// <summary>
        /// Holds the open transactions as Tran_item entries, added by TransBegin and removed by
        /// TransCommit or TransRollback.
        /// </summary>
        private ArrayList transList = new ArrayList();

        private static int m_TransID = 1;
        /// <summary>
        /// Pairs a TransID with its OleDbTransaction, and TRANS is set to null once committed or
        /// rolled back.
        /// </summary>
        private class Tran_item
        {
            private int m_ID;
            private OleDbTransaction m_TRANS;
            public int ID { get { return m_ID; } set { m_ID = value; } }
            public OleDbTransaction TRANS { get { return m_TRANS; } set { m_TRANS = value; } }
        };
    }
}
