/*
 * Exposes create, update, delete, lookup and find operations for the shop's entity kinds. Each
 * operation forwards to a per-kind database handler built fresh inside the method, then casts the
 * handler's untyped result back to the entity type. Single-object and single-id overloads wrap
 * their argument in a one-element array and forward to the array overload. Deleting categories
 * cascades down through subcategories to products, using child ids fetched from the shared
 * BusinessManager on SingletonFactory. Product lookups, notice lookups and subcategory product
 * listings go through storage objects on SingletonFactory instead of handlers, and the class keeps
 * no fields of its own.
 */
#region Using directives

using System;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.DbHandler;
using com.dravirio.ECommerceApi.Search;
using System.Reflection;
using System.IO;
using MagicShopper.objects;

#endregion

namespace com.dravirio.ECommerceApi
{
	/// <summary>
	/// The delegator for all the bizz layer functionality.
	/// </summary>
	public class ServiceManager
	{
		/// <summary>
		/// Nothing is set up here; each method constructs the handler or search object it needs at
		/// call time, so no state is carried between calls.
		/// </summary>
		public ServiceManager()
		{
		}

		/// <summary>
		/// The handler's create result is cast to Category; a result of any other type throws
		/// InvalidCastException, while a null result passes through as null.
		/// </summary>
		public Category categoryCreate( Category cat )
		{
			CategoryDbHandler cdb = new CategoryDbHandler() ;
			return (Category) cdb.create( cat ) ;
		}

		/// <summary>
		/// Deletes children before parents. For each category id, the subcategory ids come from
		/// BusinessManager, and subCategoryDelete removes their products and then the
		/// subcategories. Only after that are all the given categories removed in one handler call.
		/// For ids {5}, where BusinessManager reports subcategories {11, 12}, the products of
		/// (5,11) and (5,12) go first, then 11 and 12, then 5. A null ids array throws at
		/// ids.Length; an empty one skips the loop and still reaches cdb.delete.
		/// </summary>
		public void categoryDelete( int[] ids )
		{
			BusinessManager bmgr = SingletonFactory.BusinessManager ;
			CategoryDbHandler cdb = new CategoryDbHandler() ;
			for( int i = 0; i < ids.Length; i++ )
			{
				int catid = ids[i] ;
				// A null or empty subcategory list is fine here, because subCategoryDelete returns
				// without doing anything in that case.
				int[] scids = bmgr.subCategoryIdsGet( catid ) ;
				this.subCategoryDelete( catid, scids ) ;
			}

			// Reached only after the loop finishes, so an exception thrown inside the loop stops
			// any category from being deleted by this call.
			cdb.delete( ids ) ;
		}

		public Category categoryUpdate( Category cat )
		{
			// The update result's first element is returned, so a null or empty array from the
			// handler throws here instead of returning null; the other single-object update
			// wrappers behave the same way.
			Category[] input = { cat } ;
			return categoryUpdate( input )[0] ;
		}

		public Category[] categoryUpdate( Category[] cat )
		{
			CategoryDbHandler cdb = new CategoryDbHandler() ;
			return (Category[]) cdb.update( cat ) ;
		}

		public Category categoryLookup( int id )
		{
			int[] ids = { id } ;
			Category[] result = categoryLookup( ids ) ;
			// Turns a missing match, whether the handler returns null or an empty array, into a
			// null result for the caller.
			return ( null == result || result.Length == 0 ) ? null : result[0] ;
		}

		public Category[] categoryLookup( int[] id )
		{
			CategoryDbHandler cdb = new CategoryDbHandler() ;
			return (Category[]) cdb.lookup( id ) ;
		}

		/// <summary>
		/// The flag goes straight to the handler; find below calls this with false, and findDeleted
		/// calls it with true.
		/// </summary>
		public FindResultBuilder categoryFind( string name, bool findDeleted )
		{
			CategoryDbHandler cdb = new CategoryDbHandler() ;
			return cdb.find( name, findDeleted ) ;
		}

		public StartupInfo startupInfoCreate( StartupInfo startupInfo )
		{
			StartupInfoDbHandler sidb = new StartupInfoDbHandler() ;
			return (StartupInfo) sidb.create( startupInfo ) ;
		}

