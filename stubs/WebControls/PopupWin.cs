// Stand-in for the EeekSoft.Web PopupWin control (a third-party popup box that no package
// registry serves). It shows its title and message as a box on the page when visible.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EeekSoft.Web
{
	public enum PopupDocking { BottomLeft, BottomRight }

	public enum PopupColorStyle { Red, Blue }

	public class PopupWin : WebControl
	{
		public int ShowAfter;
		public int HideAfter;
		public string Title = "";
		public string Message = "";
		public bool DragDrop;
		public PopupDocking DockMode;
		public PopupColorStyle ColorStyle;
		public bool AutoShow;

		protected override void Render(HtmlTextWriter writer)
		{
			if (!AutoShow)
				return;
			writer.Write("<div id=\"" + ClientID + "\" class=\"popup popup" + ColorStyle + "\"><b>"
				+ HttpUtility.HtmlEncode(Title) + "</b><div>" + HttpUtility.HtmlEncode(Message) + "</div></div>");
		}
	}
}
