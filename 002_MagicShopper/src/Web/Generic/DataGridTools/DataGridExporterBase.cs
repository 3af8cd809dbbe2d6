using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Web.Generic.DataGridTools
{
    /// <summary>
    /// Summary description for DataGridExporterBase.
    /// </summary>
    public abstract class DataGridExporterBase
    {
        protected System.Web.UI.WebControls.DataGrid MyDataGrid;
        protected System.Web.UI.Page CurrentPage;

        /// <summary>
        /// Subclasses write MyDataGrid out; CurrentPage is whatever page the constructor was given.
        /// </summary>
        public abstract void Export();

        public DataGridExporterBase(System.Web.UI.WebControls.DataGrid dg, System.Web.UI.Page pg)
        {
            this.MyDataGrid = dg;
            this.CurrentPage = pg;
        } //Constructor Stops

        /// <summary>
        /// Takes the page from the grid itself, so the grid must already sit in a page's control
        /// tree. A null grid throws before the body runs.
        /// </summary>
        public DataGridExporterBase(System.Web.UI.WebControls.DataGrid dg)
            : this(dg, dg.Page)
		{
		}
		
	} //Class Stops
	
	#region CellFormater
	
	public class CellFormater
	{
		public CellFormater(){} //Constructor Stops
		
		/// <summary>
		/// Encodes in place, so call it once per item. A second pass turns "&amp;" into
		/// "&amp;amp;amp;".
		/// </summary>
		public void AdHocHTMLEncode(DataGridItem item)
		{
			bool formatIfCondition=false;
			
			// Edit, separator and pager rows keep their markup untouched; every other row type is
			// encoded.
			switch (item.ItemType)
			{
				case ListItemType.EditItem:
				{
					formatIfCondition=false;
					break;
				}
				case ListItemType.SelectedItem:
				{
					formatIfCondition=true;
					break;
				}
				case ListItemType.Item:
				{
					formatIfCondition=true;
					break;
				}
				case ListItemType.Separator:
				{
					formatIfCondition=false;
					break;
				}
				case ListItemType.Header:
				{
					formatIfCondition=true;
					break;
				}
				case ListItemType.Footer:
				{
					formatIfCondition=true;
					break;
				}
				case ListItemType.Pager:
				{
					formatIfCondition=false;
					break;
				}
				case ListItemType.AlternatingItem:
				{
					formatIfCondition=true;
					break;
				}
			}
			
			if (formatIfCondition==true)
			{
				//now we do the ASP.net HTMLEncode for each cell in our table
				TableCellCollection Cells=item.Cells;
				foreach(TableCell cell in Cells)
				{
					// respect existing Controls in cell (if any)
					// in this way we modify only TEXT
					if(cell.Controls.Count!=0)
					{
						// Controls of any other type keep their text as it is.
						foreach (Control cntrl in cell.Controls)
						{
							if(cntrl is Button)
							{
								Button btn=(Button)cntrl;
								btn.Text=HttpUtility.HtmlEncode(btn.Text);
							}
							else if(cntrl is HyperLink)
							{
								HyperLink hl=(HyperLink)cntrl;
								hl.Text=HttpUtility.HtmlEncode(hl.Text);
							}
							else if(cntrl is LinkButton)
							{
								LinkButton lb=(LinkButton)cntrl;
								lb.Text=HttpUtility.HtmlEncode(lb.Text);
							}else if (cntrl is Label){
								Label lText=(Label) cntrl;
								// Label text is never encoded; only an exact, case-sensitive
								// "REJECTED" is turned red.
								if(lText.Text == "REJECTED"){ 
									lText.ForeColor=System.Drawing.Color.Red;
								
								}
								
							}
						}//foreach Controls
					}
					else // there are no Controls
					{
						// if cell is an empty string - do not HTMLEncode it
						if(((string) cell.Text.ToLower().Trim() )!="&nbsp;")
							cell.Text=HttpUtility.HtmlEncode(cell.Text);
					}
				}// end of foreach on cells
			} //If cond stops
		} //Sub Stops
	} //Class Stops
	
	#endregion
} //Namespace Stops
