/*
 * Represents a tax rate, optionally tied to a state, on AbstractPrimaryObject. The constructors
 * set different subsets of id, state, rate and the lifecycle dates. Whatever a constructor omits
 * keeps its default value.
 */
using System;
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceApi.Builder
{

	public class Tax : AbstractPrimaryObject
	{
		#region Tax Properties
		private string _state;
		private float _rate;
		#endregion

		#region Tax Constructors
		/// <summary>
		/// The state is not set, so _state stays null, the default for a string field.
		/// </summary>
		public Tax
			(
			int _tax_id
			, float _rate)
		{
			this.id = _tax_id;
			this._rate = _rate;
		}

		public Tax
			(
			int _tax_id
			,string _state
			,float _rate)
		{
			this.id = _tax_id;
			this._state = _state;
			this._rate = _rate;
		}
		
		public Tax
			(
			int _tax_id
			,string _state
			,float _rate
			,DateTime dateCreated
			,DateTime dateDeleted
			,DateTime dateSuspended)
		{
			this.id = _tax_id;
			this._state = _state;
			this._rate = _rate;
			DateSuspended = dateSuspended;
			DateCreated = dateCreated;
			DateDeleted = dateDeleted;
		}

		/// <summary>
		/// Sets no id, for a rate that is not stored yet.
		/// </summary>
		public Tax
			(
			string state
			, float rate )
		{
			_state = state;
			_rate = rate;
		}
		#endregion

		#region tax setters and getters
		public string state
		{
			get
			{
				return _state;
			}
			set
			{
				_state = value;
			}
		}

		public float rate
		{
			get
			{
				return _rate;
			}
			set
			{
				_rate = value;
			}
		}
		#endregion
	}
}
