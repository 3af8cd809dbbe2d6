/*
 * Exception that keeps its message in a field and passes it to the base class.
 */
using System;

namespace com.dravirio.ECommerceApi.ECommException
{
	/// <summary>
	/// Summary description for MailerException.
	/// </summary>
	[Serializable()]
		public class MailerException : ApplicationException
	{
		private string _message;
		public MailerException( string message ): base( message )
		{
			this._message = message;
		}
		public MailerException( string message, Exception innerException)
			: base(message, innerException) 
		{
			this._message = message;
		}
		
		/// <summary>
		/// Returns only the message, with no type name or stack trace.
		/// </summary>
		public override string ToString()
		{
			return _message;
		}
	}
}
