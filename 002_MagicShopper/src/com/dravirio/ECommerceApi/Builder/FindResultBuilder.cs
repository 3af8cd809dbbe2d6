/*
 * Carries a find result: Ids holds the matched row ids and Data an ArrayList that FindEvaluator
 * fills with a single string[] running parallel to Ids.
 */
namespace com.dravirio.ECommerceApi.Builder
{
	using System.Collections;
	
	public class FindResultBuilder
	{
		private int[] _ids;
		private ArrayList _data;
		
		public FindResultBuilder()
		{
			_ids = null;
			_data = new ArrayList();
		}
		
		public FindResultBuilder(int[] ids, ArrayList data)
		{
			_ids = ids;
			_data = data;
		}
		
		public int[] Ids
		{
			get
			{
				return _ids;
			}
			
			set
			{
				_ids = value;
			}
		}
		
		public ArrayList Data
		{
			get
			{
				return _data;
			}
			
			set
			{
				_data = value;
			}
		}
		
		
	}
}
