namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Plain holder for one column's settings. Width and alignment are kept as strings, not numbers
    /// or enums. ColumnIsDeleted is a soft-delete flag, not a removal.
    /// </summary>
    public class Column
    {
        /// <summary>
        /// ColumnID as integer
        /// </summary>
        private int columnID;

        public int ColumnID
        {
            get { return columnID; }
            set { columnID = value; }
        }

        /// <summary>
        /// ColumnChartTypeID as integer
        /// </summary>
        private int columnChartTypeID;

        public int ColumnChartTypeID
        {
            get { return columnChartTypeID; }
            set { columnChartTypeID = value; }
        }

        /// <summary>
        /// ColumnChartTypeName as string
        /// </summary>
        private string columnChartTypeName;

        public string ColumnChartTypeName
        {
            get { return columnChartTypeName; }
            set { columnChartTypeName = value; }
        }

        /// <summary>
        /// ColumnMappingName as string
        /// </summary>
        private string columnMappingName;

        public string ColumnMappingName
        {
            get { return columnMappingName; }
            set { columnMappingName = value; }
        }

        /// <summary>
        /// ColumnName as string
        /// </summary>
        private string columnName;

        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        /// <summary>
        /// ColumnWidth as string
        /// </summary>
        private string columnWidth;

        public string ColumnWidth
        {
            get { return columnWidth; }
            set { columnWidth = value; }
        }

        /// <summary>
        /// ColumnAlignment as string
        /// </summary>
        private string columnAlignment;

        public string ColumnAlignment
        {
            get { return columnAlignment; }
            set { columnAlignment = value; }
        }

        /// <summary>
        /// ColumnIsDeleted as bool
        /// </summary>
        private bool columnIsDeleted;

        public bool ColumnIsDeleted
        {
            get { return columnIsDeleted; }
            set { columnIsDeleted = value; }
        }
    }
}
