/*
 * Turns a type and an id from the query string into a redirect to the admin edit page for that
 * kind of object. Missing arguments are reported with Response.Write. With no type, the method
 * stops before any redirect.
 */
namespace MagicShopper
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Maverick.Crazy.Web.Controls;
	using com.dravirio.ECommerceWebApi.Util;
	using com.dravirio.ECommerceApi.Util;
	using com.dravirio.ECommerceApi.Builder;
	using com.dravirio.ECommerceApi.Basic;


	/// <summary>
	///		Summary description for findForward.
	/// </summary>
	public class findForward : com.dravirio.ui.error.AdminErrorHandler
	{
		/// <summary>
		/// obj type
		/// </summary>
		private string _objType;

		/// <summary>
		/// id
		/// </summary>
		private string _id;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//verify arguments
			if(Request.QueryString.Get("type")!=null)
			{
				this._objType = Request.QueryString.Get("type");
			}
			else
			{
				Response.Write("Insufficient Arguments, type required");
			}
            
			if(Request.QueryString.Get("id")!=null)
			{
				// A missing id leaves _id null, so a later redirect URL ends in "id=" with nothing
				// after it.
				this._id = Request.QueryString.Get("id");
			}
			else
			{
				Response.Write("Insufficient Arguments, id required");
			}

			// A missing id alone does not stop the redirects; only a missing type does.
			if(this._objType == null)
				return;

			// Each check is its own if, and Equals is case-sensitive. Redirect with false does not
			// end the request, so the remaining checks still run after a match. A type equal to
			// none of the constants produces no redirect.
			if( this._objType.Equals(AbstractPrimaryObject.CATEGORY))
				Response.Redirect("categoryUpdate.aspx?id="+this._id, false);

			if( this._objType.Equals(AbstractPrimaryObject.SUBCATEGORY))
				Response.Redirect("subCategoryUpdate.aspx?id="+this._id,false);

			// Hotseller ids are sent to hotsellerCreate.aspx.
			if( this._objType.Equals(AbstractPrimaryObject.HOTSELLERS))
				Response.Redirect("hotsellerCreate.aspx?id="+this._id,false);

			if( this._objType.Equals(AbstractPrimaryObject.PRODUCT))
				Response.Redirect("productUpdate.aspx?id="+this._id,false);

			if( this._objType.Equals(AbstractPrimaryObject.PROPERTYNAME))
				Response.Redirect("propertyCreate.aspx?id="+this._id,false);

			if( this._objType.Equals(AbstractPrimaryObject.ORDER))
				Response.Redirect("orderUpdate.aspx?id="+this._id,false);

			if( this._objType.Equals(AbstractPrimaryObject.SHOPPER))
				Response.Redirect("shopperUpdate.aspx?id="+this._id,false);

			if( this._objType.Equals(AbstractPrimaryObject.ORDERSTATUS))
				Response.Redirect("orderStatusUpdate.aspx?id="+this._id,false);

			// The shipping type goes to configuration.aspx rather than to an update page of its
			// own.
			if( this._objType.Equals(AbstractPrimaryObject.SHIPPING))
				Response.Redirect("configuration.aspx?id="+this._id,false);

			if( this._objType.Equals(AbstractPrimaryObject.SHOPPINGCART))
				Response.Redirect("shoppingCartUpdate.aspx?id="+this._id,false);

			if( this._objType.Equals(AbstractPrimaryObject.SHOPPINGCARTITEM))
				Response.Redirect("shoppingCartItemUpdate.aspx?id="+this._id,false);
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
