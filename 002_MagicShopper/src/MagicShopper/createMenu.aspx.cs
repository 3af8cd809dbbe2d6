namespace MagicShopper
{
	using System;
	using System.Collections;
	using System.Data;
	using System.IO;
	using System.Text;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi.Constants;
	using com.dravirio.ECommerceWebApi.Util;
	    
	using MagicShopper.exceptions;
	using MagicShopper.utility;
		
	/// <summary>
	/// Summary description for createMenu.
	/// </summary>
	public class createMenu : com.dravirio.ui.error.AdminErrorHandler
	{
		protected System.Web.UI.WebControls.Button create_btn;
		protected EeekSoft.Web.PopupWin popup;
		protected System.Web.UI.WebControls.ListBox cat_lb;
		protected System.Web.UI.WebControls.ListBox subcat_lb;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
		
		/// <summary>
		/// menuPos and fileFound are set only during the first-load branch of Page_Load. On
		/// postbacks they keep their defaults.
		/// </summary>
		private string menuPos;

		protected System.Web.UI.WebControls.ImageButton catUp_btn;
		protected System.Web.UI.WebControls.ImageButton catDown_btn;
		protected System.Web.UI.WebControls.ImageButton subCatUp_btn;
		protected System.Web.UI.WebControls.ImageButton subCatDown_btn;
		protected System.Web.UI.WebControls.ImageButton subCat_btn;
		protected System.Web.UI.WebControls.ImageButton saveCat_btn;
		protected System.Web.UI.WebControls.ImageButton saveSubCat_btn;		
		
		/// <summary>
		/// CAT_SUBCAT_TABLE maps a category id to its own map of subcategory id to name.
		/// LINK_CAT_TO_SUBCAT maps a category id to an ordered list of subcategory ids.
		/// </summary>
		private string CAT_TABLE = "CAT_TABLE";
		private string CAT_LIST = "CAT_LIST";
		
		private string CAT_SUBCAT_TABLE = "SUB_CAT_TABLE";
		private string LINK_CAT_TO_SUBCAT = "SUB_CAT_LIST";
		
		private bool fileFound = false;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT,Response, Session, "createMenu");
			
			// Put user code to initialize the page here
			if(!IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
				
				try
				{
					// menupos.txt holds "&cat*sub*sub&cat...". For example, "&3*7*9&5" means
					// category 3 with subcategories 7 and 9, then category 5 with none.
					StreamReader sr = File.OpenText(Server.MapPath( SingletonFactory.ConfigReader.menuFolderGet() + "/menupos.txt"));
					menuPos = sr.ReadToEnd();
					sr.Close();
					fileFound = true;
				}
				catch (IOException)
				{
					fileFound = false;
				}
				
				ArrayList kk = new ArrayList();
				ArrayList lk = new ArrayList();
				Hashtable catToSubCatMap = new Hashtable();
				
				// publish the saved positions
				if(menuPos != null)
				{
					// seperate the saved positions.
					string[] catSubCatPos = menuPos.Split('&');
					
					// reinitialize the sessions
					catToSubCatMap = new Hashtable();
					
					// Starts at 1 because the text begins with '&', so Split leaves an empty first
					// element.
					for(int i = 1; i < catSubCatPos.Length; i++)
					{
						string val = catSubCatPos[i]; // cat bean will be in the first row and the rest are subcat
						
						string[] mm = val.Split('*');
						
						// get the cat Id
						int catId = int.Parse(mm[0]);
						
						// add to the list
						kk.Add(catId) ;
						
						// get subcat
						lk = new ArrayList();
						for(int j = 1; j < mm.Length; j++)
						{
							int subCatId = int.Parse(mm[j]);
							lk.Add(subCatId);
						}
						
						// load up the synchronization table
						catToSubCatMap.Add(catId, lk);
					}
				}
				
				// Populate both side at start up. But sync the values whenever there are changes
				DataSet ds = SingletonFactory.BusinessManager.categoryAllGetWithoutSuspended();
				// strip out the warranty
				ds = MagicShopper.libraryUtil.WarrantyUtil.removeWarranty(ds);
				// Category rows give id in column 0 and name in column 1. Subcategory rows give id
				// in column 0 and name in column 2.
				Hashtable catTable = new Hashtable();
				Hashtable catSubcatTable = new Hashtable();			
				foreach(DataRow row in ds.Tables["CATEGORY_ALL_GET_WITHOUT_SUSPENDED"].Rows)
				{
					string cat = row[1].ToString();
					// we can use this one when updating
					int catId = System.Convert.ToInt32(row[0].ToString());
					catTable.Add(catId, cat);
					
					Hashtable subCatTable = new Hashtable();
					// get subcat list base on the cat
					DataSet subCatDS = SingletonFactory.BusinessManager.subCategoryGetWithoutSuspended(catId);
					
					foreach(DataRow subCatRow in subCatDS.Tables["SUBCATEGORY_GET_WITHOUT_SUSPENDED"].Rows)
					{
						string subCat = subCatRow[2].ToString();
						// we can use this to update
						int subCatId = System.Convert.ToInt32(subCatRow[0].ToString());
						subCatTable.Add(subCatId, subCat);					  
					}
					
					catSubcatTable.Add(catId, subCatTable);
					
				}// loaded, be defensive
				
				// populate list box, catBean items
				cat_lb.Items.Clear();
				
				
				// display whats ever saved
				if(fileFound && kk.Count > 0)
				{
					// display what present in the file
					for(int i = 0; i < kk.Count; i++)
					{						
						// Saved ids that no longer exist are dropped. i is stepped back so the
						// element shifted into this slot is checked.
						if(catTable.ContainsKey(kk[i]))
							cat_lb.Items.Add(new ListItem(catTable[kk[i]].ToString(), kk[i].ToString()));
						else
						{
							kk.Remove(kk[i]);
							i--;
						}
					}
					
					// just add the other items after
					IEnumerator catTableEnum = catTable.GetEnumerator();
					// Categories absent from the file follow the saved ones, in Hashtable
					// enumeration order, which is unspecified.
					while(catTableEnum.MoveNext())
					{
						DictionaryEntry de = (DictionaryEntry)catTableEnum.Current;
						int cat = (int)de.Key;
						string catVal = (string) catTable[cat];
						
						if(!kk.Contains(cat))
							cat_lb.Items.Add(new ListItem(catVal, cat.ToString()));
					}
				}
				else
				{
					// display the default
					UIUtil.populate_lb(cat_lb, catTable);
				}
				// add to session. Only the item which changes needs to be persist back to the mapping on post back
				SessionManager.add(CAT_TABLE, catTable, true);
				SessionManager.add(CAT_LIST, kk, true);
				SessionManager.add(CAT_SUBCAT_TABLE, catSubcatTable, true);
				
				SessionManager.add(LINK_CAT_TO_SUBCAT, catToSubCatMap, true);
				
				// call the save button once so that we get the pos . seperated when create button is pressed. rather than iterating all over. just a feature
				this.saveCat_btn_Click(null, null);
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
            this.catUp_btn.Click += new System.Web.UI.ImageClickEventHandler(this.catUp_btn_Click);
            this.catDown_btn.Click += new System.Web.UI.ImageClickEventHandler(this.catDown_btn_Click);
            this.subCat_btn.Click += new System.Web.UI.ImageClickEventHandler(this.subCat_btn_Click);
            this.subCatUp_btn.Click += new System.Web.UI.ImageClickEventHandler(this.subCatUp_btn_Click);
            this.subCatDown_btn.Click += new System.Web.UI.ImageClickEventHandler(this.subCatDown_btn_Click);
            this.saveCat_btn.Click += new System.Web.UI.ImageClickEventHandler(this.saveCat_btn_Click);
            this.saveSubCat_btn.Click += new System.Web.UI.ImageClickEventHandler(this.saveSubCat_btn_Click);
            this.create_btn.Click += new System.EventHandler(this.Button1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Reads only session state. List box reordering reaches the menu only after the matching
		/// save button was pressed.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{	
			// create the map of sub to cat for generating pos
			StringBuilder catToSub = new StringBuilder();
			
			// STEP 1 : We would create the menu positions based on catBean and subcatBean
			Hashtable catTable = (Hashtable)SessionManager.get(CAT_TABLE);
			ArrayList list = (ArrayList)SessionManager.get(CAT_LIST);
			// Here catToSubCatMap holds the CAT_SUBCAT_TABLE maps of id to name, not the ordered
			// lists.
			Hashtable catToSubCatMap = (Hashtable)SessionManager.get(CAT_SUBCAT_TABLE);
						
			Hashtable linkCatToSubCat = (Hashtable)SessionManager.get(LINK_CAT_TO_SUBCAT);
			
			
			MenuGenerator menuGen = new MenuGenerator();      
			
			// count is the menu index shared by a category and its subcategories. It advances once
			// per category.
			int count = 0;
			
			
           for(int i = 0 ; i < list.Count; i++)
		   {
				int catId = (int)list[i];
				
				// Builds the same format Page_Load parses. For example, category 3 with
				// subcategories 7 and 9 appends "&3*7*9".
				catToSub.Append("&");
				catToSub.Append(catId);				
				
			    string cat = (string)catTable[catId];
			    
			    // get the sync list
			    Hashtable subCatTable = (Hashtable) catToSubCatMap[catId];					
				ArrayList linkSubCatTable = (ArrayList) linkCatToSubCat[catId];
				
				if(linkSubCatTable != null)
				{				
					for(int j = 0; j < linkSubCatTable.Count; j++)
					{						
				
						int subCatId = (int)linkSubCatTable[j];
						// a saved subcategory since deleted or suspended is left out
						if(!subCatTable.ContainsKey(subCatId))
							continue;

						catToSub.Append("*");
						catToSub.Append(subCatId);						
					
			            string subCat = (string)subCatTable[subCatId];
				
			            menuGen.addSubMenu(count, "subCatProducts.aspx?subCatId=" + subCatId, subCat);
					}
				}
			    
			    menuGen.addMenu(count, "category.aspx?id=" + catId,  cat);			    
			    count++;			
		   }
		   
		   // if there is an error in the file when saving, we could say there is a exception. It is OK.
			try
			{
				// storeMenu.xml is written before menupos.txt. If the second write fails, the new
				// menu file is already in place.
				StreamWriter sw = File.CreateText(Server.MapPath(SingletonFactory.ConfigReader.menuFolderGet() + "/storeMenu.xml") );
				sw.Write(menuGen.getWholeMenu());
				sw.Flush();
				sw.Close();
			}
			catch(IOException ioe)
			{
				// Only IOException is wrapped. Other exceptions from these file calls propagate
				// unchanged.
				throw new WritePermissionNotFoundException("Write permission to the folder missing, Folder name[" + SingletonFactory.ConfigReader.menuFolderGet() + "]", ioe);
			}
			
			try
			{  
				StreamWriter sw2 = File.CreateText(Server.MapPath(SingletonFactory.ConfigReader.menuFolderGet() + "/menupos.txt" ));
				sw2.Write(catToSub.ToString());
				sw2.Flush();
				sw2.Close();
			}
			catch(IOException ioe)
			{
				throw new WritePermissionNotFoundException("Could not create menu position file. ", ioe);
			}
			popupUtil.displayPopup(popup, "Menu created");
		}
		
		/// <summary>
		/// Swaps the selected item with the next one by rebuilding the list. For example, A B C
		/// with index 0 gives B A C. The same ListItem objects are re-added, so the selection moves
		/// with the item.
		/// </summary>
		private void catDown_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{                      
			
			int index = cat_lb.SelectedIndex;
            if(index == cat_lb.Items.Count - 1 || index == -1) // not possible to move down
			{
				return;
			}  
			
			ListItemCollection lic = new ListItemCollection();         
            ListItemCollection _lic = cat_lb.Items;
			ListItem li = null;// stub
			
			// 0 1 2 3 4 5 6
           for(int i = 0; i < _lic.Count; i++)
           {				 	
				if(i == index)
				{
					li = _lic[i];
					lic.Add(_lic[i + 1]);					
				}
				else if(i == index + 1)
				{ 
					// add the saved item
					lic.Add(li);
				}
				else
				{
					lic.Add(_lic[i]);
				}
           }
			
			// swap it
           cat_lb.Items.Clear();
           foreach(ListItem _li in lic)
           {
               cat_lb.Items.Add(_li);
           }
		}

		/// <summary>
		/// Same swap as catDown_btn_Click, applied to the subcategory list.
		/// </summary>
		private void subCatDown_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int index = subcat_lb.SelectedIndex;
            if(index == subcat_lb.Items.Count - 1 || index == -1) // not possible to move down
			{
				return;
			}  
			
			ListItemCollection lic = new ListItemCollection();         
            ListItemCollection _lic = subcat_lb.Items;
			ListItem li = null;// stub
			
			// 0 1 2 3 4 5 6
           for(int i = 0; i < _lic.Count; i++)
           {				 	
				if(i == index)
				{
					li = _lic[i];
					lic.Add(_lic[i + 1]);					
				}
				else if(i == index + 1)
				{ 
					// add the saved item
					lic.Add(li);
				}
				else
				{
					lic.Add(_lic[i]);
				}
           }
			
			// swap it
           subcat_lb.Items.Clear();
           foreach(ListItem _li in lic)
           {
               subcat_lb.Items.Add(_li);
           }
		}

		/// <summary>
		/// Swaps the selected item with the previous one. For example, A B C with index 2 gives A C
		/// B.
		/// </summary>
		private void catUp_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int index = cat_lb.SelectedIndex;
            if(index == 0 || index == -1) // not possible to move up
			{
				return;
			}  
			
			ListItemCollection lic = new ListItemCollection();         
            ListItemCollection _lic = cat_lb.Items;
			ListItem li = null;// stub
			
			// 0 1 2 3 4 5 6
           for(int i = 0; i < _lic.Count; i++)
           {				 	
				if(i == index - 1)
				{
					li = _lic[i];
					lic.Add(_lic[i + 1]);					
				}
				else if(i == index)
				{ 
					// add the saved item
					lic.Add(li);
				}
				else
				{
					lic.Add(_lic[i]);
				}
           }
			
			// swap it
           cat_lb.Items.Clear();
           foreach(ListItem _li in lic)
           {
               cat_lb.Items.Add(_li);
           }
		}

		/// <summary>
		/// Same swap as catUp_btn_Click, applied to the subcategory list.
		/// </summary>
		private void subCatUp_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int index = subcat_lb.SelectedIndex;
            if(index == 0 || index == -1) // not possible to move up
			{
				return;
			}  
			
			ListItemCollection lic = new ListItemCollection();         
            ListItemCollection _lic = subcat_lb.Items;
			ListItem li = null;// stub
			
			// 0 1 2 3 4 5 6
           for(int i = 0; i < _lic.Count; i++)
           {				 	
				if(i == index - 1)
				{
					li = _lic[i];
					lic.Add(_lic[i + 1]);					
				}
				else if(i == index)
				{ 
					// add the saved item
					lic.Add(li);
				}
				else
				{
					lic.Add(_lic[i]);
				}
           }
			
			// swap it
           subcat_lb.Items.Clear();
           foreach(ListItem _li in lic)
           {
               subcat_lb.Items.Add(_li);
           }        
		}

		/// <summary>
		/// Shows the saved subcategory order first, then the remaining subcategories of the
		/// selected category.
		/// </summary>
		private void subCat_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			// no selection in cat_lb
			if(cat_lb.SelectedIndex < 0) 
				return ;
			
			
			int id = int.Parse(cat_lb.SelectedItem.Value);
			
			Hashtable sub_cat_table = (Hashtable)SessionManager.get(CAT_SUBCAT_TABLE);
			Hashtable cat_to_subCat  = (Hashtable)SessionManager.get(LINK_CAT_TO_SUBCAT); 
			
			Hashtable subCatTable = (Hashtable)sub_cat_table[id];
			ArrayList linkSubCat = (ArrayList)cat_to_subCat[id];
			
			// clear the list box
			subcat_lb.Items.Clear();
			
			if(linkSubCat != null)
			{
				for(int i = 0; i < linkSubCat.Count; i++)
				{
					int subCatId = (int)linkSubCat[i];
					
					if(subCatTable.ContainsKey(subCatId))
						subcat_lb.Items.Add(new ListItem(subCatTable[subCatId].ToString(), subCatId.ToString()));
					else
					{
						// RemoveAt shifts later ids down, so i is stepped back to check the id now
						// at this position.
						linkSubCat.RemoveAt(i) ; // remove the removed item
						i--;
					}
				}
			}
			
			IEnumerator subCatEnum = subCatTable.GetEnumerator();
			while(subCatEnum.MoveNext())
			{
				DictionaryEntry de = (DictionaryEntry)subCatEnum.Current;
				int subcat = (int)de.Key;
				string subCatVal = (string)subCatTable[subcat];
				
				// A null list means no saved order, so every subcategory is listed in Hashtable
				// enumeration order.
				if(linkSubCat == null || !linkSubCat.Contains(subcat))
					subcat_lb.Items.Add(new ListItem(subCatVal, subcat.ToString()));
			}
			
			// make it enable to save. Atleast one is added
			if(subcat_lb.Items.Count > 0)
				saveSubCat_btn.Enabled = true;
			else
				saveSubCat_btn.Enabled = false;
		}

		/// <summary>
		/// Session order becomes the current list box order. A repeated item value would make
		/// Hashtable.Add throw.
		/// </summary>
		private void saveCat_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Hashtable catTable = new Hashtable();
			ArrayList list = new ArrayList();
			
			// just copy over the hastable and list
			ListItemCollection lic = cat_lb.Items;
			
			foreach(ListItem li in lic)
			{
				// just overwrite it 
				catTable.Add(int.Parse(li.Value), li.Text);
				list.Add(int.Parse(li.Value));
			}
			
			// replace the session tabel
			SessionManager.remove(CAT_TABLE);
			SessionManager.remove(CAT_LIST);
			SessionManager.add(CAT_TABLE, catTable, true);
			SessionManager.add(CAT_LIST, list, true);
		}

		/// <summary>
		/// Assumes a category is selected. The subcategories are stored under whichever category is
		/// selected at save time.
		/// </summary>
		private void saveSubCat_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// sub cat item associated with the cat
			int catId = int.Parse(cat_lb.SelectedItem.Value);
			
			Hashtable catSubCatAsso = (Hashtable)SessionManager.get(CAT_SUBCAT_TABLE);
			Hashtable catToSubCatMap = (Hashtable)SessionManager.get(LINK_CAT_TO_SUBCAT);
			
			Hashtable subCatTable = new Hashtable();
			ArrayList list = new ArrayList();
			
			// just copy over the hastable and list
			ListItemCollection lic = subcat_lb.Items;
			
			foreach(ListItem li in lic)
			{
				// just overwrite it 
				subCatTable.Add(int.Parse(li.Value), li.Text);
				list.Add(int.Parse(li.Value));
			}
			
			// replace the session tabel
			SessionManager.remove(CAT_SUBCAT_TABLE);
			SessionManager.remove(LINK_CAT_TO_SUBCAT);
			// Hashtable.Add throws on an existing key, so the old entry is removed first. Removing
			// an absent key does nothing.
			catSubCatAsso.Remove(catId);
			catToSubCatMap.Remove(catId);
			
			// replace
			
			catSubCatAsso.Add(catId, subCatTable);
			catToSubCatMap.Add(catId, list);
			
			SessionManager.add(CAT_SUBCAT_TABLE, catSubCatAsso, true);
			SessionManager.add(LINK_CAT_TO_SUBCAT, catToSubCatMap, true);
		}
	}
}
