/*
 * Pairs a product id with a property id, with its own record id and dates inherited from
 * AbstractPrimaryObject. The three constructors set progressively more of these ids, and the
 * properties read and write them without checks.
 */
namespace com.dravirio.ECommerceApi.Builder
{
    using com.dravirio.ECommerceApi.Basic;

    /// <summary>
    /// Link between a product and a property.
    /// </summary>
    public class ProductProperty:AbstractPrimaryObject
    {
        private int _prodId;
        private int _propertyId;

        #region constructors
        /// <summary>
        /// Sets only the property id, so prodId and the inherited id keep their default values.
        /// </summary>
        public ProductProperty(int _propertyId)
        {
            this._propertyId = _propertyId;
        }
        public ProductProperty(int _prodId,int _propertyId)
        {
            this._prodId = _prodId;
            this._propertyId = _propertyId;
        }
        public ProductProperty(int _id,int _prodId,int _propertyId)
        {
            this.id = _id;
            this._prodId = _prodId;
            this._propertyId = _propertyId;
        }
        #endregion


        public int prodId
        {
            get { return this._prodId; }
            set { this._prodId = value; }
        }
        public int propertyId
        {
            get { return this._propertyId; }
            set { this._propertyId = value; }
        }

    }
}
