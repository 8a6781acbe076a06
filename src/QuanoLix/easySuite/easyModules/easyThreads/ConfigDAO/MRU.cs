/*
 * Plain data holder for one MRU entry: a number, a file name, a menu name and a chart type id,
 * each kept in a private field behind a get/set property that stores whatever it is given with no
 * validation.
 */
#region Usings
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
#endregion

namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    public class MRU
    {
        #region Class vars
        private int mruNumber;
        private string mruFileName;
        private string mruMenuName;
        private int mruChartTypeID;
        #endregion
        
        #region Constructors
        public MRU()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// No ordering or uniqueness is enforced here; any int, including zero or a negative, is
        /// accepted.
        /// </summary>
        public int MRUNumber
        {
            get
            {
                return mruNumber;
            }
            set
            {
                mruNumber = value;
            }
        }
        public string MRUFileName
        {
            get
            {
                return mruFileName;
            }
            set
            {
                mruFileName = value;
            }
        }
        public string MRUMenuName
        {
            get
            {
                return mruMenuName;
            }
            set
            {
                mruMenuName = value;
            }
        }
        public int MRUChartTypeID
        {
            get
            {
                return mruChartTypeID;
            }
            set
            {
                mruChartTypeID = value;
            }
        }
        #endregion

    }
}
