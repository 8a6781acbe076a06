/*
 * Stores the last-used thread-chart directory in the module's preferences, and sets the MDI
 * parent's cursor and status-bar text. The constructors fill the public fields, and both methods
 * skip any target that was left null.
 */
using System;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers;
using QuanoLix.easySuite.easyModules.Controllers;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.MenuUtility
{
    public class MenuUtility_Handler : IMenuUtility_Handler
    {
        public Form mdiParent;
        public easyModule currentModule;
        public SuiteStatusBar suiteStatusBar;

        /// <summary>
        /// Only the module is set here, so setCursor changes neither the cursor nor the status bar.
        /// SetLastDirectory still works.
        /// </summary>
        public MenuUtility_Handler(easyModule currentmodule)
        {
            currentModule = currentmodule;
        }

        public MenuUtility_Handler(Form mdiparent, easyModule currentmodule)
        {
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }

        public MenuUtility_Handler(Form mdiparent, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            mdiParent = mdiparent;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
        }

        public void SetLastDirectory(string newDirectoryName)
        {
            // Nothing is written unless both the module and its preferences exist.
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    string testThisDirectoryName = newDirectoryName;

                    string separators = ",";
                    if (newDirectoryName.IndexOf(separators) != -1)
                    {
                        char[] delimiters = separators.ToCharArray();
                        string[] arraySendFilePath = newDirectoryName.Split(delimiters);

                        // Only the first comma-separated path is kept, so "C:\Patterns,C:\Old"
                        // stores "C:\Patterns". A name without a comma is stored unchanged.
                        testThisDirectoryName = arraySendFilePath[0];
                    }

                    currentModule.modulePreference.LastDirectory_ThreadCharts = testThisDirectoryName;
                    // The preference is saved on every call, even when the stored directory is
                    // unchanged.
                    currentModule.modulePreference.Save();
                }
            }
        }

        /// <summary>
        /// Each of the two updates runs only if its field is non-null. With the two-argument
        /// constructor the cursor changes but the status text does not.
        /// </summary>
        public void setCursor(Cursor cursor, string currentProcessText)
        {
            if (mdiParent != null)
            {
                mdiParent.Cursor = cursor;
            }

            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
            }
        }
    }
}
