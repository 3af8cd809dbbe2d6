/*
 * Shows an error message taken from the query string, or a default text when none is given. When
 * an exception is stored in session, it also passes the exception's message, source and stack
 * trace through ErrorEncrypter.encode and writes the result into the response as an HTML comment.
 * Details are collected for the stored exception, for each exception along its InnerException
 * chain and for its base exception.
 */
using System;
using System.Text;
using System.Web;
using com.dravirio.ECommerceApi.Constants;
using MagicShopper.utility;

namespace MagicShopper {
  /// <summary>
  /// Summary description for error_.
  /// </summary>
  public class error : com.dravirio.ui.error.ErrorHandler {
    protected System.Web.UI.WebControls.Label error_lbl;

    private void Page_Load(object sender, System.EventArgs e) {
      if( Request.QueryString["message"] != null ) {
        // HtmlEncode makes markup in the query value display as text instead of being rendered.
        error_lbl.Text = Server.HtmlEncode( Request.QueryString["message"].ToString() );
      }
      else {
        error_lbl.Text = "An error occured, Please start over from the navigation menu.";
      }

      if( SessionManager.get ( ECommConstant.EXCEPTION) != null ) {
        // encode, before sent to the user
        StringBuilder msg = new StringBuilder();
        System.Exception rException = (System.Exception) SessionManager.get( ECommConstant.EXCEPTION);
        msg.Append ("<!-- ");
        msg.Append("LAST ERROR MESSAGE:[" + rException.Message + "]\n" );
        msg.Append("Source: [" + rException.Source + "]\n");
        msg.Append("StackTrace :[" + rException.StackTrace + "]\n" );
        msg.Append (" --> \n");

        System.Exception iException = rException;
        // The loop stops at the innermost exception, which is written by the base-exception block
        // instead. For R with inner I1 and I1 with inner I2, the loop writes R and I1, and I2
        // appears as the base exception.
        while( iException.InnerException != null ) {
          msg.Append ("<!-- INNER EXCEPTION");
          msg.Append("LAST ERROR MESSAGE:[" + iException.Message + "]\n" );
          msg.Append("Source: [" + iException.Source + "]\n");
          msg.Append("StackTrace :[" + iException.StackTrace + "]\n" );
          msg.Append (" --> \n");
          iException = iException.InnerException;
        }

        if( rException != null ) {
          rException = rException.GetBaseException();
          msg.Append ("<!-- BASE EXCEPTION");
          msg.Append("LAST ERROR MESSAGE:[" + rException.Message + "]\n" );
          msg.Append("Source: [" + rException.Source + "]\n");
          msg.Append("StackTrace :[" + rException.StackTrace + "]\n" );
          msg.Append (" -->");
        }
        // The whole collected text is encoded once and wrapped in a single outer HTML comment, so
        // it never shows as visible page content.
        string encoded = libraryUtil.ErrorEncrypter.encode ( msg.ToString() );
        Response.Write ("<!-- ERROR [" + encoded + "] -->");
      }
    }

    #region Web Form Designer generated code
    override protected void OnInit(EventArgs e) {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      base.OnInit(e);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.Load += new System.EventHandler(this.Page_Load);
    }

    #endregion
  }
}
