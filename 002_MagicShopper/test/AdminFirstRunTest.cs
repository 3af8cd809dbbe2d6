/*
 * Drives the shop's admin pages through SiteBrowser, which gets pages and posts the current form
 * by naming a button followed by field-name and value pairs. The tests check first-time setup,
 * sign-in and its error messages, password recovery by secret answer, the error page, and the
 * return to a page asked for before sign-in. They also check that forms sent after sign-out change
 * nothing, that a changed password signs in, and that the admin menu links appear only for an
 * admin. Most tests begin with Shop.Install, and those needing a signed-in admin take their
 * browser from Shop.Admin.
 */
using System.Linq;
using NUnit.Framework;
using System.Text.RegularExpressions;

namespace MagicShopper.Tests
{
	/// <summary>
	/// Jobs A1-A4: first-time setup, licence and trial, the admin's sign-in and the admin menu.
	/// </summary>
	[TestFixture]
	public class AdminFirstRunTest
	{
		[Test]
		public void newInstallRunsFromTheAgreementToTheAdminHome()
		{
			Shop.Install();
			SiteBrowser admin = Shop.Admin();
			StringAssert.Contains("Welcome", admin.Html);
		}

		[Test]
		public void signInRefusesWrongPasswordUnknownEmailAndEmptyFields()
		{
			Shop.Install();
			SiteBrowser browser = new SiteBrowser();
			browser.Get("admin/login.aspx?trial=read");
			StringAssert.Contains("Wrong Password", browser.Post("login_btn", "email_txt", Shop.AdminEmail, "pwd_txt", "wrong"));
			StringAssert.Contains("Email Id not found", browser.Post("login_btn", "email_txt", "nobody@shop.example", "pwd_txt", "x"));
			StringAssert.Contains("Password required.", browser.Post("login_btn", "email_txt", Shop.AdminEmail, "pwd_txt", ""));
			// Each refused post leaves the browser on the sign-in page with the same query string.
			StringAssert.Contains("admin/login.aspx?trial=read", browser.Url);
		}

		[Test]
		public void forgottenPasswordIsShownAfterTheSecretAnswer()
		{
			Shop.Install();
			// Each sign-in page shows the part holding the question after Find: one on the page, the other by its script.
			foreach (string[] page in new[] { new[] { "login", "<div class=\"show\">" }, new[] { "loginDefault", "<div id=\"secret\" class=\"hide\">" } })
			{
				SiteBrowser browser = new SiteBrowser();
				browser.Get("admin/" + page[0] + ".aspx?trial=read");
				// Find posts only the e-mail; the question label must follow the part's opening
				// tag with nothing but whitespace between them.
				StringAssert.IsMatch(page[1] + "\\s*<span id=\"secretQ_lbl\">" + Regex.Escape(Shop.SecretQuestion), browser.Post("find_btn", "emailAddress_txt", Shop.AdminEmail));
				StringAssert.Contains("The answer is wrong", browser.Post("submit_btn", "secretA", "Fido"));
				// The answer is posted in the same browser as Find, so the right answer shows the
				// stored password.
				StringAssert.Contains("The password is : " + Shop.AdminPassword, browser.Post("submit_btn", "secretA", "rex"));
				// An answer sent once the session has ended asks the question again for the e-mail typed.
				SiteBrowser late = new SiteBrowser();
				late.Get("admin/" + page[0] + ".aspx?trial=read");
				StringAssert.IsMatch(page[1] + "\\s*<span id=\"secretQ_lbl\">" + Regex.Escape(Shop.SecretQuestion),
					late.Post("submit_btn", "emailAddress_txt", Shop.AdminEmail, "secretA", "rex"));
			}
		}

		[Test]
		public void anErrorInAPageOpensTheErrorPage()
		{
			Shop.Install();
			SiteBrowser browser = new SiteBrowser();
			// The rich-text popup opened without the box it writes to fails inside the page.
			browser.Get("admin/editor.aspx");
			StringAssert.EndsWith("admin/errornomenu.aspx", browser.Url);
			StringAssert.Contains("An error occured", browser.Html);
			// Besides the visible message, the error page must carry an ERROR HTML comment.
			StringAssert.Contains("<!-- ERROR [", browser.Html);
		}

