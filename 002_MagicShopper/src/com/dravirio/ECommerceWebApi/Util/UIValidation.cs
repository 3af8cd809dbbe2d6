/*
 * Static checks for web form input, all reporting failure the same way: the check adds an entry to
 * the DynaValidator passed in and, except for oneRequiredShipping which returns nothing, returns
 * false, while a passing value returns true. Most test a string against character rules or regular
 * expressions built anew on each call, with isRequired deciding only whether a blank or
 * whitespace-only value is refused at once; others take list indexes, posted files or list boxes.
 * The control-aware variants add an empty-text entry, mark the control through
 * UIUtil.setControlBorderToRed, clear text boxes, and call UIUtil.resetControlColor when the value
 * passes. String arguments must not be null, since most checks call Trim or Length on them.
 * Nothing is kept between calls, so checks may run in any order.
 */
namespace com.dravirio.ECommerceWebApi.Util{

	using System;

	using System.Text.RegularExpressions;

	using System.Web;

	using Maverick.Crazy.Web.Controls;

	using System.Web.UI.WebControls;

	public class UIValidation{



		/// <summary>
		/// No method in this class reads these constants; callers pass them in as the message, str1
		/// or str2 arguments.
		/// </summary>
		public const string CATEGORY_REQUIRED = "Category name required.";

		public const string SUBCATEGORY_REQUIRED = "Subcategory name required.";

		public const string DESCRIPTION_REQUIRED = "Description required.";

		public const string IMAGE_REQUIRED = "Image required.";



		public const string NAMENUMBER_REQUIRED = "Name or number required";

		public const string EMAIL_REQUIRED = "Valid email required.";

		public const string DOMAIN_URL_REQUIRED = "Domain Url required.";



		public const string PASSWORD_REQUIRED = "Password required.";

		public const string SECRETQUESTION_REQUIRED = "Secret question required.";

		public const string SECRETANSWER_REQUIRED = "Secret answer required.";

		public const string ORDERSTATUS_REQUIRED = "Order Status Number required.";

		public const string ORDERNUMBER_REQUIRED = "Order Number required.";

		public const string ORDERNUMBER_FORMAT = "Order must be numeric";

		public const string SHIPPINGID_REQUIRED = "Order Shipping Number required.";			

		public const string STATUSSTAGE_REQUIRED = "Status Stage required.";

		public const string SHIPPINGNUMBER_REQUIRED = "Shipping Number required";

		public const string STATUSPROCEESSED_REQUIRES = "Status Processed required.";

		public const string SHOPPERNUMBER_REQUIRED = "Shopper Number required";

		public const string SHOPPINGCARTID_REQUIRED = "Shopping cart number required.";

		public const string PAYMENTTYPE_REQUIRED = "Payment type required.";

		public const string PAYMENTSTATUS_REQUIRED = "Payment status required";



		public const string EMAIL_FORMAT = "Valid email required.";		



		public const string FNAMEBILL_REQUIRED = "Billing first name required";

		public const string LNAMEBILL_REQUIRED = "Billing last name required";

		public const string ADDRESS1BILL_REQUIRED = "Billing address1 required.";	

		public const string CITYBILL_REQUIRED = "Billing city required.";

		public const string STATEBILL_REQUIRED = "Billing state required.";

		public const string ZIPBILL_REQUIRED = "Billing zip required.";

		public const string PROVINCEBILL_REQUIRED = "Billing province required.";

		public const string FAXBILL_FORMAT = "Billing fax wrong format. ";

		public const string PHONEBILL_REQUIRED = "Billing phone required";

		public const string EMAILBILL_REQUIRED = "Valid billing email required.";		



		public const string FNAMESHIP_REQUIRED = "Shipping first name required";

		public const string LNAMESHIP_REQUIRED = "Shipping last name required";

		public const string ADDRESS1SHIP_REQUIRED = "Shipping address1 required.";	

		public const string CITYSHIP_REQUIRED = "Shipping city required.";

		public const string STATESHIP_REQUIRED = "Shipping state required.";

		public const string ZIPSHIP_REQUIRED = "Shipping zip required.";

		public const string PROVINCESHIP_REQUIRED = "Shipping province required.";

		public const string FAXSHIP_FORMAT = "Shipping Fax wrong format. ";

		public const string PHONESHIP_REQUIRED = "Shipping phone required";

