// Stand-in for the FreeTextBoxControls FreeTextBox rich-text editor (third-party, served by no
// package registry). A text area whose Text and Xhtml are the HTML typed into it.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FreeTextBoxControls
{
	public class FreeTextBox : WebControl, IPostBackDataHandler
	{
		public string Text
		{
			get { return (string)ViewState["Text"] ?? ""; }
			set { ViewState["Text"] = value; }
		}

		public string Xhtml
		{
			get { return Text; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<textarea id=\"" + ClientID + "\" name=\"" + UniqueID + "\" rows=\"12\" cols=\"70\">"
				+ HttpUtility.HtmlEncode(Text) + "</textarea>");
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			Text = postCollection[postDataKey];
			return false;
		}

		public void RaisePostDataChangedEvent()
		{
		}
	}
}
