/*
 * Configures a PopupWin to show a message at once, hide after UIConstants.POPUPCLOSETIME and stay
 * in place. The two methods differ only in dock corner and colour: blue bottom-right for notices
 * and red bottom-left for errors.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using EeekSoft.Web;

namespace com.dravirio.ECommerceWebApi.Util{
	public class popupUtil
	{
		public popupUtil()
		{}

		public static void displayPopup(PopupWin popup, string text){
			popup.ShowAfter = 0;
			popup.HideAfter = UIConstants.POPUPCLOSETIME;
			popup.Title = UIConstants.POPUPTITLE;
			popup.Message = text;
			popup.DragDrop = false;
			popup.DockMode = PopupDocking.BottomRight;
			popup.ColorStyle = PopupColorStyle.Blue;
			popup.Visible = true;
			popup.AutoShow = true;
		}

		public static void displayErroPopup(PopupWin popup, string text){
			popup.ShowAfter = 0;
			popup.HideAfter = UIConstants.POPUPCLOSETIME;
			popup.Title = UIConstants.POPUPTITLE;
			popup.Message = text;
			popup.DragDrop = false;
			popup.DockMode = PopupDocking.BottomLeft;
			popup.ColorStyle = PopupColorStyle.Red;
			popup.Visible = true;
			popup.AutoShow = true;
		}
	}
}
