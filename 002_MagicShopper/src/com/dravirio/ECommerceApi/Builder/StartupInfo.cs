/*
 * Holds one startup page number on AbstractPrimaryObject. One constructor takes only the number,
 * the other also sets the inherited id.
 */
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceApi.Builder
{
	public class StartupInfo : AbstractPrimaryObject
	{
		private int _startupPageNumber;

		public StartupInfo( int pageNumber )
		{
			this._startupPageNumber = pageNumber;
		}

		public StartupInfo( int id, int pageNumber)
		{
			this.id = id;
			this._startupPageNumber = pageNumber;
		}

		public int startupPageNumber
		{

			get
			{
				return _startupPageNumber;
			}
			set
			{
				_startupPageNumber = value;
			}
		}
	}
}
