using System;
using System.Text;


namespace MagicShopper.utility
{
	/// <summary>
	/// This class is used to perform request specific validation. We will perform
	/// validations which are generic in nature. Any internal application specific validation
	/// should hook on page level or entity level.(Common rules in services layer)
	/// 
	/// The validations would, for example check if a custom tag contains valid contents through 
	/// these methods, can examine the velocity templates, the content of the HTML 
	/// files in a MagicShoper store application domain
	/// </summary>
	public class ValidationUtil
	{
		/// <summary>
		/// Checks whether the tokens are present in the contents
		/// </summary>
		/// <param name="contents"></param>
		/// <param name="allowedTokens"></param>
		/// <param name="allowForPartial"></param>
		/// <returns></returns>
		public static bool tokenPresentInContents(StringBuilder contents, string[] allowedTokens,
			bool allowForPartial)
		{
			// Null or empty contents always give false.
			if(contents != null)
			{
				int size = contents.Length;
				
				if(size == 0)
					return false;
					
				// With allowForPartial, any one token found gives true. Without it, every token
				// must be found. With no tokens, the result is !allowForPartial.
				for(int i = 0; i < allowedTokens.Length; i++)
				{
					if(contents.ToString().IndexOf(allowedTokens[i]) < 0)
					{
						if(!allowForPartial)
						   return false;
						else
						   continue;
					}
					else
					{
						if(allowForPartial)
						    return true;
					}
				}
				return !allowForPartial;
			}
			else
			{
				return false;
			}
		}
	}
}
