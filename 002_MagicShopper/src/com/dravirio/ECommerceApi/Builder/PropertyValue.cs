/*
 * Holds one value's text and the id of the property name it belongs to, with the record id and
 * dates inherited from AbstractPrimaryObject. The constructors range from bare name id and text up
 * to a full stored row with its dates.
 */
namespace com.dravirio.ECommerceApi.Builder
{
    using System;
    using com.dravirio.ECommerceApi.Basic;

    /// <summary>
    /// Value of a product property.
    /// </summary>
    public class PropertyValue:AbstractPrimaryObject
    {
        private int _propertyNameId;
        private string _propertyValue;
        #region constructors
        /// <summary>
        /// Sets the suspended date, but leaves the id and the created date unset.
        /// </summary>
        public PropertyValue(int propertyNameId,string propertyValue,DateTime _suspended)
        {
            this._propertyNameId = propertyNameId;
            this._propertyValue = propertyValue;
            this.DateSuspended = _suspended;
        }
        public PropertyValue(int propertyNameId, string propertyValue)
        {
            this._propertyNameId = propertyNameId;
            this._propertyValue = propertyValue;
        }
        /// <summary>
        /// Dates are taken in the order created, suspended, deleted, unlike PropertyMap and
        /// PropertyName, which take deleted before suspended; passing dates in their order swaps
        /// the two values.
        /// </summary>
        public PropertyValue(int id,int propertyNameId,string propertyValue,DateTime dateCreated,DateTime dateSuspended,DateTime dateDeleted)
        {
            this.id = id;
            this._propertyNameId = propertyNameId;
            this._propertyValue = propertyValue;
            this.DateCreated = dateCreated;
            this.DateDeleted = dateDeleted;
            this.DateSuspended = dateSuspended;
        }
        #endregion
        public string propertyValue
        {
            get { return this._propertyValue; }
            set { this._propertyValue = value; }
        }
        public int propertyNameId
        {
            get { return this._propertyNameId; }
            set { this._propertyNameId = value; }
        }

    }
}
