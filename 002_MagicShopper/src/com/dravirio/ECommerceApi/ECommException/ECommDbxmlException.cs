using System;
namespace com.dravirio.ECommerceApi.ECommException
{
	///<summary> 
	/// Custom Exception used when a dbxml occurs
	///</summary> 
	public class ECommDBXmlException : ApplicationException
	{
		/// <summary>
		/// Holds the text that ToString returns.
		/// </summary>
		private string _message;

		public ECommDBXmlException( string message, Exception e ) : base(message, e ) 
		{
			this._message = message;
		}

		/// <summary>
		/// Returns only the message, with no stack trace or inner exception.
		/// </summary>
		public override string ToString()
		{
			return _message;
		}
	}
}
