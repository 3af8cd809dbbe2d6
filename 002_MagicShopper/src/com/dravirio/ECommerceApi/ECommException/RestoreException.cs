/*
 * Exception whose ToString returns the stored message; the one-argument constructor does not pass
 * it to the base class.
 */
using System;
namespace com.dravirio.ECommerceApi.ECommException
{
	public class RestoreException : ApplicationException
	{
		private string _message;

		public RestoreException( string message)
		{
			this._message = message;
		}

		public RestoreException(string message, Exception e) : base(message, e ) 
		{
			this._message = message;
		}

		public override string ToString()
		{
			return _message;
		}
	}
}