		public void startupInfoDelete( int[] id )
		{
			StartupInfoDbHandler sidb = new StartupInfoDbHandler() ;
			sidb.delete( id ) ;
		}

		public void StartupInfoDelete( int id )
		{
			int[] ids = { id } ;
			startupInfoDelete( ids ) ;
		}

		public PropertyName propertyNameCreate( PropertyName propertyName )
		{
			PropertyNameDbHandler pn = new PropertyNameDbHandler() ;
			return (PropertyName) pn.create( propertyName ) ;
		}

		public void propertyNameDelete( int[] id )
		{
			PropertyNameDbHandler pn = new PropertyNameDbHandler() ;
			pn.delete( id ) ;
		}

		public void propertyNameDelete( int id )
		{
			int[] ids = { id } ;
			propertyNameDelete( ids ) ;
		}

		public PropertyName propertyNameUpdate( PropertyName cp )
		{
			PropertyName[] input = { cp } ;
			return propertyNameUpdate( input )[0] ;
		}

		public PropertyName[] propertyNameUpdate( PropertyName[] cp )
		{
			PropertyNameDbHandler pn = new PropertyNameDbHandler() ;
			return (PropertyName[]) pn.update( cp ) ;
		}

		public PropertyName propertyNameLookup( int id )
		{
			int[] ids = { id } ;
			PropertyName[] result = propertyNameLookup( ids ) ;
			return ( null == result || result.Length == 0 ) ? null : result[0] ;
		}

		public PropertyName[] propertyNameLookup( int[] ids )
		{
			PropertyNameDbHandler pn = new PropertyNameDbHandler() ;
			return (PropertyName[]) pn.lookup( ids ) ;
		}

		public FindResultBuilder propertyNameFind( string name, bool findDeleted )
		{
			PropertyNameDbHandler pn = new PropertyNameDbHandler() ;
			return pn.find( name, findDeleted ) ;
		}

		public SubCategory subCategoryCreate( SubCategory sc )
		{
			SubCategoryDbHandler scdb = new SubCategoryDbHandler() ;
			return (SubCategory) scdb.create( sc ) ;
		}

		/// <summary>
		/// catId is not deleted here; it is only paired with each subcategory id to ask
		/// BusinessManager which products to remove. Null or empty subCatIds returns at once,
		/// without creating a handler or touching the database. Products are deleted with one
		/// productDelete call per subcategory, before any subcategory row.
		/// </summary>
		public void subCategoryDelete( int catId, int[] subCatIds )
		{
			if( null == subCatIds || subCatIds.Length == 0 ) return ;

			BusinessManager bmgr = SingletonFactory.BusinessManager ;
			SubCategoryDbHandler scdb = new SubCategoryDbHandler() ;
			for( int i = 0; i < subCatIds.Length; i++ )
			{
				int scid = subCatIds[i] ;
				int[] pids = bmgr.productIdsGet( catId, scid ) ;
				this.productDelete( pids ) ;
			}

			// All listed subcategories are removed in a single handler call, after their products.
			scdb.delete( subCatIds ) ;
		}

		public SubCategory subCategoryUpdate( SubCategory subCategory )
		{
			SubCategory[] input = { subCategory } ;
			return subCategoryUpdate( input )[0] ;
		}

		public SubCategory[] subCategoryUpdate( SubCategory[] subCategory )
		{
			SubCategoryDbHandler scdb = new SubCategoryDbHandler() ;
			return (SubCategory[]) scdb.update( subCategory ) ;
		}

		public SubCategory subCategoryLookup( int id )
		{
			int[] ids = { id } ;
			SubCategory[] result = subCategoryLookup( ids ) ;
			return ( null == result || result.Length == 0 ) ? null : result[0] ;
		}

		public SubCategory[] subCategoryLookup( int[] id )
		{
			SubCategoryDbHandler scdb = new SubCategoryDbHandler() ;
			return (SubCategory[]) scdb.lookup( id ) ;
		}

