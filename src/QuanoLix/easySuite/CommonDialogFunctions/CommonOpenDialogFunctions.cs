using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.IOFunctions;

namespace QuanoLix.easySuite.CommonDialogFunctions
{
    /// <summary>
    /// Shows file and folder pickers for one module and saves the folder of each chosen file as
    /// that module's default directory.
    /// </summary>
    public class CommonOpenDialogFunctions
    {
       
        private const string MODULENAME = "CommonOpenDialogFunctions.cs";
        public DialogHelper dialogHelper;

        /// <summary>
        /// The module from which the Open File/Folder dialog was called
        /// </summary>
        public easyModule currentModule;

        /// <summary>
        /// The object used to log any errors.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// This is the comma delimiter that is used to return the Filenames if there is more than one file
        /// </summary>
        public string commaDelimiter = ",";

        #region "Constructors"

        /// <summary>
        /// Class Constructor: Common Open File / Folder dailog.
        /// </summary>
        public CommonOpenDialogFunctions(easyModule currentmodule)
        {
            currentModule = currentmodule;
            dialogHelper = new DialogHelper(currentModule);
        }

        #endregion

        #region "Open File Dialog Methods"

        /// <summary>
        /// Overload that creates a new OpenFileDialog and passes all arguments through.
        /// </summary>
        public string OpenAFileDialog(string title, string defaultExt, string initialDirectory, string filter, bool multiSelect)
        {   OpenFileDialog openFileDialog = new OpenFileDialog();
            string fileSelected = OpenAFileDialog(openFileDialog, title, defaultExt, initialDirectory, filter, multiSelect);
            return fileSelected;
        }

        /// <summary>
        /// Opens a file dialog with the passed properties.
        /// </summary>
        /// <param name="openFileDialog">The OpenFileDialog instance</param>
        /// <param name="title">The text to display in the title bar</param>
        /// <param name="defaultExt">The default extension that will be returned if user doesn't include.</param>
        /// <param name="initialDirectory">The starting directory</param>
        /// <param name="filter">The types of file extentions to be displayed</param>
        /// <param name="multiSelect">Boolean value to set types of files to be allowed to be selected at one time.</param>
        /// <returns>Returns the path of the selected file</returns>
        public string OpenAFileDialog(OpenFileDialog openFileDialog, string title, string defaultExt, string initialDirectory, string filter, bool multiSelect)
        {
            string fileNamesSelected = "";
            string selectedFilePath;


            try
            {
                selectedFilePath = "";
                FolderFunctions folderFunctions = new FolderFunctions();

                // Reset clears anything left on a dialog instance the caller passes in, so the
                // settings below are the only ones in force.
                openFileDialog.Reset();
                openFileDialog.Title = title;
                openFileDialog.ValidateNames = true;
                openFileDialog.DefaultExt = defaultExt;
                openFileDialog.Filter = filter;
                openFileDialog.Multiselect = multiSelect;
                openFileDialog.FilterIndex = 1;
                // With RestoreDirectory false the process working directory may follow the user's
                // navigation.
                openFileDialog.RestoreDirectory = false;
                // Backslash pairs are collapsed before forward slashes become double backslashes,
                // so the result depends on this order. For example "C:/Data" becomes "C:\\Data",
                // which is then checked with IsExistingDirectory and used only if that check
                // passes.
                bool isSharePath = initialDirectory.StartsWith("\\\\", StringComparison.Ordinal);
                initialDirectory = (isSharePath ? "\\" : "") + initialDirectory.Replace("\\\\", "\\").Replace("\\\\", "\\").Replace("/", "\\\\").Replace("/\\", "\\\\");
                // A start folder that fails the existence check is not set, so the dialog opens
                // where the system chooses after Reset.
                if (folderFunctions.IsExistingDirectory(initialDirectory))
                {
                    openFileDialog.InitialDirectory = initialDirectory;
                }

                // SHOW THE DIALOG...
                DialogResult Result = openFileDialog.ShowDialog();
                if (Result == DialogResult.OK)
                {
                    if (multiSelect == true)
                    {
                        // Build a string for each file that is selected
                        foreach (string aFile in openFileDialog.FileNames)
                        {
                            // Each name gets a trailing comma. Two files "a.txt" and "b.txt" give
                            // "a.txt,b.txt," before the last comma is removed. A comma inside a
                            // file name cannot be told apart from the delimiter.
                            fileNamesSelected = fileNamesSelected + aFile + commaDelimiter;
                        }
                        if (!string.IsNullOrEmpty(fileNamesSelected))
                        {
                            // Check to see if the file names string is at least as long as the delimiter
                            if (fileNamesSelected.Length >= commaDelimiter.Length)
                            {
                                // Remove the trailing delimiter
                                if (fileNamesSelected.Substring(fileNamesSelected.Length - commaDelimiter.Length) == commaDelimiter)
                                {
                                    fileNamesSelected = fileNamesSelected.Substring(0, fileNamesSelected.Length - commaDelimiter.Length);
                                }
                            } 
                        }
                        // The first selected file decides which folder is remembered as the
                        // default.
                        selectedFilePath = openFileDialog.FileNames[0];
                    }
                    else
                    {
                        fileNamesSelected = fileNamesSelected + openFileDialog.FileName;
                        selectedFilePath = openFileDialog.FileName;
                    }

                    // Save the path of the selected file as the new default directory
                    bool isSaved =   setDefaultDirectory(selectedFilePath);
                }

                // Clearing FileName stops the previous selection from showing up when the caller
                // reuses this dialog instance.
                openFileDialog.FileName = "";
                folderFunctions = null;

                // Returns "" when the user cancels. Returns the comma-joined list when multiSelect
                // is true, and the single path otherwise.
                return fileNamesSelected;

            }
            catch (Exception ex)
            {
                // fileNamesSelected holds whatever had been built up before the exception was
                // thrown.
                string debugMessage  = "\n\n" +  "New File Names:  " + fileNamesSelected  + "\n\n";

                // Log the error
                errorLogger.LogError(MODULENAME, "OpenAFileDialog()", ex.Message + debugMessage, ex.StackTrace, ex);

                // Display the message string to the user.
                string errorMessage = "There was an error opening the file dialog.\n\nPlease see our FAQ page at http://www.product-help.example/faq.asp \n\nfor more information .";
                string caption = "File Dialog Error";
                dialogHelper.DisplayMessage(errorMessage, caption, MessageBoxButtons.OK);

                // An error returns "", the same value as a cancel, so callers cannot tell the two
                // apart.
                return "";
            }
        }


