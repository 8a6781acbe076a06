/*
 * Copies the module's user database file between its data directory and a folder the user picks,
 * and reads the paths it needs from the module's configuration. GetUserDataDirectory and
 * GetUserDBFileName give the local side of each copy. backup and recover pass these to copyFile in
 * opposite directions. BackupRecover runs either or both steps and shows a message when the last
 * step that ran succeeded. GetFolder lets the user choose a folder and also records it as the
 * module's default dialog directory.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.BackupRecoveryController
{
	public class BackupRecoveryFormController
	{
        #region private constant for the name of the module (for error logging)
        private const String MODULENAME = "BackupRecoveryFormController.cs";
        #endregion

        #region public members
        public easyModule currentModule;
        public ErrorLogger errorLogger = new ErrorLogger();
        #endregion


        #region default constructor
        public BackupRecoveryFormController(easyModule currentmodule)
		{
            // The module may be null; the lookup functions then return "" instead of throwing.
            currentModule = currentmodule;
		}
		#endregion


        #region public functions

        #region get folder
        /// <summary>
        /// This function selects a destination folder for backup
        /// </summary>
        public string GetFolder(string initialDirectory)
        {
            FolderFunctions folderFunctions = new FolderFunctions();
            string newDirectory = folderFunctions.GetFolder(initialDirectory, "Select User Data Files Folder");
            if (!String.IsNullOrEmpty(newDirectory))
            {
                // A non-empty path gets "/" only when it ends in neither separator, so
                // "C:\Backups" becomes "C:\Backups/". A null or empty result is returned unchanged
                // and no default directory is set.
                if (!((newDirectory.EndsWith("/")) || (newDirectory.EndsWith("\\"))))
                {
                    newDirectory += "/";
                }
                // The default directory is stored with its trailing separator added.
                DialogHelper dialogHelper = new DialogHelper(currentModule);
                dialogHelper.SetDefaultDirectory(newDirectory);
                dialogHelper = null;
            }
            folderFunctions = null;

            return newDirectory;
        }
        #endregion


        #region backup and recover
        /// <summary>
        /// This function controls backup and recovery
        /// </summary>
        public bool BackupRecover(bool doBackup, string newFolderName, bool doRecover, string currentFolderName)
        {
            bool Results = false;

            string Message = "";

            // Both flags may be true. Backup runs first, then recovery overwrites Results and
            // Message, so the return value and any message come from recovery.
            if (doBackup)
            {
                Results = this.backup(newFolderName);
                if (Results)
                {
                    Message = "Your data has been backed up.";
                }
            }

            if (doRecover)
            {
                Results = this.recover(currentFolderName);
                if (Results)
                {
                    Message = "Your data has been recovered.";
                }
            }

            // A message is shown only when the step that set it succeeded; with neither flag set,
            // the method returns false silently.
            if (Message != "")
            {
                this.DisplayMessage(Message);
            }
            return Results;
        }
        #endregion


        #region backup and recover logic
        /// <summary>
        /// This function copies the present db file into a new location
        /// </summary>
        private bool backup(string targetFolderName)
        {
            bool Results = false;
            string presentFolderName = GetUserDataDirectory();
            // A null folder name throws here. Otherwise a missing backslash is added, e.g.
            // "D:\Save" becomes "D:\Save\", so the target can be joined with the file name.
            if (!targetFolderName.EndsWith(@"\"))
            {
                targetFolderName += @"\";
            }

            string presentUserFileName = GetUserDBFileName();
            // The same file name is used at both ends, so the backup keeps the database's name.
            Results = this.copyFile(presentFolderName, targetFolderName, presentUserFileName);


            return Results;
        }




        /// <summary>
        /// This function copies the db file from the source directory to the user data directory
        /// </summary>
        private bool recover(string sourceFolderName)
        {
            bool Results = false;
            string newFolderName = GetUserDataDirectory();
            string newUserFileName = GetUserDBFileName();
            // The source folder is normalised the same way as in backup, and the file is copied
            // into the user data directory under its configured name.
            if (!sourceFolderName.EndsWith(@"\"))
            {
                sourceFolderName += @"\";
            }
            Results = this.copyFile(sourceFolderName, newFolderName, newUserFileName);

            return Results;
        }




        /// <summary>
        /// This function copies a file from the old directory to the new directory 
        /// </summary>
        private bool copyFile(String oldDirectory, String newDirectory, String fileName)
        {
            bool Results = false;
            FileFunctions fileFunctions = new FileFunctions();
            // Arguments are source directory, target directory, then the file name shared by both.
            fileFunctions.CopyTo(oldDirectory, newDirectory, fileName);
            fileFunctions = null;
            // Reaching this line means CopyTo returned without throwing. Any exception from it
            // propagates to the caller of BackupRecover, and no message is shown.
            Results = true;

            return Results;
        }


        /// <summary>
        /// This function checks to see if the file exists
        /// </summary>
        public bool IsExistingFile(String filePath)
        {
            bool Results = false;
            FileFunctions fileFunctions = new FileFunctions();
            Results = fileFunctions.IsExistingFile(filePath);
            fileFunctions = null;

            return Results;
        }



        /// <summary>
        /// This function checks to see if the folder exists
        /// </summary>
        public bool IsExistingFolder(String folderPath)
        {
            bool Results = false;
            FolderFunctions folderFunctions = new FolderFunctions();
            Results = folderFunctions.IsExistingDirectory(folderPath);
            folderFunctions = null;

            return Results;
        }
        #endregion



        #endregion

        #region display message
        /// <summary>
        /// This function display the message passed via a MessageBox
        /// </summary>
        public void DisplayMessage(String message)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            String msgCaption = "Backup/Recover";

            // No owner window is passed; the box shows only an OK button under the fixed caption.
            commonFormFunctions.MsgBox(null, message, msgCaption, MessageBoxButtons.OK);
            commonFormFunctions = null;
        }
        #endregion

        #region lookup functions
        public string GetUserDataDirectory()
        {
            string Results = "";

            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    // The two configured parts are joined with no separator added; "U\" followed
                    // by "D\" gives "U\D\". The directory therefore depends on how these values
                    // are written.
                    Results = currentModule.systemConfig_System.Directory_UserData +
                        currentModule.systemConfig_System.Directory_Data;
                }
            }

            return Results;
        }

        public string GetUserDBFileName()
        {
            string Results = "";

            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    // Gives the bare file name, which copyFile joins to both folders.
                    Results = currentModule.systemConfig_System.File_UserDB;
                }
            }

            return Results;
        }

        public string GetDefaultFolder()
        {
            string Results = "";

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    // Gives the preference folder for automatic backups, or "" when there is no
                    // module or no preference object.
                    Results = currentModule.systemPreference.AutoBackup_Directory;
                }
            }

            return Results;
        }
        #endregion
    }
}
