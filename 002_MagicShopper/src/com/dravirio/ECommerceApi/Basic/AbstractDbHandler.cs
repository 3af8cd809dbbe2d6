/*
 * Declares persistence operations on AbstractPrimaryObject records: batch delete, update and
 * lookup by id arrays, single create, and text search that can include deleted records.
 */
using System;
using com.dravirio.ECommerceApi.Builder;

namespace com.dravirio.ECommerceApi.Basic
{
    public interface AbstractDbHandler
    {
        AbstractPrimaryObject create(AbstractPrimaryObject obj);
        void delete(Int32[] id);
        AbstractPrimaryObject [] update(AbstractPrimaryObject [] obj);
        FindResultBuilder find(string text, bool findDeleted);
        AbstractPrimaryObject[] lookup(Int32[] ids);
    }
}
