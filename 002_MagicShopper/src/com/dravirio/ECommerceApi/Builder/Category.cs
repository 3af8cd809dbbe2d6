/*
 * Holds a category record of name, description and image path on top of the base id and dates. Its
 * five constructors differ in which of these values they take. Fields not passed get
 * ECommConstant.UNDEFINED_STRING, and an unset id or date keeps the base default.
 */
using System;
using com.dravirio.ECommerceApi.Constants;
using System.Data.SqlClient;
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceApi.Builder
{
    public class Category : AbstractPrimaryObject
    {
        string _name;
        string _desc;
        string _imgPath;

        /// <summary>
        /// Use this constructor when adding new cat.
        /// </summary>
        /// <param name="name">New cat name</param>
        public Category(string name)
        {
            this._name = name;
            this._desc = ECommConstant.UNDEFINED_STRING;
            this._imgPath = ECommConstant.UNDEFINED_STRING;
        }

        /// <summary>
        /// The second string is the image path, not the description. Category("Toys", "toys.png")
        /// leaves desc as ECommConstant.UNDEFINED_STRING; use the three-string form to set a
        /// description.
        /// </summary>
        public Category(string _name, string _imgPath)
        {
            // The parameters share the field names, so this. is required. Without it, each
            // parameter would be assigned to itself and the field would stay null.
            this._name = _name;
            this._desc = ECommConstant.UNDEFINED_STRING;
            this._imgPath =  _imgPath;
        }

        /// <summary>
        /// The dates come in the parameter order created, suspended, deleted.
        /// </summary>
        public Category(int catId, string _name, string _desc, string _imgPath, DateTime dateCreated, DateTime dateSuspended, DateTime dateDeleted)
        {
            id = catId;
            this._name = _name;
            this._desc = _desc;
            this._imgPath = _imgPath;
            this.DateSuspended = dateSuspended;
            this.DateCreated = dateCreated;
            this.DateDeleted = dateDeleted;
        }

        public Category(string _name, string _desc, string _imgPath)
        {
            this._name = _name;
            this._desc = _desc;
            this._imgPath = _imgPath;
        }

        public Category(int _id, string _name, string _desc, string _imgPath)
        {
            id = _id;
            this._name = _name;
            this._desc = _desc;
            this._imgPath = _imgPath;
        }

        /// <summary>
        /// Gets and sets the cat name
        /// </summary>
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public string desc
        {
            get
            {
                return this._desc;
            }
            set
            {
                this._desc = value;
            }
        }
        public string imgPath
        {
            get
            {
                return this._imgPath;
            }
            set
            {
                this._imgPath = value;
            }
        }
    }
}
