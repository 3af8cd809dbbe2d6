namespace MagicShopper
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.IO;
	using System.Net;
	using System.Text;

	/// <summary>
	/// Page that confirms a payment: it posts the incoming form back to the configured PayPal URL
	/// with cmd=_notify-synch, the identity token and the tx value, then reads fields out of the
	/// reply.
	/// </summary>
	public class PDTHandler : System.Web.UI.Page
	{

		private string PDT="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			PDT = GetPDT();
			if (PDTSuccess(PDT))
			{
				// GetPDTValue returns an empty string for a missing key, and Convert.ToInt32
				// throws FormatException on empty or non-numeric text, so a reply without a custom
				// line fails here.
				string Custom = GetPDTValue(PDT,"custom");
				//fetch id from aws name/value pair (assuming you used the name custom)
				int orderId = Convert.ToInt32(Custom); //fetch and convert custom value
				string Quantity = GetPDTValue(PDT,"quantity");
			}
		}

		private string GetPDT()
		{
			//token.  You must copy the token into the aspx.cs file from PayPal Profile.
			string  tx_token;
			tx_token = "YOUR_PDT_IDENTITY_TOKEN";

			//read post from PayPal and add 'cmd'
			string req = "";
			string strResponse;
			String strPDTSubmitUrl = System.Web.Configuration.WebConfigurationManager.AppSettings["PayPalUrl"];

			try 
			{
				req = Request.Form.ToString();

				// Create the request back and change 'cmd' var to '_notify-synch'.
				HttpWebRequest httpWRequest = (HttpWebRequest)System.Net.WebRequest.Create(strPDTSubmitUrl);
				httpWRequest.Method = "POST";
				httpWRequest.ContentType = "application/x-www-form-urlencoded";
				// The incoming form body goes first, then cmd, at and tx are appended; tx comes
				// from this request's query string.
				string strParam = req + "&cmd=_notify-synch&at=" + tx_token + "&tx=" + Request.QueryString["tx"].ToString();
				// ContentLength counts characters, which matches the bytes written only because
				// the writer below encodes as ASCII.
				httpWRequest.ContentLength = strParam.Length;
				StreamWriter stOut = new StreamWriter(httpWRequest.GetRequestStream(), System.Text.Encoding.ASCII);
				stOut.Write(strParam);
				stOut.Close();

				// Grab the response
				StreamReader stIn = new StreamReader(httpWRequest.GetResponse().GetResponseStream());
				strResponse = stIn.ReadToEnd();
				stIn.Close();

				//Store post return code into PDT variale for later use.
				PDT = Server.UrlDecode(strResponse);
			}
 
			catch (Exception ex) 
			{
				throw ex;
			}

			return PDT;
		}


		private bool PDTSuccess(string PDT) 
		{
			//determine PDT was sent properly
			bool result = false; 
			// Any occurrence of SUCCESS in the decoded reply counts as success; otherwise the
			// result is false.
			if ( PDT.IndexOf("SUCCESS") > -1)
			{
				result = true;
			}
			return result;
		}


		//function fetches what you are looking for
		//fetching values delivered in the name value pair
		private string GetPDTValue(string PDT, string key) 
		{
			// The reply is read as one key=value pair per line. Each line is split on its first
			// '=', so a value may contain '='. If a key repeats, the last line wins.
			string [] temp = PDT.Split('\n');
			string pattern = "";
			string temp1 = "";
			string theValue = "";
			string result = "";

			for ( int i =0; i < temp.Length; i++) 
			{
				temp1 = temp[i].ToString();
				if (temp1.IndexOf("=") > -1)
				{
					pattern = temp1.Substring(0, temp1.IndexOf("="));
					theValue = temp1.Remove(0, temp1.IndexOf("=") + 1);
					if (pattern == key) 
					{
						result = theValue;
					}
				}
			}
			return result;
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