		public const string EMAILSHIP_REQUIRED = "Valid shipping email required.";	



		public const string FNAME_REQUIRED = "First name required";

		public const string LNAME_REQUIRED = "Last name required";

		public const string ADDRESS1_REQUIRED = "Address1 required.";	

		public const string CITY_REQUIRED = "City required.";

		public const string STATE_REQUIRED = "State required.";

		public const string ZIP_REQUIRED = "Zip required.";

		public const string PROVINCE_REQUIRED = "Province required.";

		public const string COUNTRY_REQUIRED = "Country required.";

		public const string FAX_FORMAT = "Fax format wrong.";

		public const string PHONEMORNING_REQUIRED = "Morning phone number required";

		public const string PHONEEVENING_REQUIRED = "Evening phone number required";



		public const string PRODUCTNAME_REQUIRED = "Product name required.";

		public const string SKU_REQUIRED = "SKU required.";

		public const string MANUFACTURER_REQUIRED = "Manufacturer name required";

		public const string PRICE_REQUIRED = "Price required.";

		public const string PROPERTYNAME_REQUIRED = "Property name required.";

		public const string PROPERTYVALUE_REQUIRED = "Property value required.";

		public const string FROMDATE_REQUIRED = "Start date required.";

		public const string TODATE_REQUIRED = "End date required.";

		public const string COUNTRYDDL_REQUIRED = "Country selection required.";	

		public const string STATEDDL_REQUIRED = "State selection required";		

		

		public const string COUNTRYBILLDDL_REQUIRED = "Billing country required.";		

		public const string COUNTRYSHIPDDL_REQUIRED = "Shipping country required.";		

		public const string STATEBILLDDL_REQUIRED = "Billing state required.";		

		public const string STATESHIPDDL_REQUIRED = "Shipping state required.";		



		public const string DDLSELECTEDITEM  = "Please select an item from the dropdown lists.";	

		public const string USERNAME_REQUIRED = "User name required.";

		public const string PRODUCTNUMBER_REQUIRED = "Product number required.";	



		public const string SHOPCARTITEMPRICE_REQUIRED = "Shopping cart item price required.";

		public const string QUANTITY_REQUIRED = "Quantity required";

		public const string QUANTITY_FORMAT = "Quantity must be numeric.";

		public const string SHOPPINGCARTITEMID_REQUIRED = "Shopping cart item id required";

		public const string SUBTOTALREQUIRED = "Subtotal price required.";

		public const string TOTAL_REQUIRED = "Total price required.";

		public const string SHIPPINGCOST_REQUIRED = "Shipping costs required.";

		public const string TAX_REQUIRED = "Tax required.";

		public const string PRICE_FORMAT = "Product price wrong format.";

		public const string SALEPRICE_FORMAT = "Product sale price wrong format.";

		public const string PASSWORD_CONFIRMATION_PROBLEM = "Password and confirm password need to match.";

		

		public const string SUBTOTAL_FORMAT = "Subtotal format wrong.";

		public const string TOTAL_FORMAT = "Total format wrong.";

		public const string TAX_FORMAT = "Tax format wrong";

		public const string SHIPPINGLIST_WRONG = "Shipping list wrong.";

		public const string PROPERTYLIST_REQUIRED = "Property list cannot be empty.";

		public const string HOTSELLERLIST_REQUIRED = "Hotseller list cannot be empty.";

		public const string CONSTRING_REQUIRED = "Connection string required.";

		public const string DBNAME = "Database name required.";

		public const string DBSERVERNAME = "Database server name required.";

		public const string ADMINPWD = "Admin password required.";

		public const string ADMINEMAIL = "Admin email required.";

		public const string MENUFOLDER_REQUIRED = "Menu folder required.";

		public const string CATEGORYIMAGEFOLDER_REQUIRED = "Category image folder required.";

		public const string SUBCATEGORYIMAGEFOLDER_REQUIRED = "Subcategory image folder required.";

		public const string PRODUCTIMAGEFOLDER_REQUIRED = "Product image folder required.";

		public const string THUMBNAILWIDTH_REQUIRED = "Thumbnail width required.";

		public const string THUMBNAILHEIGHT_REQUIRED = "Thumbnail height required.";

		public const string SEARCHRESULTPERPAGE_REQUIRED = "Search result per page required.";

