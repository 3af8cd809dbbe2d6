namespace com.dravirio.ECommerceApi.Builder
{
    using System;
    using System.Collections;


    /// <summary>
    /// Property names and values of a product.
    /// </summary>
    public class ProductProperties
    {
        //instance members
        private int _prodId;
        /// <summary>
        /// Both entry tables are id-to-text lookups shared by all names and values of this product.
        /// </summary>
        private Hashtable _propertyNameEntry;
        private Hashtable _propertyValueEntry;

        private Hashtable _propertyMap;// store arraylists with the propertyNameId as the key. So, its a map
                                        //of properNameid to arraylist consisting of propertyValueids.

        public ProductProperties(int prodId)
        {
            this._propertyValueEntry = new Hashtable();
            this._propertyNameEntry = new Hashtable();
            this._propertyMap = new Hashtable();
            this._prodId = prodId;
        }
        /// <summary>
        /// The same value may be added to a name's list more than once; getPropertyValues removes
        /// the repeats.
        /// </summary>
        public void addProperty(int propertyNameId, string propertyName, int propertyValueId, string propertyValueName)
        {
            //first add to propertyMap. 
            if (this._propertyMap[propertyNameId] == null) //if there is no propertyset like this before, add a new property key and set them
            {
                ArrayList tmp = new ArrayList();
                tmp.Add(propertyValueId);
                this._propertyMap.Add(propertyNameId, tmp);

            }
            else //else just add the current propertyValue to the list of existing value associated with that propertyName key
            {
                ArrayList tmp = (ArrayList)this._propertyMap[propertyNameId];
                // Removing the key and adding it back is not needed, since tmp is the same list
                // object that is already stored.
                this._propertyMap.Remove(propertyNameId);
                tmp.Add(propertyValueId);
                this._propertyMap.Add(propertyNameId, tmp);
            }
            //add to propertyValue entry
            if (this._propertyValueEntry[propertyValueId] == null) //if this key has not already added before.
            {
                this._propertyValueEntry.Add(propertyValueId, propertyValueName);
            }
            //add to propertyName entry
            if (this._propertyNameEntry[propertyNameId] == null) //if this key has not already added before.
            {
                this._propertyNameEntry.Add(propertyNameId, propertyName);
            }
        }
        public System.Collections.Hashtable PropertyNameEntry
        {
            get { return this._propertyNameEntry; }
            set { this._propertyNameEntry = value; }
        }
        public System.Collections.Hashtable PropertyValueEntry
        {
            get { return this._propertyValueEntry; }
            set { this._propertyValueEntry = value; }
        }
        public System.Collections.Hashtable propertyMap
        {
            get { return this._propertyMap; }
            set { this._propertyMap = value; }
        }
        public int prodId
        {
            get { return this._prodId; }
        }
        /// <summary>
        /// Gets the property values based on the propertyNameId supplied.
        /// </summary>
        /// <param name="propertyNameId"></param>
        /// <returns>Returns hashmap of values indexed by ID</returns>
        public Hashtable getPropertyValues(int propertyNameId)
        {
            ArrayList tmp = (ArrayList)this._propertyMap[propertyNameId]; //assuming all the values stored are integers
            Hashtable valuesMap = new Hashtable();
            for (int i = 0; i < tmp.Count; i++)
            {
                int currentValue = (int)tmp[i];
                if (!valuesMap.Contains(currentValue))
                {
                    valuesMap.Add(currentValue, this._propertyValueEntry[currentValue]);
                }

            }
            return valuesMap;
        }
    }
}
