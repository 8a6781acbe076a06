/*
 * Holds one category's id, name, description, parent id and deleted flag as plain get/set
 * properties, with no checks or database access.
 */
namespace QuanoLix.easySuite.UpdateDAO
{
    public class Category
    {
        /// <summary>
        /// These fields default to 0, null and false until set. Nothing in this class reads them
        /// from or writes them to a DataRow.
        /// </summary>
        private int categoryID;
        private string categoryName;
        private string categoryDescription;
        private int categoryParentID;
        private bool categoryIsDeleted;

        public Category() { }

        public int CategoryID
        {
            get { return categoryID; }
            set { categoryID = value; }
        }

        public string CategoryName
        {
            get { return categoryName; }
            set { categoryName = value; }
        }

        public string CategoryDescription
        {
            get { return categoryDescription; }
            set { categoryDescription = value; }
        }

        public int CategoryParentID
        {
            get { return categoryParentID; }
            set { categoryParentID = value; }
        }

        public bool CategoryIsDeleted
        {
            get { return categoryIsDeleted; }
            set { categoryIsDeleted = value; }
        }
    }
}
