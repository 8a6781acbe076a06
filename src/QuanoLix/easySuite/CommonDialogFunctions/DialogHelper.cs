/*
 * Keeps a module's default directory in its systemPreference, takes the directory part of a file
 * path, and shows message boxes through CommonFormFunctions. The directory methods work on the
 * systemPreference of the module given to the constructor. With a null module or null preferences,
 * reads return "" and writes do nothing.
 */
using System;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using System.Windows.Forms;

namespace QuanoLix.easySuite.CommonDialogFunctions
{
    public class DialogHelper
    {
        /// <summary>
        /// The module whose systemPreference holds the default directory; it may be null, so the
        /// directory methods check it.
        /// </summary>
        public easyModule currentModule;

        public DialogHelper(easyModule currentmodule)
        {
            currentModule = currentmodule;            
        }

        public string GetDefaultDirectory()
        {
            string defaultDir = "";

            // Returns "" when there is no module or no system preferences. The value is read from
            // systemPreference, which SetDefaultDirectory writes.
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    defaultDir = currentModule.systemPreference.DefaultDirectory;
                }
            }
            return defaultDir;
        }

        public void SetDefaultDirectory(string newDirectoryName)
        {
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    currentModule.systemPreference.DefaultDirectory = newDirectoryName;
                    // Save runs after every assignment, even when the value is unchanged.
                    currentModule.systemPreference.Save();
                }
            }
        }

        public string GetDirectoryFromFileName(string filePath)
        {
            string newDirectory = "";
            int positionOfLastBackSlash;

            if (filePath != "")
            {
                // Take the directory part of the file path, including the trailing backslash.
                positionOfLastBackSlash = filePath.LastIndexOf("\\");
                // Example: C:\data\a.txt gives C:\data\, while a.txt (index -1) or a path whose
                // only backslash is first (index 0) gives "".
                if (positionOfLastBackSlash > 0)
                {
                    newDirectory = filePath.Substring(0, positionOfLastBackSlash) + "\\";
                }
            }

            return newDirectory;
        }

        public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons buttons)
        {
            DialogResult msgResult = DialogResult.None;
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            // Passes null as MsgBox's first argument and returns the result that MsgBox gives
            // back.
            msgResult = commonFormFunctions.MsgBox(null, message, caption, buttons);
            commonFormFunctions = null;

            return msgResult;
        }

    }
}
