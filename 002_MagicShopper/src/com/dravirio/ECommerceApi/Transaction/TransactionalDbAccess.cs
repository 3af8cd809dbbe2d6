/*
 * Runs SQL against the connection and transaction kept by the TransactionManager from
 * SingletonFactory. A caller first prepares the stored command with setSqlCommand or setParams,
 * then runs it with one of the execute methods, which all act on that same _sqlCmd. When a scalar,
 * non-query or dataset call fails, the shared transaction is rolled back, the error is logged, and
 * ECommDbException is thrown with the command text.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Data;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Xml;
using com.dravirio.ECommerceApi.ECommException;

namespace com.dravirio.ECommerceApi.Transaction
{
	public class TransactionalDbAccess
	{
		private SqlCommand _sqlCmd = null;
		private SqlDataAdapter _sqlDataAdapter = null;
		private SqlParameter[] _param = null;
		private string _connectString;
		private DataSet _ds;
		private TransactionManager _tm;

		public TransactionalDbAccess(string conString)
		{
			_connectString = conString;
			_tm = SingletonFactory.TransactionManager;
		}

		#region Properties
		public SqlCommand SqlCmd
		{
			get{ return _sqlCmd; }
			
			set{ _sqlCmd = value; }
		}

		public TransactionManager tm
		{
			get { return _tm; }
			set { _tm = value; }
		}
		#endregion

		public void setSqlCommand(string str)
		{
			SqlConnection tmpConn = tm.getSqlConnectionObj();
			_sqlCmd = new SqlCommand(str);
			_sqlCmd.Connection = tmpConn;
		}

		public void setParams(SqlCommand cmd, string[] values)
		{
			SqlConnection tmpConn = tm.getSqlConnectionObj();
			// Parameters are named by position (@0, @1 and so on), so the SQL text must use those
			// names; values {"a","b"} give @0=a and @1=b.
			_param = new SqlParameter[values.Length];
			_sqlCmd = cmd;
			_sqlCmd.Connection = tmpConn;

			for (int i=0;i < values.Length ;i++)
			{
				SqlParameter param = new SqlParameter();
				param.ParameterName = "@" + i;
								
				// Any value equal to DBNULL, or to the string form of an UNDEFINED sentinel, is
				// sent as DBNull, so callers mark missing values with those constants; a null
				// entry throws here.
				if (values[i].Equals(ECommConstant.DBNULL) || values[i].Equals(ECommConstant.UNDEFINED_DATETIME.ToString())
					|| values[i].Equals(ECommConstant.UNDEFINED_INT.ToString()) || values[i].Equals(ECommConstant.UNDEFINED_FLOAT.ToString())
					|| values[i].Equals(ECommConstant.UNDEFINED_STRING))
				{
					param.Value = System.DBNull.Value;			
				}
				else
				{
					param.Value = values[i];
				}
				_param[i] = param;
				cmd.Parameters.Add(_param[i]);
			}
		}

		public SqlDataReader executeReader()
		{
			if (_sqlCmd != null)
			{
				return _sqlCmd.ExecuteReader();
			}
			return null;
		}

		public object executeScalar(int transactionId)
		{
			if (_sqlCmd != null)
			{
				try
				{
					_sqlCmd.Transaction=tm.getSqlTransactionObj();
					object result = _sqlCmd.ExecuteScalar();
					return result;
				}
				catch (System.Exception e)
				{
					SingletonFactory.Logger.Fatal("Error executing SQL statement", e);
					tm.rollbackTransaction();
					throw new ECommDbException("Error executing SQL statement: " +
						_sqlCmd.CommandText, e); 
				}
			}
			return null;
		}

		/// <summary>
		/// Reuses _sqlCmd and replaces its text with the SQL that DbXmlSqlAccess returns for the
		/// key, so after executeNonQuery the stored command holds that lookup instead of the
		/// caller's statement.
		/// </summary>
		private object executeScalar(string sqlStr)
		{
			if (_sqlCmd != null)
			{
				SqlConnection tmpConn  = tm.getSqlConnectionObj();
				_sqlCmd.Connection = tmpConn;
				
				DbXmlSqlAccess access = SingletonFactory.DbXmlSqlAccess;
				_sqlCmd.CommandText = access.queryReadGet(sqlStr);
				_sqlCmd.Transaction=tm.getSqlTransactionObj();
				return _sqlCmd.ExecuteScalar();
			}
			return null;
		}

		//Returns the number of rows affected and identity (if applicable) in a hashtable
		public Hashtable executeNonQuery(int transactionId)
		{
			// With no prepared command, the method returns an empty Hashtable.
			int affectedRow = -1;
			Hashtable ht = new Hashtable();

			if (_sqlCmd != null)
			{
				try
				{
					SqlConnection tmpConn  = tm.getSqlConnectionObj();
					_sqlCmd.Connection = tmpConn;
					_sqlCmd.Transaction=tm.getSqlTransactionObj();
					affectedRow = _sqlCmd.ExecuteNonQuery();

					//note: this implementation assumes that the user will not pass in a insert query outside 
					//      the normal application. Therefore after every call to this method, a identity 
					//		will be generated and part of the hashtable returned.
					ht.Add("affectedRow", affectedRow);
					// Fetches the identity through the IDENTITY_GET query on the same connection
					// and transaction; a decimal result such as 42 is stored as int 42 under
					// ECommConstant.IDENTITY.
					object value = executeScalar("IDENTITY_GET");
					if (value!=null) 
					{
						ht.Add(ECommConstant.IDENTITY, Convert.ToInt32((decimal)value));
					}
				}
				catch (System.InvalidCastException cce)
				{
					// A non-decimal identity result, such as DBNull when nothing was generated,
					// ends up here: it is logged and null is returned without a rollback.
					SingletonFactory.Logger.Fatal("Casting exception, possibly identity not generated", cce);
					return null;
				}
				catch (System.Exception e)
				{
					tm.rollbackTransaction();
					SingletonFactory.Logger.Fatal("Error Occured during database insert", e);
					throw new ECommDbException("Error happened during database insert" + 
						_sqlCmd.CommandText, e);
				}
			}
			return ht;
		}

		public DataSet executeQueryDataset(string datasetName, string tableName)
		{
			if (_sqlCmd != null)
			{
				try
				{
					SqlConnection tmpConn = tm.getSqlConnectionObj();
					_sqlCmd.Connection = tmpConn;
					_sqlCmd.Transaction=tm.getSqlTransactionObj();
					_sqlDataAdapter = new SqlDataAdapter(_sqlCmd);
					_ds = new DataSet(datasetName);
					if (_ds.Tables[tableName] != null)
						_ds.Tables[tableName].Clear();

					_sqlDataAdapter.Fill(_ds, tableName);
					return _ds;
				}
				catch (System.Exception e)
				{
					tm.rollbackTransaction();
					SingletonFactory.Logger.Fatal("Error Occured during database select", e);
					throw new ECommDbException("Error occured during database select:"+_sqlCmd.CommandText,e);
				}
			}

			// With no prepared command, this returns the DataSet from the previous successful
			// call, or null if there has been none.
			return _ds;
		}
	}
}