		public const string SEARCHRESULEPERCOLUMN_REQUIRED = "Search result per column required.";

		public const string PAYPALBUSINESSEMAIL_REQUIRED = "Valid Paypal business email required.";

		/// <summary>
		/// These four pairs label ship0 to ship3 as Ship1 to Ship4 in the displayed text.
		/// </summary>
		public const string SHIP0_REQUIRED = "Value for Ship1 required";

		public const string SHIP0_FORMAT = "Ship1 format wrong.";

		public const string SHIP1_REQUIRED = "Value for Ship2 required";

		public const string SHIP1_FORMAT = "Ship2 format wrong.";

		public const string SHIP2_REQUIRED = "Value for Ship3 required";

		public const string SHIP2_FORMAT = "Ship3 format wrong.";

		public const string SHIP3_REQUIRED = "Value for Ship4 required";

		public const string SHIP3_FORMAT = "Ship4 format wrong.";

		public const string USA_PHONE_NUMBER_FORMAT = "USA phone number format: XXX-XXX-XXXX ";

		public const string USA_FAX_NUMBER_FORMAT = "USA fax number format: XXX-XXX-XXXX ";



		public const string JPG_EXTENTION = ".jpg picture format required ";

		public const string CHECKEDSHIPPINGOPTION = "At least one of the shipping options should be checked.";

		public const string FIXED_FREEAFTER_SHIP0 = "Fixed shipping (Free After) ship0 wrong format";

		public const string FIXED_FREEAFTER_SHIP1 = "Fixed shipping (Free After) ship1 wrong format";

		public const string FIXED_FREEAFTER_SHIP2 = "Fixed shipping (Free After) ship2 wrong format";

		public const string FIXED_FREEAFTER_SHIP3 = "Fixed shipping (Free After) ship3 wrong format";

		public const string PERCENTAGE_PERCENT_SHIP0 = "Percentage shipping (Percentage) ship0 wrong format";

		public const string PERCENTAGE_PERCENT_SHIP1 = "Percentage shipping (Percentage) ship1 wrong format";

		public const string PERCENTAGE_PERCENT_SHIP2 = "Percentage shipping (Percentage) ship2 wrong format";

		public const string PERCENTAGE_PERCENT_SHIP3 = "Percentage shipping (Percentage) ship3 wrong format";

		public const string PERCENTAGE_FREEAFTER_SHIP0 = "Percentage shipping (Free After) ship0 wrong format";

		public const string PERCENTAGE_FREEAFTER_SHIP1 = "Percentage shipping (Free After) ship1 wrong format";

		public const string PERCENTAGE_FREEAFTER_SHIP2 = "Percentage shipping (Free After) ship2 wrong format";

		public const string PERCENTAGE_FREEAFTER_SHIP3 = "Percentage shipping (Free After) ship3 wrong format";

		public const string RANGE_FROM_SHIP0_0 = "Range shipping (From) ship0 line 1 wrong format";

		public const string RANGE_FROM_SHIP0_1 = "Range shipping (From) ship0 line 2 wrong format";

		public const string RANGE_FROM_SHIP0_2 = "Range shipping (From) ship0 line 3 wrong format";

		public const string RANGE_FROM_SHIP0_3 = "Range shipping (From) ship0 line 4 wrong format";

		public const string RANGE_FROM_SHIP1_0 = "Range shipping (From) ship1 line 1 wrong format";

		public const string RANGE_FROM_SHIP1_1 = "Range shipping (From) ship1 line 2 wrong format";

		public const string RANGE_FROM_SHIP1_2 = "Range shipping (From) ship1 line 3 wrong format";

		public const string RANGE_FROM_SHIP1_3 = "Range shipping (From) ship1 line 4 wrong format";

		public const string RANGE_FROM_SHIP2_0 = "Range shipping (From) ship2 line 1 wrong format";

		public const string RANGE_FROM_SHIP2_1 = "Range shipping (From) ship2 line 2 wrong format";

		public const string RANGE_FROM_SHIP2_2 = "Range shipping (From) ship2 line 3 wrong format";

		public const string RANGE_FROM_SHIP2_3 = "Range shipping (From) ship2 line 4 wrong format";

		public const string RANGE_FROM_SHIP3_0 = "Range shipping (From) ship3 line 1 wrong format";

		public const string RANGE_FROM_SHIP3_1 = "Range shipping (From) ship3 line 2 wrong format";

