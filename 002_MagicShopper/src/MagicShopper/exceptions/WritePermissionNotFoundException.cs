using System;

namespace MagicShopper.exceptions
{
 
	///<summary> 
	/// Custom Exception used when write permission not found
	///</summary> 
	public class WritePermissionNotFoundException : ApplicationException
	{
		/// <summary>
		/// Public field holding the message that ToString returns.
		/// </summary>
		public string _message;
		/// <summary>
		/// This overload does not pass the message to the base class.
		/// </summary>
		public WritePermissionNotFoundException( string message )
		{
			_message = message;
		}

		public WritePermissionNotFoundException( string message, Exception e ) : base( message, e )
		{
			this._message = message;
							
		}
		
		
		public override string ToString()
		{
			return _message;
		}

	}
}
