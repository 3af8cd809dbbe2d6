/*
 * Builds and runs paged SQL Server queries for the products of one sub category, and turns each
 * result row into a Product. search and searchCount fix the filter column to subCatId and hand off
 * to executeSearch and getResultCount. Both of those reuse the inherited dbAccess object: they set
 * its command text and then run it. executeSearch gets its SQL from getSearchQuery, skipping
 * pageNumber times itemsPerPage rows, and also keeps that SQL in the inherited searchQuery field.
 * The page query and the count both leave out rows that have a dateDeleted or dateSuspended value,
 * so they count the same set.
 */
using System;
using System.Text;
using System.Data;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using log4net;


namespace com.dravirio.ECommerceApi.Search
{
    /// <summary>
    /// Summary description for SubCatProductSearch.
    /// </summary>
    public class SubCatProductSearch : global::MagicShopper.managers.BaseSearch
    {
        public SubCatProductSearch()
        {
            

        }

        /// <summary>
        /// Pages with a top-N over a "not in" subquery. The inner query picks the first
        /// removeNumberOfItems ids under the same filter and order, and the outer query takes the
        /// next itemsPerPage rows outside them. With itemsPerPage 10 and removeNumberOfItems 20,
        /// this returns rows 21 to 30. pageNumber is not read here, and only searchColumns[0] is
        /// used, which goes into the SQL as given.
        /// </summary>
        public override string getSearchQuery(string criteria, string[] searchColumns, int pageNumber,int itemsPerPage,int removeNumberOfItems, string sortkey, string sortOrder)
        {
            // Doubles each single quote so criteria stays inside its quoted literal; for example,
            // O'Neil becomes O''Neil.
            string safeCriteria = escapeLiteral(criteria);
            // The sort key and direction go into the SQL unquoted, so they are cut down to
            // letters, digits, underscores and dots; "DESC;" becomes "DESC". The inner and outer
            // queries must use the same order, or the skipped rows and the returned page would not
            // line up.
            string safeSortKey = sanitizeToken(sortkey);
            string safeSortOrder = sanitizeToken(sortOrder);
            return 
                "select top "+ itemsPerPage + " * from product where " +
                       searchColumns[0] + " = '" + safeCriteria + "' and " + 
                       "prodId not in ( select top " + removeNumberOfItems + 
                       " prodId from product where " +
                       searchColumns[0] + " = '" + safeCriteria +
                       "' and dateDeleted is null and dateSuspended is null order by " + safeSortKey + " " + safeSortOrder + " ) " +
                       "and dateDeleted is null and dateSuspended is null order by " + safeSortKey + " " + safeSortOrder;
        }

