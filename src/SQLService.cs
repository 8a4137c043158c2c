using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Framework.SqlService
{
	/// <summary>
	/// Data access of the forms, through the "UserMgr" entry of App.config's connectionStrings and
	/// the provider that the entry names. The SqlParameters of the callers are handed on to that
	/// provider's parameters by name and value.
	/// </summary>
	public class SQLService
	{
		/// <summary>
		/// Runs each ExeNonQueryByParm in a transaction of its own, committed when it succeeds.
		/// </summary>
		public bool IsTrans = false;

		private DbProviderFactory factory;
		private DbConnection conn;

		public SQLService()
		{
			ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["UserMgr"];
			factory = DbProviderFactories.GetFactory(setting.ProviderName);
			conn = factory.CreateConnection();
			conn.ConnectionString = setting.ConnectionString;
		}

		public static DataTable Query(string sql, string tableName)
		{
			DataTable dt = new SQLService().ExeQueryByParm(CommandType.Text, sql);
			dt.TableName = tableName;
			return dt;
		}

		public SqlParameter[] GetParameter(ArrayList arrList)
		{
			return (SqlParameter[])arrList.ToArray(typeof(SqlParameter));
		}

		public DataTable ExeQueryByParm(CommandType cmdType, string sql, params SqlParameter[] parms)
		{
			DataTable dt = new DataTable();
			using (DbDataAdapter adapter = factory.CreateDataAdapter())
			{
				// Fill opens the connection and closes it again when it found it closed.
				adapter.SelectCommand = CreateCommand(cmdType, sql, parms);
				adapter.Fill(dt);
			}
			return dt;
		}

		public int ExeNonQueryByParm(CommandType cmdType, string sql, params SqlParameter[] parms)
		{
			DbCommand cmd = CreateCommand(cmdType, sql, parms);
			DbTransaction trans = null;
			try
			{
				if (conn.State != ConnectionState.Open)
					conn.Open();
				if (IsTrans)
					cmd.Transaction = trans = conn.BeginTransaction();
				int rows = cmd.ExecuteNonQuery();
				if (trans != null)
					trans.Commit();
				return rows;
			}
			catch
			{
				// The caller's CloseConn is not reached, so nothing may stay open or locked here.
				if (trans != null)
					trans.Rollback();
				CloseConn();
				throw;
			}
		}

		public void CloseConn()
		{
			conn.Close();
		}

		private DbCommand CreateCommand(CommandType cmdType, string sql, SqlParameter[] parms)
		{
			DbCommand cmd = conn.CreateCommand();
			cmd.CommandType = cmdType;
			cmd.CommandText = sql;
			foreach (SqlParameter sqlParm in parms)
			{
				DbParameter parm = cmd.CreateParameter();
				parm.ParameterName = sqlParm.ParameterName;
				parm.Value = sqlParm.Value ?? DBNull.Value;
				cmd.Parameters.Add(parm);
			}
			return cmd;
		}
	}
}
