/*
 * Represents a subcategory that belongs to a category through catId, with a name, a description
 * and an image. Four constructors cover new records, with or without description and image, and
 * stored records, with or without the inherited lifecycle dates. A missing description or image
 * becomes ECommConstant.UNDEFINED_STRING, not null.
 */
using System;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceApi.Builder
{
	public class SubCategory : com.dravirio.ECommerceApi.Basic.AbstractPrimaryObject
	{

		#region SubCategory Properties
        
		private int _catId;
		private string _name;
		private string _desc;
		private string _img;

		#endregion

		# region SubCategory Constructors
		/// <summary>
		/// Takes only the category and the name, so desc and img are set to UNDEFINED_STRING.
		/// </summary>
		public SubCategory
			(
			int _catId
			,string _name)
		{												
			this._catId = _catId;
			this._name = _name;
			this._desc = ECommConstant.UNDEFINED_STRING;
			this._img = ECommConstant.UNDEFINED_STRING;
		}

		public SubCategory
			(
			int _catId
			,string _name
			,string _desc
			,string _img)
		{												
			this._catId = _catId;
			this._name = _name;
			this._desc = _desc;
			this._img = _img;
		}

		/// <summary>
		/// The argument order is created, suspended, deleted. This differs from the Tax and Shopper
		/// constructors, so check the order when passing the dates.
		/// </summary>
		public SubCategory
			(
			int _id
			,int _catId
			,string _name
			,string _desc
			,string _img
			,DateTime dateCreated
			,DateTime dateSuspended
			,DateTime dateDeleted)
		{
			this.id = _id;
			this._catId = _catId;
			this._name = _name;
			this._desc = _desc;
			this._img = _img;
			this.DateSuspended = dateSuspended;
			this.DateDeleted = dateDeleted;
			this.DateCreated = dateCreated;
		}

		/// <summary>
		/// Sets the id but leaves the lifecycle dates at whatever the base class gives them.
		/// </summary>
		public SubCategory
			(
			int _id
			,int _catId
			,string _name
			,string _desc
			,string _img)
		{
			this.id = _id;
			this._catId = _catId;
			this._name = _name;
			this._desc = _desc;
			this._img = _img;
		}
		#endregion

		#region SubCategory setters and getters
		
		public int catId
		{
			get
			{
				return _catId;
			}
			set
			{
				_catId = value;
			}
		}

		public string name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public string desc
		{
			get
			{
				return _desc;
			}
			set
			{
				_desc = value;
			}
		}

		public string img
		{
			get
			{
				return _img;
			}
			set
			{
				_img = value;
			}
		}
		#endregion

	}
}
