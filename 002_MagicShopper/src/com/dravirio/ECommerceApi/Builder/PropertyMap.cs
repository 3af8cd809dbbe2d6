/*
 * Pairs a product id with a property name id, with the record id and dates inherited from
 * AbstractPrimaryObject. The short constructor builds a new link, and the long one restores a
 * stored row. The properties expose both ids for reading and writing, with no checks.
 */
namespace com.dravirio.ECommerceApi.Builder
{
    using System;
    using com.dravirio.ECommerceApi.Basic;
    using com.dravirio.ECommerceApi.Constants;

    /// <summary>
    /// Link between a product and a property name.
    /// </summary>
    public class PropertyMap:AbstractPrimaryObject
    {
        private int productId;
        private int propertyNameId;
        /// <summary>
        /// Leaves the inherited id and dates unset.
        /// </summary>
        public PropertyMap(int productId,int propertyNameId)
        {
            this.productId = productId;
            this.propertyNameId = propertyNameId;
        }
        /// <summary>
        /// Also sets the inherited id and the created, deleted and suspended dates, in that
        /// argument order.
        /// </summary>
        public PropertyMap(int propertyMapId,int productId,int propertyNameId,DateTime dateCreated,DateTime dateDeleted,
                           DateTime dateSuspended)
        {
            this.id = propertyMapId;
            this.productId = productId;
            this.propertyNameId = propertyNameId;
            this.DateCreated = dateCreated;
            this.DateDeleted = dateDeleted;
            this.DateSuspended = dateSuspended;
        }
       
        public int ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }
        public int PropertyNameId
        {
            get { return this.propertyNameId; }
            set { this.propertyNameId = value; }
        }
    }
}