        #endregion

        #region "Open Folder Dialog Methods"

        /// <summary>
        /// Opens a folder dialog with the passed properties.
        /// </summary>
        /// <param name="title">The text to display in the dialog</param>
        /// <param name="initialDirectory">The starting directory</param>
        /// <returns>Returns the path of the selected Folder</returns>
        public string OpenFolderDialog(string title, string initialDirectory)
        {
            try
            {
                FolderFunctions folderFunctions = new FolderFunctions();
                string defaultDir = initialDirectory;

                // Applies the same separator clean-up as the file dialog. Any folder that fails
                // the existence check becomes "", so GetFolder gets no starting folder.
                bool isSharePath = defaultDir.StartsWith("\\\\", StringComparison.Ordinal);
                defaultDir = (isSharePath ? "\\" : "") + defaultDir.Replace("\\\\", "\\").Replace("\\\\", "\\").Replace("/", "\\\\").Replace("/\\", "\\\\");
                if (!folderFunctions.IsExistingDirectory(defaultDir))
                {
                    defaultDir = "";
                }
                // Nothing is written to the saved default directory here, unlike after a file
                // selection.
                string folderPath = folderFunctions.GetFolder(defaultDir, title);
                folderFunctions = null;

                return folderPath;

            }
            catch (Exception ex)
            {
                string debugMessage  = "\n\n" +  "Initial Directory:  " + initialDirectory + "\n\n";

                // Log the error
                errorLogger.LogError(MODULENAME, "OpenFolderDialog()", ex.Message + debugMessage, ex.StackTrace, ex);

                // Display the message string to the user.
                string errorMessage = "There was an error opening the folder dialog.\n\nPlease see our FAQ page at http://www.product-help.example/faq.asp \n\nfor more information .";
                string caption = "Folder Dialog Error";
                dialogHelper.DisplayMessage(errorMessage, caption, MessageBoxButtons.OK);

                // Returns "" on error. Any result from GetFolder, including a cancel, is passed
                // back unchanged.
                return "";
            }
        }

        #endregion

        #region "private methods"

        /// <summary>
        /// Always returns true. Any exception from saving the settings goes to the caller's catch
        /// block.
        /// </summary>
        private bool setDefaultDirectory(string filePath)
        {
            bool isSaved = false;

            DialogHelper dialogHelper = new DialogHelper(currentModule);
            string newDirectoryName = dialogHelper.GetDirectoryFromFileName(filePath);
            dialogHelper.SetDefaultDirectory(newDirectoryName);
            dialogHelper = null;
            
            isSaved = true;
            return isSaved;
        }

        #endregion

    }
}
