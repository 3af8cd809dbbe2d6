/*
 * Lets an admin attach properties to a product and detach them, working on the product whose id
 * arrives in the query string. Every request first checks that the user is a valid admin. On the
 * first request the product id and an empty list are stored in ViewState, so postback handlers can
 * read them back. One dropdown holds all properties and the other holds those already mapped to
 * the product; choosing an item in either fills a listbox with that property's values. The add and
 * delete buttons write property maps through the ServiceManager and then reset the selections;
 * finish saves any properties held in the ViewState list.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;
using com.dravirio.ui.error;
using EeekSoft.Web;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using Maverick.Crazy.Web.Controls;
using System.Web.UI.WebControls;
using com.dravirio.ECommerceApi.Builder;
using System.Collections;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceWebApi;
using com.dravirio.ECommerceWebApi.Util;
using MagicShopper.utility;

namespace MagicShopper.admin {
    public class viewPropertyForProduct : AdminErrorHandler {
        #region controls
        protected System.Web.UI.WebControls.DropDownList assignedProperties_ddl;
        protected System.Web.UI.WebControls.Button delete_btn;
        protected System.Web.UI.WebControls.ListBox elementAssigned_lb;
        protected System.Web.UI.WebControls.DropDownList propertyAllList_ddl;
        protected System.Web.UI.WebControls.Button PropertyAdd_btn;
        protected System.Web.UI.WebControls.ListBox value_lb;
        protected System.Web.UI.WebControls.Button finish_btn;
        protected System.Web.UI.HtmlControls.HtmlGenericControl property_fs;
        protected EeekSoft.Web.PopupWin popup;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
        #endregion

        #region private fields
        /// <summary>
        /// Per-request copies only: each postback builds a new page instance, so handlers read the
        /// ViewState entries AL_NEW_ASSIGNED_PROPERTIES and ID_PRODUCT instead of these fields.
        /// </summary>
        ArrayList newAssignedProperties;
        string id;
        #endregion

        #region page events
        private void Page_Load(object sender, System.EventArgs e) {

            // Runs on postbacks as well as the first request, so every button click also passes
            // the admin check.
            AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT, Response, Session, "viewPropertyForProduct");
            if (!this.Page.IsPostBack) {
                SessionManager.sessionGarbageCollect();

                #region load query string
                // The id is only set when the query string has it, but the assigned-properties
                // load below parses it on the first request, so the page needs a numeric id there.
                if (Request.QueryString.Get("id") != null) {
                    id = Request.QueryString.Get("id");
                    ViewState.Add("ID_PRODUCT", id);
                }
                #endregion

                #region initialize arraylist
                newAssignedProperties = new ArrayList();
                // Finish casts this entry back to an ArrayList, so it has to exist before any
                // postback. Anything stored in ViewState must be serializable.
                ViewState.Add("AL_NEW_ASSIGNED_PROPERTIES", newAssignedProperties);
                #endregion

                #region load assigned & available properties
                loadAvailableProperties();
                loadAssignedProperties(int.Parse(id));
                #endregion
            }
        }

        protected override void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent() {
            this.assignedProperties_ddl.SelectedIndexChanged += new System.EventHandler(this.assignedProperties_ddl_SelectedIndexChanged);
            this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click);
            this.propertyAllList_ddl.SelectedIndexChanged += new System.EventHandler(this.propertyAllList_ddl_SelectedIndexChanged);
            this.PropertyAdd_btn.Click += new System.EventHandler(this.PropertyAdd_btn_Click);
            this.finish_btn.Click += new System.EventHandler(this.finish_btn_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region controls' set
        private void assignedProperties_ddl_SelectedIndexChanged(object sender, System.EventArgs e) {
            // When UIUtil.checkDDL rejects the selection, both dropdowns go back to index 0 and
            // the value list is emptied, so no stale values stay on screen.
            if (UIUtil.checkDDL(assignedProperties_ddl.SelectedIndex)) {
                DataSet ds = SingletonFactory.BusinessManager.propertyValueGet(Convert.ToInt32(assignedProperties_ddl.SelectedItem.Value));
                UIUtil.populate_lb(elementAssigned_lb, ds, "PROPERTYVALUE_GET", 1);
            } else {
                clearControls();
                elementAssigned_lb.Items.Clear();
            }
        }

        private void delete_btn_Click(object sender, System.EventArgs e) {

            if (!verifyDeleteProperty()) {
                #region return
                return;
                #endregion
            }

            // This id is the property's value from the assigned dropdown. It shadows the field of
            // the same name, and the product id comes from ViewState.
            int id = Convert.ToInt32(this.assignedProperties_ddl.SelectedItem.Value);

            #region delete 
            SingletonFactory.ServiceManager.propertyMapDelete(id, Convert.ToInt32(ViewState["ID_PRODUCT"]));
            // The item is removed locally rather than by reloading the dropdown, so the list
            // matches the deleted map without another database call.
            this.assignedProperties_ddl.Items.Remove(this.assignedProperties_ddl.SelectedItem);
            #endregion

            #region set controls
            clearPropertyModuleControls();
            #endregion
        }

        /// <summary>
        /// Resets both listboxes and both dropdowns to index 0, the same position the validators
        /// test against.
        /// </summary>
        private void clearPropertyModuleControls() {
            this.value_lb.Items.Clear();
            this.elementAssigned_lb.Items.Clear();
            this.propertyAllList_ddl.SelectedIndex = 0;
            this.assignedProperties_ddl.SelectedIndex = 0;
        }

        private void PropertyAdd_btn_Click(object sender, System.EventArgs e) {

            #region verify
            if (!verifyAddProperty()) {
                #region return
                return;
                #endregion
            }
            #endregion

            int idProperty = Convert.ToInt32(propertyAllList_ddl.SelectedItem.Value);
            int idProduct = Convert.ToInt32(ViewState["ID_PRODUCT"]);

            #region add to DB
            PropertyMap pm = new PropertyMap(idProduct, idProperty);
            // Once the map is stored, the assigned dropdown is reloaded from the database so the
            // new property appears in it.
            pm = SingletonFactory.ServiceManager.propertyMapCreate(pm);
            #endregion

            #region load 
            this.loadAssignedProperties(idProduct);
            #endregion

            #region reset controls
            clearPropertyModuleControls();
            #endregion

        }

        private void loadAssignedProperties(int id) {
            DataSet dsNames = SingletonFactory.BusinessManager.propertyNameByProduct(id);
            // The last two arguments are the column index and the caption text passed to
            // UIUtil.populate_ddl.
            UIUtil.populate_ddl(assignedProperties_ddl, dsNames, "PROPERTYNAME_GET_BY_PRODUCT", 1, "List of Properties");
        }

        private void finish_btn_Click(object sender, System.EventArgs e) {

            // Each element is cast to PropertyName and mapped to the current product. With an
            // empty list, no maps are written and only the popup is shown.
            ArrayList newProperties = (ArrayList)ViewState["AL_NEW_ASSIGNED_PROPERTIES"];

            #region save properties to DB
            foreach (PropertyName item in newProperties) {
                PropertyMap assign = new PropertyMap(Convert.ToInt32(ViewState["ID_PRODUCT"]), item.id);
                assign = SingletonFactory.ServiceManager.propertyMapCreate(assign);
            }
            #endregion

            // The confirmation popup shows whether or not any map was created.
            popupUtil.displayPopup(popup, "Update performed !");
        }


        private void loadAvailableProperties() {
            DataSet dsNames = SingletonFactory.BusinessManager.propertyNameAllGet();
            UIUtil.populate_ddl(this.propertyAllList_ddl, dsNames, "PROPERTYNAME_ALL_GET", 1, "Available Properties");
        }

        /// <summary>
        /// Same pattern as the assigned dropdown: a value the check accepts fills value_lb with
        /// that property's values, and anything else resets both dropdowns and empties value_lb.
        /// </summary>
        private void propertyAllList_ddl_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (UIUtil.checkDDL(propertyAllList_ddl.SelectedIndex)) {
                DataSet ds = SingletonFactory.BusinessManager.propertyValueGet(Convert.ToInt32(propertyAllList_ddl.SelectedItem.Value));
                UIUtil.populate_lb(this.value_lb, ds, "PROPERTYVALUE_GET", 1);
            } else {
                clearControls();
                this.value_lb.Items.Clear();
            }
        }

        private void clearControls() {
            this.assignedProperties_ddl.SelectedIndex = 0;
            this.propertyAllList_ddl.SelectedIndex = 0;
        }
        #endregion

        #region validations
        /// <summary>
        /// Each verify method registers one rule on dynaValidator and then runs Page.Validate.
        /// Page.IsValid covers every validator on the page, so any failing validator blocks the
        /// action, and the ValidationSummary shows the message.
        /// </summary>
        private bool verifyAddProperty() {
            UIValidation.dropDownListNoZeroSelectedItem(dynaValidator, this.propertyAllList_ddl.SelectedIndex, true, "Please select an item from the dropdown lists.");
            this.Page.Validate();
            if (this.Page.IsValid) {
                return true;
            } else {
                return false;
            }
        }

        private bool verifyDeleteProperty() {
            UIValidation.dropDownListNoZeroSelectedItem(dynaValidator, this.assignedProperties_ddl.SelectedIndex, true, "Property name required.");
            this.Page.Validate();
            if (this.Page.IsValid) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Requires value_lb to hold at least one item, using the same register-then-validate
        /// sequence as the methods above.
        /// </summary>
        private bool verifyFinish() {
            UIValidation.hasItems(dynaValidator, value_lb, true, "Property value required.");
            this.Page.Validate();
            if (this.Page.IsValid) {
                return true;
            } else {
                return false;
            }
        }
        #endregion
    }
}
