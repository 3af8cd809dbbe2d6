using System;

namespace MagicShopper.exceptions
{
 
	///<summary> 
	/// Custom Exception used when failed to initialize search.
	///</summary> 
	public class SearchInitializationException : ApplicationException
	{
		/// <summary>
		/// Holds the text that the overridden Message property returns.
		/// </summary>
		private string _message;
		public SearchInitializationException( string message )
		{
			this._message = message;
			
		}

		/// <summary>
		/// Overridden because the constructor never passes the message to the base class.
		/// </summary>
		public override string Message
		{
			get 
			{ 
				return this._message; 
			}
		}

	}
}
