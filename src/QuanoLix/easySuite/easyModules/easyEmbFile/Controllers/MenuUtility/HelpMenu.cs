using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
{
    #region Class HelpMenu
    /// <summary>
    /// The Help menu of the easyEmbFile module: the suite's help, update, activation and about
    /// items, for module 2.
    /// </summary>
    public class HelpMenu : IHelpMenu
    {
        private const string MODULENAME = "HelpMenu.cs";

        public easyModule currentModule = null;

        #region (Constructors)
        public HelpMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, Form mdiparent, easyModule currentmodule, DataTable modulesdatatable, DataTable licensesdatatable, DataTable usersdatatable)
            : base(parentMenuItem, parenttoolbar, mdiparent, (currentmodule != null) ? currentmodule.currentModuleID : 2, modulesdatatable, licensesdatatable, usersdatatable)
        {
            this.currentModule = currentmodule;
            methodsPreviouslyAppended = false;
        }//End constructor
        #endregion //Constructors

        /// <summary>
        /// The clicks are wired only the first time the module is opened.
        /// </summary>
        public override void SetClickEvents()
        {
            if (!methodsPreviouslyAppended)
            {
                base.SetClickEvents();
            }
        }//End SetClickEvents
    }
    #endregion //Class HelpMenu
}