		public const string RANGE_FROM_SHIP3_2 = "Range shipping (From) ship3 line 3 wrong format";

		public const string RANGE_FROM_SHIP3_3 = "Range shipping (From) ship3 line 4 wrong format";

		public const string RANGE_TO_SHIP0_0 = "Range shipping (To) ship1 line 1 wrong format";

		public const string RANGE_TO_SHIP0_1 = "Range shipping (To) ship1 line 2 wrong format";

		public const string RANGE_TO_SHIP0_2 = "Range shipping (To) ship1 line 3 wrong format";

		public const string RANGE_TO_SHIP0_3 = "Range shipping (To) ship1 line 4 wrong format";

		public const string RANGE_TO_SHIP1_0 = "Range shipping (To) ship1 line 1 wrong format";

		public const string RANGE_TO_SHIP1_1 = "Range shipping (To) ship1 line 2 wrong format";

		public const string RANGE_TO_SHIP1_2 = "Range shipping (To) ship1 line 3 wrong format";

		public const string RANGE_TO_SHIP1_3 = "Range shipping (To) ship1 line 4 wrong format";

		public const string RANGE_TO_SHIP2_0 = "Range shipping (To) ship2 line 1 wrong format";

		public const string RANGE_TO_SHIP2_1 = "Range shipping (To) ship2 line 2 wrong format";

		public const string RANGE_TO_SHIP2_2 = "Range shipping (To) ship2 line 3 wrong format";

		public const string RANGE_TO_SHIP2_3 = "Range shipping (To) ship2 line 4 wrong format";

		public const string RANGE_TO_SHIP3_0 = "Range shipping (To) ship3 line 1 wrong format";

		public const string RANGE_TO_SHIP3_1 = "Range shipping (To) ship3 line 2 wrong format";

		public const string RANGE_TO_SHIP3_2 = "Range shipping (To) ship3 line 3 wrong format";

		public const string RANGE_TO_SHIP3_3 = "Range shipping (To) ship3 line 4 wrong format";

		public const string RANGE_VALUE_SHIP0_0 = "Range shipping (Value) ship1 line 1 wrong format";

		public const string RANGE_VALUE_SHIP0_1 = "Range shipping (Value) ship1 line 2 wrong format";

		public const string RANGE_VALUE_SHIP0_2 = "Range shipping (Value) ship1 line 3 wrong format";

		public const string RANGE_VALUE_SHIP0_3 = "Range shipping (Value) ship1 line 4 wrong format";

		public const string RANGE_VALUE_SHIP1_0 = "Range shipping (Value) ship1 line 1 wrong format";

		public const string RANGE_VALUE_SHIP1_1 = "Range shipping (Value) ship1 line 2 wrong format";

		public const string RANGE_VALUE_SHIP1_2 = "Range shipping (Value) ship1 line 3 wrong format";

		public const string RANGE_VALUE_SHIP1_3 = "Range shipping (Value) ship1 line 4 wrong format";

		public const string RANGE_VALUE_SHIP2_0 = "Range shipping (Value) ship2 line 1 wrong format";

		public const string RANGE_VALUE_SHIP2_1 = "Range shipping (Value) ship2 line 2 wrong format";

		public const string RANGE_VALUE_SHIP2_2 = "Range shipping (Value) ship2 line 3 wrong format";

		public const string RANGE_VALUE_SHIP2_3 = "Range shipping (Value) ship2 line 4 wrong format";

		public const string RANGE_VALUE_SHIP3_0 = "Range shipping (Value) ship3 line 1 wrong format";

		public const string RANGE_VALUE_SHIP3_1 = "Range shipping (Value) ship3 line 2 wrong format";

		public const string RANGE_VALUE_SHIP3_2 = "Range shipping (Value) ship3 line 3 wrong format";

		public const string RANGE_VALUE_SHIP3_3 = "Range shipping (Value) ship3 line 4 wrong format";

		public const string RANGE_FREEAFTER_SHIP0 = "Range shipping (Free After) ship0 wrong format";

		public const string RANGE_FREEAFTER_SHIP1 = "Range shipping (Free After) ship1 wrong format";

		public const string RANGE_FREEAFTER_SHIP2 = "Range shipping (Free After) ship2 wrong format";

