/*
 * Backs up the listed shop tables into a numbered chain of text files of SQL insert statements and
 * restores the database from that chain. Backup pages through each table by its id column and
 * writes one file per page. Each file starts with a "previous | current" header and
 * identity-insert lines. Restore drops the tables when the table count matches, runs the create
 * queries from an XML file and replays the files in number order. A file is run only when its
 * previous number equals the number of the last file accepted. Constraints from a second XML file
 * are applied last.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.ECommException;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Db;

using System.IO;
using System.Xml;
using EeekSoft.Web;
using com.dravirio.ECommerceWebApi.Util;
using System.Text;

using com.dravirio.ui.error;

using MagicShopper.utility;
using MagicShopper.libraryUtil;


namespace MagicShopper.admin
{
	public class backupDatabase : AdminErrorHandler
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;

		protected System.Web.UI.WebControls.Button backup_btn;
		protected System.Web.UI.WebControls.Button restore_btn;
		protected PopupWin popup;

		#region private variables

		/// <summary>
		/// The three lists are parallel: entry i of _tableNames, _tableIds and _columnDefs
		/// describes the same table, so a table must be added or moved in all three at the same
		/// position. Being static, they are filled once by the static constructor and shared by
		/// every request.
		/// </summary>
		public static ArrayList _tableNames = new ArrayList();
		public static ArrayList _tableIds = new ArrayList();
		/// <summary>
		/// Each column list is placed after the table name in every insert. writeInsertStatement
		/// emits values by column position from SELECT *, so each list must name the columns in the
		/// table's own order.
		/// </summary>
		public static ArrayList _columnDefs = new ArrayList();
		
		#endregion 


		/// <summary>
		/// List order is also file order: backup writes table by table in this order, and
		/// attachData replays the files by number.
		/// </summary>
		static backupDatabase()
		{
			//get tablenames
			backupDatabase._tableNames.Add("shipping"); 
			backupDatabase._tableNames.Add("category");
			backupDatabase._tableNames.Add("subcategory");
			backupDatabase._tableNames.Add("product");
			backupDatabase._tableNames.Add("shopper");
			backupDatabase._tableNames.Add("shopCart");
			backupDatabase._tableNames.Add("orderStatus");
			backupDatabase._tableNames.Add("ordered");
			backupDatabase._tableNames.Add("payment");
			backupDatabase._tableNames.Add("shopCartItem");
			backupDatabase._tableNames.Add("relatedProduct");
			backupDatabase._tableNames.Add("propertyName");
			backupDatabase._tableNames.Add("propertyValue");
			backupDatabase._tableNames.Add("propertyMap");
			backupDatabase._tableNames.Add("hotseller");
			backupDatabase._tableNames.Add("notices");
			backupDatabase._tableNames.Add("tax");
			backupDatabase._tableNames.Add("admin");
            backupDatabase._tableNames.Add("startupInfo");
			



			//for the direct identity key... 
			backupDatabase._tableIds.Add("shipId");
			backupDatabase._tableIds.Add("catId");
			backupDatabase._tableIds.Add("subcatId");
			backupDatabase._tableIds.Add("prodId");
			backupDatabase._tableIds.Add("shopperId");
			backupDatabase._tableIds.Add("shopCartId");
			backupDatabase._tableIds.Add("orderStatusId");
			backupDatabase._tableIds.Add("orderId");
			backupDatabase._tableIds.Add("paymentId");
			backupDatabase._tableIds.Add("shopCartItemId");
			backupDatabase._tableIds.Add("relatedProductId");
			backupDatabase._tableIds.Add("propertyNameId");
			backupDatabase._tableIds.Add("propertyValueId");
			backupDatabase._tableIds.Add("propertyMapId");
			backupDatabase._tableIds.Add("hotId");
			backupDatabase._tableIds.Add("noticeId");
			backupDatabase._tableIds.Add("taxId");
			backupDatabase._tableIds.Add("adminId");
            backupDatabase._tableIds.Add("id");


			//get columnDefinitions for the insert command.... 
			backupDatabase._columnDefs.Add(" (shipId, lowQty, highQty, rate, dateCreated, dateDeleted, dateSuspended ) ");
			backupDatabase._columnDefs.Add(" (catId, catName, catDesc, catImg, dateCreated, dateDeleted, dateSuspended) ");
			backupDatabase._columnDefs.Add(" (subcatId, catId, subcatName, subcatDesc, subcatImg, dateCreated, dateDeleted, dateSuspended) ");
			backupDatabase._columnDefs.Add(" (prodId, catId, subCatId, prodSKU, prodName, prodManu,prodDesc, prodImg, prodPrice, prodSaleStart, prodSaleEnd, prodActive,prodSalePrice,\tship0,ship1,ship2,ship3,dateCreated, dateDeleted,dateSuspended) ");
			backupDatabase._columnDefs.Add(" (shopperId, shopperFN,shopperLN,shopperAdd1,shopperAdd2,shopperCity,shopperState,shopperZip,shopperProvince,shopperCountry,shopperPhoneM,shopperPhoneE,shopperFax,shopperEmail,shopperDateEnter,shopperUserName,shopperPassword,shopperSecretQuestion,shopperSecretAnswer,dateCreated, dateDeleted,dateSuspended) ");
			backupDatabase._columnDefs.Add(" (shopcartId,shopperId,shopCartQty,shopCartSubtotal,shopCartTotal,shopCartShipping,shopCartShipType,shopCartTax, dateCreated, dateDeleted, dateSuspended) ");
			backupDatabase._columnDefs.Add(" (orderstatusId, orderStatusStage, orderStatusDateShipped, orderStatusDateDelivered, shippingCourrierType, orderStatusNotes, orderStatusShippingNumber,courrierWebAddress,dateCreated, dateDeleted,dateSuspended) ");
			backupDatabase._columnDefs.Add(" (orderId, shopperId, shopCartId,orderStatusId, orderpayType,orderpayStatus, orderShipFN, orderShipLN, orderShipAdd1, orderShipAdd2, orderShipCity, orderShipState, orderShipZip, orderShipProvince, orderShipCountry, orderShipPhone, orderShipFax, orderShipEmail, orderBillFN, orderBillLN, orderBillAdd1, orderBillAdd2, orderBillCity, orderBillState, orderBillZip, orderBillProvince, orderBillCountry, orderBillPhone, orderBillFax, orderBillEmail,orderNote, dateCreated, dateDeleted, dateSuspended) ");
			backupDatabase._columnDefs.Add(" (paymentId, orderId, paymentCardType, paymentCardNumber, paymentCardExpiry, paymentCardName, dateCreated, dateDeleted, dateSuspended ) ");
			backupDatabase._columnDefs.Add(" (shopcartItemId, shopcartId, prodId, prodSku, shopcartItemPrice, shopcartItemProductName, shopcartItemQty, dateCreated, dateDeleted, dateSuspended) ");
			backupDatabase._columnDefs.Add(" (relatedProductId, ProductAID, ProductBID, RelationType, dateCreated, dateDeleted, dateSuspended ) ");
			backupDatabase._columnDefs.Add(" (propertyNameId, propertyName, dateCreated, dateDeleted, dateSuspended ) ");
			backupDatabase._columnDefs.Add(" (propertyValueId, propertyNameId, propertyValue, dateCreated, dateDeleted, dateSuspended ) ");
			backupDatabase._columnDefs.Add(" (propertyMapId, prodId, propertyNameId, dateCreated, dateDeleted,\tdateSuspended ) ");
			backupDatabase._columnDefs.Add(" (hotId, prodId, dateCreated, dateDeleted, dateSuspended) ");
			backupDatabase._columnDefs.Add(" (noticeId, noticeName, noticeDesc, dateCreated, dateDeleted, dateSuspended) ");
			backupDatabase._columnDefs.Add(" (taxId, state, rate, dateCreated, dateDeleted, dateSuspended) ");
			backupDatabase._columnDefs.Add(" (adminId, adminFN,adminLN,adminAdd1,adminAdd2,adminCity,adminState,adminZip,adminProvince,adminCountry,adminPhoneM,adminPhoneE,adminFax,adminEmail,adminUserName,adminPassword,adminSecretQuestion,adminSecretAnswer,dateCreated, dateDeleted,dateSuspended) ");
            backupDatabase._columnDefs.Add(" (id, startPageNumber, dateDeleted) ");

		}

		/// <summary>
		/// The session cleanup runs on every load, postbacks included, after the admin check.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			AdminContext.checkIfValidUser( AbstractPrimaryObject.ADMIN_INT, Response, Session,"backupDatabase" );
			SessionManager.sessionGarbageCollect();
		}



		/// <summary>
		/// read all the names of the tables from the database
		/// </summary>
		/// <returns>ArrayList that holds names of tables </returns>
		private ArrayList readTableNamesFromDB()
		{
			int rows=0;
			ArrayList alNames = new ArrayList();
			// Lists every base table in the connected database, views excluded; dropTables
			// compares the count with the backup list.
			string strSql = "select table_name from INFORMATION_SCHEMA.TABLES where "+" table_type='BASE TABLE'";

			DbAccess da = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
			da.setSqlCommand(strSql);

			DataSet dsTables = da.executeQueryDataset("INFORMATION_SCHEMA.TABLES","tables");
			rows = dsTables.Tables[0].Rows.Count;

			
			for(int i=0; i<rows; i++)
			{
				alNames.Add(dsTables.Tables[0].Rows[i][0].ToString());
			}


			return alNames;

		}



        private void writeTablesToFiles(ArrayList names, int numberOfLinesInBackup, string backupDir, string backupFile, string fileExten )
        {
            // backupFileCount numbers the files, while prevNum and currentHighestBackUpIndex form
            // the header pair. File k gets header "k-1 | k", starting at "-1 | 0", which is the
            // chain attachData follows.
            int backupFileCount = 0;
            int prevNum = -1;
            int currentHighestBackUpIndex = 0;
            ArrayList ids = backupDatabase._tableIds;

            for (int i = 0; i < names.Count; i++)
            {
                // iteration is the page number handed to readTable as its offset; it restarts at 0
                // for each table.
                int iteration = 0;
                DataTable dt = this.readTable(iteration, ids[i].ToString(), names[i].ToString()).Tables[names[i].ToString()];
                iteration++;
                // Example with a page length of 100 and 250 rows: pages 0 and 1 come back full and
                // are written in this loop; page 2 returns 50 rows and ends the loop.
                while (dt.Rows.Count >= numberOfLinesInBackup)
                {
                    this.writeInsertStatement(dt, (string)names[i], (string)_columnDefs[i], backupDir, backupFile + backupFileCount++, fileExten, prevNum, currentHighestBackUpIndex);
                    prevNum = prevNum + 1;
                    currentHighestBackUpIndex++;
                    dt = this.readTable(iteration, ids[i].ToString(), names[i].ToString()).Tables[names[i].ToString()];
                    iteration++;
                }
                // A short last page is written once. An empty page writes nothing, so an empty
                // table adds no file, and neither does the empty page read after a table whose
                // size is an exact multiple of the page length.
                if (dt.Rows.Count < numberOfLinesInBackup && dt.Rows.Count != 0)
                {
                    this.writeInsertStatement(dt, (string)names[i], (string)_columnDefs[i], backupDir, backupFile + backupFileCount++, fileExten, prevNum, currentHighestBackUpIndex);

                    prevNum = prevNum + 1;
                    currentHighestBackUpIndex++;
                }
            }
            File.Delete(Server.MapPath(backupDir + backupFile + backupFileCount + fileExten)); // a restore goes on while the next file chains on, so no older file may follow
        }


		/// <summary>
		/// Reads a segment of the db table... 
		/// </summary>
		/// <param name="offset">offset which is the index to next set of data</param>
		/// <param name="id">name of the id column</param>
		/// <param name="tableName">string name of table</param>
		/// <returns>dataset of the block read from the table start at offset going #of DB_BACKUP_FILE_LENGTH</returns>
		private DataSet readTable(int offset, string id, string tableName )
		{
			DbAccess da = new DbAccess(SingletonFactory.ConfigReader.dbStrGet()); 
			

			string str="";
			// The subquery skips the offset times DB_BACKUP_FILE_LENGTH lowest ids, and the outer
			// query takes the next block in id order. With a length of 100, offset 2 returns the
			// rows ranked 201 to 300. At offset 0 the subquery is top 0 and excludes nothing.
			str = "select top " + ECommConstant.DB_BACKUP_FILE_LENGTH + " * from " + tableName + " where " + 
				id + " not in (select top " + ECommConstant.DB_BACKUP_FILE_LENGTH * offset + " " + id + " from "+ 
				tableName + " order by " + id + ") order by " + id;

			da.setSqlCommand( str );
			DataSet dsTables  = da.executeQueryDataset( tableName, tableName );

			return dsTables;

		}


		/// <summary>
		/// write insert statemnets to the backup file with one insert statemnt per line of file
		/// </summary>
		/// <param name="dt">table to process</param>
		/// <param name="tableName">String name of table to process</param>
		/// <param name="columnStr">String with dbTable's column definitions</param>
		/// <param name="backupDirectory">string</param>
		/// <param name="backupFileName">string</param>
		/// <param name="fileExtention">string</param>
		private void writeInsertStatement(DataTable dt, string tableName, string columnStr, string backupDirectory, string backupFileName, string fileExtention, int previous, int current)
		{
			string tableFile = backupFileName + fileExtention;
		     
            System.IO.FileInfo fileInfo = FileUtil.createFile( Server, backupDirectory, tableFile );
            System.IO.StreamWriter sw = fileInfo.AppendText();

            // Header read back by getPreviousFromBackupFile and setPreviousFileNumberInSession:
            // the first number links to the prior file, the second is this file's own number.
            sw.WriteLine(previous + " | " + current);
            // Every file opens with the OFF then ON pair. On restore the ON line is remembered and
            // put in front of each later command of the same file.
            sw.WriteLine("SET IDENTITY_INSERT " + tableName + " OFF");
            sw.WriteLine("SET IDENTITY_INSERT " + tableName + " ON");
			
			

			try
			{
				int numberOfRows = dt.Rows.Count;
				int numberOfColumns = dt.Columns.Count; 

				//loop through rows.... 
				for(int i=0;i<numberOfRows;i++)
				{
					//append tablename and column definitions... 
					StringBuilder sbInsert = new StringBuilder();
					// Values are appended below in column order, matching the list from
					// _columnDefs.
					sbInsert.Append("insert into "+ tableName + columnStr + " values (");

					//append rows contents....
					for(int k=0;k<numberOfColumns;k++)
					{
						//append data + "," to sb 
						if(dt.Rows[i][k] == System.DBNull.Value)
						{
							// DBNull becomes an unquoted null.
							sbInsert.Append("null");
						}
						else if(dt.Rows[i][k].Equals(' '))
						{
							sbInsert.Append(' ');
						}
						else
						{
							// attachData turns literal \r and \n back into line breaks. Each
							// insert must stay on one line, because restore reads one statement
							// per line.
							sbInsert.Append( "'" + SqlProcessor.escapeLineDividers(  SqlProcessor.escape( dt.Rows[i][k].ToString() ) ) + "'" );  
						}

						//appent a comma if not last entry
						if(k < numberOfColumns-1)
						{
							sbInsert.Append(", "); 
						}

					}//forloop for columns within row

					//append closing paren after last column
					sbInsert.Append(" );");

                    // Booleans turn into the strings True and False. These replacements turn the
                    // quoted forms into '1' and '0' anywhere in the statement.
                    sbInsert.Replace("'True'","'1'");
                    sbInsert.Replace("'False'","'0'");

                    sw.WriteLine( sbInsert.ToString() );
                    
				}//forloop for rows 



                // Closing line of the file; on restore it runs after the remembered ON line.
                sw.WriteLine("SET IDENTITY_INSERT " + tableName + " OFF");
                sw.Close();

			}
			catch(System.IO.FileNotFoundException)
			{
			}
			
		}





		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.backup_btn.Click += new System.EventHandler(this.writeTofile_btn_Click);
			this.restore_btn.Click += new System.EventHandler(this.restore_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

         

		private void writeTofile_btn_Click(object sender, System.EventArgs e)
		{
            // The page length passed to readTable and the full-page threshold are both
            // DB_BACKUP_FILE_LENGTH, so a page counts as full only when it returns exactly that
            // many rows.
            this.writeTablesToFiles(backupDatabase._tableNames, ECommConstant.DB_BACKUP_FILE_LENGTH, ECommConstant.BACKUP_DIRECTORY, ECommConstant.BACKUP_FILE, ECommConstant.BACKUP_FILE_EXTENTION);
		}

		private void dropTables( )
		{
			int ddtbn = 0;
			int tbn = 0;
            try{
                ArrayList ddlTableName = this.readTableNamesFromDB();
                ArrayList backupTableName = backupDatabase._tableNames;
                ddtbn = ddlTableName.Count;  //get number of tables in database....
                tbn = backupTableName.Count + 1; //get number of table names in the backup list.... (+1 because of the ddl dbinfo table dbo)
                    
                // Tables are dropped only when the database holds exactly one more base table than
                // the backup list. With any other count nothing is dropped and the restore still
                // goes ahead.
                if( ddtbn == tbn)
                {
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                    // With no resolver, loading the file resolves no external DTDs or entities.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(ECommConstant.DROPSQL);
                    // The text of each /queries/query node runs as one command, in document order.
                    System.Xml.XmlNodeList nodeList = XmlUtil.runXPathSelectMultipleNodes(xmlDoc, "/queries/query");
                    DbAccess da = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
                    for(int i=0;i<nodeList.Count;i++)
                    {
                        System.Xml.XmlNode node = nodeList[i];
                        da.setSqlCommand(node.InnerText);
                        da.executeNonQuery();
                    }
                }
		}
		catch(Exception)
		{
			// Any failure here, including a failure to load the XML, becomes a RestoreException
			// without the original exception attached.
			throw new RestoreException("Problems while dropping tables");
		}
		}


		private void restore_btn_Click(object sender, System.EventArgs e)
		{
			//check to see if database exists.... 
			//if so, drop the existing tables.... 
			if( dbExists() )
			{
				// Dropping happens only when dbExists can query the category table.
				this.dropTables();
			}
			
			this.restore();
            popupUtil.displayPopup(popup,"Restore finished");
		}



		private void restore()
		{
			try
			{
				DbAccess da = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
				xmlDoc.XmlResolver = null;
				// The BACKUPSQL queries run before any data file is replayed.
				xmlDoc.Load(ECommConstant.BACKUPSQL);
				System.Xml.XmlNodeList nodeList = XmlUtil.runXPathSelectMultipleNodes(xmlDoc, "/queries/query");
				for(int i=0;i<nodeList.Count;i++)
				{
					System.Xml.XmlNode node = nodeList[i];
					da.setSqlCommand(node.InnerText);
					da.executeNonQuery();
				}

                this.attachData(ECommConstant.BACKUP_DIRECTORY, ECommConstant.BACKUP_FILE, ECommConstant.BACKUP_FILE_EXTENTION);
                // Constraints are applied only after every data file has been replayed.
                this.setDatabaseConstraints();

			}
			catch (Exception e)
			{
				// Unlike the other handlers, this one keeps the original exception as the inner
				// exception.
				throw new RestoreException("Problems while restoring database.", e );
			}
		}

        private void attachData(string directory, string filename, string fileExten)
        {
            // -1 matches the first number in the header of file 0, so file 0 is the first one
            // accepted.
            Session["PREVIOUS"] = -1;
            DbAccess da = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
            int index = 0;
            string lineToProcess = "";


            // Files are probed by number from 0, and the first missing number ends the loop.
            while (File.Exists(Server.MapPath(directory + filename + index + fileExten)))
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(Server.MapPath(directory + filename + index + fileExten));
                lineToProcess = sr.ReadLine();
                // Example: file 0 has header "-1 | 0" and matches -1, so it runs and PREVIOUS
                // becomes the 0 token; file 1 must then start with 0. A file whose first number
                // doesn't match is skipped, but the index still advances.
                int fileNum = getPreviousFromBackupFile(lineToProcess,"|");
                if ( fileNum == int.Parse(Session["PREVIOUS"].ToString())) // will not undo the restore.
                {
                    // PREVIOUS holds the raw token string; int.Parse accepts surrounding white
                    // space when it is read back.
                    setPreviousFileNumberInSession(lineToProcess, "|");  //set the previous to current
                    lineToProcess = sr.ReadLine(); //read next
                    string identityInsertOn = ""; // SET options end with each command: the file's ON goes with every line after it

                    while (lineToProcess != null)
                    {
                        try
                        {
                            // identityInsertOn starts empty for each file, so the OFF line that
                            // opens a file runs on its own.
                            if (lineToProcess.EndsWith(" ON")) identityInsertOn = lineToProcess + "\n";
                            da.setSqlCommand(identityInsertOn + lineToProcess.Replace("\\r", "\r").Replace("\\n", "\n"));
                            da.executeNonQuery();
                            lineToProcess = sr.ReadLine();
                        }
                        catch (Exception exc)
                        {
                            // A failing statement is written to the response, and the rest of the
                            // file keeps running.
                            Response.Write(exc.Message);
                            lineToProcess = sr.ReadLine();
                        }
                    }
                }
                sr.Close();
                index++;
            }
        }


		private void setDatabaseConstraints()
		{
			try
			{
				DbAccess da = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(ECommConstant.BACKUPCONSTRAINTS);
				XmlNodeList nodeList = XmlUtil.runXPathSelectMultipleNodes(xmlDoc, "/queries/query");
				for(int i=0;i<nodeList.Count;i++)
				{
					XmlNode node = nodeList[i];
					da.setSqlCommand(node.InnerText);
					da.executeNonQuery();
				}
			}
			catch (Exception)
			{
				throw new RestoreException("Problems while restoring constraints");
			}
		}


		/// <summary>
		/// does a select on the category table to see if database exists.
		/// </summary>
		/// <returns></returns>
		private bool dbExists()
		{
			// A missing connection string, or any error from the test query, counts as no
			// database.
			if (SingletonFactory.ConfigReader.dbStrGet() != null)
			{
				string connStr = SingletonFactory.ConfigReader.dbStrGet();
				//Check the db exists...
				DbAccess da = new DbAccess(connStr);
				try
				{
					string strSql = "select  * from category";
					da.setSqlCommand(strSql);
					da.executeNonQuery();
					return true;
				}
				catch(Exception)
				{
				
				}
			}
			return false;
		}


        private void setPreviousFileNumberInSession(string line, string delimiter)
        {
            StringTokenizer sk = new StringTokenizer(line, delimiter);

            string[] tokens = sk.getTokens();

            // The second header token becomes the number the next file's first token must equal.
            Session["PREVIOUS"] = tokens[1];
        }


        private int getPreviousFromBackupFile(string line, string delimiter)
        {
            StringTokenizer sk = new StringTokenizer(line, delimiter);

            string[] tokens = sk.getTokens();

            // The first header token is the number of the file this one follows.
            return int.Parse(tokens[0]);
        }

	}

}
