/*
 * Plain data holder for one column definition. Each property reads or writes its own private field
 * with no validation or defaulting, so strings start null, numbers start at zero and the deleted
 * flag starts false until set. Unlike the DataTable rows handled by Columns, it also carries the
 * chart type's name next to its ID.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	public class Column
	{
		/*** Constructor ***********************************/

		public Column() { }

		/*** private variables ********************************/

		int columnID;
		int columnChartTypeID;
		string columnChartTypeName;
		string columnMappingName;
		string columnName;
		/// <summary>
		/// Width is kept as text, even though Columns.Add takes the width as an int.
		/// </summary>
		string columnWidth;
		string columnAlignment;
		bool columnIsDeleted;

		/*** public variables ********************************/

		public int ColumnID
		{
			get
			{
				return this.columnID;
			}
			set
			{
				this.columnID = value;
			}
		}

		public int ColumnChartTypeID
		{
			get
			{
				return this.columnChartTypeID;
			}
			set
			{
				this.columnChartTypeID = value;
			}
		}

		public string ColumnChartTypeName
		{
			get
			{
				return this.columnChartTypeName;
			}
			set
			{
				this.columnChartTypeName = value;
			}
		}
		
		public string ColumnMappingName
		{
			get
			{
				return this.columnMappingName;
			}
			set
			{
				this.columnMappingName = value;
			}
		}

		public string ColumnName
		{
			get
			{
				return this.columnName;
			}
			set
			{
				this.columnName = value;
			}
		}

		public string ColumnWidth
		{
			get
			{
				return this.columnWidth;
			}
			set
			{
				this.columnWidth = value;
			}
		}

		public string ColumnAlignment
		{
			get
			{
				return this.columnAlignment;
			}
			set
			{
				this.columnAlignment = value;
			}
		}

		public bool ColumnIsDeleted
		{
			get
			{
				return this.columnIsDeleted;
			}
			set
			{
				this.columnIsDeleted = value;
			}
		}
	}
}
