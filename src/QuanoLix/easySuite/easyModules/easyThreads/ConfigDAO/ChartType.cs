/*
 * Carries one chart type as three freely settable values, an integer ID, a name and a description,
 * with no checks; a new instance has ID 0 and a null name and description until a caller assigns
 * them.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    public class ChartType
    {
        #region Members
        private int chartTypeID;
        private string chartTypeName;
        private string chartTypeDescription;
        #endregion
        #region Constructors
#pragma warning disable 169, 414, 219
        public ChartType() : base()
        {
            ; // empty block
        }
#pragma warning restore 169, 414, 219
        #endregion
        #region Properties
        public int ChartTypeID
        {
            get { return chartTypeID; }
            set { chartTypeID = value; }
        }

        public string ChartTypeName
        {
            get { return chartTypeName; }
            set { chartTypeName = value; }
        }

        public string ChartTypeDescription
        {
            get { return chartTypeDescription; }
            set { chartTypeDescription = value; }
        }
        #endregion
    }
}
