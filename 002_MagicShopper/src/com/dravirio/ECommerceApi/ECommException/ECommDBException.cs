using System;
namespace com.dravirio.ECommerceApi.ECommException
{
	///<summary> 
	/// Custom Exception used when a database wrapper occurs
	///</summary> 
	public class ECommDbException : ApplicationException
	{
		/// <summary>
		/// Public field holding the text that ToString returns.
		/// </summary>
		public string _message;
		/// <summary>
		/// The message is not passed to the base class, so only ToString returns it.
		/// </summary>
		public ECommDbException( string message )
		{
			_message = message;
		}

		public ECommDbException( string message, Exception e ) : base( message, e )
		{
			this._message = message;
							
		}
		
		
		public override string ToString()
		{
			return _message;
		}

	}
}
