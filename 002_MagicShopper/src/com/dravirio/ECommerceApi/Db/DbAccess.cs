/*
 * Runs single SQL Server commands: a caller first builds a command with setSqlCommand or
 * setParams, which also create a fresh connection from the stored connection string, then calls
 * one execute method. Each public execute method opens the connection and runs the command, with
 * scalars and non-queries inside a transaction. In its finally block it disposes and nulls the
 * command, connection, transaction, adapter and dataset. Because of that cleanup, every execute
 * needs its own preceding set call; without one, it returns null or an empty Hashtable. Failures
 * are logged and rethrown as ECommDbException carrying the command text.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;

namespace com.dravirio.ECommerceApi.Db
{
	public class DbAccess
	{
		private SqlConnection _cnn;
		private SqlCommand _sqlCmd;
		private SqlDataAdapter _sqlDataAdapter;
		private SqlParameter[] _param;
		private SqlTransaction _sqlTransaction;
		private string _connectString;
		private DataSet _ds;
		//returned dataset
		
		public DbAccess(string conString)
		{
			_connectString = conString;
		}
		
		public SqlCommand SqlCmd
		{
			get
			{
				return _sqlCmd;
			}
			set
			{
				_sqlCmd = value;
			}
		}

		public SqlConnection Cnn
		{
			get
			{
				return _cnn;
			}
		}

		public void setSqlCommand(string str)
		{
			// A new connection is made for each command, since disposeAll closes and nulls the
			// previous one after every execute.
			_cnn = new SqlConnection(_connectString);
			_sqlCmd = new SqlCommand(str);
			_sqlCmd.Connection = _cnn;
		}

		public void setParams(SqlCommand cmd, params string[] values)
		{
			_cnn = new SqlConnection(_connectString);
			_param = new SqlParameter[values.Length];
			
			_sqlCmd = cmd;
			_sqlCmd.Connection = _cnn;

			for (int i=0; i<values.Length; i++)
			{
				SqlParameter _parameter = new SqlParameter();
				// Parameters are named by position, so the SQL must refer to values[0] as @0,
				// values[1] as @1 and so on.
				_parameter.ParameterName = "@" + i;
				
				//replace with DbNull.Value
				if (values[i].Equals(ECommConstant.DBNULL) || values[i].Equals(ECommConstant.UNDEFINED_DATETIME.ToString()) || values[i].Equals(ECommConstant.UNDEFINED_INT.ToString())
					|| values[i].Equals(ECommConstant.UNDEFINED_FLOAT.ToString()) || values[i].Equals(ECommConstant.UNDEFINED_STRING))
				{
					// Any value equal to one of the undefined sentinels, compared as strings, is
					// sent as SQL NULL; every other value is sent as a string.
					_parameter.Value = DBNull.Value;
				}
				else
				{
					_parameter.Value = values[i];
				}

				_param[i] = _parameter;
				cmd.Parameters.Add(_param[i]);
			}
		}

		public object executeScalar()
		{
			if (_sqlCmd != null)
			{
				try
				{
					_cnn.Open();
					_sqlTransaction = this._cnn.BeginTransaction();
					_sqlCmd.Transaction = _sqlTransaction;
					object _rt = (object)_sqlCmd.ExecuteScalar();
					_sqlTransaction.Commit();
					return _rt;
				}
				catch (Exception ex)
				{
					SingletonFactory.Logger.Fatal("Error executing SQL statement", ex);
					
					if (_sqlTransaction != null)
					{
						_sqlTransaction.Rollback();
					}
					//Rethrow exception + some more info
					throw new ECommException.ECommDbException("Sql Command was : " + _sqlCmd.CommandText + 
						" original error :" , ex) ;
				}
				finally
				{
					disposeAll();
				}
			}
			// Reached only when no command was set, so no connection is opened.
			return null;
		}

		/// <summary>
		/// Only for the case of transaction
		/// </summary>
		/// <param name="sqlStr"></param>
		private object executeScalar(string sqlStr)
		{
			if (_sqlCmd != null)
			{
				// Reuses the open command and transaction from executeNonQuery and overwrites its
				// CommandText, so both statements run on one connection in one transaction.
				_sqlCmd.CommandText = sqlStr;
				_sqlCmd.Transaction = this._sqlTransaction;
				object _rt = (object)_sqlCmd.ExecuteScalar();
				return _rt;
			}
			disposeAll();
			return null;

		}

		/// <summary>
		/// Return Hashtable {affectedRow:_, identity:_}
		/// Note that this method runs a transaction for two sql statements
		/// </summary>
		public Hashtable executeNonQuery()
		{
			int _rows = -1;
			Hashtable _rt = new Hashtable();

			if (_sqlCmd != null)
			{
				try
				{
					_cnn.Open();
					this._sqlTransaction = _cnn.BeginTransaction();
					_sqlCmd.Transaction = _sqlTransaction;
					_rows = _sqlCmd.ExecuteNonQuery();
					_rt.Add("affectedRow", _rows);
					
					//Get identity
					object _obj = executeScalar(ECommConstant.IDENTITY_GET);
					if (!(_obj is DBNull))
					{
						// The identity query's result is unboxed as decimal before converting; any
						// other type throws InvalidCastException, which is handled below.
						_rt.Add(ECommConstant.IDENTITY, Convert.ToInt32((decimal)_obj));
					}
					_sqlTransaction.Commit();
				}
				catch (InvalidCastException cse)
				{
					// The non-query has already run, so it is committed anyway and the caller gets
					// null instead of a Hashtable.
					_sqlTransaction.Commit();
					SingletonFactory.Logger.Warn("Casting exception, possibly identity not generated", cse);
					return null;
				}
				catch (Exception ex)
				{
					if (_sqlTransaction != null)
					{
						_sqlTransaction.Rollback();
					}
					SingletonFactory.Logger.Fatal("Error Occured during database insert", ex);

					//Rethrow exception
					throw new ECommException.ECommDbException("Sql Command was : " + _sqlCmd.CommandText + 
						" original error :", ex);
				}
				finally
				{
					disposeAll();
				}
			}
			return _rt;
		}

		public DataSet executeQueryDataset(string datasetName, string tableName)
		{
			if (_sqlCmd != null)
			{
				try
				{
					_cnn.Open();
					this._sqlDataAdapter = new SqlDataAdapter(_sqlCmd);
					this._ds = new DataSet(datasetName);

					if (this._ds.Tables[tableName] != null)
						this._ds.Tables[tableName].Clear();

					this._sqlDataAdapter.Fill(this._ds, tableName);
					
					// A copy is returned because disposeAll in the finally block disposes the
					// filled _ds.
					DataSet _rtDs = this._ds.Copy();

					return _rtDs;
				}
				catch(Exception ex)
				{
					SingletonFactory.Logger.Fatal("Error Occured during database select", ex);

					throw new ECommException.ECommDbException("Sql Command was : " + _sqlCmd.CommandText + 
						" original error :" , ex);
				}
				finally
				{
					disposeAll();
				}
			}
			return null;
		}

		/// <summary>
		/// Resets every field to null, so the instance can be used again only after another
		/// setSqlCommand or setParams call.
		/// </summary>
		private void disposeAll()
		{
			if (_ds != null)
			{
				_ds.Dispose();
				_ds = null;
			}

			if (_sqlTransaction != null)
			{
				_sqlTransaction.Dispose();
				_sqlTransaction = null;
			}
			
			if (_sqlDataAdapter != null)
			{
				_sqlDataAdapter.Dispose();
				_sqlDataAdapter = null;
			}
			
			if (_sqlCmd != null)
			{
				_sqlCmd.Dispose();
				_sqlCmd = null;
			}

			if (_cnn!=null)
			{
				_cnn.Close();
				_cnn.Dispose();
				_cnn = null;
			}
		}
	}
}
