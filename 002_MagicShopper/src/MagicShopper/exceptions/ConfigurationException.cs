using System;

namespace MagicShopper.exceptions
{
 
			///<summary> 
		/// Custom Exception used when configuration file not found
		///</summary> 
		public class ConfigurationException : ApplicationException
		{
			/// <summary>
			/// Public field holding the message that ToString returns.
			/// </summary>
			public string _message;
			/// <summary>
			/// This overload passes nothing to the base class, so Message keeps its default text.
			/// </summary>
			public ConfigurationException( string message )
			{
				_message = message;
			}

			public ConfigurationException( string message, Exception e ) : base( message, e )
			{
				this._message = message;
								
			}
		
			
			public override string ToString()
			{
				return _message;
			}

		}
}