		[Test]
		public void aPageAskedForBeforeSignInOpensAfterIt()
		{
			Shop.Install();
			SiteBrowser browser = new SiteBrowser();
			browser.Get("admin/changeAdminEmailPassword.aspx");
			// A trial licence shows the days left on the way.
			StringAssert.EndsWith("admin/trial.aspx?redirect=changeAdminEmailPassword", browser.Url);
			// ok_btn leaves the trial notice; signing in must then land on the page first asked
			// for.
			browser.Post("ok_btn");
			browser.Post("login_btn", "email_txt", Shop.AdminEmail, "pwd_txt", Shop.AdminPassword);
			StringAssert.EndsWith("admin/changeAdminEmailPassword.aspx", browser.Url);
		}

		[Test]
		public void aFormSentAfterSignOutAsksForSignInAndChangesNothing()
		{
			SiteBrowser admin = Shop.Admin();
			admin.Get("admin/setup1.aspx");
			admin.Post("agree_btn");
			// Each page, its name in the sign-in link, its button and what was typed; a reinstall would go to a
			// database server that is not there.
			string[][] forms = {
				new[] {"setup", "setup1", "confirm_btn", "dbserverAddress_txt", "127.0.0.1,1", "databaseName_txt", "elsewhere", "user_txt", "shop",
					"password_txt", "shop", "adminEmail_txt", "late@shop.example", "adminPass_txt", "late", "adminSecret_txt", "Late?", "adminAnswer_txt", "Yes"},
				new[] {"noticeCreate", "noticeCreate", "create_btn", "noticeName_txt", "Late notice", "editor_ctrl", "<p>Late</p>"},
				new[] {"configuration", "configuration", "submit_txt", "thumbnailWidth_txt", "77"},
				new[] {"categoryCreate", "categoryCreate", "create_btn", "catName_txt", "Late category"},
			};
			foreach (string[] form in forms)
			{
				admin.Get("admin/" + form[0] + ".aspx");
				// The form's URL and HTML are kept so they can be put back after signing out, and
				// the post then sends the old form from a signed-out session.
				string url = admin.Url, html = admin.Html;
				admin.Get("admin/logout.aspx");
				admin.Url = url;
				admin.Html = html;
				admin.Post(form[2], form.Skip(3).ToArray());
				// The third argument names the page whose check failed.
				StringAssert.Contains("redirect=" + form[1], admin.Url, form[0]);
				admin.Post("ok_btn");
				// Signs back in so the next form starts from a signed-in admin.
				admin.Post("login_btn", "email_txt", Shop.AdminEmail, "pwd_txt", Shop.AdminPassword);
			}
			// None of the late posts took effect: no notice, thumbnail width or category was
			// saved.
			StringAssert.DoesNotContain("Late notice", admin.Get("admin/noticeUpdate.aspx"));
			admin.Get("admin/configuration.aspx");
			Assert.AreNotEqual("77", admin.Form()["thumbnailWidth_txt"]);
			StringAssert.DoesNotContain("Late category", admin.Get("admin/categoryUpdate.aspx"));
		}

		[Test]
		public void changedPasswordIsTheOneThatSignsIn()
		{
			SiteBrowser admin = Shop.Admin();
			admin.Get("admin/changeAdminEmailPassword.aspx");
			StringAssert.Contains("Valid email required.", admin.Post("change_btn", "email_txt", "not-an-email", "password_txt", "x"));
			StringAssert.Contains("Info update performed.", admin.Post("change_btn", "email_txt", Shop.AdminEmail, "password_txt", "second-secret"));
			admin.Get("admin/logout.aspx");
			StringAssert.Contains("admin/trial.aspx", admin.Url);
			admin.Post("ok_btn");
			StringAssert.Contains("Wrong Password", admin.Post("login_btn", "email_txt", Shop.AdminEmail, "pwd_txt", Shop.AdminPassword));
			admin.Post("login_btn", "email_txt", Shop.AdminEmail, "pwd_txt", "second-secret");
			StringAssert.EndsWith("admin/begin.aspx", admin.Url);
			admin.Get("admin/changeAdminEmailPassword.aspx");
			// Puts the original password back so later tests that sign in with Shop.AdminPassword
			// still work.
			admin.Post("change_btn", "email_txt", Shop.AdminEmail, "password_txt", Shop.AdminPassword);
		}

		[Test]
		public void menuLinksTheAdminPagesOnlyForASignedInAdmin()
		{
			// A browser that never signed in must not get the admin links.
			StringAssert.DoesNotContain("categoryCreate.aspx", new SiteBrowser().Get("admin/about.aspx"));
			SiteBrowser admin = Shop.Admin();
			string html = admin.Get("admin/about.aspx");
			StringAssert.Contains("href=\"categoryCreate.aspx\"", html);
			StringAssert.Contains("href=\"backupDatabase.aspx\"", html);
			StringAssert.Contains("href=\"logout.aspx\"", html);
		}
	}
}
