/*
 * Returns one submenu entry as <menuItem><text>…</text><url>…</url></menuItem>, escaping the text
 * so "A&B" becomes "A&amp;B", while the href goes in as given.
 */
using System.Security;
using System.Text;

namespace MagicShopper.utility{
	public class MenuTagGenerator{
		public MenuTagGenerator(){}

		public string menuItemStr(string text, string href){
			StringBuilder sb = new StringBuilder();
			sb.Append("<menuItem>");
			sb.Append("<text>");
			sb.Append(SecurityElement.Escape(text));
			sb.Append("</text>");
			sb.Append("<url>");
			sb.Append(href);
			sb.Append("</url>");
			sb.Append("</menuItem>");

			return sb.ToString();
		}
	}
}
