/*
 * Runs the normal page processing and, if it throws, stores the exception in the session and
 * redirects to an error page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using MagicShopper.utility;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.ECommException;

namespace com.dravirio.ui.error
{
    /// <summary>
    /// Summary description for ErrorHandler.
    /// </summary>
    public class ErrorHandler : System.Web.UI.Page, System.Web.IHttpHandler
    {
        /// <summary>
        /// This method handles exception from Presentation Page and forwards the user to 
        /// error page.
        /// </summary>
        /// <param name="ctxt"></param>
        public void ProcessRequest(System.Web.HttpContext ctxt)
        {
            try
            {
                base.ProcessRequest(ctxt);
            }
            catch (Exception ex)
            {
                // Stored before redirecting so the exception is still available after the browser
                // moves to the error page.
                SessionManager.add(ECommConstant.EXCEPTION, ex, true);

                // Only the inner exception is tested, so a ProductNotFoundException thrown
                // directly gets the generic redirect.
                if (ex.InnerException is ProductNotFoundException)
                {
                    // Passing false means Redirect does not end the response inside this catch
                    // block.
                    ctxt.Response.Redirect("errornomenu.aspx?message=" + "Product Not Found, We are sorry for this, please use navigation bars to choose something else.", false);        
                }
                else
                {
                    ctxt.Response.Redirect("errornomenu.aspx", false);
                }
            }
        }

        public ErrorHandler()
        {
        }
    }
}
