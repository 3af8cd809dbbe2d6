/*
 * Replaces the store's interface pictures from an admin form with twelve file inputs. On submit,
 * every input that carries a file name is first registered for a .jpg check with the shared
 * validator. Only when the whole page is valid is each of those files handed to FileUtil, which
 * stores it under a fixed base name in the storeImg folder one level up, using ".bak" as the
 * backup suffix. Empty inputs are skipped in both passes, so any subset of pictures can be
 * replaced in one submit.
 */
namespace MagicShopper.admin
{
	using System;
	using System.Web;
	using com.dravirio.ui.error;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using EeekSoft.Web;
	using log4net;
	using MagicShopper.utility;
	using com.dravirio.ECommerceWebApi.Util;


	/// <summary>
	///		Summary description for uploadManager.
	/// </summary>
	public class uploadManager : AdminErrorHandler
    {
        /// <summary>
        /// Shows a single confirmation after the uploads finish.
        /// </summary>
        protected EeekSoft.Web.PopupWin popup;
        /// <summary>
        /// Each file input maps to one fixed stored name in submit_btn_Click; this one is saved as
        /// addToCart.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputFile fileUploadAddToCart;
        protected System.Web.UI.HtmlControls.HtmlInputFile fileUploadCheckout;
        protected System.Web.UI.HtmlControls.HtmlInputFile fileUploadContinueShopping;
        protected System.Web.UI.HtmlControls.HtmlInputFile fileUploadEnlarge;
        protected System.Web.UI.HtmlControls.HtmlInputFile fileUploadUpdate;
        protected System.Web.UI.WebControls.Button submit_btn;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        /// <summary>
        /// This input is saved under the name deleteFromCart.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputFile fileUploadDelete;
        protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
        protected System.Web.UI.HtmlControls.HtmlInputFile fileUploadHeader;
        /// <summary>
        /// This input is saved as menuBack, with a capital B, unlike the field name.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputFile menuback;
        protected System.Web.UI.HtmlControls.HtmlInputFile prodDescHeader;
        protected System.Web.UI.HtmlControls.HtmlInputFile prodDescFooter;
        protected System.Web.UI.HtmlControls.HtmlInputFile footerMenu;
        protected System.Web.UI.HtmlControls.HtmlInputFile headerMenu;
        protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The admin check runs on every request, before any upload is handled.
			AdminContext.checkIfValidUser(com.dravirio.ECommerceApi.Basic.AbstractPrimaryObject.ADMIN_INT,Response,Session, "uploadManager");
			if(!this.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
			}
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
            this.submit_btn.Click += new System.EventHandler(this.submit_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
		/// <summary>
		/// Registers a .jpg check for one posted file on dynaValidator. The check takes effect only
		/// when verifyAllFields later calls Validate.
		/// </summary>
		private void verifyFields(HttpPostedFile file, bool isRequired, string message)
		{	
			UIValidation.jpgRequired(dynaValidator, file, isRequired, message);		
		}


		private bool verifyAllFields()
		{
			// An empty FileName means nothing was chosen in that input, so no check is added; for
			// that reason isRequired is false. A new input needs this same guard both here and in
			// submit_btn_Click.
			if(fileUploadHeader.PostedFile.FileName.Length > 0)
			{
				verifyFields(fileUploadHeader.PostedFile, false, ".jpg picture format required ");
			}

			if(fileUploadAddToCart.PostedFile.FileName.Length > 0)
			{
				verifyFields(fileUploadAddToCart.PostedFile, false, ".jpg picture format required ");
			}

			if(fileUploadCheckout.PostedFile.FileName.Length > 0)
			{
				verifyFields(fileUploadCheckout.PostedFile, false, ".jpg picture format required ");
			}

			if(fileUploadContinueShopping.PostedFile.FileName.Length > 0)
			{
				verifyFields(fileUploadContinueShopping.PostedFile, false, ".jpg picture format required ");
			}

			if(fileUploadEnlarge.PostedFile.FileName.Length > 0)
			{
				verifyFields(fileUploadEnlarge.PostedFile, false, ".jpg picture format required ");
			}

			if(fileUploadUpdate.PostedFile.FileName.Length > 0)
			{
				verifyFields(fileUploadUpdate.PostedFile, false, ".jpg picture format required ");
			}

			if(fileUploadDelete.PostedFile.FileName.Length > 0)
			{
				verifyFields(fileUploadDelete.PostedFile, false, ".jpg picture format required ");
			}

			if(headerMenu.PostedFile.FileName.Length > 0)
			{
				verifyFields(headerMenu.PostedFile, false, ".jpg picture format required ");
			}

			if(menuback.PostedFile.FileName.Length > 0)
			{
				verifyFields(menuback.PostedFile, false, ".jpg picture format required ");
			}

			if(prodDescHeader.PostedFile.FileName.Length > 0)
			{
				verifyFields(prodDescHeader.PostedFile, false, ".jpg picture format required ");
			}

			if(prodDescFooter.PostedFile.FileName.Length > 0)
			{
				verifyFields(prodDescFooter.PostedFile, false, ".jpg picture format required ");
			}

			if(footerMenu.PostedFile.FileName.Length > 0)
			{
				verifyFields(footerMenu.PostedFile, false, ".jpg picture format required ");
			}
            
            // Runs every validator on the page, including the checks registered above, so one bad
            // file blocks all uploads in the submit.
            this.Validate();
			if(Page.IsValid)
			{
				return true;
			}
			return false;
		}

		private void submit_btn_Click(object sender, System.EventArgs e)
		{
		    // One FileUtil built on the current Server object serves every upload in this request.
		    FileUtil f1 = new FileUtil(Server);
			if( verifyAllFields())
			{
				if(fileUploadHeader.PostedFile.FileName.Length > 0)
				{					
					// The arguments are the posted file, the stored base name, the target folder
					// relative to the app, and the backup extension. Every input uses the same
					// folder and extension.
					f1.uploadPictureAndBackup(fileUploadHeader.PostedFile,"header","..\\storeImg",".bak");
				}

				if(fileUploadAddToCart.PostedFile.FileName.Length > 0)
				{
					
					f1.uploadPictureAndBackup(fileUploadAddToCart.PostedFile,"addToCart","..\\storeImg",".bak");
				}

				if(fileUploadCheckout.PostedFile.FileName.Length > 0)
				{
					
					f1.uploadPictureAndBackup(fileUploadCheckout.PostedFile,"checkout","..\\storeImg",".bak");
				}

				if(fileUploadContinueShopping.PostedFile.FileName.Length > 0)
				{
					
					f1.uploadPictureAndBackup(fileUploadContinueShopping.PostedFile,"continueShopping","..\\storeImg",".bak");
				}

				if(fileUploadEnlarge.PostedFile.FileName.Length > 0)
				{
					
					f1.uploadPictureAndBackup(fileUploadEnlarge.PostedFile,"enlarge","..\\storeImg",".bak");
				}

				if(fileUploadUpdate.PostedFile.FileName.Length > 0)
				{
					
					f1.uploadPictureAndBackup(fileUploadUpdate.PostedFile,"update","..\\storeImg",".bak");
				}

				if(fileUploadDelete.PostedFile.FileName.Length > 0)
				{
					// The stored name differs from the field name here.
					f1.uploadPictureAndBackup(fileUploadDelete.PostedFile,"deleteFromCart","..\\storeImg",".bak");
				}

				if(headerMenu.PostedFile.FileName.Length > 0)
				{
					f1.uploadPictureAndBackup(headerMenu.PostedFile,"headerMenu","..\\storeImg",".bak");
				}

				if(menuback.PostedFile.FileName.Length > 0)
				{
					f1.uploadPictureAndBackup(menuback.PostedFile,"menuBack","..\\storeImg",".bak");
				}

				if(prodDescHeader.PostedFile.FileName.Length > 0)
				{
					f1.uploadPictureAndBackup(prodDescHeader.PostedFile,"prodDescHeader","..\\storeImg",".bak");
				}

				if(prodDescFooter.PostedFile.FileName.Length > 0)
				{
					f1.uploadPictureAndBackup(prodDescFooter.PostedFile,"prodDescFooter","..\\storeImg",".bak");
				}

				if(footerMenu.PostedFile.FileName.Length > 0)
				{
					f1.uploadPictureAndBackup(footerMenu.PostedFile,"footerMenu","..\\storeImg",".bak");
				}

				// Shown once after all non-empty inputs have been processed, however many there
				// were.
				popupUtil.displayPopup(popup,"Pictures uploaded");
			}
		}
	}
}