		public FindResultBuilder subCategoryFind( string name, bool findDeleted )
		{
			SubCategoryDbHandler scdb = new SubCategoryDbHandler() ;
			return scdb.find( name, findDeleted ) ;
		}

		/// <summary>
		/// CodeBase is a URI rather than a plain file path. After Path.GetDirectoryName, every
		/// occurrence of the text file:\ (one backslash, from the escaped literal) is removed. A
		/// directory string without that text comes back unchanged.
		/// </summary>
		public string getPath()
		{
			return Path.GetDirectoryName( System.Reflection.Assembly.GetExecutingAssembly().CodeBase ).Replace( "file:\\", "" ) ;
		}

		public Shopper shopperCreate( Shopper shop )
		{
			ShopperDbHandler sdb = new ShopperDbHandler() ;
			return (Shopper) sdb.create( shop ) ;
		}

		public Shopper shopperUpdate( Shopper shop )
		{
			Shopper[] input = { shop } ;
			return shopperUpdate( input )[0] ;
		}

		public Shopper[] shopperUpdate( Shopper[] shop )
		{
			ShopperDbHandler sdb = new ShopperDbHandler() ;
			return (Shopper[]) sdb.update( shop ) ;
		}

		public void shopperDelete( int id )
		{
			int[] ids = { id } ;
			shopperDelete( ids ) ;
		}

		public void shopperDelete( int[] id )
		{
			ShopperDbHandler sdb = new ShopperDbHandler() ;
			sdb.delete( id ) ;
		}

		public Shopper shopperLookup( int id )
		{
			int[] ids = { id } ;
			Shopper[] shopper = shopperLookup( ids ) ;
			// Same null-or-empty guard as the other single lookups, with the condition written the
			// other way round.
			return ( null != shopper && shopper.Length > 0 ) ? shopper[0] : null ;
		}

		public Shopper[] shopperLookup( int[] id )
		{
			ShopperDbHandler sdb = new ShopperDbHandler() ;
			return (Shopper[]) sdb.lookup( id ) ;
		}

		public FindResultBuilder shopperFind( string name, bool findDeleted )
		{
			ShopperDbHandler sdb = new ShopperDbHandler() ;
			return sdb.find( name, findDeleted ) ;
		}

		public PropertyValue propertyValueCreate( PropertyValue pVal )
		{
			PropertyValueDbHandler pv = new PropertyValueDbHandler() ;
			return (PropertyValue) pv.create( pVal ) ;
		}

		public void propertyValueDelete( int id )
		{
			int[] ids = { id } ;
			propertyValueDelete( ids ) ;
		}

		public void propertyValueDelete( int[] id )
		{
			PropertyValueDbHandler pv = new PropertyValueDbHandler() ;
			pv.delete( id ) ;
		}

		public PropertyValue propertyValueUpdate( PropertyValue pv )
		{
			PropertyValue[] input = { pv } ;
			return propertyValueUpdate( input )[0] ;
		}

		public PropertyValue[] propertyValueUpdate( PropertyValue[] propVal )
		{
			PropertyValueDbHandler pv = new PropertyValueDbHandler() ;
			return (PropertyValue[]) pv.update( propVal ) ;
		}

		public PropertyValue[] propertyValueLookup( int[] ids )
		{
			PropertyValueDbHandler pv = new PropertyValueDbHandler() ;
			return (PropertyValue[]) pv.lookup( ids ) ;
		}

		public PropertyValue propertyValueLookup( int id )
		{
			int[] ids = { id } ;
			PropertyValue[] result = propertyValueLookup( ids ) ;
			return ( null == result || result.Length == 0 ) ? null : result[0] ;
		}

		public FindResultBuilder propertyValueFind( string name, bool findDeleted )
		{
			PropertyValueDbHandler pv = new PropertyValueDbHandler() ;
			return pv.find( name, findDeleted ) ;
		}

		public ShopCart shopCartCreate( ShopCart cart )
		{
			ShopCartDbHandler sc = new ShopCartDbHandler() ;
			return (ShopCart) sc.create( cart ) ;
		}

