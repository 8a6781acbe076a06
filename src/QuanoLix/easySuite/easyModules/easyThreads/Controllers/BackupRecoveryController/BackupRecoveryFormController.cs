/*
 * Copies the user database file between the application's user data directory and a folder the
 * user picks, in either direction, and reports success in a message box. GetFolder asks for a
 * folder and makes it the dialog default. BackupRecover then runs backup, recovery or both, in
 * that order. Both directions build their paths from the module's system configuration through
 * GetUserDataDirectory and GetUserDBFileName, and hand the copy to copyFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.IO;

using QuanoLix.easySuite.easyModules;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.CommonDialogFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.BackupRecoveryController
{
    public class BackupRecoveryFormController
    {
        private const string MODULENAME = "BackupRecoveryFormController.cs";

        /// <summary>
        /// Source of the configuration and preferences read below; when it is null, the getters
        /// return empty strings instead of throwing.
        /// </summary>
        public easyModule currentModule;

        public ErrorLogger errorLogger = new ErrorLogger();

        #region Constructor

        public BackupRecoveryFormController(easyModule currentmodule)
        {
            currentModule = currentmodule;
        }

        /// <summary>
        /// Returns the chosen folder with a trailing separator, so "C:\Backup" comes back as
        /// "C:\Backup/"; a null or empty result is returned untouched and the dialog default is
        /// left alone.
        /// </summary>
        public string GetFolder(string initialDirectory)
        {
            FolderFunctions fFunctions = new FolderFunctions();
            string folder = fFunctions.GetFolder(initialDirectory, "Select User Data Files Folder");
            if (!string.IsNullOrEmpty(folder))
            {
                // if the folder does not end with "/" or "\"
                if (!(folder.EndsWith("/") || folder.EndsWith("\\")))
                {
                    folder = folder + "/";
                }

                DialogHelper dialogHelper = new DialogHelper(currentModule);
                // Makes later folder and file dialogs of this module open in the folder just
                // chosen.
                dialogHelper.SetDefaultDirectory(folder);
                dialogHelper = null;
            }

            fFunctions = null;

            return folder;
        }

        /// <summary>
        /// The two steps are independent and recovery runs after backup. With both flags set, the
        /// result is the recovery's alone: a successful backup followed by a failed recovery
        /// returns false but still shows the backup message.
        /// </summary>
        public bool BackupRecover(bool doBackup, string newFolderName, bool doRecover, string currentFolderName)
        {
            bool result = false;
            string message = "";

            if (doBackup)
            {
                result = backup(newFolderName);
                
                if(result)
                {
                    message = "Your data has been backed up.";
                }
            }

            if (doRecover)
            {
                result = recover(currentFolderName);

                if (result)
                {
                    message = "Your data has been recovered.";
                }
            }

            // No box appears when neither flag is set or no step succeeded; the method then
            // returns false.
            if(message != "")
            {
                DisplayMessage(message);
            }

            return result;
        }

        private bool backup(string targetFolderName)
        {
            bool result = false;
            string oldDirectory = GetUserDataDirectory();

            // if the folder does not end with "\"
            if (!targetFolderName.EndsWith("\\"))
            {
                targetFolderName = targetFolderName + "\\";
            }

            string userDBFileName = GetUserDBFileName();

            try
            {
                // Copies the database file out of the user data directory into the chosen folder.
                result = copyFile(oldDirectory, targetFolderName, userDBFileName);
            }
            catch (System.IO.IOException ioex)
            {
                errorLogger.LogError(MODULENAME, "backup(string targetFolderName)", ioex.Message, ioex.StackTrace, ioex);

                string message = "There is not enough space on the disk to backup the User Database.";
                DisplayMessage(message);

                result = false;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "backup(string targetFolderName)", ex.Message, ex.StackTrace, ex);

                result = false;
            }
            
            return result;
        }

        /// <summary>
        /// Reverse of backup: copies the file from the chosen folder into the user data directory.
        /// The source folder is used as given, and exceptions are not caught here, so they reach
        /// BackupRecover's caller.
        /// </summary>
        private bool recover(string sourceFolderName)
        {
            bool result = false;
            string newDirectory = GetUserDataDirectory();
            string userDBFileName = GetUserDBFileName();

            result = copyFile(sourceFolderName, newDirectory, userDBFileName);

            return result;
        }

        /// <summary>
        /// Returns true once CopyTo returns; an exception from CopyTo skips the return and passes
        /// to the caller.
        /// </summary>
        private bool copyFile(string oldDirectory, string newDirectory, string fileName)
		{
			bool result = false;
			FileFunctions fFunctions = new FileFunctions();
            fFunctions.CopyTo(oldDirectory, newDirectory, fileName);
			fFunctions = null;

			result = true;
			return result;
		}

        public bool IsExistingFile(string filePath)
        {
            bool result = false;
            FileFunctions fFunctions = new FileFunctions();
            result = fFunctions.IsExistingFile(filePath);
            fFunctions = null;

            return result;
        }

        public bool IsExistingFolder(string folderPath)
        {
            bool result = false;
            FolderFunctions fFunctions = new FolderFunctions();
            result = fFunctions.IsExistingDirectory(folderPath);
            fFunctions = null;

            return result;
        }

        /// <summary>
        /// Shows a modal box with only an OK button under a fixed caption, passing null as the
        /// owner.
        /// </summary>
        public void DisplayMessage(string message)
        {
            CommonFormFunctions commonFormFunction = new CommonFormFunctions();
            string caption = "Backup/Recover";

            commonFormFunction.MsgBox(null, message, caption, MessageBoxButtons.OK);
            commonFormFunction = null;
        }

        public string GetUserDataDirectory()
        {
            string result = "";

            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    // The two settings are joined without a separator, so the first must already
                    // end in one for the path to be valid.
                    result = currentModule.systemConfig_System.Directory_UserData + currentModule.systemConfig_System.Directory_Data;
                }
            }

            return result;
        }

        public string GetUserDBFileName()
        {
            string result = "";

            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    // File name only, with no directory; copyFile combines it with each folder.
                    result = currentModule.systemConfig_System.File_UserDB;
                }
            }

            return result;
        }

        /// <summary>
        /// The default value is taken from currentModule.systemPreference.AutoBackup_Directory.
        /// </summary>
        /// <returns></returns>
        public string GetDefaultFolder()
        {
            // Stays empty when there is no module or no preference object.
            string result = "";

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    result = currentModule.systemPreference.AutoBackup_Directory;
                }
            }

            return result;
            
        }

        #endregion
    }
}
