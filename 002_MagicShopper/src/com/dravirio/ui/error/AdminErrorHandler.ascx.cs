using System;
using MagicShopper.utility;
using com.dravirio.ECommerceApi.Constants;
using System.Web;
using System.Web.UI;
using MagicShopper.exceptions;
namespace com.dravirio.ui.error
{
	/// <summary>
	/// Summary description for ErrorHandler.
	/// </summary>
	public class AdminErrorHandler : System.Web.UI.Page, IHttpHandler{

		#region override

		public void ProcessRequest(HttpContext ctxt)
		{
			try
			{
				base.ProcessRequest(ctxt);
			}
			catch(Exception t)
			{
				// The exception goes into the session first, so the error page can read it after
				// the redirect.
				SessionManager.add(ECommConstant.ADMINEXCEPTION,t,true);
				//check if this is a read only menu system
				if(t.InnerException is MenuInitialiazationException)
				{
					ctxt.Response.Redirect("errornomenu.aspx",false);
				}
					//check if write permission is missing for the conf folder
				else if(t.InnerException is WritePermissionNotFoundException)
				{
					// This overload ends the response, so the code below it does not run on this
					// branch.
					ctxt.Response.Redirect("errornomenu.aspx?message=Write permission missing for the conf folder ");
					
				}
				// Reached for every other exception and also after the first branch, since the
				// redirect with false does not end the response.
				ctxt.Response.Redirect("errornomenu.aspx",false);
			}
		}
		#endregion override
	
	}
}
