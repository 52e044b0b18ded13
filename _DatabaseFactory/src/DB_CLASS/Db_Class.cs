/*
 * Wraps one OleDbConnection to a SQL Server database through the SQLOLEDB provider. Db_Conn builds
 * the connection string, opens the connection and keeps it in Conn, and the other methods run
 * their commands on that same Conn. Db_CreateReader and Db_AdoExc show the exception text in a
 * Win32 message box and return null. Db_CommandReader and Db_ExecuteNonquery fail quietly with
 * null or false, and close ends the shared connection.
 */
using System;
using System.Runtime.InteropServices;
using System.Data.OleDb;

namespace _DatabaseFactory.DB_CLASS
{
	public class Db_Class
	{
		string ServerName;
		string UserID;
		string Password;
		string Db_Name;
		string errInfo;

		/// <summary>
		/// Win32 MessageBox from user32.dll, which the reader methods call with the full exception
		/// text.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int MessageBox(int hWnd,         // handle to owner window
			string text,  // text in message box
			string caption,    // message box title
			uint type);        // message box style

		private OleDbConnection Conn = null;

		public Db_Class()
		{

		}

		/// <summary>
		/// 连接到Sql server 数据库
		/// </summary>
		/// <param name="strServerName">Sql Server服务器名</param>
		/// <param name="strUserID">用户名</param>
		/// <param name="strPassword">密码</param>
		/// <param name="strDbName">数据库名</param>
		/// <param name="strTimeOut">超时时间</param>
		/// <returns></returns>
		public OleDbConnection Db_Conn(string strServerName, string strUserID, string strPassword,
		   string strDbName, string strTimeOut)
		{
			string strInit;

			// The timeout string goes into Connect Timeout unchanged, so it has to hold a number
			// of seconds.
			strInit = string.Format("Provider=SQLOLEDB;data source={0};uid={1};pwd={2};initial catalog={3};Connect Timeout={4}", strServerName, strUserID, strPassword, strDbName, strTimeOut);

			try
			{
				Conn = new OleDbConnection(strInit);
				Conn.Open();
			}
			catch (OleDbException ex)
			{
				// 显示可能出现的异常信息
				for (int i = 0; i < ex.Errors.Count; i++)
				{
					// Each provider error is appended to errInfo, which is never reset here, so
					// text from earlier failed attempts stays in front.
					errInfo = errInfo + "错误序号：" + i + "\n" + "出错信息：" + ex.Errors[i].Message + "\n" +
					  "出错来源：" + ex.Errors[i].Source + "\n" + "SQL状态：" + ex.Errors[i].SQLState;
				}
				Conn.Close();
				return null;
			}
			// The settings are stored only after Open has succeeded.
			ServerName = strServerName;
			UserID = strUserID;
			Password = strPassword;
			Db_Name = strDbName;

			return Conn;
		}

		public OleDbConnection GetDbConnection()
		{
			return Conn;
		}


		/// <summary>
		/// 返回一个受控密的数据对SQL操作
		/// </summary>
		/// <param name="SQL"></param>
		/// <returns></returns>
		public OleDbDataReader Db_CreateReader(string SQL)
		{
			OleDbDataReader Rs = null;
			try
			{
				OleDbCommand Cmd = new OleDbCommand(SQL, Conn);
				Rs = Cmd.ExecuteReader();
			}
			catch (Exception ex)
			{
				string sCode = ex.ToString();
				MessageBox(0, sCode, "", 1);
				if (Rs != null)
					Rs.Close();
				return null;
			}

			return Rs;
		}


		/// <summary>
		/// 返回数据集对象
		/// </summary>
		/// <param name="Rs"></param>
		/// <param name="SQL"></param>
		/// <returns></returns>
		public OleDbDataReader Db_AdoExc(OleDbDataReader Rs, string SQL)
		{
			// The incoming Rs is only checked against null: null returns null at once, and any
			// other value is overwritten by a new reader for SQL.
			if (Rs == null)
			{
				return null;
			}

			try
			{
				OleDbCommand Cmd = new OleDbCommand(SQL, Conn);
				Rs = Cmd.ExecuteReader();
			}
			catch (Exception ex)
			{
				string sCode = ex.ToString();
				MessageBox(0, sCode, "", 1);
				Rs.Close();
				return null;
			}

			return Rs;
		}

		public OleDbDataReader Db_CommandReader(string SQL)
		{
			OleDbDataReader Rs = null;

			try
			{
				OleDbCommand Cmd = new OleDbCommand(SQL, Conn);
				// SQL is taken as a stored procedure name rather than a statement, and any failure
				// returns null with no message.
				Cmd.CommandType = System.Data.CommandType.StoredProcedure;
				Rs = Cmd.ExecuteReader();
			}
			catch
			{
				return null;
			}

			return Rs;
		}

		/// <summary>
		/// 执行非查询SQL语句
		/// </summary>
		/// <param name="SQL"></param>
		/// <returns></returns>
		public bool Db_ExecuteNonquery(string SQL)
		{
			OleDbCommand cmd = new OleDbCommand(SQL, Conn);

			try
			{
				cmd.ExecuteNonQuery();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 断开与数据库的连接
		/// </summary>
		public void close()
		{
			Conn.Close();
		}
	}

}
