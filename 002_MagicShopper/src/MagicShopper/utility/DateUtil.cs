/*
 * Formats a DateTime as slash-separated numbers in the order named by one of the four pattern
 * constants, and throws ConfigurationException for any other pattern. The pattern is lower-cased
 * before matching, so "MM/DD/YYYY" also matches.
 */
using System;
using System.Text;

using MagicShopper.exceptions;

namespace MagicShopper.utility{
	public class DateUtil{
		public static string mmddyy = "mm/dd/yy";
		public static string mmddyyyy = "mm/dd/yyyy";
		public static string yyyymmdd = "yyyy/mm/dd";
		public static string ddmmyy = "dd/mm/yy";


		public DateUtil(){

		}

		/// <summary>
		/// date formatting using the pattern from the configurtion file
		/// pattern is defined in the constants:mmddyy, mmddyyyy etc
		/// </summary>
		public static string dateFormatConvert(DateTime datetime, string pattern){

			// Both month-first patterns give the same output: parts are not zero-padded and the
			// year keeps all four digits, so day 5 of month 3 with "mm/dd/yy" gives "3/5/"
			// followed by the full year.
			if(pattern.ToLower().Equals(mmddyy) || pattern.ToLower().Equals(mmddyyyy)){
				StringBuilder sb = new StringBuilder();
				sb.Append(datetime.Month.ToString());
				sb.Append("/");
				sb.Append(datetime.Day.ToString());
				sb.Append("/");
				sb.Append(datetime.Year.ToString());

				return sb.ToString();
			}

			if(pattern.ToLower().Equals(ddmmyy)){
				StringBuilder sb = new StringBuilder();
				sb.Append(datetime.Day.ToString());
				sb.Append("/");
				sb.Append(datetime.Month.ToString());
				sb.Append("/");
				sb.Append(datetime.Year.ToString());

				return sb.ToString();
			}

			if(pattern.ToLower().Equals(yyyymmdd)){
				StringBuilder sb = new StringBuilder();
				sb.Append(datetime.Year.ToString());
				sb.Append("/");
				sb.Append(datetime.Month.ToString());
				sb.Append("/");
				sb.Append(datetime.Day.ToString());

				return sb.ToString();
			}

			throw new ConfigurationException("DateTime config does not match MagicMerchant datetime config types.");
		}
	}
}
