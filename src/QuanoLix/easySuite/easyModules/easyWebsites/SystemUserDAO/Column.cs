namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
	/// <summary>
	/// Plain data holder for one chart column row; width and alignment are kept as strings and are
	/// not checked.
	/// </summary>
	public class Column
	{

        #region declarations

        // internal variables
		private int columnID;
		private int columnChartTypeID;
		private string columnChartTypeName;
		private string columnMappingName;
		private string columnName;
		private string columnWidth;
		private string columnAlignment;
		/// <summary>
		/// Mirrors a soft-delete flag; all other values stay set when it is true.
		/// </summary>
		private bool columnIsDeleted;
		
		#endregion

		#region constructors
		/// <summary>
		/// Initializes a new instance of the Column class
		/// </summary>
		public Column()
		{

		}
		#endregion

		#region properties

		/// <summary>
		/// The columnid element
		/// </summary>
		public int ColumnID
		{
			get { return columnID; }
			set { columnID = value; }
		}

		/// <summary>
		/// The columnCharttypeid element
		/// </summary>
		public int ColumnChartTypeID
		{
			get { return columnChartTypeID; }
			set { columnChartTypeID = value; }
		}

		/// <summary>
		/// The columnCharttypename element
		/// </summary>
		public string ColumnChartTypeName
		{
			get { return columnChartTypeName; }
			set { columnChartTypeName = value; }
		}

		/// <summary>
		/// The columnmappingname element
		/// </summary>
		public string ColumnMappingName
		{
			get { return columnMappingName; }
			set { columnMappingName = value; }
		}

		/// <summary>
		/// The columnname element
		/// </summary>
		public string ColumnName
		{
			get { return columnName; }
			set { columnName = value; }
		}

		/// <summary>
		/// The columnwidth element
		/// </summary>
		public string ColumnWidth
		{
			get { return columnWidth; }
			set { columnWidth = value; }
		}

		/// <summary>
		/// The columnalignment element
		/// </summary>
		public string ColumnAlignment
		{
			get { return columnAlignment; }
			set { columnAlignment = value; }
		}

		/// <summary>
		/// The columnIsDeleted element
		/// </summary>
		public bool ColumnIsDeleted
		{
			get { return columnIsDeleted; }
			set { columnIsDeleted = value; }
		}

		#endregion
	}
}
