/*
 * Sends e-mail on a background thread through the SMTP server given to the constructor. Each
 * sendMail overload fills the _message field and, when asked, adds the CDO SMTP authentication
 * fields. It then starts a thread running send, which reads that field, sets the process-wide
 * SmtpMail.SmtpServer and sends. The first overload returns as soon as the thread starts, and the
 * second waits up to ten seconds for it.
 */
using System;
using System.Text;
using System.Web.Mail;
using System.Threading;

namespace MagicShopper.utility{
	public class MailServer{
		public MailServer(string mailServer){
			_txtMailServer = mailServer;
		}

		public void sendMail(string txtTo, string txtFrom, string txtSubject, string txtBody, string[] txtCcs
			, string[] txtBccs, Encoding encoding, MailFormat mailFormat, MailPriority priority
			, bool smtpAuthentication, string username, string pass){
			_message = new MailMessage();
			_message.To = txtTo;
			_message.From = txtFrom;
			_message.Subject = txtSubject;
			_message.Body = txtBody;
			StringBuilder sb = new StringBuilder();

			// A non-null array needs at least one entry: every entry but the last is followed by a
			// comma, and the last is appended after the loop, so {"a","b"} gives "a,b".
			if(txtBccs != null){
				for(int i = 0; i < txtBccs.Length - 1; i++){
					string item = txtBccs[i];
					sb.Append(item);
					sb.Append(",");
				}
				sb.Append(txtBccs[txtBccs.Length - 1]);
				_message.Bcc = sb.ToString();
			}

			if(txtCcs != null){
				sb = new StringBuilder();
				for(int i = 0; i < txtCcs.Length - 1; i++){
					string item = txtCcs[i];
					sb.Append(item);
					sb.Append(",");
				}
				sb.Append(txtCcs[txtCcs.Length - 1]);
				_message.Cc = sb.ToString();
			}
			_message.BodyEncoding = encoding;
			_message.BodyFormat = mailFormat;
			_message.Priority = priority;

			if(smtpAuthentication){
				_message.Fields["http://schemas.microsoft.com/cdo/configuration/smtpauthenticate"] = 1;
				_message.Fields["http://schemas.microsoft.com/cdo/configuration/sendusername"] = username;
				_message.Fields["http://schemas.microsoft.com/cdo/configuration/sendpassword"] = pass;
			}

			Thread t = new Thread(new ThreadStart(send));
			t.Name = "Mailer";
			// If the program doesn't exit, the thread will continue to run.
			t.IsBackground = true;

			// Kill the thread if it's running.
			try{
				t.Start();
			}catch(Exception){
				t.Abort();
			}			
		}
		
		public void sendMail(MailMessage message, bool smtpAuthentication, string username, string pass){
			_message = message;

			if(smtpAuthentication){
				_message.Fields["http://schemas.microsoft.com/cdo/configuration/smtpauthenticate"] = 1;
				_message.Fields["http://schemas.microsoft.com/cdo/configuration/sendusername"] = username;
				_message.Fields["http://schemas.microsoft.com/cdo/configuration/sendpassword"] = pass;
			}

			Thread t = new Thread(new ThreadStart(send));
			t.Name = "Mailer";
			// If the program doesn't exit, the thread will continue to run.
			t.IsBackground = true;

			// Kill the thread if it's running.
			try{
				t.Start();
				// The wait is 1000 * 10 milliseconds and ends early when the send finishes; if
				// sending takes longer, the thread keeps running after this returns.
				t.Join(1000 * 10);
			}catch(Exception){
				t.Abort();
			}			
		}

		private void send(){
			// Any failure is caught here, so the caller gets no sign of an unsent message.
			try{
				SmtpMail.SmtpServer = _txtMailServer;
				SmtpMail.Send(_message);
			}
			catch(Exception){
			}
		}
		
		private string _txtMailServer;
		private MailMessage _message;
	}	
}
