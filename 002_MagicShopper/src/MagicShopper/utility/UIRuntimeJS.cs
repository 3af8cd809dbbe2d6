/*
 * Holds script snippets for pages to emit that set an element's CSS class, focus an element, or
 * open a 550 by 450 popup window; @0 and @1 mark the values to fill in.
 */
namespace MagicShopper.utility{
	public class UIRuntimeJS{
		public static string changeClassOfElement = 
			"<script language='javascript'>document.getElementById('@0').className = '@1';</script>";

		public static string setFocus =
			"<SCRIPT language=\"javascript\">document.getElementById('@0').focus(); </SCRIPT>";

		public static string popupPage = 
			"<script language=\"javascript\" >imageWindow = window.open('@0?@1',null,'width=550,height=450,menubar=no,scrollbars=yes,resizable=yes,toolbar=no'); imageWindow.focus();</script>";

		public UIRuntimeJS(){}
		
		
	}
}
