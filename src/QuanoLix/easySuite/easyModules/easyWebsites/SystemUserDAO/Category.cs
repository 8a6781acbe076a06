namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
    /// <summary>
    /// Plain data holder for one category row; it has no link to the DataTable and does no checks
    /// on its values.
    /// </summary>
    public class Category
    {
        #region declarations

        // internal variables
		private int categoryID;
        private string categoryName;
        private string categoryDescription;
        private int categoryParentID;
        /// <summary>
        /// Mirrors the soft-delete flag; a deleted category keeps all other values.
        /// </summary>
        private bool categoryIsDeleted;

        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the Article Category class
        /// </summary>
        public Category()
        {

        }
        #endregion

        #region properties
        /// <summary>
        /// The categoryid element
        /// </summary>
		public int CategoryID
		{
			get { return this.categoryID; }
			set { this.categoryID = value; }
		}

        /// <summary>
        /// The categoryname element
        /// </summary>
        public string CategoryName
        {
            get { return this.categoryName; }
            set { this.categoryName = value; }
        }

        /// <summary>
        /// The categorydescription element
        /// </summary>
        public string CategoryDescription
        {
            get { return this.categoryDescription; }
            set { this.categoryDescription = value; }
        }

        /// <summary>
        /// The categoryparentid element
        /// </summary>
        public int CategoryParentID
        {
            get { return this.categoryParentID; }
            set { this.categoryParentID = value; }
        }

        /// <summary>
        /// The categoryisdeleted element
        /// </summary>
        public bool CategoryIsDeleted
        {
            get { return this.categoryIsDeleted; }
            set { this.categoryIsDeleted = value; }
        }

        #endregion
    }
}
