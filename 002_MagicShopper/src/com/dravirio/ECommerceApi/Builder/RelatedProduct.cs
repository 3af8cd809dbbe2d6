/*
 * Links two product ids with an int relation type, with the record id and dates inherited from
 * AbstractPrimaryObject. The order of the two products is kept exactly as given.
 */
namespace com.dravirio.ECommerceApi.Builder
{
    using com.dravirio.ECommerceApi.Basic;

    /// <summary>
    /// Relation between two products.
    /// </summary>
    public class RelatedProduct:AbstractPrimaryObject
    {
        private int _prodAId;
        private int _prodBId;
        /// <summary>
        /// Stored as given, with no check against any set of known codes.
        /// </summary>
        private int _relationType;
        #region constructors

        /// <summary>
        /// Leaves the inherited id unset; the four-argument form also sets it.
        /// </summary>
        public RelatedProduct(int _prodAId,int _prodBId,int _relationType)
        {
            this._prodAId = _prodAId;
            this._prodBId = _prodBId;
            this._relationType = _relationType;

        }
        public RelatedProduct(int _id,int _prodAId,int _prodBId,int _relationType)
        {
            this.id = _id;
            this._prodAId = _prodAId;
            this._prodBId = _prodBId;
            this._relationType = _relationType;
        }
        #endregion
        public int prodAId
        {
            get { return this._prodAId; }
            set { this._prodAId = value; }
        }
        public int prodBId
        {
            get { return this._prodBId; }
            set { this._prodBId = value; }
        }
        public int relationType
        {
            get { return this._relationType; }
            set { this._relationType = value; }
        }

    }
}
