/*
 * Plain data holder for a chart type, made of an id, a name and a description exposed as
 * read/write properties.
 */
namespace QuanoLix.easySuite.UpdateDAO
{
    public class ChartType
    {
        /// <summary>
        /// ChartTypeID as integer
        /// </summary>
        private int chartTypeID;

        /// <summary>
        /// The setter does no validation, so zero or a negative value is stored as given.
        /// </summary>
        public int ChartTypeID
        {
            get { return chartTypeID; }
            set { chartTypeID = value; }
        }

        /// <summary>
        /// ChartTypeName as string
        /// </summary>
        private string chartTypeName;

        public string ChartTypeName
        {
            get { return chartTypeName; }
            set { chartTypeName = value; }
        }

        /// <summary>
        /// ChartTypeDescription as string
        /// </summary>
        private string chartTypeDescription;

        public string ChartTypeDescription
        {
            get { return chartTypeDescription; }
            set { chartTypeDescription = value; }
        }
    }
}
