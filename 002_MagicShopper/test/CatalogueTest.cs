/*
 * Creates a category, a subcategory and a product through ServiceManager, then finds each one by
 * id in the DataSet tables BusinessManager returns and checks its name column. It then deletes the
 * product and checks that the product query no longer returns it. find scans a table's first
 * column for the id.
 */
using System.Data;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceBusinessApi;
using NUnit.Framework;

namespace MagicShopper.Tests
{
	/// <summary>
	/// What the catalogue pages save through ServiceManager is what their lists read back through
	/// BusinessManager's named queries.
	/// </summary>
	[TestFixture]
	public class CatalogueTest
	{
		[Test]
		public void createdCatalogueComesBackInTheLists()
		{
			ServiceManager sm = SingletonFactory.ServiceManager;
			BusinessManager bm = SingletonFactory.BusinessManager;
			Category category = sm.categoryCreate(new Category("Kitchen", "pots and pans", "kitchen.jpg"));
			SubCategory sub = sm.subCategoryCreate(new SubCategory(category.id, "Knives", "sharp", "knives.jpg"));
			Product product = sm.productCreate(new Product(category.id, sub.id, "K-1", "Chef knife", "Acme", "forged", 49.5f));

			// The name is in column 1 of the category and product rows but in column 2 of the
			// subcategory rows.
			DataRow catRow = find(bm.categoryAllGet().Tables["CATEGORY_ALL_GET"], category.id);
			Assert.AreEqual("Kitchen", catRow[1]);
			DataRow subRow = find(bm.subCategoryGet(category.id).Tables["SUBCATEGORY_GET"], sub.id);
			Assert.AreEqual("Knives", subRow[2]);
			DataRow productRow = find(bm.productGet(category.id, sub.id).Tables["PRODUCT_GET"], product.id);
			Assert.AreEqual("Chef knife", productRow[1]);

			sm.productDelete(new int[] {product.id});
			Assert.IsNull(find(bm.productGet(category.id, sub.id).Tables["PRODUCT_GET"], product.id));
		}

		private static DataRow find(DataTable table, int id)
		{
			// The first column is cast to int, so a table whose id column holds another type
			// throws here.
			foreach (DataRow row in table.Rows)
				if ((int) row[0] == id)
					return row;
			return null;
		}
	}
}
