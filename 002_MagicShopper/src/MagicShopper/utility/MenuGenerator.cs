/*
 * Builds an XML menu document from strings. Submenu items are collected per integer position, and
 * addMenu wraps a heading and that position's items into one <menuItem> string. getWholeMenu then
 * joins all entries under a <menu> root.
 */
using System;
using System.Collections;
using System.Security;
using System.Text;

namespace MagicShopper.utility{
	public class MenuGenerator{
		public MenuGenerator(){
			menu = new Hashtable();
			subMenu = new Hashtable();
		}

		public void addSubMenu(int menuPosition, string href, string text){
			ArrayList strs;
			if(subMenu.Contains(menuPosition)){
				strs = (ArrayList)subMenu[menuPosition];
				subMenu.Remove(menuPosition);
			}
			else{
				strs = new ArrayList();
			}

			MenuTagGenerator menuTagGenerator = new MenuTagGenerator();
			string menuItemStr = menuTagGenerator.menuItemStr(text, href);
			strs.Add(menuItemStr);

			subMenu.Add(menuPosition, strs);
		}

		public void addMenu(int menuPosition, string href, string value){
			StringBuilder sb = new StringBuilder();
			sb.Append("<menuItem>\n");
			sb.Append("\t<text>\n");
			sb.Append("\t" + SecurityElement.Escape(value) + "\n");
			sb.Append("\t</text>\n");
			sb.Append("\t<subMenu>\n");

			// Submenu items are copied in when addMenu runs, so call addSubMenu for a position
			// before its addMenu; to include items added later, call addMenu again, which replaces
			// the entry.
			ArrayList list = (ArrayList)subMenu[menuPosition];
			if(list != null){
				string[] strs = new string[list.Count];
				for(int i = 0; i < list.Count; i++){
					strs[i] = (string)list[i];
					sb.Append(strs[i]);
				}
			}
			
			sb.Append("\t</subMenu>\n");
			sb.Append("</menuItem>\n");
			
			if(menu.Contains(menuPosition)){
				menu.Remove(menuPosition);
				menu.Add(menuPosition, sb.ToString());
			}
			else{
				menu.Add(menuPosition, sb.ToString());
			}
		}

		public string getWholeMenu(){
			StringBuilder sb = new StringBuilder();
			sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			sb.Append("<menu>");
			// Entries are fetched by keys 0 to Count - 1, so positions 0, 1, 2 print in that
			// order, and a position outside that range is not printed.
			for(int i = 0; i < menu.Count; i++){
				sb.Append(menu[i]);
			}
			sb.Append("</menu>");

			return sb.ToString();
		}

		private Hashtable menu;
		private Hashtable subMenu;
	}
}
