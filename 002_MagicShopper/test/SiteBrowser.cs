using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace MagicShopper.Tests
{
	/// <summary>
	/// Drives the running site as a user's browser does: keeps the session cookie, follows redirects,
	/// and posts a page's form back with its hidden and current fields and the button pressed.
	/// </summary>
	public class SiteBrowser
	{
		public static string Site = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("SITE_PORT") ?? "8080") + "/";

		private CookieContainer cookies = new CookieContainer();
		public string Url;
		public string Html;

		public string Get(string path)
		{
			return send(new Uri(new Uri(Site), path).ToString(), null, null);
		}

		/// <summary>Presses a submit button, with the fields given as name, value pairs.</summary>
		public string Post(string button, params string[] fields)
		{
			NameValueCollection form = Form();
			if (button != null)
				form[button] = "x";
			for (int i = 0; i < fields.Length; i += 2)
				form[fields[i]] = fields[i + 1];
			return post(form);
		}

		/// <summary>Presses a submit button with a file chosen in a file input, as a multipart form.</summary>
		public string PostFile(string button, string fileInput, string fileName, byte[] content, params string[] fields)
		{
			NameValueCollection form = Form();
			form[button] = "x";
			for (int i = 0; i < fields.Length; i += 2)
				form[fields[i]] = fields[i + 1];
			string boundary = "----SiteBrowser" + DateTime.Now.Ticks;
			MemoryStream body = new MemoryStream();
			foreach (string key in form.AllKeys)
				write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + key + "\"\r\n\r\n" + form[key] + "\r\n");
			// As a browser does, the form's other file inputs go too, empty and with no file name.
			foreach (Match input in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
				if (attribute(input.Value, "type") == "file" && attribute(input.Value, "name") != fileInput)
					write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + attribute(input.Value, "name")
						+ "\"; filename=\"\"\r\nContent-Type: application/octet-stream\r\n\r\n\r\n");
			write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileInput + "\"; filename=\"" + fileName
				+ "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
			body.Write(content, 0, content.Length);
			write(body, "\r\n--" + boundary + "--\r\n");
			return send(action(), "multipart/form-data; boundary=" + boundary, body.ToArray());
		}

		private static void write(Stream stream, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>Presses an image button, with the fields given as name, value pairs.</summary>
		public string Click(string imageButton, params string[] fields)
		{
			return Post(null, append(fields, imageButton + ".x", "1", imageButton + ".y", "1"));
		}

		/// <summary>Raises a postback event (a link button, an auto-postback list, a grid command).</summary>
		public string PostEvent(string target, string argument, params string[] fields)
		{
			return Post(null, append(fields, "__EVENTTARGET", target, "__EVENTARGUMENT", argument));
		}

		/// <summary>Follows a grid's link to its next page; false when the grid shows none.</summary>
		public bool NextPage(string grid)
		{
			Match link = Regex.Match(Html, "__doPostBack\\(&#39;(" + grid + "[^&]*)&#39;,&#39;&#39;\\)\">&gt;");
			if (link.Success)
				PostEvent(link.Groups[1].Value, "");
			return link.Success;
		}

		/// <summary>The fields the current page's form would send: hidden, text, checked and selected ones.</summary>
		public NameValueCollection Form()
		{
			NameValueCollection form = new NameValueCollection();
			foreach (Match input in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
			{
				string type = attribute(input.Value, "type") ?? "text";
				string name = attribute(input.Value, "name");
				if (name == null || type == "submit" || type == "image" || type == "button" || type == "file")
					continue;
				if ((type == "checkbox" || type == "radio") && input.Value.IndexOf("checked", StringComparison.OrdinalIgnoreCase) < 0)
					continue;
				form[name] = attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
			}
			foreach (Match area in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
				form[attribute(area.Groups[1].Value, "name")] = HttpUtility.HtmlDecode(area.Groups[2].Value);
			foreach (Match select in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				Match option = Regex.Match(select.Groups[2].Value, @"<option\b[^>]*selected[^>]*>", RegexOptions.IgnoreCase);
				if (!option.Success)
					option = Regex.Match(select.Groups[2].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase);
				if (option.Success)
					form[attribute(select.Groups[1].Value, "name")] = attribute(option.Value, "value");
			}
			return form;
		}

		private string post(NameValueCollection form)
		{
			StringBuilder body = new StringBuilder();
			foreach (string key in form.AllKeys)
				body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(key)).Append('=').Append(HttpUtility.UrlEncode(form[key]));
			return send(action(), "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(body.ToString()));
		}

		private string action()
		{
			return new Uri(new Uri(Url), attribute(Regex.Match(Html, @"<form\b[^>]*>", RegexOptions.IgnoreCase).Value, "action")).ToString();
		}

		private string send(string url, string contentType, byte[] body)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.CookieContainer = cookies;
			request.Timeout = 120000;
			if (body != null)
			{
				request.Method = "POST";
				request.ContentType = contentType;
				using (Stream stream = request.GetRequestStream())
					stream.Write(body, 0, body.Length);
			}
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException e)
			{
				if (e.Response == null)
					throw;
				response = (HttpWebResponse)e.Response;
			}
			using (response)
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				Url = response.ResponseUri.ToString();
				Html = reader.ReadToEnd();
			}
			return Html;
		}

		private static string attribute(string tag, string name)
		{
			Match m = Regex.Match(tag, @"\b" + name + @"\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
			return m.Success ? HttpUtility.HtmlDecode(m.Groups[2].Success && m.Groups[2].Length > 0 ? m.Groups[2].Value : m.Groups[3].Value) : null;
		}

		private static string[] append(string[] fields, params string[] more)
		{
			string[] all = new string[fields.Length + more.Length];
			fields.CopyTo(all, 0);
			more.CopyTo(all, fields.Length);
			return all;
		}
	}
}
