/*
 * Gives the menu classes shared Windows Forms helpers: finding menu items, toolbar buttons and
 * controls by text, tag or name, enabling them with null checks, and widening a toolbar. It also
 * runs the open and save file dialogs, which read the default extension and program name from the
 * thread module's config. Both dialogs share one remembered folder through the initialDirectory
 * field. GetInitialDirectory both reads and updates that field, so each dialog asks it for a
 * starting folder and then hands back the chosen file's folder, and the next dialog opens there.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.Controllers.MenuUtility
{
    public class IMenuUtility_Handler
    {
        /// <summary>
        /// Built from delimStr once in the constructor; changing delimStr afterwards does not
        /// update this array.
        /// </summary>
        public char[] delimiter;
        /// <summary>
        /// Cached starting folder for the file dialogs; while it is empty, GetInitialDirectory
        /// falls back to the configured charts directory.
        /// </summary>
        public string initialDirectory = "";

        /// <summary>
        /// Per-button pixel allowance read by SetToolBarSize; separatorWidth is the allowance for
        /// each separator.
        /// </summary>
        public int buttonWidth = 23;
        public int separatorWidth = 9;

        public string delimStr = ",";

        public IMenuUtility_Handler()
        {
            delimiter = delimStr.ToCharArray();
        }

        /// <summary>
        /// Searches only the direct children of mainMenuItem and returns the first whose Text
        /// equals menuItemName exactly, including any '&amp;' mnemonic marker; a null parent or no
        /// match gives null.
        /// </summary>
        public virtual MenuItem FindMenuItem(MenuItem mainMenuItem, string menuItemName)
        {
            MenuItem menuItemFound = null;

            if(mainMenuItem != null)
            {
                foreach(MenuItem menuItem in mainMenuItem.MenuItems)
                {
                    if (menuItem.Text == menuItemName)
                    {
                        menuItemFound = menuItem;
                        break;
                    }
                }
            }
            return menuItemFound;
        }

        /// <summary>
        /// Like the two-argument overload, but the item's Index (its position among the parent's
        /// children) must also equal index, which tells apart items with the same text.
        /// </summary>
        public virtual MenuItem FindMenuItem(MenuItem mainMenuItem, string menuItemName, int index)
        {
            MenuItem menuItemFound = null;

            if(mainMenuItem != null)
            {
                foreach(MenuItem menuItem in mainMenuItem.MenuItems)
                {
                    if (menuItem.Text == menuItemName
                        && menuItem.Index == index)
                    {
                        menuItemFound = menuItem;
                        break;
                    }
                }
            }
            return menuItemFound;
        }

        /// <summary>
        /// Scans children from startIndex onward, so items with repeated text, such as separators,
        /// can be walked by passing the previous hit's Index + 1; a startIndex at or past the child
        /// count returns null.
        /// </summary>
        public virtual MenuItem FindNextMenuItem(int startIndex, MenuItem mainMenuItem, string menuItemName)
        {
            MenuItem menuItemFound = null;
            
            if (mainMenuItem != null)
            {
                for (int i = startIndex; i < mainMenuItem.MenuItems.Count; i++)
                {
                    if (mainMenuItem.MenuItems[i].Text == menuItemName)
                    {
                        menuItemFound = mainMenuItem.MenuItems[i];
                        break;
                    }
                }
            }
            return menuItemFound;
        }


        /// <summary>
        /// Matches on Tag.ToString() rather than on Text, skips buttons whose Tag is null, and
        /// returns the first match or null.
        /// </summary>
        public virtual ToolBarButton FindToolBarButton(ToolBar toolBar, string toolBarButtonTag)
        {
            ToolBarButton toolBarButtonFound = null;

            if(toolBar != null)
            {
                foreach(ToolBarButton toolBarButton in toolBar.Buttons)
                {
                    if (toolBarButton.Tag != null)
                    {
                        if(toolBarButton.Tag.ToString() == toolBarButtonTag)
                        {
                            toolBarButtonFound = toolBarButton;
                            break;
                        }
                    }
                }
            }

            return toolBarButtonFound;
        }

        /// <summary>
        /// Looks only at the form's top-level Controls collection, not inside nested containers,
        /// and matches Name exactly; a null form gives null.
        /// </summary>
        public virtual Control FindControl(Form form, string controlName)
        {
            Control controlFound = null;

            if(form != null)
            {
                foreach(Control control in form.Controls)
                {
                    if (control.Name == controlName)
                    {
                        controlFound = control;
                        break;
                    }
                }
            }
            return controlFound;
        }

        public virtual void EnableMenuItem(MenuItem menuItem, bool enable)
        {
            if(menuItem != null)
            {
                // Any exception from setting Enabled is caught here and not rethrown, so a caller
                // toggling many items keeps going past one failure.
                try
                {
                    menuItem.Enabled = enable;
                }
                catch(Exception e)
                {
                    string stackTrace = e.Message;
                    string stackTrace2 = e.StackTrace;
                }
            }
        }

        public virtual void EnableToolbarButton(ToolBarButton toolBarButton, bool enable)
        {
            if(toolBarButton != null)
            {
                toolBarButton.Enabled = enable;
            }
        }

        public virtual void EnableContextMenuItem(MenuItem contextMenuItem, bool enable)
        {
            if(contextMenuItem != null)
            {
                contextMenuItem.Enabled = enable;
            }
        }

        /// <summary>
        /// Joins month, day and year with slashes in that fixed order, using plain integer
        /// ToString, so single-digit months and days are not zero-padded.
        /// </summary>
        public virtual string formatDate(DateTime dateTime)
        {
            string month = dateTime.Month.ToString();
            string day = dateTime.Day.ToString();
            string year = dateTime.Year.ToString();
            string results;

            results = month + "/" + day + "/" + year;

            return results;
        }

        /// <summary>
        /// Adds (buttonWidth + numberOfButtons) * numberOfButtons plus separatorWidth per separator
        /// to the current width and keeps the height. For 7 buttons and 2 separators, (23 + 7) * 7
        /// = 210 and 9 * 2 = 18, so the toolbar grows by 228 pixels; with 0 and 0 the width stays
        /// the same. Because the growth is added to the current width, each call widens the toolbar
        /// again.
        /// </summary>
        public virtual void SetToolBarSize(int numberOfButtons, int numberOfSeparators, ToolBar parentToolBar)
        {
            if (parentToolBar != null)
            {
                parentToolBar.Size = new System.Drawing.Size
                    ((parentToolBar.Width + 
                      ((buttonWidth + numberOfButtons) * numberOfButtons)
                      + (separatorWidth * numberOfSeparators)),
                      parentToolBar.Height);
            }
        }

        public virtual string OpenAFileDialog()
        {
            string resultsString = "";

            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Open File";
                openFileDialog.ValidateNames = true;
                openFileDialog.DefaultExt = GetThreadChartExtension();
                openFileDialog.InitialDirectory = GetInitialDirectory("");
                openFileDialog.Filter = "All files (*.*)|*.*";
                openFileDialog.Multiselect = true;
                openFileDialog.FilterIndex = 1;
                openFileDialog.RestoreDirectory = true;

                if(openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The delimiter is appended and then trimmed off again, so the returned string
                    // is just the dialog's FileName; on cancel the result stays empty.
                    resultsString = resultsString +openFileDialog.FileName + delimStr;

                    if(resultsString != "")
                    {
                        resultsString = resultsString.Substring(0, resultsString.Length - delimStr.Length);
                    }

                    // Remembers the chosen file's folder for the next dialog; a name with no
                    // backslash yields an empty folder, which leaves the cached directory
                    // unchanged.
                    string newDirectory = GetDirectoryFromFileName(openFileDialog.FileName);
                    GetInitialDirectory(newDirectory);
                }
            }

            return resultsString;
        }

        public virtual string OpenSaveFileDialog()
        {
            // Builds a two-entry filter from config: program name P and extension ext give "P
            // files (*.ext)|*.ext|All files (*.*)|*.*", with the program's own type listed first.
            string extensionType = GetProgramName();
            string singleFileExt = GetThreadChartExtension();
            string title = "Save File";
            string filter = extensionType + " files (*." + singleFileExt + ")|*." + singleFileExt + "|All files (*.*)|*.*";

            string filePath = OpenSaveFileDialog(title, filter);

            return filePath;
        }

        /// <summary>
        /// Same filter as the parameterless overload, but pre-fills the dialog's name box with
        /// fileName.
        /// </summary>
        public virtual string OpenSaveFileDialog(string fileName)
        {
            string extensionType = GetProgramName();
            string singleFileExt = GetThreadChartExtension();
            string title = "Save File";
            string filter = extensionType + " files (*." + singleFileExt + ")|*." + singleFileExt + "|All files (*.*)|*.*";

            string filePath = OpenSaveFileDialog(title, filter, fileName);

            return filePath;
        }

        public virtual string OpenSaveFileDialog(string title, string filter)
        {
            string filePath = OpenSaveFileDialog(title, filter, "");

            return filePath;
        }

        public virtual string OpenSaveFileDialog(string title, string filter, string fileName)
        {
            string filePath = "";

            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                // The starting folder is fetched before any Reset, so the value used below comes
                // from the shared cache or the config and not from the dialog.
                string myDir = GetInitialDirectory("");
                // Reset restores the dialog's defaults, so it has to run before the properties
                // below are set or it would wipe them.
                if (ShouldReset(saveFileDialog.InitialDirectory))
                {
                    saveFileDialog.Reset();
                }

                saveFileDialog.Title = title;
                saveFileDialog.ValidateNames = true;
                saveFileDialog.DefaultExt = GetThreadChartExtension();
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.InitialDirectory = myDir;

                saveFileDialog.Filter = filter;
                saveFileDialog.FilterIndex = 1;               
                saveFileDialog.FileName = fileName;             

                if(saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = saveFileDialog.FileName;
                }
            }

            // Runs even on cancel: filePath is then empty, GetDirectoryFromFileName returns empty,
            // and GetInitialDirectory keeps the cached folder.
            string newDirectory = GetDirectoryFromFileName(filePath);
            GetInitialDirectory(newDirectory);

            return filePath;
        }

        /// <summary>
        /// Works as both getter and setter for the shared start folder. A non-empty newDirectory is
        /// stored and returned. An empty one returns the cached folder or, when nothing is cached,
        /// loads the thread preferences and uses DefaultThreadChartsDirectory. The returned value
        /// is always written back to initialDirectory.
        /// </summary>
        public virtual string GetInitialDirectory(string newDirectory)
        {
            string newInitialDirectory = "";

            if (newDirectory == "")
            {
                if (initialDirectory == "")
                {
                    QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference threadPreference = new QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference();

                    //Get Config Settings
                    bool configSuccess = threadPreference.Load();
                    string configDir = threadPreference.DefaultThreadChartsDirectory;

                    newInitialDirectory = configDir;

                    //close threadPreference
                    threadPreference = null;

                }
                else
                {
                    newInitialDirectory = initialDirectory;
                }
            }
            else
            {
                newInitialDirectory = newDirectory;
            }

            initialDirectory = newInitialDirectory;
            return newInitialDirectory;
        }

        /// <summary>
        /// Returns everything before the last backslash, so Charts\Sub\a.ext gives Charts\Sub; an
        /// empty path or one with no backslash gives an empty string. Only backslashes count as
        /// separators.
        /// </summary>
        public virtual string GetDirectoryFromFileName(string filePath)
        {
            string newDirector = "";

            if (filePath != "")
            {
                int lastBackslash = filePath.LastIndexOf("\\");
                if (lastBackslash != -1 && lastBackslash <= filePath.Length)
                {
                    newDirector = filePath.Substring(0, lastBackslash);
                }
            }

            return newDirector;
        }

        /// <summary>
        /// Loads the thread preferences on every call and returns true when currentDirectory does
        /// not begin with DefaultThreadChartsDirectory, so any folder under the configured one
        /// counts as a match. currentDirectory must not be null, because StartsWith is called on
        /// it.
        /// </summary>
        public virtual bool ShouldReset(string currentDirectory)
        {
            bool shouldReset = false;

            //Get Config Settings
            easyThreads.ConfigDAO.Preference threadPreference = new easySuite.easyModules.easyThreads.ConfigDAO.Preference();

            bool configSuccess = threadPreference.Load();
            string configDir = threadPreference.DefaultThreadChartsDirectory;

            if (currentDirectory.StartsWith(configDir))
            {
                shouldReset = false;
            }
            else
            {
                shouldReset = true;
            }

            //close threadPreference
            threadPreference = null;

            return shouldReset;
        }

        /// <summary>
        /// Delegates to a fresh CommonFormFunctions instance and returns the button the user chose.
        /// </summary>
        public DialogResult MsgBox(IWin32Window window, string message, string caption, MessageBoxButtons buttons)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            DialogResult result = commonFormFunctions.MsgBox(window, message, caption, buttons);
            commonFormFunctions = null;
            return result;
        }


        /// <summary>
        /// Works in two passes: the first counts non-null entries to size the result, and the
        /// second copies them in their original order, so [a, null, b] becomes [a, b]. A null or
        /// all-null input returns an empty array rather than null.
        /// </summary>
        public MenuItem[] ClearNullsFromArray_MenuItems(MenuItem[] menuItems)
        {
            MenuItem[] newMenuItems = null;
            int count = 0;

            //Count Number of Objects in the old array
            if(menuItems != null)
            {
                foreach(MenuItem menuItem in menuItems)
                {
                    if(menuItem != null)
                    {
                        count++;
                    }
                }
            }

            newMenuItems = new MenuItem[count];

            int j = 0;
            if(menuItems != null)
            {
                foreach(MenuItem menuItem in menuItems)
                {
                    if(menuItem != null)
                    {
                        newMenuItems[j] = menuItem;
                        j++;
                    }
                }
            }

            return newMenuItems;
        }

        /// <summary>
        /// Same two-pass compaction as ClearNullsFromArray_MenuItems, applied to toolbar buttons.
        /// </summary>
        public ToolBarButton[] ClearNullsFromArray_ToolBarButtons(ToolBarButton[] toolBarButtons)
        {
            ToolBarButton[] newToolBarButtons = null;
            int count = 0;

            //Count Number of Objects in the old array
            if(toolBarButtons != null)
            {
                foreach(ToolBarButton toolBarButton in toolBarButtons)
                {
                    if(toolBarButton != null)
                    {
                        count++;
                    }
                }
            }

            newToolBarButtons = new ToolBarButton[count];

            int j = 0;
            if(toolBarButtons != null)
            {
                foreach(ToolBarButton toolBarButton in toolBarButtons)
                {
                    if(toolBarButton != null)
                    {
                        newToolBarButtons[j] = toolBarButton;
                        j++;
                    }
                }
            }

            return newToolBarButtons;
        }

        /// <summary>
        /// Reloads the thread module config on every call, so each dialog picks up the current
        /// extension setting; the value serves as DefaultExt and in the save filter.
        /// </summary>
        public string GetThreadChartExtension()
        {
            string extension_ThreadCharts = "";
            //Get Config Settings
            Config_Module_easyThreads configModule = new easySuite.easyModules.easyThreads.ConfigDAO.Config_Module_easyThreads();

            bool configSuccess = configModule.Load();
            extension_ThreadCharts = configModule.Extension_ThreadCharts;

            //close configModule
            configModule = null;

            return extension_ThreadCharts;
        }

        /// <summary>
        /// Also reloads the thread module config on every call; the name labels the first
        /// save-dialog filter entry.
        /// </summary>
        public string GetProgramName()
        {
            string programName = "";
            //Get Config Settings
            Config_Module_easyThreads threadPreference = new easySuite.easyModules.easyThreads.ConfigDAO.Config_Module_easyThreads();

            bool configSuccess = threadPreference.Load();
            programName = threadPreference.ProgramName;

            //close threadPreference
            threadPreference = null;

            return programName;
        }

        /// <summary>
        /// The base version returns an empty string for every ID; it is virtual, so a subclass can
        /// supply a lookup.
        /// </summary>
        public virtual string FindCategoryItem(int categoryItemID)
        {
            string resultsCategoryItem = "";

            return resultsCategoryItem;
        }
    }
}
