using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.LinksView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView
{
    /// <summary>
    /// Info panel of the sewing patterns by keyword chart: picks the keyword whose sewing patterns the links view below shows, and links and unlinks patterns.
    /// </summary>
    public class KeywordSewingPatternsInfoPanelView : IInfoPanelView
    {
        private const string MODULENAME = "KeywordSewingPatternsInfoPanelView.cs";

        public KeywordSewingPatternsInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinksview, easyModule currentmodule)
            : base(suitestatusbar, currentlinksview, currentmodule)
        {
            labelComboBox.Text = "Keyword:";
        }

        /// <summary>
        /// Loads the Keyword: the combo box lists.
        /// </summary>
        public override void InitializeData()
        {
            if (parentDataTable == null)
            {
                Keywords dataObject = new Keywords();
                parentDataTable = dataObject.LoadByModule(currentModuleID);
                parentIDFieldName = dataObject.FIELD_KEYWORDID;
                parentNameFieldName = dataObject.FIELD_KEYWORDNAME;
                dataObject = null;
            }
        }
    }
}
