/*
 * Maps Admin objects to and from the database for create, update, delete, search and lookup by id.
 * Each write or read fetches its SQL text by key from the shared DbXmlSqlAccess. It then binds
 * string values on a new SqlCommand through the handler's single DbAccess and executes it, so
 * setParams must come right before each execute call. Delete and lookup adjust the query text for
 * the number of ids before binding them. Lookup rebuilds Admin and Address objects column by
 * column from the returned DataSet, while find passes the search to FindEvaluator.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Transaction;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Xml;

namespace com.dravirio.ECommerceApi.DbHandler
{
	/// <summary>
	/// class responsible for admin db accesses
	/// </summary>
	public class AdminDbHandler : AbstractDbHandler
	{	
		private DbXmlSqlAccess _xmlSqlAccess;
		/// <summary>
		/// One DbAccess per handler, built from the configured connection string; every method
		/// reuses it, so the parameters set on it are the ones the following execute call runs
		/// with.
		/// </summary>
		private DbAccess _dbAccess;
		private string _path = ECommConstant.XMLDB_PATH;
		public AdminDbHandler()
		{
			
			// The query store comes from SingletonFactory, so all handlers read the same keyed SQL
			// texts.
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
		}
		#region IDbHandler Members

		public AbstractPrimaryObject create(AbstractPrimaryObject obj)
		{
			string sqlStr = _xmlSqlAccess.queryWriteGet("ADMIN_CREATE");
			Admin adm = (Admin) obj;	
			// Values are bound as strings in this fixed order, which the ADMIN_CREATE text has to
			// follow. The nested Address fields are flattened in place, so a null adminAddress
			// throws here.
			_dbAccess.setParams(new SqlCommand(sqlStr),new String[]{
														   adm.adminFn
														   ,adm.adminLn
														   ,adm.adminAddress.address1
														   ,adm.adminAddress.address2
														   ,adm.adminAddress.city
														   ,adm.adminAddress.state
														   ,adm.adminAddress.zip
														   ,adm.adminAddress.province
														   ,adm.adminAddress.country
														   ,adm.adminPhoneM
														   ,adm.adminPhoneE
														   ,adm.adminFax
														   ,adm.adminEmail
														   ,adm.adminUserName
														   ,adm.password
														   ,adm.adminSecretQuestion
														   ,adm.adminSecretAnswer
														   ,adm.DateDeleted.ToString()
														   ,adm.DateSuspended.ToString()
													   });
			Hashtable table = _dbAccess.executeNonQuery();
			// The new row's identity is read from the result table under the IDENTITY key and
			// written back onto the object; if that key is absent, the unboxing cast throws.
			adm.id =  (int) table[ECommConstant.IDENTITY];
			return adm;
		}


		public void delete(int[] id)
		{
			string sqlStr = _xmlSqlAccess.queryWriteGet("ADMIN_DELETE");
			// The query text is adjusted for id.Length values, and the ids are then bound as
			// strings in array order.
			sqlStr = SqlProcessor.INSqlGenerate(sqlStr,id.Length,true);
			_dbAccess.setParams(new SqlCommand(sqlStr),ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		public AbstractPrimaryObject[] update(AbstractPrimaryObject[] obj)
		{
			string sqlStr = _xmlSqlAccess.queryWriteGet("ADMIN_UPDATE");

			Admin[] retObj = new Admin[obj.Length];
			for(int i=0;i < retObj.Length; i++)
			{
				Admin adm = (Admin) obj[i];
				// One command is built and run per admin, one after another. Unlike create,
				// DateDeleted is not sent, and id is bound last.
				_dbAccess.setParams(new SqlCommand(sqlStr),new String[]{
																		   adm.adminFn
																		   ,adm.adminLn
																		   ,adm.adminAddress.address1
																		   ,adm.adminAddress.address2
																		   ,adm.adminAddress.city
																		   ,adm.adminAddress.state
																		   ,adm.adminAddress.zip
																		   ,adm.adminAddress.province
																		   ,adm.adminAddress.country
																		   ,adm.adminPhoneM
																		   ,adm.adminPhoneE
																		   ,adm.adminFax
																		   ,adm.adminEmail
																		   ,adm.adminUserName
																		   ,adm.password
																		   ,adm.adminSecretQuestion
																		   ,adm.adminSecretAnswer																		   
																		   ,adm.DateSuspended.ToString()
																		   ,adm.id.ToString()
																	   });
				_dbAccess.executeNonQuery();
				// The caller's own instances are returned in input order; nothing is read back
				// from the database.
				retObj[i] = (Admin) obj[i];
			}
			return retObj;		
	
		}

		public FindResultBuilder find(string text, bool findDeleted)
		{
			// Maps each type constant to the single column searched for that type: adminId for
			// integers and adminEmail for strings.
			Hashtable types = new Hashtable();
			types.Add(ECommConstant.INT_TYPE,"adminId");
			types.Add(ECommConstant.STRING_TYPE,"adminEmail");
			// FindEvaluator receives the column list, the "admin" table name, the type map, the
			// search text, and whether deleted rows count.
			FindEvaluator fe = new FindEvaluator(new string[] {"adminId","adminEmail"},"admin",types,text,findDeleted);
			return fe.find();
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string sqlStr = _xmlSqlAccess.queryReadGet("ADMIN_LOOKUP");
			sqlStr = SqlProcessor.INSqlGenerate(sqlStr,ids.Length,true);
			_dbAccess.setParams(new SqlCommand(sqlStr),ArrayUtils.convertToStringArray(ids));
			
			// Rows are read from the "admin" table of the returned DataSet, the same name passed
			// as the second argument here.
			DataSet ds = _dbAccess.executeQueryDataset("Admin","admin");
			// The array is sized to the row count, so the counter i fills it exactly in row order;
			// no rows gives an empty array.
			Admin[] admins = new Admin[ds.Tables["admin"].Rows.Count];

			int i=0;
			foreach (DataRow row in ds.Tables["admin"].Rows)
			{
				int id = DBUtil.intConvert(row,"adminId");
				string adminFn = DBUtil.stringConvert(row,"adminFN");
				string adminLn = DBUtil.stringConvert(row,"adminLN");
				string address1 = DBUtil.stringConvert(row,"adminAdd1");
				string address2 = DBUtil.stringConvert(row,"adminAdd2");
				string city = DBUtil.stringConvert(row,"adminCity");
				string state = DBUtil.stringConvert(row,"adminState");
				string zip = DBUtil.stringConvert(row,"adminZip");
				string province = DBUtil.stringConvert(row,"adminProvince");
				string country = DBUtil.stringConvert(row,"adminCountry");
				string adminPhoneM = DBUtil.stringConvert(row,"adminPhoneM");
				string adminPhoneE = DBUtil.stringConvert(row,"adminPhoneE");
				string adminFax = DBUtil.stringConvert(row,"adminFax");
				string adminEmail = DBUtil.stringConvert(row,"adminEmail");
				string adminUserName = DBUtil.stringConvert(row,"adminUserName");
				string password = DBUtil.stringConvert(row,"adminPassword");
				string secretQuestion = DBUtil.stringConvert(row,"adminSecretQuestion");
				string secretAnswer = DBUtil.stringConvert(row,"adminSecretAnswer");

				// Each of the three date columns goes through DBUtil.dateTimeConvert and is passed
				// to the Admin constructor.
				DateTime dateCreated = DBUtil.dateTimeConvert(row,"dateCreated");
				DateTime dateSuspended = DBUtil.dateTimeConvert(row,"dateSuspended");
				DateTime  dateDeleted = DBUtil.dateTimeConvert(row,"dateDeleted");

				Address address = new Address(address1,
					address2,
					city,
					state,
					zip,
					province,
					country);
				// The arguments are positional and mostly strings, so swapping two of them still
				// compiles but stores values in the wrong fields.
				Admin admin = new Admin(id,adminFn,adminLn,address,adminPhoneM,adminPhoneE,adminFax
					,adminEmail,adminUserName,password,secretQuestion,secretAnswer,dateCreated,dateSuspended,dateDeleted);
				admins[i++] = admin;
			}
	
			return admins;
		}

		#endregion
	}
}
