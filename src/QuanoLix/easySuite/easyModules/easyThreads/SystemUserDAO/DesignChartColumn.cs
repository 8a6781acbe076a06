/*
 * Holds one design chart column as plain get/set properties with no checks. It has the same shape
 * as Column, except that it has no chart type name and adds an integer ColumnChartIndex.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	public class DesignChartColumn
	{
		public DesignChartColumn() { }

		private int columnID;
		private int columnChartTypeID;
		/// <summary>
		/// This is the one field Column lacks, so code that copies between Column and this type has
		/// to set it separately; it stays zero otherwise.
		/// </summary>
		private int columnChartIndex;
		private string columnMappingName;
		private string columnName;
		private string columnWidth;
		private string columnAlignment;
		private bool columnIsDeleted;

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

		public int ColumnChartIndex
		{
			get
			{
				return this.columnChartIndex;
			}
			set
			{
				this.columnChartIndex = value;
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