		public void shopCartDelete( int id )
		{
			int[] ids = { id } ;
			shopCartDelete( ids ) ;
		}

		public void shopCartDelete( int[] ids )
		{
			ShopCartDbHandler sc = new ShopCartDbHandler() ;
			sc.delete( ids ) ;
		}

		public ShopCart shopCartUpdate( ShopCart cart )
		{
			ShopCart[] input = { cart } ;
			return shopCartUpdate( input )[0] ;
		}

		public ShopCart[] shopCartLookup( int[] ids )
		{
			ShopCartDbHandler sc = new ShopCartDbHandler() ;
			return (ShopCart[]) sc.lookup( ids ) ;
		}

		public ShopCart shopCartLookup( int id )
		{
			int[] ids = { id } ;
			ShopCart[] result = shopCartLookup( ids ) ;
			return ( null != result && result.Length > 0 ) ? result[0] : null ;
		}

		public ShopCart[] shopCartUpdate( ShopCart[] cart )
		{
			ShopCartDbHandler sc = new ShopCartDbHandler() ;
			return (ShopCart[]) sc.update( cart ) ;
		}

		public FindResultBuilder shopCartFind( string name, bool findDeleted )
		{
			ShopCartDbHandler sc = new ShopCartDbHandler() ;
			return sc.find( name, findDeleted ) ;
		}

		/// <summary>
		/// Cart item create, delete and find are grouped here. Its update and lookup overloads come
		/// after findDeleted further down and follow the same array-wrapping pattern.
		/// </summary>
		public ShoppingCartItem shoppingCartItemCreate( ShoppingCartItem shoppingCartItem )
		{
			ShoppingCartItemDbHandler sci = new ShoppingCartItemDbHandler() ;
			return (ShoppingCartItem) sci.create( shoppingCartItem ) ;
		}

		public void shoppingCartItemDelete( int id )
		{
			int[] ids = { id } ;
			shoppingCartItemDelete( ids ) ;
		}

		public void shoppingCartItemDelete( int[] ids )
		{
			ShoppingCartItemDbHandler sci = new ShoppingCartItemDbHandler() ;
			sci.delete( ids ) ;
		}

		public FindResultBuilder shoppingCartItemFind( string name, bool findDeleted )
		{
			ShoppingCartItemDbHandler sci = new ShoppingCartItemDbHandler() ;
			return sci.find( name, findDeleted ) ;
		}

		public Product productCreate( Product prod )
		{
			ProductDbHandler pdb = new ProductDbHandler() ;
			return (Product) pdb.create( prod ) ;
		}

		public void productDelete( int id )
		{
			int[] ids = { id } ;
			productDelete( ids ) ;
		}

		/// <summary>
		/// Null or empty input returns without calling the handler. This lets subCategoryDelete
		/// pass whatever productIdsGet returns for a subcategory, null or empty included, without a
		/// database call.
		/// </summary>
		public void productDelete( int[] ids )
		{
			if( null == ids || ids.Length == 0 ) return ;

			ProductDbHandler pdb = new ProductDbHandler() ;
			pdb.delete( ids ) ;
		}

		public Product productUpdate( Product z )
		{
			Product[] input = { z } ;
			return productUpdate( input )[0] ;
		}

		public Product[] productUpdate( Product[] prod )
		{
			ProductDbHandler pdb = new ProductDbHandler() ;
			return (Product[]) pdb.update( prod ) ;
		}

		public FindResultBuilder productFind( string name, bool findDeleted )
		{
			ProductDbHandler pdb = new ProductDbHandler() ;
			return pdb.find( name, findDeleted ) ;
		}

		public Product productLookup( int id )
		{
			int[] ids = { id } ;
			Product[] result = productLookup( ids ) ;
			return ( null == result || result.Length == 0 ) ? null : result[0] ;
		}

		/// <summary>
		/// Reads from the shared ProductStorage on SingletonFactory rather than from
		/// ProductDbHandler, unlike most lookups in this class. productLookup(int) above turns a
		/// null or empty answer into null.
		/// </summary>
		public Product[] productLookup( int[] ids )
		{
			return SingletonFactory.ProductStorage.get( ids ) ;
		}

