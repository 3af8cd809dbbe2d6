/*
 * Holds a property name's text, with its id and dates inherited from AbstractPrimaryObject. The
 * three constructors cover a name with an id, a full stored row with its dates, and bare text
 * only.
 */
namespace com.dravirio.ECommerceApi.Builder
{
    using com.dravirio.ECommerceApi.Basic;
    using System;


    /// <summary>
    /// Name of a product property.
    /// </summary>
    public class PropertyName:AbstractPrimaryObject
    {
        string _propertyName;
        public PropertyName(int _propertyNameId,string propertyName)
        {
            this._propertyName = propertyName;
            this.id = _propertyNameId;
        }
        public PropertyName(int propertyNameId,string _propertyName,DateTime dateCreated,DateTime dateDeleted,DateTime dateSuspended)
        {
            this.id = propertyNameId;
            this._propertyName = _propertyName;
            this.DateCreated = dateCreated;
            this.DateDeleted = dateDeleted;
            this.DateSuspended = dateSuspended;
        }
        /// <summary>
        /// Sets only the text, so the inherited id keeps its default value.
        /// </summary>
        public PropertyName(string properyName)
        {
            this._propertyName = properyName;
        }
        public string propertyName
        {
            get { return this._propertyName; }
            set { this._propertyName = value; }
        }

    }
}
