/*
 * Links a product id to its own record id plus the base dates. The one-argument constructor leaves
 * the record id at ECommConstant.UNDEFINED_INT.
 */
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceApi.Builder
{
    public class HotSeller : AbstractPrimaryObject
    {
        int _prodId;

        public HotSeller(int _hotId, int _prodId)
        {
            this.id = _hotId;
            this._prodId = _prodId;
        }

        public HotSeller(int _prodId)
        {
            this._prodId = _prodId;
        }

        public int prodId
        {
            get
            {
                return this._prodId;
            }
            set
            {
                this._prodId = value;
            }
        }
    }
}