		public HotSeller hotSellerCreate( HotSeller h )
		{
			HotSellerDbHandler hs = new HotSellerDbHandler() ;
			return (HotSeller) hs.create( h ) ;
		}

		public void hotSellerDelete( int[] ids )
		{
			HotSellerDbHandler hs = new HotSellerDbHandler() ;
			hs.delete( ids ) ;
		}

		public void hotSellerDelete( int id )
		{
			int[] ids = { id } ;
			hotSellerDelete( ids ) ;
		}

		public HotSeller hotSellerUpdate( HotSeller z )
		{
			HotSeller[] input = { z } ;
			return hotSellerUpdate( input )[0] ;
		}

		public HotSeller[] hotSellerUpdate( HotSeller[] hotseller )
		{
			HotSellerDbHandler hs = new HotSellerDbHandler() ;
			return (HotSeller[]) hs.update( hotseller ) ;
		}

		public HotSeller hotSellerLookup( int id )
		{
			int[] ids = { id } ;
			HotSeller[] result = hotSellerLookup( ids ) ;
			return ( null != result && result.Length > 0 ) ? result[0] : null ;
		}

		public HotSeller[] hotSellerLookup( int[] ids )
		{
			HotSellerDbHandler hs = new HotSellerDbHandler() ;
			return (HotSeller[]) hs.lookup( ids ) ;
		}

		public FindResultBuilder hotSellerFind( string name, bool findDeleted )
		{
			HotSellerDbHandler hs = new HotSellerDbHandler() ;
			return hs.find( name, findDeleted ) ;
		}

		public Order orderCreate( Order order )
		{
			OrderDbHandler odb = new OrderDbHandler() ;
			return (Order) odb.create( order ) ;
		}

		public Order[] orderUpdate( Order[] orders )
		{
			OrderDbHandler odb = new OrderDbHandler() ;
			return (Order[]) odb.update( orders ) ;
		}

		public Order orderUpdate( Order order )
		{
			Order[] input = { order } ;
			return orderUpdate( input )[0] ;
		}

		public void orderDelete( int[] ids )
		{
			OrderDbHandler odb = new OrderDbHandler() ;
			odb.delete( ids ) ;
		}

		public void orderDelete( int id )
		{
			int[] ids = { id } ;
			orderDelete( ids ) ;
		}

		public Order orderLookup( int id )
		{
			int[] ids = { id } ;
			Order[] result = orderLookup( ids ) ;
			return ( null == result || result.Length == 0 ) ? null : result[0] ;
		}

		public FindResultBuilder orderFind( string name, bool findDeleted )
		{
			OrderDbHandler odb = new OrderDbHandler() ;
			return odb.find( name, findDeleted ) ;
		}

		public Order[] orderLookup( int[] id )
		{
			OrderDbHandler odb = new OrderDbHandler() ;
			return (Order[]) odb.lookup( id ) ;
		}

		public OrderStatus orderStatusCreate( OrderStatus orderStatus )
		{
			OrderStatusDbHandler osdb = new OrderStatusDbHandler() ;
			return (OrderStatus) osdb.create( orderStatus ) ;
		}

		public OrderStatus[] orderStatusUpdate( OrderStatus[] orderStatus )
		{
			OrderStatusDbHandler osdb = new OrderStatusDbHandler() ;
			return (OrderStatus[]) osdb.update( orderStatus ) ;
		}

		public OrderStatus orderStatusUpdate( OrderStatus orderStatus )
		{
			OrderStatus[] input = { orderStatus } ;
			return orderStatusUpdate( input )[0] ;
		}

		public void orderStatusDelete( int id )
		{
			int[] ids = { id } ;
			orderStatusDelete( ids ) ;
		}

		public void orderStatusDelete( int[] ids )
		{
			OrderStatusDbHandler osdb = new OrderStatusDbHandler() ;
			osdb.delete( ids ) ;
		}

		public OrderStatus orderStatusLookup( int id )
		{
			int[] ids = { id } ;
			OrderStatus[] result = orderStatusLookup( ids ) ;
			return ( null == result || result.Length == 0 ) ? null : result[0] ;
		}