		public const string RANGE_FREEAFTER_SHIP3 = "Range shipping (Free After) ship3 wrong format";

		public const string PAYMENT_TYPE_REQUIRED = "At least one payment type needs to be selected.";		

		public const string NUMBER_REQUIRED = "Number required.";

		

		/// <summary>
		/// With isRequired false, empty input gets past the first branch and goes on to the pattern
		/// tests. An empty string has no nonzero digit, so it is refused.
		/// </summary>
		public static bool IsNaturalNumber(DynaValidator dynaValidator, string strNumber, bool isRequired, string message) {



			// Matches any character other than 0-9, so a sign, point, space or letter anywhere
			// refuses the input.
			Regex regExp2 = new Regex("[^0-9]");

			// Unanchored, so it only needs some nonzero digit somewhere; with regExp2 ruling out
			// every non-digit, '007' passes and '000' fails for lack of a 1-9.
			Regex regExp1 = new Regex("0*[1-9][0-9]*");



			// Trim serves only this blank test; the pattern tests see the untrimmed text, so ' 12'
			// fails on its space even when isRequired is true.
			if (isRequired && strNumber.Trim().Length == 0) {

				dynaValidator.AddError(message);

				return false;

			} else if (regExp2.IsMatch(strNumber) || !regExp1.IsMatch(strNumber)) {  

				dynaValidator.AddError(message);

				return false;

			}



			return true;

		}



		/// <summary>
		/// Index 0, the first entry, is taken as no selection and refused; every other index
		/// passes, negative ones included.
		/// </summary>
		public static bool dropDownListNoZeroSelectedItem(DynaValidator dynaValidator, int index, bool isRequired, string message)

		{

			if(index == 0)

			{

				dynaValidator.AddError(message);

				return false;

			}

			return true;

		}



		/// <summary>
		/// The caller works out whether a payment type was chosen; this only turns a false into an
		/// error entry carrying message.
		/// </summary>
		public static bool paymentTypeRequired(DynaValidator dynaValidator, bool selectionResult, string message)

		{			

			if(selectionResult == false)

			{

				dynaValidator.AddError(message);

				return false;

			}

			return true;

		}



		/// <summary>
		/// Passes when every character is 0-9; unlike IsNaturalNumber no nonzero digit is needed,
		/// so '0' and '000' pass, and an empty string passes when isRequired is false since nothing
		/// matches regExp1. '-1', '1.5' and ' 12' fail. No length limit is applied, so a passing
		/// value need not fit an int.
		/// </summary>
		public static bool IsWholeNumber(DynaValidator dynaValidator, string strNumber, bool isRequired, string message) {



			Regex regExp1 = new Regex("[^0-9]");



			if (isRequired && strNumber.Trim().Length == 0) {

				dynaValidator.AddError(message);

				return false;

			}	else if (regExp1.IsMatch(strNumber)) {

				dynaValidator.AddError(message);

				return false;

			}



			return true;

		}		



		public static bool IsPositiveNegativeInteger(DynaValidator dynaValidator, string strNumber, bool isRequired, string message) {



			// Rejects any character other than a digit or hyphen, which also keeps out the
			// trailing line break that $ in regExp2 would allow.
			Regex regExp1 = new Regex("[^0-9-]");

			// Anchored at both ends: one optional leading minus, then at least one digit. '-12'
			// and '007' pass; '1-2', '--3' and an empty string fail, the last even when isRequired
			// is false.
			Regex regExp2 = new Regex("^-[0-9]+$|^[0-9]+$");



			if (isRequired && strNumber.Trim().Length == 0) {

				dynaValidator.AddError(message);

				return false;

			}	else if (regExp1.IsMatch(strNumber) || !regExp2.IsMatch(strNumber)) {

				dynaValidator.AddError(message);

				return false;

			}



			return true;

		}



		public static bool IsPositiveNumber(DynaValidator dynaValidator, string strNumber, bool isRequired, string message) {



			// Only digits and points may appear, so a minus sign, and with it any negative value,
			// is refused here.
			Regex regExp1 = new Regex("[^0-9.]");

			// The second alternative is anchored only at the end, so the text must end with a
			// digit: '.5' and '1.25' pass, '5.' and an empty string fail. Zero passes, since only
			// characters are checked, not the value.
			Regex regExp2 = new Regex("^[.][0-9]+$|[0-9]*[.]*[0-9]+$");

			// Matches two points anywhere, so '1.2.3' and '..5' are refused even though '..5' ends
			// with a digit.
			Regex regExp3 = new Regex("[0-9]*[.][0-9]*[.][0-9]*");



			if (isRequired && strNumber.Trim().Length == 0) {

				dynaValidator.AddError(message);

				return false;

			} else if (regExp1.IsMatch(strNumber) || !regExp2.IsMatch(strNumber) || regExp3.IsMatch(strNumber)) {

				dynaValidator.AddError(message);

				return false;

			}



			return true;

		}



