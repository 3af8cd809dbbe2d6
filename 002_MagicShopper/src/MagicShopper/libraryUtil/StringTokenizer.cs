/*
 * Splits a string on a delimiter once, at construction, and keeps the parts in order for getTokens
 * and getEnumerator. calculateParts drops one leading delimiter, cuts at each match not directly
 * next to another match, and adds the rest minus a trailing delimiter.
 */
using System;
using System.Collections;

namespace MagicShopper.libraryUtil
{
	/// <summary>
	/// Summary description for StringTokenizer.
	/// </summary>

		
		public class StringTokenizer
		{
			private string _token;
			private string _source;
			private int _lastIndex;
			ArrayList _list = new ArrayList();
			int _listIndex = 0;
			
			public StringTokenizer(string source, string token)
			{
				_source = source;
				_token = token;
				_lastIndex = 0;
				calculateParts();
			}
			
			public string token
			{
				get
				{
					return _token;
				}
			}
			
			public string source
			{
				get
				{
					return _source;
				}
			}
			
			private void calculateParts()
			{
				
				string test = _source;
				
				// Offsets in _lastIndex refer to this stripped copy, not to _source.
				if(test.StartsWith(_token))
				{
					
					test = test.Substring(_token.Length);
				}

				
				// Example with token "|||": "|||1|||x|||" becomes "1|||x|||"; at i=1 "1" is added
				// and _lastIndex becomes 4; at i=4, which is 8-3-1, the rest "x|||" loses its
				// delimiter and "x" is added. Text of length 2 or less runs no iteration and
				// yields no parts.
				for(int i=1; i < test.Length-1;i++)
				{

					string testStr = test.Substring(i,_token.Length);

					
					string prevChar = test.Substring(i-1,_token.Length);

					
					string nextChar = test.Substring(i+1,_token.Length);

					
					
					if( testStr.Equals(_token) && !prevChar.Equals(_token) && !nextChar.Equals(_token)    )
					{
						
						
						string tokenVal = test.Substring(_lastIndex,i-_lastIndex);

				
						_list.Add(tokenVal);
				
						_lastIndex = i+_token.Length;

					}
					
					// This is the last start at which nextChar still fits, so the remaining text
					// is added here and the scan ends.
					if(i == test.Length - (_token.Length) - 1)
					{
						

						string lastTokenVal = test.Substring(_lastIndex);
						

					
						if(lastTokenVal.EndsWith(_token))
						{
							
							lastTokenVal = lastTokenVal.Substring(0,lastTokenVal.Length-_token.Length);
						}
						
						_list.Add(lastTokenVal);
						return;
					}
					
					
				}
			}
			
			public IEnumerator getEnumerator()
			{
				return _list.GetEnumerator();
			}
		
			public string[] getTokens()
			{
				return (string[])_list.ToArray(typeof(string));
			}
		}
}