		public OrderStatus[] orderStatusLookup( int[] ids )
		{
			OrderStatusDbHandler os = new OrderStatusDbHandler() ;
			return (OrderStatus[]) os.lookup( ids ) ;
		}

		public FindResultBuilder orderStatusFind( string name, bool findDeleted )
		{
			OrderStatusDbHandler os = new OrderStatusDbHandler() ;
			return os.find( name, findDeleted ) ;
		}

		public Tax taxCreate( Tax tax )
		{
			TaxDbHandler tdb = new TaxDbHandler() ;
			return (Tax) tdb.create( tax ) ;
		}

		public Tax[] taxUpdate( Tax[] tax )
		{
			TaxDbHandler odb = new TaxDbHandler() ;
			return (Tax[]) odb.update( tax ) ;
		}

		public Tax taxLookup( int id )
		{
			int[] ids = { id } ;
			Tax[] result = taxLookup( ids ) ;
			return ( null == result || result.Length == 0 ) ? null : result[0] ;
		}

		public Tax[] taxLookup( int[] id )
		{
			TaxDbHandler tdb = new TaxDbHandler() ;
			return (Tax[]) tdb.lookup( id ) ;
		}

		public Tax taxUpdate( Tax tax )
		{
			Tax[] input = { tax } ;
			return taxUpdate( input )[0] ;
		}

		public void taxDelete( int[] ids )
		{
			TaxDbHandler tdb = new TaxDbHandler() ;
			tdb.delete( ids ) ;
		}

		public void taxDelete( int id )
		{
			int[] ids = { id } ;
			taxDelete( ids ) ;
		}

		public FindResultBuilder taxFind( string name, bool findDeleted )
		{
			TaxDbHandler tdb = new TaxDbHandler() ;
			return tdb.find( name, findDeleted ) ;
		}

		public PropertyMap propertyMapCreate( PropertyMap propertyMap )
		{
			PropertyMapDbHandler pm = new PropertyMapDbHandler() ;
			return (PropertyMap) pm.create( propertyMap ) ;
		}

		public void propertyMapDelete( int id )
		{
			int[] ids = { id } ;
			propertyMapDelete( ids ) ;
		}

		public void propertyMapDelete( int[] ids )
		{
			PropertyMapDbHandler pm = new PropertyMapDbHandler() ;
			pm.delete( ids ) ;
		}

		/// <summary>
		/// Deletes by the pair of property name id and product id rather than by the maps' own ids,
		/// using a separate two-argument delete on the handler.
		/// </summary>
		public void propertyMapDelete( int propertyNameId, int prodId )
		{
			PropertyMapDbHandler pmdb = new PropertyMapDbHandler() ;
			pmdb.delete( propertyNameId, prodId ) ;
		}

		public PropertyMap propertyMapUpdate( PropertyMap propertyMap )
		{
			PropertyMap[] input = { propertyMap } ;
			return propertyMapUpdate( input )[0] ;
		}

		public PropertyMap[] propertyMapUpdate( PropertyMap[] propertyMaps )
		{
			PropertyMapDbHandler pm = new PropertyMapDbHandler() ;
			return (PropertyMap[]) pm.update( propertyMaps ) ;
		}

		public PropertyMap propertyMapLookup( int id )
		{
			int[] ids = { id } ;
			PropertyMap[] result = this.propertyMapLookup( ids ) ;
			return ( null == result || result.Length == 0 ) ? null : result[0] ;
		}

		public PropertyMap[] propertyMapLookup( int[] id )
		{
			PropertyMapDbHandler pm = new PropertyMapDbHandler() ;
			return (PropertyMap[]) pm.lookup( id ) ;
		}