        public override SearchResultBuilder executeSearch(string criteria,string[] searchColumn, int pageNumber, int itemsPerPage
            ,string sortkey, string sortOrder)
        {
            // Pages count from 0, so page 2 with 10 items per page skips 20 rows. Page 0 or a
            // negative page skips none, since "top 0" in the subquery excludes nothing.
            if (pageNumber > 0)
            {
                searchQuery = getSearchQuery(criteria, searchColumn, pageNumber, itemsPerPage,
                    pageNumber * itemsPerPage,sortkey,sortOrder);
            }
            else
            {
                searchQuery = getSearchQuery(criteria, searchColumn, pageNumber, itemsPerPage, 0, sortkey, sortOrder);
            }
          
            // The command text is set on the shared dbAccess before executeQueryDataset runs it.
            // The rows are then read from the table named product, as the lookups below expect.
            dbAccess.setSqlCommand(searchQuery);
            DataSet dataSet =  dbAccess.executeQueryDataset("resultDataSet","product");
            // The array is sized to the row count, so it holds the page in the SQL sort order; an
            // empty page gives an empty array, not null.
            Product[] products = new Product[dataSet.Tables["product"].Rows.Count];
            int i = 0;
            foreach (DataRow dr in dataSet.Tables["product"].Rows)
            {
                // Each column is read by name through DBUtil's converters, so the select must
                // return all of these columns, which it does by using *.
                int id = DBUtil.intConvert(dr,"prodId");
                int catId = DBUtil.intConvert(dr,"catId");
                int subCatId = DBUtil.intConvert(dr,"subCatId");
                string sku = DBUtil.stringConvert(dr,"prodSku");
                string name = DBUtil.stringConvert(dr,"prodName");
                string manu = DBUtil.stringConvert(dr,"prodManu");
                string desc = DBUtil.stringConvert(dr,"prodDesc");
                string img = DBUtil.stringConvert(dr,"prodImg");
                float price = DBUtil.floatConvert(dr,"prodPrice");
                float salePrice = DBUtil.floatConvert(dr,"prodSalePrice");
                DateTime saleStart = DBUtil.dateTimeConvert(dr,"prodSaleStart");
                DateTime saleEnd = DBUtil.dateTimeConvert(dr,"prodSaleEnd");
                bool isActive = DBUtil.booleanConvert(dr,"prodActive");
                float ship0 = DBUtil.floatConvert(dr,"ship0"); 
		        float ship1 = DBUtil.floatConvert(dr,"ship1"); 
		        float ship2 = DBUtil.floatConvert(dr,"ship2"); 
		        float ship3 = DBUtil.floatConvert(dr,"ship3");
                DateTime created = DBUtil.dateTimeConvert(dr,"dateCreated");
                DateTime deleted = DBUtil.dateTimeConvert(dr,"dateDeleted");
                DateTime suspended = DBUtil.dateTimeConvert(dr,"dateSuspended");
                Product product = new Product(id,catId,subCatId,sku,name,manu,desc,img,price,
                    saleStart,saleEnd,isActive,
                    salePrice,ship0,ship1,ship2,ship3,
                    created,deleted,suspended);
                // Every product read is also added to SingletonFactory.ProductStorage before it is
                // placed in the result.
                SingletonFactory.ProductStorage.add(product);
                products[i++] = product;
            }
            // The page number travels with the products, so the result records which page it
            // holds.
            return new SearchResultBuilder(products,pageNumber); 

        }

        public override int getResultCount(string criteria, string[] searchColumns)
        {
            // The alias count names the column read back below. The filter matches the page
            // query's filter, so the total agrees with the pages.
            string query = "select count(*) count from product where " + 
            searchColumns[0] + " = '" + escapeLiteral(criteria) + "' "+
            "and dateDeleted is null and dateSuspended is null " ;
            
            dbAccess.setSqlCommand(query);
            DataSet dataSet =  dbAccess.executeQueryDataset("resultDataSet","count");
            // count(*) yields one row, so Rows[0] exists even when no product matches; the value
            // is then 0.
            return DBUtil.intConvert(dataSet.Tables["count"].Rows[0],"count");
         
        }

        /**
           * Gets one page of the products in the specified sub category.
           * @param criteria A sub category Id of products searched for.
           * @param pageNumber Page to be returned, starting at 0.
           * @param itemsPerPage Maximum number of products on a page.
           * @param sortkey Column the products are sorted by.
           * @param sortOrder Sort direction.
           * @return Products found on the requested page.
           * */
        public SearchResultBuilder search(string criteria,int pageNumber, int itemsPerPage, string sortkey,
            string sortOrder)
        {
            // subCatId is the only filter column, and criteria is a sub category id given as text.
            return executeSearch(criteria,new string[1] {"subCatId"},pageNumber,itemsPerPage,sortkey,sortOrder);
        }

        /**
     * Gets the count of total product in specified sub category.
     * @param criteria A sybcategory Id of product searched for.
     * @return total available count of products in specified sub cateogry.
     * sub category
     */
        public int searchCount(String criteria)
        {
            return getResultCount(criteria,new string[1] {"subCatId"});
        }

        /// <summary>
        /// Null passes through as null.
        /// </summary>
        private static string escapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Drops any character other than letters, digits, '_' and '.', instead of rejecting the
        /// input. Null stays null, and a value with no allowed characters becomes an empty string.
        /// </summary>
        private static string sanitizeToken(string value)
        {
            if (value == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                if (char.IsLetterOrDigit(ch) || ch == '_' || ch == '.')
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

           
    }
}
