using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.IOFunctions;

namespace QuanoLix.easySuite.CommonDialogFunctions
{
    /// <summary>
    /// Shows a save-as dialog for one module and remembers the folder of the chosen file as the
    /// module's default directory.
    /// </summary>
    public class CommonSaveDialogFunctions
    {

        private const string MODULENAME = "CommonSaveDialogFunctions.cs";

        /// <summary>
        /// The value returned if the user cancels saving the file.
        /// </summary>
        public const string CANCELLED_FILENAME = "CANCELLED_FILENAME";

        /// <summary>
        /// The helper class that is used to set and retrieve system preference properties
        /// </summary>
        public DialogHelper dialogHelper;

        /// <summary>
        /// The module from which the Save File dialog was called
        /// </summary>
        public easyModule currentModule;

        /// <summary>
        /// The object used to log any errors.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        #region "Constructors"

        /// <summary>
        /// Class Constructor: Common Save File dailog.
        /// </summary>
        public CommonSaveDialogFunctions(easyModule currentmodule)
        {
            currentModule = currentmodule;
            dialogHelper = new DialogHelper(currentModule);
        }

        #endregion

        #region "Save File Methods"

        /// <summary>
        /// Opens a save file dialog with the passed properties.
        /// </summary>
        /// <param name="title">The text to display in the title bar</param>
        /// <param name="defaultExt">The default extension that will be returned if user doesn't include.</param>
        /// <param name="initialDirectory">The starting directory</param>
        /// <param name="filter">The types of file extentions to be displayed</param>
        /// <returns>Returns the path of the selected file</returns>
        public string SaveFileDialog(string title, string defaultExt, string initialDirectory, string filter)
        {
            string suggestedFileName = "";
            // An empty suggested name opens the dialog with no file name filled in.
            string saveFileName = SaveFileDialog(title, defaultExt, initialDirectory, filter,suggestedFileName);

            return saveFileName;
        }

        /// <summary>
        /// Opens a save file dialog with the passed properties and a suggested file name.
        /// </summary>
        /// <param name="title">The text to display in the title bar</param>
        /// <param name="defaultExt">The default extension that will be returned if user doesn't include.</param>
        /// <param name="initialDirectory">The starting directory</param>
        /// <param name="filter">The types of file extentions to be displayed</param>
        /// <param name="suggestedFileName">If there is a currently named file being worked with we can suggest that filename when the Save As dialog opens</param>
        /// <returns>Returns the path of the selected file</returns>
        public string SaveFileDialog(string title, string defaultExt, string initialDirectory, string filter, string suggestedFileName)
        {
            string saveFileName = "";
            SaveFileDialog saveFileDialog;

            try
            {
                saveFileName = "";
                // The using block disposes the dialog even when the code returns or throws inside
                // it.
                using (saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.Title = title;
                    saveFileDialog.ValidateNames = true;
                    saveFileDialog.DefaultExt = defaultExt;
                    // The start folder is set as given, without the separator clean-up or
                    // existence check used in the open dialogs.
                    saveFileDialog.InitialDirectory = initialDirectory;
                    saveFileDialog.Filter = filter;
                    saveFileDialog.FilterIndex = 1;
                    // RestoreDirectory true puts the process working directory back after the
                    // dialog closes.
                    saveFileDialog.RestoreDirectory = true;
                    // The suggested name fills the file name box. DefaultExt is added when the
                    // user types a name without an extension.
                    saveFileDialog.FileName = suggestedFileName;


                    // SHOW THE DIALOG...
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        saveFileName = saveFileName + saveFileDialog.FileName;                    
                        // The folder is remembered only after OK, never after a cancel.
                        bool isSaved = setDefaultDirectory(saveFileName);
                    }
                    else
                    {
                        saveFileName = CANCELLED_FILENAME;
                        
                    }
                }

                return saveFileName;

            }
            catch (Exception ex)
            {
                // The log records the suggested name rather than the start folder or the chosen
                // file.
                string debugMessage  = "\n\n" +  "Suggest File Name:  " + suggestedFileName  + "\n\n";

                // Log the error
                errorLogger.LogError(MODULENAME, "SaveFileDialog()", ex.Message + debugMessage, ex.StackTrace, ex);

                // Display the message string to the user.
                string errorMessage = "There was an error opening the save file dialog.\n\nPlease see our FAQ page at http://www.product-help.example/faq \n\nfor more information .";
                string caption = "Save File Dialog Error";
                dialogHelper.DisplayMessage(errorMessage, caption, MessageBoxButtons.OK);

                return "";
            }
        }


        #endregion

        #region "private methods"

        /// <summary>
        /// Always returns true. Any exception from saving the settings goes to SaveFileDialog's
        /// catch block.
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