		/// <summary>
		/// Each character is checked on its own; a required text left empty or a non-digit character adds the
		/// message.
		/// </summary>
		public static bool IsPositiveInteger(DynaValidator dynaValidator, string strNumber, bool isRequired, string message) {

			if (isRequired && strNumber.Trim().Length == 0) {

				dynaValidator.AddError(message);

				return false;

			}

			// With isRequired false an empty string skips the loop and passes, unlike
			// IsNaturalNumber, which refuses it.
			for (int i = 0; i < strNumber.Length; i++) {

				string tempStr = strNumber.Substring(i, 1);

				// Char.IsDigit accepts any Unicode decimal digit, not only 0-9, so this is looser
				// than the regex-based checks.
				if (!Char.IsDigit(tempStr, 0)) {

					dynaValidator.AddError(message);

					return false;

				}

			}



			return true;

		}

		

		public static bool IsNumber(DynaValidator dynaValidator, string strNumber, bool isRequired, string message) {



			// First filter: only digits, points and hyphens may appear.
			Regex regExp1 = new Regex("[^0-9.-]");

			// Refuses two or more points, such as '1.2.3'.
			Regex regExp2 = new Regex("[0-9]*[.][0-9]*[.][0-9]*");

			// Refuses two or more hyphens, such as '--5' or '1-2-3'.
			Regex regExp3 = new Regex("[0-9]*[-][0-9]*[-][0-9]*");

			// Anchored: a leading '-', '.', '-.' or digit, then digits, optional points and a
			// final digit run. '-1.5', '.5' and '-.5' match; '1.' does not, because the text must
			// end with a digit.
			string strRegExp1 = @"^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";

            // Covers plain integers, including a single digit such as '7', which strRegExp1 cannot
            // match since it needs at least two characters; '-42' also matches here.
            string strRegExp2= @"^([-]|[0-9])[0-9]*$";

			Regex regExp = new Regex("(" + strRegExp1 + ")|(" + strRegExp2 + ")");



			// All four tests must agree: '1-2' gets past regExp3, having only one hyphen, but
			// fails both anchored patterns because a hyphen may only lead.
			if (isRequired && strNumber.Trim().Length == 0) {

				dynaValidator.AddError(message);

				return false;	

			} 	else if (regExp1.IsMatch(strNumber) || regExp2.IsMatch(strNumber) || regExp3.IsMatch(strNumber) || !regExp.IsMatch(strNumber)) {

				dynaValidator.AddError(message);

				return false;

			}



			return true;

		}



		public static bool IsAlpha(DynaValidator dynaValidator, string strToCheck, bool isRequired, string message) {



			// Any character outside ASCII letters fails, so 'New York' with its space and accented
			// names are refused; an empty string passes when isRequired is false.
			Regex regExp1 = new Regex("[^a-zA-Z]");



			if (isRequired && strToCheck.Trim().Length == 0) {

				dynaValidator.AddError(message);

				return false;

			} if (regExp1.IsMatch(strToCheck)) {

				dynaValidator.AddError(message);

				return false;

			}



			return true;

		}



		public static bool IsAlphaNumeric(DynaValidator dynaValidator, string strToCheck, bool isRequired, string message) {



			// Same rule as IsAlpha with ASCII digits allowed: 'AB12' passes, 'AB-12' and 'AB 12'
			// fail.
			Regex regExp1 = new Regex("[^a-zA-Z0-9]");



			if (isRequired && strToCheck.Trim().Length == 0) {

				dynaValidator.AddError(message);

				return false;

			} if (regExp1.IsMatch(strToCheck)) {

				dynaValidator.AddError(message);

				return false;

			}



			return true;

		}



