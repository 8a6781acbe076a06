/*
 * Holds one column's settings as independent get/set properties over private fields, with no
 * checks, so callers fill in and read the record one property at a time.
 */
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
    /// <summary>
    /// A plain record describing one display column: its chart type, mapping and column names,
    /// width and alignment as text, and a deleted flag. It does no reading or saving of its own.
    /// </summary>
    public class Column
    {
        private int columnID;
        private int columnChartTypeID;
        private string columnChartTypeName;
        private string columnMappingName;
        private string columnName;
        private string columnWidth;
        private string columnAlignment;
        private bool columnIsDeleted;


        /// <summary>
        /// Leaves every field at its default: both IDs 0, all five strings null and the deleted
        /// flag false, so callers must set each property they rely on.
        /// </summary>
        public Column()
        {
        }

        public int ColumnID
        {
            get { return this.columnID; }
            set { this.columnID = value; }
        }

        /// <summary>
        /// The chart type's ID and name are stored separately, and nothing keeps them consistent,
        /// so setting one leaves the other unchanged.
        /// </summary>
        public int ColumnChartTypeID
        {
            get { return this.columnChartTypeID; }
            set { this.columnChartTypeID = value; }
        }

        public string ColumnChartTypeName
        {
            get { return this.columnChartTypeName; }
            set { this.columnChartTypeName = value; }
        }

        public string ColumnMappingName
        {
            get { return this.columnMappingName; }
            set { this.columnMappingName = value; }
        }

        public string ColumnName
        {
            get { return this.columnName; }
            set { this.columnName = value; }
        }

        /// <summary>
        /// Width is held as text and is not parsed or checked here, so any value, numeric or not,
        /// is kept exactly as given.
        /// </summary>
        public string ColumnWidth
        {
            get { return this.columnWidth; }
            set { this.columnWidth = value; }
        }

        public string ColumnAlignment
        {
            get { return this.columnAlignment; }
            set { this.columnAlignment = value; }
        }

        /// <summary>
        /// This is only a flag: setting it to true removes or hides nothing in this class.
        /// </summary>
        public bool ColumnIsDeleted
        {
            get { return this.columnIsDeleted; }
            set { this.columnIsDeleted = value; }
        }
    }
}