		/// <summary>
		/// Dispatches by comparing objectType with the type constants on AbstractPrimaryObject
		/// using string Equals, which is exact and case-sensitive, and each branch asks for items
		/// that are not deleted. A type with no branch returns null, including tax and property
		/// value, even though they have their own find methods. A null objectType throws
		/// NullReferenceException. For objectType equal to AbstractPrimaryObject.PRODUCT and text
		/// "lamp", the result is productFind("lamp", false).
		/// </summary>
		public FindResultBuilder find( string objectType, string text )
		{
			if( objectType.Equals( AbstractPrimaryObject.CATEGORY ) )
			{
				return categoryFind( text, false ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.SUBCATEGORY ) )
			{
				return subCategoryFind( text, false ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.PRODUCT ) )
			{
				return productFind( text, false ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.ORDER ) )
			{
				return orderFind( text, false ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.ORDERSTATUS ) )
			{
				return orderStatusFind( text, false ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.PROPERTYNAME ) )
			{
				return propertyNameFind( text, false ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.HOTSELLERS ) )
			{
				return hotSellerFind( text, false ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.SHOPPINGCART ) )
			{
				return shopCartFind( text, false ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.SHOPPINGCARTITEM ) )
			{
				return shoppingCartItemFind( text, false ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.SHOPPER ) )
			{
				return shopperFind( text, false ) ;
			}

			return null ;
		}

		/// <summary>
		/// Uses the same ten type branches as find, but each passes an empty name with the deleted
		/// flag set to true; unmatched types return null here too.
		/// </summary>
		public FindResultBuilder findDeleted( string objectType )
		{
			if( objectType.Equals( AbstractPrimaryObject.CATEGORY ) )
			{
				return categoryFind( "", true ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.SUBCATEGORY ) )
			{
				return subCategoryFind( "", true ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.PRODUCT ) )
			{
				return productFind( "", true ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.ORDER ) )
			{
				return orderFind( "", true ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.ORDERSTATUS ) )
			{
				return orderStatusFind( "", true ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.PROPERTYNAME ) )
			{
				return propertyNameFind( "", true ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.HOTSELLERS ) )
			{
				return hotSellerFind( "", true ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.SHOPPINGCART ) )
			{
				return shopCartFind( "", true ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.SHOPPINGCARTITEM ) )
			{
				return shoppingCartItemFind( "", true ) ;
			}
			else if( objectType.Equals( AbstractPrimaryObject.SHOPPER ) )
			{
				return shopperFind( "", true ) ;
			}

			return null ;
		}

		/// <summary>
		/// The array overload below uses a new ShoppingCartItemDbHandler, like the cart item
		/// create, delete and find methods above.
		/// </summary>
		public ShoppingCartItem shoppingCartItemUpdate( ShoppingCartItem item )
		{
			ShoppingCartItem[] input = { item } ;
			return shoppingCartItemUpdate( input )[0] ;
		}

		public ShoppingCartItem[] shoppingCartItemUpdate( ShoppingCartItem[] items )
		{
			ShoppingCartItemDbHandler sci = new ShoppingCartItemDbHandler() ;
			return (ShoppingCartItem[]) sci.update( items ) ;
		}

		public ShoppingCartItem shoppingCartItemLookup( int id )
		{
			int[] ids = { id } ;
			ShoppingCartItem[] result = shoppingCartItemLookup( ids ) ;
			return ( null != result && result.Length > 0 ) ? result[0] : null ;
		}

		public ShoppingCartItem[] shoppingCartItemLookup( int[] ids )
		{
			ShoppingCartItemDbHandler sci = new ShoppingCartItemDbHandler() ;
			return (ShoppingCartItem[]) sci.lookup( ids ) ;
		}

		/// <summary>
		/// Admin records use AdminDbHandler with the same wrapper pattern; admin has no branch in
		/// find or findDeleted, so it cannot be searched by type string.
		/// </summary>
		public Admin adminCreate( Admin a )
		{
			AdminDbHandler adb = new AdminDbHandler() ;
			return (Admin) adb.create( a ) ;
		}

		public Admin adminUpdate( Admin a )
		{
			Admin[] input = { a } ;
			return adminUpdate( input )[0] ;
		}

		public Admin[] adminUpdate( Admin[] a )
		{
			AdminDbHandler adb = new AdminDbHandler() ;
			return (Admin[]) adb.update( a ) ;
		}

