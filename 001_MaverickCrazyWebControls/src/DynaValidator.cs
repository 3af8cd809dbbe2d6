using System;
using System.ComponentModel;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Maverick.Crazy.Web.Controls
{
	/// <summary>
	/// Collects messages from page code and fails page validation when any exist, showing each as a
	/// separate error.
	/// </summary>
	public class DynaValidator : WebControl, IValidator
	{
		private bool isValid=true;
		private string errorMessage="";
		ArrayList Errors = new ArrayList();
		ArrayList Validators = new ArrayList();

		bool IValidator.IsValid
		{ 
			get { return isValid; }
			set { isValid = value; }
		}

		void IValidator.Validate()
		{
			// Each message becomes its own always-invalid validator so every one is listed.
			isValid=(Errors.Count==0);
			StaticValidator x;
			foreach (string error in Errors)
			{
				x = new StaticValidator();
				x.ErrorMessage=error;
				Validators.Add(x);
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			// Added here rather than in Validate, which runs while the page walks its validators.
			// From here on they carry the failure, so the summary lists no empty entry for this one.
			foreach (IValidator v in Validators)
				this.Page.Validators.Add(v);
			isValid = true;
		}
		
		[
		DefaultValue(""), 
		Bindable(true), 
		Category("Appearance")
		]
		public string ErrorMessage
		{
			get { return errorMessage; }
			set { errorMessage=value; }
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit (e);
			// Registering here lets the page call Validate with its other validators.
			this.Page.Validators.Add(this);
		}

		protected override void OnUnload(EventArgs e)
		{
			if (this.Page!=null) 
			{
				this.Page.Validators.Remove(this);
				// Removes the per-message validators too so none outlive this page instance.
				foreach (IValidator v in Validators)
					this.Page.Validators.Remove(v);
			}
			base.OnUnload (e);
		}

		public void AddError(string message)
		{
			Errors.Add(message);
		}

		public void clearAllErrors()
		{
			Errors.Clear();
		}
	}
}
