// Stand-in for skmMenu's Menu control (third-party, served by no package registry). It renders
// the menu XML file it is bound to (<menu><menuItem><text/><url/><subMenu/></menuItem></menu>)
// as nested lists of links.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace skmMenu
{
	public class Menu : WebControl
	{
		private XmlDocument menu;

		public object DataSource;

		public override void DataBind()
		{
			base.DataBind();
			menu = new XmlDocument();
			menu.Load((string)DataSource);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (menu != null)
				renderItems(writer, menu.DocumentElement);
		}

		private void renderItems(HtmlTextWriter writer, XmlNode parent)
		{
			writer.Write(parent == menu.DocumentElement ? "<ul id=\"" + ClientID + "\" class=\"menu\">" : "<ul>");
			foreach (XmlNode item in parent.SelectNodes("menuItem"))
			{
				XmlNode url = item.SelectSingleNode("url");
				string text = HttpUtility.HtmlEncode(item.SelectSingleNode("text").InnerText);
				writer.Write(url == null ? "<li>" + text
					: "<li><a href=\"" + HttpUtility.HtmlAttributeEncode(url.InnerText) + "\">" + text + "</a>");
				XmlNode subMenu = item.SelectSingleNode("subMenu");
				if (subMenu != null)
					renderItems(writer, subMenu);
				writer.Write("</li>");
			}
			writer.Write("</ul>");
		}
	}
}
