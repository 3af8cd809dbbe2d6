using System;
using com.dravirio.ECommerceApi.Basic;

namespace MagicShopper
{
  /// <summary>
  /// Summary description for hotsellerdefault_.
  /// </summary>
  public class hotsellerdefault : com.dravirio.ui.error.ErrorHandler
  {
    /// <summary>
    /// The current notice id is read from column 1 of the first row of STARTUPINFO_CURRENT_GET.
    /// Zero means no notice and leads to hotseller.aspx, and any other id opens that notice. A
    /// missing row or non-numeric text throws. Redirect with false does not abort the request.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
      com.dravirio.ECommerceBusinessApi.BusinessManager bizMgr = com.dravirio.ECommerceApi.Basic.SingletonFactory.BusinessManager;
      System.Data.DataSet ds = bizMgr.startupInfoGet();
      string current_notice = ds.Tables["STARTUPINFO_CURRENT_GET"].Rows[0][1].ToString();
      int cNotice = int.Parse (current_notice);

      if( cNotice == 0 ) {
        Response.Redirect ("hotseller.aspx", false);
      }
      else {
        Response.Redirect ("notice.aspx?id=" + cNotice, false);
      }
    }

    #region Web Form Designer generated code
    protected override void OnInit(EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      base.OnInit(e);
    }
    #endregion

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
    }
  }
}
