using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.LinksView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView
{
    /// <summary>
    /// Info panel of the My Wish List chart: picks the wish list whose sewing patterns the links view below shows, and adds, edits and removes its entries.
    /// </summary>
    public class MyWishListSewingPatternInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "MyWishListSewingPatternInfoPanelView.cs";

        public MyWishListSewingPatternInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinksview, easyModule currentmodule)
            : base(suitestatusbar, currentlinksview, currentmodule)
        {
            labelComboBox.Text = "Wish List:";
        }

        /// <summary>
        /// Loads the Wish List: the combo box lists.
        /// </summary>
        public override void InitializeData()
        {
            if (parentDataTable == null)
            {
                MyWishListLists dataObject = new MyWishListLists();
                // The lists table is shared by the modules; only this module's lists are shown.
                parentDataTable = dataObject.Load();
                if (parentDataTable != null)
                {
                    parentDataTable = selectModuleRows(parentDataTable, dataObject.FIELD_MYWISHLISTLISTMODULEID);
                }
                parentIDFieldName = dataObject.FIELD_MYWISHLISTLISTID;
                parentNameFieldName = dataObject.FIELD_MYWISHLISTLISTNAME;
                dataObject = null;
            }
        }
    }
}