		public static bool isRequired(DynaValidator dynaValidator, string strToCheck, bool isRequired, string message) {



			// A value of only whitespace counts as blank; with isRequired false every string
			// passes.
			if (isRequired && strToCheck.Trim().Length == 0) {

				dynaValidator.AddError(message);

				return false;

			} 



			return true;

		}



		public static bool jpgRequired(DynaValidator dynaValidator, HttpPostedFile file, bool isRequired, string message) {



			HttpPostedFile thumbFile = file;

			// The check rests on the posted file name alone; GetExtension returns the part from
			// the last point, or an empty string when there is none.
			string extension = System.IO.Path.GetExtension(thumbFile.FileName);



			// Lower-casing lets '.JPG' pass, while '.jpeg' and a name with no extension fail.
			if(extension.ToLower().Equals(".jpg") == false) {			

				dynaValidator.AddError(message);

				return false;

			} 			

			return true;

		}

		

		/// <summary>
		/// Blank check for a text box that shows failure on the box itself rather than through a
		/// message.
		/// </summary>
		public static bool checkTextBox(DynaValidator dynaValidator, string strToCheck, bool isRequired, TextBox box) {			



			if (isRequired && strToCheck.Trim().Length == 0) {

				// The empty entry only marks the validator as failed; the red border is what the
				// user sees.
				dynaValidator.AddError("");

				UIUtil.setControlBorderToRed(box);

				// Clearing the text removes whitespace-only input, which is the only kind that
				// reaches here besides an empty box.
				box.Text = "";

				return false;

			} 

			// Also reached whenever isRequired is false, so a border set red by an earlier failed
			// check is undone.
			UIUtil.resetControlColor(box);

			return true;

		}

				

		public static bool checkDropDownList(DynaValidator dynaValidator, int index, bool isRequired, DropDownList list) {			



			// Index 0 counts as no selection; unlike checkTextBox, the selection is left as it is.
			if(index ==0 ){

				dynaValidator.AddError("");

				UIUtil.setControlBorderToRed(list);

				return false;

			}

			UIUtil.resetControlColor(list);

			return true;

		}



		public static bool areTextBoxesSame(DynaValidator dynaValidator, string str1, string str2, bool isRequired, TextBox box1, TextBox box2, string message) {

		

			// The blank test runs first, so a half-filled pair gets the message before any
			// comparison.
			if (isRequired) {

				if (str1.Trim().Length == 0 || str2.Trim().Length == 0) {

					dynaValidator.AddError(message);

					UIUtil.setControlBorderToRed(box1);

					UIUtil.setControlBorderToRed(box2);

					box1.Text = "";

					box2.Text = "";

					return false;

				}

			}

			// Compared after trimming and case-sensitively: ' abc' and 'abc ' match, 'Abc' and
			// 'abc' do not. Two blanks match when isRequired is false.
			if (!str1.Trim().Equals(str2.Trim())) {

				dynaValidator.AddError(message);

				UIUtil.setControlBorderToRed(box1);

				UIUtil.setControlBorderToRed(box2);

				// Both boxes are emptied, so the user has to type both values again.
				box1.Text = "";

				box2.Text = "";

				return false;

			}



			UIUtil.resetControlColor(box1);

			UIUtil.resetControlColor(box2);

			return true;

		}



		public static bool isZipNumber(DynaValidator dynaValidator, string strToCheck, bool isRequired, TextBox control) {			



			if (isRequired && strToCheck.Trim().Length == 0) {

				dynaValidator.AddError("");

				UIUtil.setControlBorderToRed(control);

				control.Text = "";

				return false;

			} 



			for (int i = 0; i < strToCheck.Length; i++) {

				string tempStr = strToCheck.Substring(i, 1);

				try {

					// Hyphens and spaces skip int.Parse through the short-circuit; any other
					// character is parsed alone, and a letter makes it throw FormatException,
					// which fails the check. '12345-6789' passes, 'A1B 2C3' fails.
					if (!tempStr.Equals("-") && !tempStr.Equals(" ") && int.Parse(tempStr) < 0) {

						int.Parse(tempStr);

					}

				}	catch (System.FormatException) {

						dynaValidator.AddError("");

						UIUtil.setControlBorderToRed(control);

						control.Text = "";

						return false;

				}

			}



			// An empty string with isRequired false skips the loop and passes.
			UIUtil.resetControlColor(control);

			return true;

		}



