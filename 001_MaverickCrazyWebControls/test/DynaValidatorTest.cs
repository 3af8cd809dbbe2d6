/*
 * Runs a small page through a full request to check that each message given to
 * DynaValidator.AddError in OnLoad makes the page invalid and appears as its own list item in a
 * ValidationSummary. It also checks that with no messages the page stays valid and the summary
 * lists nothing.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maverick.Crazy.Web.Controls;
using NUnit.Framework;

namespace Maverick.Crazy.Web.Controls.Tests
{
	/// <summary>
	/// A page's own messages, added through DynaValidator, are listed as its validation errors, one each.
	/// </summary>
	[TestFixture]
	public class DynaValidatorTest
	{
		class MessagePage : Page
		{
			public bool addErrors;
			public bool valid;
			private DynaValidator validator = new DynaValidator();

			protected override void OnInit(EventArgs e)
			{
				// The validator and the summary go into the page's controls so that Validate sees
				// the validator and the summary renders its messages.
				Controls.Add(validator);
				Controls.Add(new ValidationSummary());
				base.OnInit(e);
			}

			protected override void OnLoad(EventArgs e)
			{
				if (addErrors)
				{
					validator.AddError("The name is required.");
					validator.AddError("The price must be a number.");
				}
				// Validate must come after the AddError calls so the added messages count; IsValid
				// is copied into valid because the test reads it after the request ends.
				Validate();
				valid = IsValid;
			}
		}

		private string run(MessagePage page)
		{
			StringWriter output = new StringWriter();
			// The response writes into the StringWriter, so the returned text is the page's
			// rendered HTML.
			page.ProcessRequest(new HttpContext(new HttpRequest("page.aspx", "http://localhost/page.aspx", ""), new HttpResponse(output)));
			return output.ToString();
		}

		[Test]
		public void eachMessageIsOneValidationError()
		{
			MessagePage page = new MessagePage();
			page.addErrors = true;
			string html = run(page);
			Assert.IsFalse(page.valid);
			StringAssert.Contains("<li>The name is required.</li>", html);
			StringAssert.Contains("<li>The price must be a number.</li>", html);
			// An empty list item would mean a message was rendered with no text.
			StringAssert.DoesNotContain("<li></li>", html);
		}

		[Test]
		public void noMessageLeavesThePageValid()
		{
			MessagePage page = new MessagePage();
			string html = run(page);
			Assert.IsTrue(page.valid);
			StringAssert.DoesNotContain("<li>", html);
		}
	}
}
