/*
 * Converts between int and string arrays one element at a time, keeping their order and length.
 */
using System;
using System.Web;

namespace com.dravirio.ECommerceApi.Util
{
	///<summary> 
	///   to manage 
	///   conversion between c# c++ ...
	///</summary> 
	public class ArrayUtils
	{
		public static string[] convertToStringArray( int[] ints) 
		{
			 string[] part = new string[ ints.Length ];
			 for(int i=0; i<ints.Length; i++) 
			 {
				part[i]  =   Convert.ToString( ints[i] ); 
			 }
			 return  part;
		}

		// Convert string[] to int[];
		public  static int[]  convertToIntArray( string[] part) 
		{
			// Convert.ToInt32 throws on text that is not a number or is outside the int range, and
			// a null entry becomes 0.
			int[] ints = new int[ part.Length ];
			for(int i=0; i<part.Length; i++) 
			{
				ints[i]  =   Convert.ToInt32( part[i] ); 
			}
			return  ints;
		}
	}
}
