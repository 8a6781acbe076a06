using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.LinksView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView
{
    /// <summary>
    /// Info panel of the sewing patterns by category chart: picks the category item whose sewing patterns the links view below shows, and links and unlinks patterns.
    /// </summary>
    public class CategoryItemSewingPatternsInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "CategoryItemSewingPatternsInfoPanelView.cs";

        public CategoryItemSewingPatternsInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinksview, easyModule currentmodule)
            : base(suitestatusbar, currentlinksview, currentmodule)
        {
            labelComboBox.Text = "Category:";
        }

        /// <summary>
        /// Loads the Category: the combo box lists.
        /// </summary>
        public override void InitializeData()
        {
            if (parentDataTable == null)
            {
                CategoryItems dataObject = new CategoryItems();
                Categories categories = new Categories();
                DataRow categoryRow = categories.Find("SewingPatterns");
                int categoryID = (categoryRow != null) ? Convert.ToInt32(categoryRow[categories.FIELD_CATEGORYID].ToString()) : 0;
                categories = null;
                parentDataTable = dataObject.LoadByCategory(categoryID);
                parentIDFieldName = dataObject.FIELD_CATEGORYITEMID;
                parentNameFieldName = dataObject.FIELD_CATEGORYITEMNAME;
                dataObject = null;
            }
        }
    }
}
