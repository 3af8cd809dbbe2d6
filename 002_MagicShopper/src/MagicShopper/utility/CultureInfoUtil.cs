/*
 * Formats numbers as currency with a fixed en-US culture built once, so 1234.5 gives "$1,234.50"
 * whatever the server's culture.
 */
using System.Globalization;

namespace MagicShopper.utility{
	public class CultureInfoUtil{
		static CultureInfoUtil(){
			c = new CultureInfo( "en-US" );
		}

		public CultureInfoUtil()
		{
		}

		public static string toCurrencyFormat(float from){
			return from.ToString("C", c);
		}

		public static string toCurrencyFormat(double from){
			return from.ToString("C", c);
		}

		static private CultureInfo c; 
	}
}
