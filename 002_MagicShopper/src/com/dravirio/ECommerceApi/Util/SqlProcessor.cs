/*
 * Builds SQL text by concatenation: IN lists with numbered parameters, a single-table find, a
 * delete by id list, plus quote and line-break escaping.
 */
namespace com.dravirio.ECommerceApi.Util
{
	using System;
	using System.Text;
	using com.dravirio.ECommerceApi.Constants;
	
	public class SqlProcessor
	{
		public SqlProcessor()
		{
		}
		
		public static string escape(string esc)
		{
			// Doubling each single quote keeps the text inside a single-quoted SQL literal.
			StringBuilder sb = new StringBuilder(esc);
			sb.Replace("'", "''");
			return sb.ToString();
		}
		
		public static string INSqlGenerate(string initialSql, int numberOfIN, bool filterDateDeleted)
		{
			StringBuilder retVal = new StringBuilder(initialSql);
			
			// Example: numberOfIN 3 gives "( @0, @1, @2 ) "; 0 or 1 still gives "( @0 ) ".
			retVal.Append("( @0");
			
			for(int i = 1; i < numberOfIN; i++)
			{
				retVal.Append(", @" + i);
			}
			
			retVal.Append(" ) ");
			
			// True here keeps rows with no dateDeleted, the opposite sense of findDeleted in
			// FINDSqlGenerate.
			if(filterDateDeleted)
			{
				retVal.Append(" and dateDeleted is NULL");	
			}
			else
			{
				retVal.Append(" and dateDeleted is NOT NULL");	
			}
			
			return retVal.ToString();
		}
		
		public static string FINDSqlGenerate(string[] returnColumnNames, string tableName, string columnName, string criteria, string criteriaType, bool findDeleted)
		{
			StringBuilder sb;

			sb = new StringBuilder();
			
			sb.Append("select ");
			
			// Every column but the last is followed by " , "; an empty returnColumnNames throws
			// IndexOutOfRangeException at the last-column step.
			for(int i = 0; i < returnColumnNames.Length-1;i++)
			{
				string columnNameLocal = returnColumnNames[i];
				
				sb.Append(columnNameLocal + " , ");
			}
			
			sb.Append(returnColumnNames[returnColumnNames.Length-1] + " from ");
			
			sb.Append(tableName);
			
			sb.Append(" where ");
			
			// Example: columns id and name, table shopper, text column lastName, criteria O'Neil
			// gives "select id , name from shopper where lastName LIKE 'O''Neil%' and dateDeleted
			// is NULL" when findDeleted is false.
			if(criteriaType.Equals(ECommConstant.INT_TYPE))
			{
				sb.Append(columnName + " = ");
				sb.Append("'" + escape(criteria) + "'");
			}
			else if(columnName == null)
			{
				// With no text column, empty text matches every row and other text none.
				sb.Append(criteria.Length == 0 ? "1 = 1" : "1 = 0");
			}
			else if(criteriaType.Equals(ECommConstant.STRING_TYPE))
			{
				sb.Append(columnName + " LIKE ");
				sb.Append("'" + escape(criteria) + "%'");
			}
			
			if(findDeleted)
			{
				sb.Append(" and dateDeleted is NOT NULL");
			}
			else
			{
				sb.Append(" and dateDeleted is NULL");
			}
			
			return sb.ToString();
		}
		
		public static string deleteSqlGenerator(int[] idsToDelete, string tableName, string idColumnName)
		{
			if(idsToDelete == null || idsToDelete.Length == 0)
			{
				throw new ArgumentException("ids to delete length should not 0");
			}
			
			StringBuilder sb = new StringBuilder();
			
			sb.Append("delete from ");
			sb.Append(tableName);
			sb.Append(" where ");
			sb.Append(idColumnName);
			sb.Append(" IN ");
			sb.Append("( ");
			
			// Ids are written inline; {4, 7} with table t and column id gives "delete from t where
			// id IN ( 4, 7 )".
			for(int i=0; i < idsToDelete.Length - 1; i ++)
			{
				int id = idsToDelete[i];
				
				sb.Append(id.ToString() + ", ");
			}
			sb.Append(idsToDelete[idsToDelete.Length-1]);
			
			sb.Append(" )");
			
			return sb.ToString();
		}
		
		public static string escapeLineDividers(string str)
		{
			// Turns line breaks into the two-character sequences backslash n and backslash r;
			// existing backslashes are left as they are.
			StringBuilder sb = new StringBuilder(str);
			sb.Replace("\n", "\\n");
			sb.Replace("\r", "\\r");
			return sb.ToString();
		}
	}
}
