/*
 * Implements the IDataBase abstraction twice: MsSql wraps one SqlConnection and runs SQL text,
 * parameterized queries, counts, adapter updates and local transactions against it, while Oracle
 * answers its calls with fixed values. In MsSql, Open must run first to create and open the
 * connection every other method uses, and Close drops it. Failures are caught rather than thrown:
 * the exception text goes into m_strLastError and the method returns null, 0, -1 or false, so
 * callers check GetLastError after such a value. Transactions live in transList under integer IDs
 * issued by TransBegin, and each TransID overload looks its transaction up there.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;
using System.Data.OleDb;
using System.Data.OracleClient;
namespace _DatabaseFactory
{
    /// <summary>
    /// MsSql 的摘要描述。
    /// </summary>
    public class MsSql : _DatabaseFactory.IDataBase
    {
        public override string GetDatabaseType()
        {
            return ("Micorsoft SQLServer Data Access Object.");
        }
        /// <summary>
        /// Finalizer closes the connection if the caller never called Close.
        /// </summary>
        ~MsSql()
        {
            Close();
        }
        public override string GetLastError()
        {
            return m_strLastError;
        }
        public override bool Open(string strConnectionString)
        {
            bool bReturn = true;
            // The connection string is stored before opening, so it is kept even when the open
            // fails.
            m_ConnectionString = strConnectionString;
            // A new SqlConnection is created on every call; if Open throws, m_conn still holds
            // this unopened connection and the method returns false with the error text saved.
            m_conn = new SqlConnection(strConnectionString);
            try
            {
                m_conn.Open();
            }
            catch (Exception ex)
            {
                bReturn = false;
                m_strLastError = ex.ToString();
            }
            return bReturn;
        }
        public override bool Close()
        {
            bool bReturn = true;
            try
            {
                // Closing is skipped when there is no connection or it is already closed, so
                // calling Close twice is harmless.
                if (m_conn != null && m_conn.State != ConnectionState.Closed)
                    m_conn.Close();
            }
            catch (Exception ex)
            {
                bReturn = false;
                m_strLastError = ex.ToString();
            }
            // m_conn is dropped even if Close threw, so after Close the count and update methods
            // return 0 through their null guards.
            if (m_conn != null)
                m_conn = null;
            return bReturn;
        }



        public override DataSet GetDataSet(string SQLStatement, int TransID)
        {
            DataSet dsReturn = new DataSet();
            // An unknown TransID gives a null transaction, and the fill then runs outside any
            // transaction.
            SqlTransaction myTran = GetTransaction(TransID);
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(SQLStatement, m_conn);
                da.SelectCommand.Transaction = myTran;
                // Fill without a table name stores results as "Table", "Table1" and so on for each
                // result set.
                da.Fill(dsReturn);
            }
            catch (System.Exception ex)
            {
                m_strLastError = ex.ToString();
                // On failure the partly filled DataSet is disposed and the caller receives null.
                dsReturn.Dispose();
                dsReturn = null;
            }
            return dsReturn;
        }
        public override DataSet GetDataSet(string SQLStatement)
        {
            DataSet dsReturn = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter(SQLStatement, m_conn);
            try
            {
                da.Fill(dsReturn);
            }
            catch (System.Exception ex)
            {
                m_strLastError = ex.ToString();
                dsReturn.Dispose();
                dsReturn = null;
            }
            return dsReturn;
        }

        public override int ExecuteNonquery(string SQL)
        {
            System.Data.SqlClient.SqlCommand cmd = new SqlCommand(SQL, m_conn);
            int nRow=0;
            try
            {
                // Returns the affected-row count; for a failure the result is 0, the same value as
                // a statement that touched no rows.
                nRow = cmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                m_strLastError = ex.ToString();
                return 0;
            }
            return nRow;
        }

        public DataSet GetDataSet2(string SQLStatement,string strBindTableName)
        {
            DataSet dsReturn = new DataSet();

            SqlDataAdapter da = new SqlDataAdapter(SQLStatement, m_conn);
            try 
            {
                // The first result table is named strBindTableName instead of the default "Table".
                da.Fill(dsReturn, strBindTableName);
            }
            catch (System.Exception ex)
            {
                m_strLastError = ex.ToString();
                dsReturn.Dispose();
                dsReturn = null;
            }
            finally 
            {
            }
            return dsReturn;
        }
        /// <summary>
        /// The caller owns the returned reader and must close it; while it stays open, this
        /// connection is busy with it.
        /// </summary>
        public override IDataReader GetDataReader(string SQLStatement, int TransID)
        {
            SqlCommand cmd = new SqlCommand(SQLStatement, m_conn);
            SqlTransaction myTran = GetTransaction(TransID);
            if (myTran != null)
                cmd.Transaction = myTran;
            try
            {
                return cmd.ExecuteReader();
            }
            catch (System.Exception ex)
            {
                m_strLastError = ex.ToString();
                return null;
            }
        }
        public override IDataReader GetDataReader(string SQLStatement)
        {
            SqlCommand cmd = new SqlCommand(SQLStatement, m_conn);
            try
            {
                return cmd.ExecuteReader();
            }
            catch (System.Exception ex)
            {
                m_strLastError = ex.ToString();
                return null;
            }
        }
        public override IDbConnection  GetConnection()
        {
            return m_conn;
        }


        public override int GetRecordCount(string SQL, int TransID)
        {
            int nReturn = 0;
            // Both guards return 0 without recording an error when Open has not succeeded or Close
            // has run.
            if (m_conn == null) return 0;
            if (m_conn.State != ConnectionState.Open) return 0;
            try
            {
                SqlCommand cmd=new SqlCommand(SQL, m_conn);
                SqlTransaction myTran = GetTransaction(TransID);
                if (myTran != null)
                    cmd.Transaction = myTran;

                if (cmd.Connection.State == ConnectionState.Open)
                {
                    // ExecuteScalar returns the first column of the first row, so SQL is expected
                    // to be a count query such as select count(*); a query returning no rows gives
                    // null, which Convert.ToInt32 turns into 0.
                    nReturn = Convert.ToInt32(cmd.ExecuteScalar());
                    cmd.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                nReturn = 0;
                m_strLastError = ex.ToString();
            }
            return nReturn;
        }
        public override int GetRecordCount(string SQL)
        {
            int nReturn = 0;
            if (m_conn == null) return 0;
            if (m_conn.State != ConnectionState.Open) return 0;
            try
            {
                SqlCommand cmd=new SqlCommand(SQL, m_conn);
                if (cmd.Connection.State == ConnectionState.Open)
                {
                    nReturn = Convert.ToInt32(cmd.ExecuteScalar());
                    cmd.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                nReturn = 0;
                m_strLastError = ex.ToString();
            }
            return nReturn;
        }


        /// <summary>
        /// Unlike the single-argument overload, failure here returns -1, so 0 still means no rows
        /// affected.
        /// </summary>
        public override int ExecuteNonquery(string SQL,int TransID)
        {
            SqlCommand cmd = new SqlCommand(SQL, m_conn);
            SqlTransaction myTran=GetTransaction(TransID);
            if (myTran != null)
                cmd.Transaction = myTran;
            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                m_strLastError = ex.ToString();
                return -1;
            }
        }
        public override int ExecuteNonquery(IDbCommand cmd)
        {
            // The command is attached to this instance's connection, whatever connection it had
            // before.
            cmd.Connection = m_conn;
            try
            {
                // Despite the name, the command runs as a scalar query and returns its first value
                // as an int, which is what LogonSystem relies on for its count.
                return Convert.ToInt32(cmd.ExecuteScalar ());
            }
            catch (System.Exception ex)
            {
                m_strLastError = ex.ToString();
                return -1;
            }
        }

        public override int LogonSystem(string loginID,string strPassword)
        {
            // Counts ADMI03 rows whose MD001 and MD003 equal the given login and password and
            // whose MD008 is 0; the values travel as typed parameters, not as text joined into the
            // SQL.
            System.Data.SqlClient.SqlCommand cmd = new SqlCommand("select count(*) from ADMI03 where MD001=@loginID and MD003=@loginPwd AND MD008=0");
            cmd.Parameters.Add(new SqlParameter ("@loginID", SqlDbType.VarChar, 32));
            cmd.Parameters["@loginID"].Value = loginID;
            cmd.Parameters.Add(new SqlParameter("@loginPwd", SqlDbType.VarChar, 64));
            cmd.Parameters["@loginPwd"].Value = strPassword;
            // The result is that count, for example 1 when one matching row exists, 0 when none
            // does, or -1 if the query failed.
            return ExecuteNonquery(cmd);
        }

        public override int TransBegin()
        {
            int  nReturn;
            // Post-increment hands out the current value and advances the counter: the first call
            // returns 1, the next 2. The counter is static, so IDs are unique across all MsSql
            // instances in the process.
            nReturn = m_TransId++;
            // Throws if the connection is not open; this method does not catch it.
            SqlTransaction myTran=m_conn.BeginTransaction ();
            Tran_item item=new Tran_item();
            item.ID =nReturn;
            item.TRANS =myTran;
            transList.Add(item);
            return nReturn;
        }
        public override void TransCommit(int TransID)
        {
            int nCnt = transList.Count;
            // Linear search by ID; an ID that is not in the list leaves everything unchanged.
            for (int i = 0; i < nCnt; i++)
            {
                Tran_item item = transList[i] as Tran_item;
                if (item.ID == TransID)
                {
                    item.TRANS.Commit();
                    item.TRANS.Dispose();
                    item.TRANS = null;
                    // The break right after RemoveAt matters: the list has shrunk but nCnt has
                    // not, so continuing the loop could index past the end.
                    transList.RemoveAt(i);
                    break;
                }
            }
        }
        public override void TransRollback(int TransID)
        {
            int nCnt = transList.Count;
            for (int i = 0; i < nCnt; i++)
            {
                Tran_item item = transList[i] as Tran_item;
                if (item.ID == TransID)
                {
                    // Rollback follows the same lookup, dispose and removal steps as TransCommit,
                    // so a rolled-back ID can no longer be found by GetTransaction.
                    item.TRANS.Rollback();
                    item.TRANS.Dispose();
                    item.TRANS = null;
                    transList.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown or already finished ID; callers either skip setting the
        /// transaction or assign that null.
        /// </summary>
        public SqlTransaction GetTransaction(int TransID)
        {
            int nCnt = transList.Count;
            for (int i = 0; i < nCnt; i++)
            {
                Tran_item item = transList[i] as Tran_item;
                if (item.ID == TransID)
                {
                    return item.TRANS;
                }
            }
            return null;
        }

        public override int UpdateDataSet(string strSql, DataSet ds)
        {
            int nRow=0;
            if (m_conn == null) return 0;
            if (m_conn.State != ConnectionState.Open) return 0;
            SqlDataAdapter da = new SqlDataAdapter(strSql, m_conn);
            // The builder derives INSERT, UPDATE and DELETE commands from the select in strSql,
            // which needs a primary key or unique column in its result; keeping the builder in a
            // local is enough because it stays attached to the adapter.
            SqlCommandBuilder mybuilder =new SqlCommandBuilder (da);
            // Update(DataSet) writes back the changed rows of the table named "Table" and returns
            // how many were updated; exceptions from this overload are not caught.
            nRow = da.Update(ds);
            return nRow;
        }
        public override int UpdateDataSet(string strSql, DataSet ds, int TransID)
        {
            int nRow=0;
            if (m_conn == null) return 0;
            if (m_conn.State != ConnectionState.Open) return 0;
            SqlDataAdapter da = new SqlDataAdapter(strSql, m_conn);
            try
            {
                SqlTransaction myTran = GetTransaction(TransID);
                if (myTran != null)
                    da.SelectCommand.Transaction = myTran;
                SqlCommandBuilder mybuilder =new SqlCommandBuilder (da);
                nRow = da.Update(ds);
            }
            catch (System.Exception ex)
            {
                nRow=0;
                m_strLastError = ex.ToString();
            }
            return nRow;
        }







        private SqlCommand NewCommand(string SQL, int TransID, object[] values)
        {
            SqlCommand cmd = new SqlCommand(SQL, m_conn);
            cmd.Transaction = GetTransaction(TransID);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        public override DataSet GetDataSet(string SQLStatement, int TransID, params object[] values)
        {
            DataSet dsReturn = new DataSet();
            try
            {
                // The adapter takes the prepared command as its select command, so the parameters
                // and transaction carry through the fill.
                new SqlDataAdapter(NewCommand(SQLStatement, TransID, values)).Fill(dsReturn);
            }
            catch (System.Exception ex)
            {
                m_strLastError = ex.ToString();
                // Unlike the other GetDataSet overloads, the DataSet is not disposed before null
                // is returned.
                dsReturn = null;
            }
            return dsReturn;
        }

        public override int ExecuteNonquery(string SQL, int TransID, params object[] values)
        {
            try
            {
                return NewCommand(SQL, TransID, values).ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                m_strLastError = ex.ToString();
                return -1;
            }
        }

        public override int GetRecordCount(string SQL, int TransID, params object[] values)
        {
            try
            {
                // Unlike the other GetRecordCount overloads, there is no guard on the connection
                // state; a missing or closed connection shows up as an exception, recorded and
                // turned into 0.
                return Convert.ToInt32(NewCommand(SQL, TransID, values).ExecuteScalar());
            }
            catch (System.Exception ex)
            {
                m_strLastError = ex.ToString();
                return 0;
            }
        }

        /// <summary>
        /// Set by Open and cleared by Close; every query in MsSql runs on this connection.
        /// </summary>
        private SqlConnection m_conn = null;
        private string m_ConnectionString = "";
        private string m_strLastError = "";

        /// <summary>
        /// Holds Tran_item entries for transactions that are begun but not yet committed or rolled
        /// back.
        /// </summary>
        private System.Collections.ArrayList transList = new ArrayList();
        private static int m_TransId =1;
        /// <summary>
        /// Pairs a transaction ID from TransBegin with its SqlTransaction; TRANS is cleared once
        /// the transaction ends.
        /// </summary>
        private class Tran_item
        {
            private int m_ID;
            private SqlTransaction m_Tran;
            public int ID
            {
                set { m_ID = value; }
                get { return m_ID; }
            }
            public SqlTransaction TRANS
            {
                set { m_Tran = value; }
                get { return m_Tran; }
            }
        }
    }
    /// <summary>
    /// Shares the IDataBase interface with MsSql, but its members return fixed values.
    /// </summary>
    public class Oracle : IDataBase
    {
        public override string GetLastError()
        {
            return ("");
        }
        public override string GetDatabaseType()
        {
            return ("Oracle Data Access Object.");
        }
        public override int LogonSystem(string loginID, string strPassword)
        {
            OracleCommand cmd = new OracleCommand("select count(*) from ADMI03 where MD001=@loginID and MD003=@loginPwd");
            cmd.Parameters.Add(new OracleParameter("@loginID", OracleType.VarChar, 32));
            cmd.Parameters["@loginID"].Value = loginID;
            cmd.Parameters.Add(new OracleParameter("@loginPwd", OracleType.VarChar, 64));
            cmd.Parameters["@loginPwd"].Value = strPassword;
            // The count command is passed to this class's ExecuteNonquery(IDbCommand), which
            // returns -1 without running it.
            return ExecuteNonquery(cmd);
        }
        public override int ExecuteNonquery(IDbCommand cmd)
        {
            return -1;
        }


        private string m_ConnectionString = "";


        public override bool Open(string strConnectionString)
        {
            bool bReturn = true;
            return bReturn;
        }
        public override bool Close()
        {
            bool bReturn = true;
            return bReturn;
        }



        public override DataSet GetDataSet(string SqlStatement, int TransID)
        {
            return null;
        }
        public override DataSet GetDataSet(string SqlStatement)
        {
            return null;
        }
        public override IDataReader GetDataReader(string SQLStatement, int TransID)
        {
            return null;
        }
        public override IDataReader GetDataReader(string SQLStatement)
        {
            return null;
        }
        public override IDbConnection GetConnection()
        {
            // Each call builds a new OracleConnection that has not been opened; the caller owns
            // and must open and dispose it.
            return new OracleConnection(m_ConnectionString);
        }
        public override int ExecuteNonquery(string SQL)
        {
            return 0;
        }
        public override int ExecuteNonquery(string SQL, int TransID)
        {
            return 0;
        }



        public DataSet GetDataSet2(string SQLStatement, string strBindTableName)
        {
            return null;
        }
        public override DataSet GetDataSet(string SqlStatement, int TransID, params object[] values)
        {
            return null;
        }
        public override int ExecuteNonquery(string SQL, int TransID, params object[] values)
        {
            return 0;
        }
        public override int GetRecordCount(string SQL, int TransID, params object[] values)
        {
            return 0;
        }



        public override int GetRecordCount(string SQL, int TransID)
        {
            return 0;
        }
        public override int GetRecordCount(string SQL)
        {
            return 0;
        }

        public override int TransBegin()
        {
            // Always returns 0 and keeps no transaction list, so the commit and rollback methods
            // below have nothing to look up.
            int nReturn = 0;
            return nReturn;
        }
        public override void TransCommit(int TransID)
        {
        }
        public override void TransRollback(int TransID)
        {
        }

       
        public override int UpdateDataSet(string strSql, DataSet ds)
        {
            int nRow = 0;
           
            return nRow;
        }
        public override int UpdateDataSet(string strSql, DataSet ds, int TransID)
        {
            int nRow = 0;
        
            return nRow;
        }
    }
}
