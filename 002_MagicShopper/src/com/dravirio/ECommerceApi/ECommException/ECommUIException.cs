using System;
namespace com.dravirio.ECommerceApi.ECommException
{
	///<summary> 
	/// Custom Exception used when a ui wrapper occurs
	///</summary> 
	public class ECommUIException : ApplicationException
	{
		private string _message;
		public ECommUIException( string message, Exception e ) : base(message, e ) 
		{
			this._message = message;
		}

		/// <summary>
		/// Returns only the message, leaving out the inner exception and stack trace.
		/// </summary>
		public override string ToString()
		{
			return _message;
		}
	}
}
