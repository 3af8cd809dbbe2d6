/*
 * Keeps one SQL Server connection and at most one transaction per ASP.NET session, keyed by the
 * session ID in two synchronized static hashtables. The expected order is beginTransaction, then
 * work through getSqlConnectionObj and getSqlTransactionObj, then commitTransaction or
 * rollbackTransaction. Commit and rollback then close, dispose and remove both entries.
 * startTransaction only records an unopened connection and never adds a transaction, so commit and
 * rollback throw for it. Every method reads HttpContext.Current.Session, so each needs a request
 * with session state.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Collections;
using com.dravirio.ECommerceApi.Config.Reader;
using com.dravirio.ECommerceApi.ECommException;

namespace com.dravirio.ECommerceApi.Transaction
{
    public class TransactionManager
    {
        private static Hashtable _connectionObjTable;
        private static Hashtable _transactionObjTable;
        public TransactionManager()
        {
            // Each construction replaces both static tables with empty ones, dropping any
            // connections recorded so far. SingletonFactory builds one instance on first use.
            _connectionObjTable = Hashtable.Synchronized(new Hashtable());
            _transactionObjTable= Hashtable.Synchronized(new Hashtable());

        }
        public static Hashtable connectionObjTable
        {
            get
            {
                return _connectionObjTable;
            }
            set
            {
                _connectionObjTable = value;
            }
        }

        public static Hashtable transactionObjTable
        {
            get
            {
                return _transactionObjTable;
            }
            set
            {
                _transactionObjTable = value;
            }
        }

        /*
         * This method is used in read only.
         * No need for transaction and also no need to commit or rollback :)
         */
        public void startTransaction()
        {
            ConfigReader _configReader = new ConfigReader();
            string tmpConnStr = _configReader.dbStrGet();
            // A session keeps one read-only connection; a later start reuses it.
            if (getSqlConnectionObj() == null)
                connectionObjTable.Add(HttpContext.Current.Session.SessionID, new SqlConnection(tmpConnStr));
        }

        public SqlConnection getSqlConnectionObj()
        {
            string tmpSessionId = HttpContext.Current.Session.SessionID;
            // Returns null when the session has no entry, because the Hashtable indexer yields
            // null for a missing key instead of throwing.
            if (_connectionObjTable[tmpSessionId] != null)
            {
                return (SqlConnection)_connectionObjTable[tmpSessionId];
            }
            return null;
        }

        public SqlTransaction getSqlTransactionObj()
        {
            string tmpSessionId = HttpContext.Current.Session.SessionID;
            if (_transactionObjTable[tmpSessionId] != null)
            {
                return (SqlTransaction)_transactionObjTable[tmpSessionId];
            }
            return null;
        }

        /*
         * This is the main function that returns a sql transaction object
         */
        public void beginTransaction()
        {
            // Hashtable.Add throws ArgumentException if the session ID is already a key. A session
            // still holding a connection from startTransaction or an unfinished beginTransaction
            // therefore fails here, before the try block.
            ConfigReader _configReader = new ConfigReader();
            string tmpConnStr = _configReader.dbStrGet();
            // The connection is added before the null check below; if opening it or beginning the
            // transaction throws, it is closed and removed again.
            connectionObjTable.Add(HttpContext.Current.Session.SessionID, new SqlConnection(tmpConnStr));

            if(getSqlTransactionObj() == null)
            {
                try
                {
                    getSqlConnectionObj().Open();
                    transactionObjTable.Add(HttpContext.Current.Session.SessionID,
                                            getSqlConnectionObj().BeginTransaction());
                }
                catch
                {
                    // The cleanup leaves the session with no entries, so it can begin again; the
                    // original exception is then rethrown unchanged.
                    endTransaction();
                    throw;
                }
               
            }
            else
            {
                throw new ECommDbException("Transaction Id does not exist");
            }
        }

        private void endTransaction()
        {
            // Does nothing when the session has no connection. Afterwards the session has no entry
            // in either table, so beginTransaction can add new ones.
            if (getSqlConnectionObj() != null)
            {
                getSqlConnectionObj().Close();
                getSqlConnectionObj().Dispose();
                connectionObjTable.Remove(HttpContext.Current.Session.SessionID);
                transactionObjTable.Remove(HttpContext.Current.Session.SessionID);
            }
        }


        public void commitTransaction()
        {
            if(getSqlTransactionObj() != null)
            {
                // Commit runs before the cleanup. If Commit throws, endTransaction is skipped and
                // both entries stay in the tables.
                getSqlTransactionObj().Commit();
                endTransaction();
            }
            else
            {
                throw new ECommDbException("Transaction Id does not exist");
            }
        }
        public void rollbackTransaction()
        {
            if(getSqlTransactionObj() != null)
            {
                getSqlTransactionObj().Rollback();
                endTransaction();
            }
            else
            {
                throw new ECommDbException("Transaction Id does not exist");
            }
        }
    }
}