		public Admin adminLookup( int id )
		{
			int[] ids = { id } ;
			Admin[] result = adminLookup( ids ) ;
			return ( null == result || result.Length == 0 ) ? null : result[0] ;
		}

		public Admin[] adminLookup( int[] ids )
		{
			AdminDbHandler adb = new AdminDbHandler() ;
			return (Admin[]) adb.lookup( ids ) ;
		}

		public void adminDelete( int id )
		{
			int[] ids = { id } ;
			adminDelete( ids ) ;
		}
		public void adminDelete( int[] ids )
		{
			AdminDbHandler adb = new AdminDbHandler() ;
			adb.delete( ids ) ;
		}

		/// <summary>
		/// Checks SubCatListingStorage first, keyed by the subcategory id parsed from criteria plus
		/// page number, sort key and sort order, and returns a hit without running a search. On a
		/// miss, the search runs and its result is stored under the same key before returning. For
		/// criteria "42", page 2, sort key "price" and order "asc", the first call searches and
		/// stores under (42, 2, "price", "asc"), and a repeat call with those values returns the
		/// stored builder. A criteria string that is not an integer throws FormatException from
		/// int.Parse before any search.
		/// </summary>
		public SearchResultBuilder subCatProductSearch( string criteria, int pageNumber, int itemsPerPage, string sortkey, string sortOrder )
		{
			SearchResultBuilder result = SingletonFactory.SubCatListingStorage.get( int.Parse( criteria ), pageNumber, sortkey, sortOrder ) ;
			if( null != result ) return result ;

			SubCatProductSearch search = new SubCatProductSearch() ;
			result = search.search( criteria, pageNumber, itemsPerPage, sortkey, sortOrder ) ;
			SingletonFactory.SubCatListingStorage.add( int.Parse( criteria ), pageNumber, sortkey, sortOrder, result ) ;
			return result ;
		}

		/// <summary>
		/// No caching here: every call builds a new ProductSearch and runs it, unlike
		/// subCatProductSearch above.
		/// </summary>
		public SearchResultBuilder productSearch( string criteria, int pageNumber, int itemsPerPage, string sortkey, string sortOrder )
		{
			ProductSearch search = new ProductSearch() ;
			return search.productSearch( criteria, pageNumber, itemsPerPage, sortkey, sortOrder ) ;
		}

		/// <summary>
		/// Counts come from a new search object on each call and are not cached;
		/// subCatProductSearchCount below also bypasses SubCatListingStorage.
		/// </summary>
		public int productSearchCount( string criteria )
		{
			ProductSearch search = new ProductSearch() ;
			return search.productSearchCount( criteria ) ;
		}

		public int subCatProductSearchCount( string criteria )
		{
			SubCatProductSearch search = new SubCatProductSearch() ;
			return search.searchCount( criteria ) ;
		}

		/// <summary>
		/// Notices are written through NoticesDbHandler but read back through NoticeStorage on
		/// SingletonFactory.
		/// </summary>
		public Notice noticeCreate( Notice n )
		{
			NoticesDbHandler ndb = new NoticesDbHandler() ;
			return (Notice) ndb.create( n ) ;
		}

		public void noticeDelete( int id )
		{
			int[] ids = { id } ;
			noticeDelete( ids ) ;
		}

		public void noticeDelete( int[] ids )
		{
			NoticesDbHandler ndb = new NoticesDbHandler() ;
			ndb.delete( ids ) ;
		}

		public Notice noticeLookup( int id )
		{
			int[] ids = { id } ;
			// Unlike the other single-id lookups, the result is indexed directly, so a null or
			// empty array from NoticeStorage throws instead of giving null.
			return noticeLookup( ids )[0] ;
		}

		public Notice[] noticeLookup( int[] ids )
		{
			return SingletonFactory.NoticeStorage.get( ids ) ;
		}

		public Notice noticeUpdate( Notice notice )
		{
			Notice[] input = { notice } ;
			return noticeUpdate( input )[0] ;
		}

		public Notice[] noticeUpdate( Notice[] notices )
		{
			NoticesDbHandler ndb = new NoticesDbHandler() ;
			return (Notice[]) ndb.update( notices ) ;
		}
	}
}
