/*
 * Static helpers for ASP.NET Web Forms pages: they fill drop-down lists and list boxes from
 * DataSet tables or Hashtables, toggle buttons and text boxes on the page's form, move a date
 * between a DateTime and a checkbox's text, select drop-down items, and mark or clear invalid
 * controls in red. A DateTime equal to ECommConstant.UNDEFINED_DATETIME stands for "no date"
 * throughout and is shown as empty text. The helpers keep no state and act only on the controls
 * passed in.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Drawing;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;

namespace com.dravirio.ECommerceWebApi.Util
{
	//--------------------------------------------------------
	// This class provides the commont GUI operations       |
	//--------------------------------------------------------
	public class UIUtil
	{

		public UIUtil()
		{
		}

		/// <summary>
		/// The title goes in as item 0, ahead of the data rows, which is why checkDDL treats index
		/// 0 as no selection. Each row's first column becomes the item value and displayColumn
		/// becomes its text.
		/// </summary>
		public static void populate_ddl(DropDownList ddl, DataSet ds, string tableName, int displayColumn, string title)
		{							
			ddl.Items.Clear();
			ddl.Items.Add(title);
			foreach(DataRow row in ds.Tables[tableName].Rows)
			{
				ddl.Items.Add(new ListItem(row[displayColumn].ToString(), row[0].ToString()));
			}
		}
	
		public static void populate_lb(ListBox listBox, DataSet ds, string tableName, int displayColumn)
		{							
			listBox.Items.Clear();
			foreach(DataRow row in ds.Tables[tableName].Rows)
			{
				listBox.Items.Add(new ListItem(row[displayColumn].ToString(), row[0].ToString()));
			}
		}

		/// <summary>
		/// Keys must be boxed ints and values strings, or the casts throw; items follow the
		/// Hashtable's enumeration order, not key order.
		/// </summary>
		public static void populate_lb(ListBox listBox, Hashtable catTable)
		{
			listBox.Items.Clear();
			IEnumerator catTableEnumerator=catTable.GetEnumerator();
			while (catTableEnumerator.MoveNext()) 
			{
				DictionaryEntry entry = (DictionaryEntry) catTableEnumerator.Current;
				int key = (int) entry.Key;				
				string value= (string) catTable[key];				
				listBox.Items.Add(new ListItem(value, key.ToString()));
			}									
		}
		/// <summary>
		/// Populate a drop down list using a hashtable
		/// </summary>
		/// <param name="ddl">DropDownList</param>
		/// <param name="ht">Hashtable</param>
		public static void populate_ddl(DropDownList ddl, Hashtable ht)
		{			
			// Unlike the DataSet overload, no title item is added, so item 0 is real data and
			// selecting index 0 picks whichever entry the Hashtable enumerates first.
			ddl.Items.Clear();
			IDictionaryEnumerator myEnumerator = ht.GetEnumerator();
			while(myEnumerator.MoveNext()) 
			{
				ddl.Items.Add(new ListItem(myEnumerator.Value.ToString(), myEnumerator.Key.ToString()));						
			}

			ddl.SelectedIndex = 0;
		}

	
		/// <summary>
		/// The undefined sentinel becomes an empty string; any other value uses the current
		/// culture's default format.
		/// </summary>
		public static string checkDate(DateTime date)
		{
			if(date.Equals(ECommConstant.UNDEFINED_DATETIME))
			{			
				return "";
			}
			return date.ToString();
		}

		/// <summary>
		/// Only the direct children of each HtmlForm are visited, so controls nested inside panels
		/// or other containers are untouched; text boxes become read-only rather than disabled.
		/// </summary>
		public static void disableAllControls(ControlCollection controls)
		{
			foreach(Control control in controls)
			{
				if(control is System.Web.UI.HtmlControls.HtmlForm)
				{
					foreach(Control formContr in control.Controls)
					{
						if(!(formContr is DropDownList))
						{
							if(formContr is Button)
							{
								((Button) formContr).Enabled = false;
							}
							else if(formContr is TextBox)
							{
								((TextBox) formContr).ReadOnly = true;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Reverses disableAllControls, with the same one-level reach into the form.
		/// </summary>
		public static void enableAllControls(ControlCollection controls)
		{
			foreach(Control control in controls)
			{
				if(control is System.Web.UI.HtmlControls.HtmlForm)
				{
					foreach(Control formContr in control.Controls)
					{
						if(!(formContr is DropDownList))
						{
							if(formContr is Button)
							{
								((Button) formContr).Enabled = true;
							}
							else if(formContr is TextBox)
							{
								((TextBox) formContr).ReadOnly = false;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true for any index other than 0, including -1.
		/// </summary>
		public static bool checkDDL(int selectedIndex)
		{
			if(selectedIndex == 0)
			{
				return false;
			}
			else 
			{
				return true;
			}
		}

		/// <summary>
		/// The checkbox is checked exactly when a date is set, and its text shows that date in
		/// short form.
		/// </summary>
		public static void readDateSuspendedCheckBox(CheckBox checkbox, DateTime suspendedDate)
		{
			if(suspendedDate.Equals(ECommConstant.UNDEFINED_DATETIME))
			{
				checkbox.Text = "";
			}
			else
			{
				checkbox.Text = suspendedDate.ToShortDateString();
			}			

			if(suspendedDate.Equals(ECommConstant.UNDEFINED_DATETIME))
			{
				checkbox.Checked = false;
			}
			else
			{
				checkbox.Checked = true;
			}
		}

		/// <summary>
		/// Text "M/D/Y" is split on '/' and becomes new DateTime(Y, M, D); empty text falls back to
		/// today. An unchecked box returns the undefined sentinel whatever the text holds.
		/// </summary>
		public static DateTime writeDateSuspendedCheckBox(CheckBox checkbox)
		{
			string checkboxText = checkbox.Text;
			DateTime dateTime = System.DateTime.Today;
			if(!checkboxText.Equals(""))
			{
				int[] intArr = ArrayUtils.convertToIntArray(checkboxText.Split('/'));
				dateTime = new System.DateTime( intArr[2], intArr[0], intArr[1]);				
			}
			if(checkbox.Checked == true)
			{
				return dateTime;
			}
			else
			{
				return ECommConstant.UNDEFINED_DATETIME;
			}			
		}

		/// <summary>
		/// Values are compared case-insensitively, and the current selection is cleared before each
		/// match, so among duplicate values the last one ends up selected.
		/// </summary>
		public static void setSelectedItem(DropDownList list, string valueToBeSet)
		{					
			foreach(ListItem lItem in list.Items)
			{						
				if(lItem.Value.ToUpper().Equals(valueToBeSet.ToUpper()))
				{					
					list.SelectedItem.Selected = false;
					lItem.Selected = true;					
				}
			}						
		}

		public static void setSelectedItem(DropDownList list, int indexToBeSet)
		{
			list.SelectedItem.Selected = false;
			list.SelectedIndex = indexToBeSet;						
		}

		/// <summary>
		/// Text boxes get a red border and drop-down lists red text; other control types are left
		/// unchanged.
		/// </summary>
		public static void setControlBorderToRed(WebControl control)
		{
			if(control is TextBox)
			{
				TextBox tb = (TextBox) control;
				control.BorderColor = Color.Red;
			}
			else if (control is DropDownList)
			{
				control.ForeColor = Color.Red;
			}
		}

		/// <summary>
		/// Undoes setControlBorderToRed by restoring a white border or black text.
		/// </summary>
		public static void resetControlColor(WebControl control)
		{
			if(control is TextBox)
			{
				control.BorderColor = Color.White;
			}
			else if (control is DropDownList)
			{
				control.ForeColor = Color.Black;
			}
		}		
	}
}
