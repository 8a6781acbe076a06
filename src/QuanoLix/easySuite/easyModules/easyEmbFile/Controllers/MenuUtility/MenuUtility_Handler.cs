/*
 * Handles menu tasks for a module: saving the last chosen directory to the module's preferences,
 * showing busy state, testing numeric text and looking up category item names. The constructors
 * fill only some of the parent form, status bar and module references. The members that use these
 * references check them for null first and skip their step when one is missing.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
{
    public class MenuUtility_Handler : IMenuUtility_Handler
    {
        public Form mdiParent = null;
        public easyModule currentModule = null;
        public SuiteStatusBar suiteStatusBar = null;
        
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
            string newlyDirectoryName, directorySeparator;

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    newlyDirectoryName = newDirectoryName;

                    directorySeparator = ",";

                    // Only the text before the first comma is kept, so "C:\a,C:\b" is stored as
                    // "C:\a"; a name with no comma is stored unchanged.
                    if (newDirectoryName.IndexOf(directorySeparator) != -1)
                    {
                        char[] stringSeparators = directorySeparator.ToCharArray();

                        string[] splitDirectoryName = newDirectoryName.Split(stringSeparators);
                        newlyDirectoryName = splitDirectoryName[0];
                    }

                    currentModule.modulePreference.LastDirectory_ThreadCharts = newlyDirectoryName;
                    // Saving right after the assignment writes the new directory out at once
                    // rather than leaving it only in memory.
                    currentModule.modulePreference.Save();
                }
            }
        }
        
        /// <summary>
        /// Changes the parent form's cursor and the status bar's process text together; either
        /// change is skipped when its target was not supplied.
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
        
        public bool IsNumber(string strNumber)
        {
            try
            {
                // Convert.ToInt32 returns 0 for null, so null counts as a number; "12" gives true,
                // while "1.5" or "3000000000" throws and gives false.
                Int32 intNumber = Convert.ToInt32(strNumber);
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        public override string FindCategoryItem(int categoryItemID)
        {
            // Stays empty when no category item row has the given ID.
            string result = "";

            CategoryItems dtCategoryItems = new CategoryItems();
            System.Data.DataRow drCategoryItem = dtCategoryItems.Find(categoryItemID);

            if (drCategoryItem != null)
            {
                result = drCategoryItem[dtCategoryItems.FIELD_CATEGORYITEMNAME].ToString();
            }

            dtCategoryItems = null;

            return result;
        }
    }
}
