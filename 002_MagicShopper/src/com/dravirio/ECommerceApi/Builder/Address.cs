/*
 * Mutable holder for a postal address made of seven strings, with a field-by-field comparison. The
 * five-argument constructor fills the second line and province with
 * ECommConstant.UNDEFINED_STRING. Two addresses built that way compare equal when their five given
 * parts match.
 */
using System;
using com.dravirio.ECommerceApi.Constants;
using System.Data.SqlClient;

namespace com.dravirio.ECommerceApi.Builder
{
    public class Address
    {
        /// <summary>
        /// Each field is set only by a constructor or its property, and no value is checked or
        /// trimmed.
        /// </summary>
        string _address1;
        string _address2;
        string _city;
        string _state;
        string _zip;
        string _province;
        string _country;
 
        public Address(string address1, string address2, string city,
            string state, string zip, string province, string country)
        {
            _address1 = address1;
            _address2 = address2;
            _city = city;
            _state = state;
            _zip = zip;
            _province = province;
            _country = country;
        }

        /// <summary>
        /// Address2 and province have no parameter here and take ECommConstant.UNDEFINED_STRING.
        /// The same happens to every field when Admin builds its placeholder address.
        /// </summary>
        public Address(string address1, string city,
           string state, string zip, string country)
        {
            _address1 = address1;
            _address2 = ECommConstant.UNDEFINED_STRING;
            _city = city;
            _state = state;
            _zip = zip;
            _province = ECommConstant.UNDEFINED_STRING;
            _country = country;
        }

        /// <summary>
        /// Gets and sets the address1
        /// </summary>
        public string address1
        {
            get
            {
                return this._address1;
            }
            set
            {
                this._address1 = value;
            }
        }

        /// <summary>
        /// Gets and sets the address2
        /// </summary>
        public string address2
        {
            get
            {
                return this._address2;
            }
            set
            {
                this._address2 = value;
            }
        }

        /// <summary>
        /// Gets and sets the city
        /// </summary>
        public string city
        {
            get
            {
                return this._city;
            }
            set
            {
                this._city = value;
            }
        }

        /// <summary>
        /// Gets and sets the state
        /// </summary>
        public string state
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        /// <summary>
        /// Gets and sets the zip
        /// </summary>
        public string zip
        {
            get
            {
                return this._zip;
            }
            set
            {
                this._zip = value;
            }
        }

        /// <summary>
        /// Gets and sets the province
        /// </summary>
        public string province
        {
            get
            {
                return this._province;
            }
            set
            {
                this._province = value;
            }
        }

        /// <summary>
        /// Gets and sets the country
        /// </summary>
        public string country
        {
            get
            {
                return this._country;
            }
            set
            {
                this._country = value;
            }
        }

        /// <summary>
        /// Compares all seven fields with string.Equals, which is ordinal and case-sensitive, so
        /// "Main St" and "main st" differ; the first mismatch ends the check. A null argument, or a
        /// null field on this instance, throws NullReferenceException, while a null field on the
        /// argument just gives false. This overloads rather than overrides object.Equals, so it
        /// runs only when the argument is typed Address, and GetHashCode is unchanged.
        /// </summary>
        public bool Equals(Address to)
        {
            if (address1.Equals(to.address1) && address2.Equals(to.address2)
                && city.Equals(to.city) && country.Equals(to.country)
                && province.Equals(to.province) && state.Equals(to.state)
                && zip.Equals(to.zip))
            {
                return true;
            }
            return false;
        }

    }
}
