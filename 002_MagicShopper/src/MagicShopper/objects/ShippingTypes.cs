/*
 * Holds the shop's configured shipping settings for each shipping method type. Names, enabled
 * flags, free-after thresholds and percentage rates are kept in Hashtables keyed by the type int.
 * Range tiers are kept in 4 by 4 float arrays indexed by type and option. The add methods fill the
 * settings in and the matching get methods read them back. The chosen method is a separate int,
 * set and read through its own pair of methods.
 */
using System;
using System.Collections;

namespace MagicShopper.objects
{
	/// <summary>
	/// Shipping method settings.
	/// </summary>
	public class ShippingTypes
	{
        /// <summary>
        /// Chosen shipping method type; it reads 0 until setShippingMethod is called.
        /// </summary>
        private int _selectedMethod;

		/// <summary>
		/// These tables are keyed by method type, and Hashtable.Add throws ArgumentException on a
		/// repeated key, so each add method below can be called only once per type.
		/// </summary>
		private Hashtable _shippingNames;
		private Hashtable _shippingNamesChecked;
		private Hashtable _fixedShippingFreeAfter;
		private Hashtable _percentageShipping;
		private Hashtable _percentageShippingFreeAfter;
		/// <summary>
		/// Range tiers indexed as [type, option]; both indexes must be 0 to 3 or
		/// IndexOutOfRangeException is thrown, and cells never set read as 0.
		/// </summary>
		private System.Single[,] _rangeShippingFromRange;
		private System.Single[,] _rangeShippingToRange;
		private System.Single[,] _rangeShippingValue;
		private System.Single[,] _rangeShippingFreeAfter;

	
		public ShippingTypes()
		{
			this._shippingNames = new Hashtable();
            this._shippingNamesChecked = new Hashtable();
			this._fixedShippingFreeAfter = new Hashtable();
			this._percentageShipping = new Hashtable();
			this._percentageShippingFreeAfter = new Hashtable();
			this._rangeShippingFromRange = new float[4,4];
			this._rangeShippingToRange = new float[4,4];
			this._rangeShippingValue = new float[4,4];
			this._rangeShippingFreeAfter = new float[4,4];
		}

        /// <summary>
        /// Builds a new table on every call, with fixed labels for types 0, 1 and 2, independent of
        /// the configured names in _shippingNames.
        /// </summary>
        public Hashtable getShippingMethodNames()
        {
            Hashtable names = new Hashtable();
            names.Add(0, "Fixed Shipping");
            names.Add(1, "Percentage Shipping"); 
            names.Add(2, "Range Shipping"); 
            return names;
        }

		public void addShippingNames(int type, string name)
		{
			this._shippingNames.Add(type, name);
		}
        public void addShippingCheck(int type, bool checkked)
        {
            this._shippingNamesChecked.Add(type, checkked);
        }

		public void addfixedShippingFA(int type, float value)
		{
			this._fixedShippingFreeAfter.Add(type, value);
		}

		public void addPercentageShipping(int type, float percent)
		{
			this._percentageShipping.Add(type, percent);
		}

		public void addPercentageShippingFA(int type, float value)
		{
			this._percentageShippingFreeAfter.Add(type, value);
		}

		public void addFromRangeShipping(int type, int option, float value)
		{
			this._rangeShippingFromRange[type,option] = value;
		}

		public void addToRangeShipping(int type, int option, float value)
		{
			this._rangeShippingToRange[type,option] = value;
		}

		public void addValueRangeShipping(int type, int option, float value)
		{
			this._rangeShippingValue[type,option] = value;
		}

		public void addRangeShippingFA(int type, int option, float value)
		{
			this._rangeShippingFreeAfter[type,option] = value;
		}

        public void setShippingMethod(int method)
        {
            this._selectedMethod = method;
        }
        public int getShippingMethod()
        {
            return this._selectedMethod;
        }
		public float getFixedShippingFA(int type)
		{
			// Unboxes the stored float; for a type never added the table returns null, and the
			// cast then throws NullReferenceException.
			return (float) this._fixedShippingFreeAfter[type];
		}

		public float getPercentageShippingPercent(int type)
		{
			return (float) this._percentageShipping[type];
		}

		public float getPercentageShippingFA(int type)
		{
			return (float) this._percentageShippingFreeAfter[type];
		}

		public float getFromRangeShipping(int type, int option)
		{
			return this._rangeShippingFromRange[type,option];
		}

		public float getToRangeShipping(int type, int option)
		{
			return this._rangeShippingToRange[type,option];
		}

		public float getValueRangeShipping(int type, int option)
		{
			return this._rangeShippingValue[type,option];
		}

		public float getRangeShippingFA(int type, int option)
		{
			return this._rangeShippingFreeAfter[type,option];
		}

        public Hashtable getCheckedShipNames()
        {
            // Returns the live table, so a caller that edits it changes this object's settings.
            return this._shippingNamesChecked;
        }
		public Hashtable getShippingNames()
		{
			return this._shippingNames;
		}

		public string getShippingName(int key)
		{
			System.Collections.IDictionaryEnumerator i =(System.Collections.IDictionaryEnumerator) this._shippingNames.GetEnumerator();

			// Compares each key through its string form, so an int key 1 and a string key "1" both
			// match key 1; a key whose text is not an integer makes int.Parse throw
			// FormatException, and null is returned when nothing matches.
			while(i.MoveNext())
			{
				if (int.Parse(i.Key.ToString()) == key)
				{
					return i.Value.ToString();
				}
			}
			
			return null;
		}
	}
}
