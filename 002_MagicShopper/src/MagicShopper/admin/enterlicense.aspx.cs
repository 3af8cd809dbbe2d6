/*
 * Gates the admin area on the license status from SingletonFactory.LicenseManager, and lets the
 * user register a license or start a trial. Page_Load reads the status on every request. It sets
 * the try button and the message, and sends a user who is mid-setup on to setup.aspx. On postback
 * the two click handlers run after it, write a license file through LicenseGenerator and redirect.
 * The session key ECommConstant.SETUPINPROGRESS decides whether a finished step goes to setup.aspx
 * or, for a new trial, to login.aspx.
 */
using System;
using System.IO;
using System.Web.UI.WebControls;
using MagicShopper.utility;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;
namespace MagicShopper.admin
{
	/// <summary>
	/// Summary description for enterlicense.
	/// </summary>
	public class enterlicense :com.dravirio.ui.error.AdminErrorHandler
	{
		protected System.Web.UI.WebControls.Button register_btn;
		protected System.Web.UI.WebControls.TextBox domain_txt;
		protected System.Web.UI.WebControls.TextBox license_txt;
		protected System.Web.UI.WebControls.Label message_lbl;
		protected System.Web.UI.WebControls.RequiredFieldValidator domain_valid;
		protected System.Web.UI.WebControls.Button try_btn;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			int status = com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager.validateLicense();

			// A valid license only redirects when setup is in progress; otherwise the page renders
			// with no message.
			if(status==com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager.VALID_LICENSE)
			{
				if(SessionManager.get(ECommConstant.SETUPINPROGRESS)!=null)
				{
					Response.Redirect("setup.aspx",false);
				}
				else
				{
					//just let access normally
				}
			}
			else
			{
				if(status==com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager.LICENSE_NOTFOUND)
				{
					//enable the try it button
					try_btn.Enabled=true;
				}
				else
				{
					if(status==com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager.TRIAL_LICENSE
						&& com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager.validTrial())
					{
						if(SessionManager.get(ECommConstant.SETUPINPROGRESS)!=null)
						{
							Response.Redirect("setup.aspx",false);
						}
					}
					else
					{
						// Reached for a trial that validTrial rejects and for any status other
						// than the three checked above, so no new trial can be started from here.
						message_lbl.Text = "Your trial version has already expired.";
						try_btn.Enabled=false;
					}
				}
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
			this.register_btn.Click += new System.EventHandler(this.register_btn_Click);
			this.try_btn.Click += new System.EventHandler(this.try_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void register_btn_Click(object sender, System.EventArgs e)
		{
			// The license text must match the entered domain before any file is written; a
			// mismatch redirects back to this page as a fresh request.
			if(com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager.match(this.domain_txt.Text,this.license_txt.Text))
			{
				try
				{
					LicenseGenerator.createUnlimitedLicenseFile(this.license_txt.Text);
				}
				catch(IOException ioE)
				{
					message_lbl.Text="There was an error while writing license. Try again. Original Error:[" 
						              + ioE.Message
						              + "]";
				}
				// Runs after the try block whether or not the write threw, and Redirect with false
				// lets the request finish instead of aborting the thread.
				Response.Redirect("setup.aspx",false);
			}
			else
			{
				Response.Redirect("enterlicense.aspx",false);
			}
		}

		private void try_btn_Click(object sender, System.EventArgs e)
		{
			// The status is read again on the click; only a status that is neither valid nor trial
			// reaches the branch that creates a trial file.
			int status = com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager.validateLicense();
			//check if this is an unregistered customer valid
			// meaning that still no license has been issued.
			if(status==com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager.VALID_LICENSE)
			{
				this.message_lbl.Text = "You already have a valid license";
				if(SessionManager.get(ECommConstant.SETUPINPROGRESS)!=null)
				{
					Response.Redirect("setup.aspx",false);
				}
			}
			else
			{
				if(status == com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager.TRIAL_LICENSE)
				{
					System.DateTime trial = com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager.licenseStartTime();
					this.message_lbl.Text = "You are already using a trial.";
                    
					// An undefined start time keeps the message set just above; a readable one
					// replaces it with text that begins with "Starttime" followed by the date.
					if(trial.Equals(ECommConstant.UNDEFINED_DATETIME))
					{
						//do nothing it is corrupt information
						return;
					}
					else
					{
						this.message_lbl.Text = "Starttime" + trial.ToString() + "You already used the trial period.";
					}
					
				}
				else
				{
					//create a new trial
					try
					{
						// The trial license is created from the domain text; an IOException only
						// sets a message, and the redirect below still runs.
						LicenseGenerator.createTrialLicenseFile(this.domain_txt.Text);
					}
					catch(IOException)
					{
						this.message_lbl.Text = "Could not register license, try again.";
					}
					
					if(SessionManager.get(ECommConstant.SETUPINPROGRESS)!=null)
					{
						Response.Redirect("setup.aspx",false);
					}
					else
					{
						Response.Redirect("login.aspx",false);
					}       
				}
			}
		}
	}
}