		/// <summary>
		/// str1 is the message for a blank value and str2 for a non-digit; a failure adds the
		/// message but leaves the box's look unchanged, and only success calls resetControlColor.
		/// </summary>
		public static bool IsRequiredNumeric(DynaValidator dynaValidator, string strNumber, bool isRequired, TextBox box, string str1, string str2) {



			if (isRequired && strNumber.Trim().Length == 0) {

				dynaValidator.AddError(str1);

				return false;

			}

			

			for (int i = 0; i < strNumber.Length; i++) {

				Char myChar = strNumber[i];

				if (! Char.IsDigit(myChar)) {

					dynaValidator.AddError(str2);

					return false;

				}					

			}

			UIUtil.resetControlColor(box);

			return true;

		}



		public static bool isFloat(DynaValidator dynaValidator, string strToCheck, bool isRequired, string message) {

				

			// Unlike the other checks, blank input is refused whether or not isRequired is set.
			if (strToCheck.Trim().Length == 0) {

				dynaValidator.AddError(message);

				return false;

			} 

			try{

				// float.Parse reads with the current culture and takes forms the pattern checks
				// refuse, such as ' -3 ', '1e3' or a group separator, so what passes depends on
				// the culture setting.
				float.Parse(strToCheck);

				return true;

			}	catch (System.FormatException){

				dynaValidator.AddError(message);

				return false;

			}

		}



		public static bool areStringsSame(DynaValidator dynaValidator, string str1, string str2, bool isRequired, string message) {



			if (isRequired) {

				// Blank test first, then the same trimmed, case-sensitive comparison as
				// areTextBoxesSame, without touching any control.
				if (str1.Trim().Length == 0 || str2.Trim().Length == 0) {

					dynaValidator.AddError(message);

					return false;

				}

			}

			if (!str1.Trim().Equals(str2.Trim())) {

				dynaValidator.AddError(message);

				return false;

			}

			return true;

		}



		public static bool isEmail(DynaValidator dynaValidator, string inputEmail, bool isRequired, string message) {			





			if (isRequired && inputEmail.Trim().Length == 0) {

				dynaValidator.AddError(message);

				return false;

			}



			string strRegEx = "\\w+([-+.]\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*";



			Regex rxEmail = new Regex(strRegEx);

			if (rxEmail.IsMatch(inputEmail)) {

				return true;

			} else {

				dynaValidator.AddError(message);

				return false;

			}

		}



		public static bool isUsaPhoneFormat(DynaValidator dynaValidator, string strToCheck, bool isRequired, string message) {

			

			// Unanchored alternation: either a three-digit code in parentheses, or an optional
			// 'NNN-' followed by 'NNN-NNNN' and an optional ' x' extension. '555-123-4567' and
			// '123-4567 x12' match; an empty string never matches, so blank input always fails.
			string strRegEx = @"\(\d{3}\) ?|(\d{3}-)?\d{3}-\d{4}( x\d{0,})?";



			Regex rxEmail = new Regex(strRegEx);

			if (rxEmail.IsMatch(strToCheck)) {

				return true;

			} else {

				dynaValidator.AddError(message);

				return false;

			}

		}





		public static bool isShippingListCorrect(DynaValidator dynaValidator, ListBox shippingList, bool isRequired, string message) {

			

			ListItemCollection items = shippingList.Items;

			// Each item's Value, not its shown text, must parse as a float; the first failure adds
			// the message and stops the loop. An empty list passes.
			foreach (ListItem item in items) {

				try{

			 		float.Parse(item.Value);

				}	catch (System.FormatException){

						dynaValidator.AddError(message);

						return false;

				}

			}	

			return true;

		}



		public static bool hasItems(DynaValidator dynaValidator, ListBox list, bool isRequired, string message) {			



			// Only an empty list is refused; the items themselves are not inspected.
			if (list.Items.Count==0) {

				dynaValidator.AddError(message);

				return false;

			} 

			return true;

		}



		/// <summary>
		/// Adds the error when isRequired is true and the count is zero. Nothing is returned, so
		/// callers must ask the validator whether errors were recorded.
		/// </summary>
		public static void oneRequiredShipping(DynaValidator dynaValidator, int shippingCount, bool isRequired, string message) {

			

			// Only a count of exactly zero records the error.
			if (isRequired && shippingCount==0) {

				dynaValidator.AddError(message);

			}

		}





	}

}
