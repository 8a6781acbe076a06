/*
 * Builds a support email from the user's text plus details about the user, license, module and
 * operating system, and sends it through EmailManager, optionally with log files and user-chosen
 * attachments. The constructors store the module context that later lookups read: the support
 * address, file extension, program name and default directory come from currentModule, while
 * module name, version and build come from currentModuleID via Modules.Find. GetAttachments
 * produces the semicolon-terminated path list that SendEmail hands to Send. User details come from
 * the first row of the Users table. Failures in SendEmail and GetAttachments are logged through
 * ErrorLogger, and SendEmail also shows the error to the user and returns false.
 */
#region

using System;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

#endregion

namespace QuanoLix.easySuite.Controllers.SendEmailController
{
    /// <summary>
    /// Holds no email state between calls; each SendEmail call builds a fresh EmailManager, so one
    /// instance can send repeatedly.
    /// </summary>
    public class SendEmailFormController
    {
        /// <summary>
        /// Passed to ErrorLogger.LogError as the source name so logged errors can be traced to this
        /// class.
        /// </summary>
        private const string MODULENAME = "SendEmailFormController.cs";

        /// <summary>
        /// Must be set before GetMessageBody runs, because the license section reads
        /// systemConfig_System from it without a null check; the simple getters below instead fall
        /// back to "" when it is null.
        /// </summary>
        public QuanoLix.easySuite.easyModules.easyModule currentModule = null;
        /// <summary>
        /// Stays 0 when the single-argument constructor is used; getMessageBody_Module looks this
        /// id up, and the module lines are left out when no row is found.
        /// </summary>
        public int currentModuleID = 0;
        public System.Windows.Forms.Form mdiParent = null;
        private QuanoLix.easySuite.Controllers.Logger.ErrorLogger errorLogger = new QuanoLix.easySuite.Controllers.Logger.ErrorLogger();

        /// <summary>
        /// Appended after every selected path, so two files "a" and "b" give "a;b;" with a trailing
        /// delimiter.
        /// </summary>
        public string semiColonDelimiter = ";";

        public SendEmailFormController(QuanoLix.easySuite.easyModules.easyModule currentmodule) : base()
        {
            this.currentModule = currentmodule;
        }

        public SendEmailFormController(int currentmoduleid, QuanoLix.easySuite.easyModules.easyModule currentmodule)
            : base()
        {
            this.currentModuleID = currentmoduleid;
            this.currentModule = currentmodule;
        }

        public SendEmailFormController(int currentmoduleid, System.Windows.Forms.Form mdiparent, QuanoLix.easySuite.easyModules.easyModule currentmodule)
            : base()
        {
            this.currentModuleID = currentmoduleid;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }

        /// <summary>
        /// Returns true only when building the body and Send complete without throwing. Bcc is
        /// always sent empty. The attachment string is passed to Send even when empty;
        /// DoAttachUserFiles is set to true only for a non-empty string and is otherwise left as
        /// EmailManager has it.
        /// </summary>
        public bool SendEmail(string toEmailAddress, string fromEmailAddress, string ccEmailAddress, string subject, string usersMessage, string description, string errorMessage, string stepsToRecreate, bool shouldAttachLogFiles, string attachedFileNames)
        {
            bool isSuccess = false;
            string message = "";

            try
            {
                QuanoLix.easySuite.Controllers.EmailController.EmailManager oEmail = new QuanoLix.easySuite.Controllers.EmailController.EmailManager();
                oEmail.To = toEmailAddress;
                oEmail.From = fromEmailAddress;
                oEmail.Cc = ccEmailAddress;
                oEmail.Bcc = "";
                oEmail.Subject = subject;
                // The body is kept in a local declared outside the try so the catch block can show
                // it; if GetMessageBody itself throws, the dialog shows an empty body.
                message = GetMessageBody(usersMessage, description, errorMessage, stepsToRecreate);
                oEmail.Body = message;
                oEmail.DoAttachLogFiles = shouldAttachLogFiles;
                if (!String.IsNullOrEmpty(attachedFileNames))
                {
                    oEmail.DoAttachUserFiles = true;
                }

                oEmail.Send(attachedFileNames);
                oEmail = null;

                isSuccess = true;
            }
            catch (Exception ex)
            {
                // The error is logged before the modal dialog, so it is recorded even if the user
                // never closes the message.
                errorLogger.LogError(MODULENAME, "SendEmail()", ex.Message, ex.StackTrace, ex);

                this.DisplayMessage("There was a problem sending your email to Support." + System.Environment.NewLine + System.Environment.NewLine +
                                    "The actual error message is: " + ex.Message + System.Environment.NewLine + System.Environment.NewLine +
                                    "The actual stack trace is: " + ex.StackTrace + System.Environment.NewLine + System.Environment.NewLine +
                                    "The values are: To: " + toEmailAddress + System.Environment.NewLine +
                                    "                From: " + fromEmailAddress + System.Environment.NewLine +
                                    "                CC: " + ccEmailAddress + System.Environment.NewLine +
                                    "                Bcc: " + "" + System.Environment.NewLine +
                                    "                Subject: " + subject + System.Environment.NewLine +
                                    "                Body: " + message, "", MessageBoxButtons.OK);
                isSuccess = false;
            }
            return isSuccess;
        }

        public bool ValidateEmailAddress(string emailAddress)
        {
            bool isValid = true;
            if (emailAddress == "")
            {
                isValid = false;
            }
            else if (emailAddress.IndexOf("@") == -1)
            {
                isValid = false;
            }
            else if (emailAddress.IndexOf(".") == -1)
            {
                isValid = false;
            }
            else
            {
                int indexOfAt = emailAddress.IndexOf("@");
                int lastIndexOfPeriod = emailAddress.LastIndexOf(".");
                if (indexOfAt > lastIndexOfPeriod)
                {
                    isValid = false;
                }
            }
            return isValid;
        }

        public bool IsValidEmailAddress(string emailAddress)
        {
            string strRegex = @"^[-a-zA-Z0-9_][-.a-zA-Z0-9_]*@[-.a-zA-Z0-9_]+(\.[-.a-zA-Z0-9_]+)*\.
(com|edu|info|gov|int|mil|net|org|biz|name|museum|coop|aero|pro|tv|ca|nl|[a-zA-Z]{2})$";
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex, System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);

            bool isValidEmail = false;
            // Null or empty input returns false before the regex is used.
            if (String.IsNullOrEmpty(emailAddress))
            {
                isValidEmail = false;
            }
            else
            {
                isValidEmail = re.IsMatch(emailAddress);
            }
            return isValidEmail;
        }

        /// <summary>
        /// Assembles the sections in a fixed order: user's message, description, error, steps, a
        /// separator line, then the user, license, module and OS details. Everything up to the OS
        /// line passes through ConvertCRLFToNewLine; the closing separator and trailing newline are
        /// appended afterwards, so they are not converted.
        /// </summary>
        public string GetMessageBody(string usersMessage, string description, string errorMessage, string stepsToRecreate)
        {
            string message = "";
            // Only this section has no leading blank lines; each following section helper adds two
            // NewLines, and the line that calls it adds one more after it.
            message += "USER'S MESSAGE:  " + usersMessage + System.Environment.NewLine;
            message += (getMessageBody_Description(description)) + System.Environment.NewLine;
            message += (getMessageBody_ErrorMessage(errorMessage)) + System.Environment.NewLine;
            message += (getMessageBody_StepsToRecreate(stepsToRecreate)) + System.Environment.NewLine;

            message += System.Environment.NewLine + "--------------------------------------------------------------------" + System.Environment.NewLine;
            message += getMessageBody_User();
            message += getMessageBody_License();
            message += getMessageBody_Module();
            message += getMessageBody_OS();

            QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions commonConvert = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions();
            message = commonConvert.ConvertCRLFToNewLine(message);
            commonConvert = null;

            message += System.Environment.NewLine + "--------------------------------------------------------------------" + System.Environment.NewLine;
            message += System.Environment.NewLine;
            return message;
        }

        /// <summary>
        /// Each of these three helpers returns its label and value preceded by two NewLines, and
        /// the value is inserted unchanged, so an empty value leaves a bare label.
        /// </summary>
        private string getMessageBody_Description(string description)
        {
            string strDescription = "";
            strDescription += "" + System.Environment.NewLine + System.Environment.NewLine + "DETAILED DESCRIPTION OF PROBLEM: " + description;
            return strDescription;
        }

        private string getMessageBody_ErrorMessage(string errorMessage)
        {
            string strErrorMessage = "";
            strErrorMessage += "" + System.Environment.NewLine + System.Environment.NewLine + "ERROR MESSAGE: " + errorMessage;
            return strErrorMessage;
        }

        private string getMessageBody_StepsToRecreate(string stepsToRecreate)
        {
            string strStepsToRecreate = "";
            strStepsToRecreate += "" + System.Environment.NewLine + System.Environment.NewLine + "STEPS TO RECREATE: " + stepsToRecreate;
            return strStepsToRecreate;
        }

        /// <summary>
        /// The email line is always written, even when no user row exists and the value is "". The
        /// name line is added only when a name is found. The two getters each load the Users table
        /// separately.
        /// </summary>
        private string getMessageBody_User()
        {
            string strMyUser = "";

            string userEmail = GetUserEmail();
            string userName = GetUserName();

            strMyUser += "" + System.Environment.NewLine + System.Environment.NewLine + "My Email Address is: " + userEmail;
            if (!String.IsNullOrEmpty(userName))
            {
                strMyUser += "" + System.Environment.NewLine + System.Environment.NewLine + "My Name is: " + userName;
            }
            return strMyUser;
        }

        /// <summary>
        /// Writes one block of three keys plus a mode line for every license row. An empty table
        /// yields only a mode line, which GetCurrentModeName reports as "Trial", and a null table
        /// yields nothing. The Users table is loaded only to be handed to the Licenses constructor.
        /// </summary>
        private string getMessageBody_License()
        {
            string strMyLicense = "";

            QuanoLix.easySuite.ConfigDAO.Users users = new QuanoLix.easySuite.ConfigDAO.Users();
            System.Data.DataTable dtUsers = users.Load();
            users = null;

            QuanoLix.easySuite.UpdateDAO.Licenses license = new QuanoLix.easySuite.UpdateDAO.Licenses(this.currentModule.systemConfig_System, dtUsers);
            System.Data.DataTable dtLicenses = license.Load();
            if (dtLicenses != null)
            {
                if (dtLicenses.Rows.Count > 0)
                {
                    foreach (System.Data.DataRow row in dtLicenses.Rows)
                    {
                        if (row != null)
                        {
                            strMyLicense += "" + System.Environment.NewLine + System.Environment.NewLine + "My Product Activation Key is: " + row[license.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString();
                            strMyLicense += System.Environment.NewLine + "My Edition Activation Key is: " + row[license.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString();
                            strMyLicense += System.Environment.NewLine + "My Service Agreement Key is: " + row[license.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();

                            // The mode is derived from the same row's product and edition keys, so
                            // each row shows its own mode.
                            strMyLicense += System.Environment.NewLine + "My Version Mode is: " + this.GetCurrentModeName(row[license.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString(), row[license.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString());
                        }
                    }
                }
                else
                {
                    strMyLicense += "" + System.Environment.NewLine + System.Environment.NewLine + "My Version Mode is: " + this.GetCurrentModeName("", "");
                }
            }
            license = null;
            dtLicenses = null;
            return strMyLicense;
        }

        /// <summary>
        /// Adds module name, version and build only when Modules.Find returns a row for
        /// currentModuleID; otherwise this section is an empty string.
        /// </summary>
        private string getMessageBody_Module()
        {
            string strMyModule = "";

            QuanoLix.easySuite.ConfigDAO.Modules modules = new QuanoLix.easySuite.ConfigDAO.Modules();
            System.Data.DataRow module = modules.Find(this.currentModuleID);
            if (module != null)
            {
                strMyModule += "" + System.Environment.NewLine + System.Environment.NewLine + "My Module is: " + module[modules.FIELD_MODULENAME].ToString();
                strMyModule += System.Environment.NewLine + "My Version is: " + module[modules.FIELD_MODULEVERSION].ToString();
                strMyModule += System.Environment.NewLine + "My Build is: " + module[modules.FIELD_MODULEBUILD].ToString();
            }
            modules = null;
            module = null;
            return strMyModule;
        }

        /// <summary>
        /// Environment.OSVersion is concatenated through its ToString, which gives the platform and
        /// version text.
        /// </summary>
        private string getMessageBody_OS()
        {
            string strMyOs = "";
            strMyOs += "" + System.Environment.NewLine + System.Environment.NewLine + "My Operating System is: " + System.Environment.OSVersion;
            return strMyOs;
        }

        /// <summary>
        /// Prompts only when filesAttached is false. Yes turns the result true and No keeps it
        /// false; an input of true returns true without a prompt. The method returns the user's
        /// choice and attaches nothing itself.
        /// </summary>
        public bool AreFilesAttached(bool filesAttached)
        {
            if (!filesAttached)
            {
                string message = "Your data and/or log files are not attached.  It is extremely helpful for Support when these files are attached.  Would you like to attach your data and log files?";
                string caption = "Attach Files";
                System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
                System.Windows.Forms.DialogResult result = this.DisplayMessage(message, caption, buttons);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    filesAttached = true;
                }
            }
            return filesAttached;
        }

        /// <summary>
        /// Computes the text before the last backslash and changes no state; "C:\dir\file.log"
        /// gives "C:\dir", and "C:\file.log" gives "C:". Null, empty input, or a path with no
        /// backslash returns "".
        /// </summary>
        public string SetCurrentDirectory(string filePath)
        {
            string currentDirectory = "";
            if (!String.IsNullOrEmpty(filePath))
            {
                int lastIndexOfBackslash = filePath.LastIndexOf("\\");
                if ((lastIndexOfBackslash >= 0) && (lastIndexOfBackslash < filePath.Length))
                {
                    currentDirectory = filePath.Substring(0, lastIndexOfBackslash);
                }
            }
            return currentDirectory;
        }

        /// <summary>
        /// Starts from "Trial", moves to "Standard" when a product key is present, and moves to
        /// "Pro" when an edition key is present, whatever the product key. For example, ("", "E")
        /// gives "Pro" and ("P", "") gives "Standard". A null key is not equal to "", so it counts
        /// as present.
        /// </summary>
        public string GetCurrentModeName(string productActivationKey, string editionActivationKey)
        {
            string modeName = "Trial"; //trial
            if (productActivationKey != "")
            {
                modeName = "Standard";
            }
            if (editionActivationKey != "")
            {
                modeName = "Pro";
            }
            return modeName;
        }

        /// <summary>
        /// The null first argument passes no owner form to MsgBox; the chosen DialogResult is
        /// returned so callers like AreFilesAttached can act on it.
        /// </summary>
        public System.Windows.Forms.DialogResult DisplayMessage(string message, string caption, System.Windows.Forms.MessageBoxButtons messageBoxButtons)
        {
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions formFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();
            System.Windows.Forms.DialogResult result = formFunctions.MsgBox(null, message, caption, messageBoxButtons);
            formFunctions = null;
            return result;
        }

        /// <summary>
        /// Returns "" when the user cancels. If an exception is raised it is logged and whatever
        /// paths were collected so far are returned, so callers always receive a string.
        /// </summary>
        public string GetAttachments()
        {
            string files = "";
            try
            {
                string extension_ThreadCharts = this.GetExtension_ThreadCharts();
                string defaultDirectory = this.GetDefaultDirectory();
                string programName = this.GetProgramName();

                using (System.Windows.Forms.OpenFileDialog dlgOpenFiles = new System.Windows.Forms.OpenFileDialog())
                {
                    dlgOpenFiles.Title = "Open File";

                    dlgOpenFiles.DefaultExt = extension_ThreadCharts;
                    dlgOpenFiles.InitialDirectory = defaultDirectory;
                    // With extension E, the first filter entry shows "*.E" files under the
                    // program's name and the second shows all files; FilterIndex is 1-based, so 1
                    // preselects the first entry.
                    dlgOpenFiles.Filter = programName + " Thread Chart files (*." + extension_ThreadCharts + ")|*." + extension_ThreadCharts + "|All files (*.*)|*.*";
                    dlgOpenFiles.Multiselect = true;
                    dlgOpenFiles.FilterIndex = 1;
                    // Lets the dialog put back the directory it changed while browsing, so picking
                    // attachments does not move the process's current directory.
                    dlgOpenFiles.RestoreDirectory = true;

                    if (dlgOpenFiles.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        foreach (string FileName in dlgOpenFiles.FileNames)
                        {
                            files += FileName + semiColonDelimiter;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.errorLogger.LogError(MODULENAME, "GetAttachments()", ex.Message, ex.StackTrace, ex);
            }
            return files;
        }

        /// <summary>
        /// This and the three getters below return "" when currentModule or the relevant
        /// configuration object is null, so callers never get null from a missing configuration.
        /// </summary>
        public string GetEmail_Support()
        {
            string email_support = "";
            if (this.currentModule != null)
            {
                if (this.currentModule.systemConfig_System != null)
                {
                    email_support = this.currentModule.systemConfig_System.Email_Support;
                }
            }
            return email_support;
        }

        public string GetExtension_ThreadCharts()
        {
            string extension_ThreadCharts = "";
            if (this.currentModule != null)
            {
                if (this.currentModule.moduleConfig_Module != null)
                {
                    extension_ThreadCharts = this.currentModule.moduleConfig_Module.Extension_ThreadCharts;
                }
            }
            return extension_ThreadCharts;
        }

        public string GetProgramName()
        {
            string programName = "";
            if (this.currentModule != null)
            {
                if (this.currentModule.moduleConfig_Module != null)
                {
                    programName = this.currentModule.moduleConfig_Module.ProgramName;
                }
            }
            return programName;
        }

        public string GetDefaultDirectory()
        {
            string defaultDirectory = "";
            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    defaultDirectory = this.currentModule.systemPreference.DefaultDirectory;
                }
            }
            return defaultDirectory;
        }
  
        /// <summary>
        /// Treats the first row of the Users table as the current user; returns "" when the table
        /// is null or empty.
        /// </summary>
        public string GetUserEmail()
        {
            string email = "";
            QuanoLix.easySuite.ConfigDAO.Users users = new QuanoLix.easySuite.ConfigDAO.Users();
            System.Data.DataTable dtUsers = users.Load();
            System.Data.DataRow currentUser = null;
            if (dtUsers != null)
            {
                if (dtUsers.Rows.Count > 0)
                {
                    currentUser = dtUsers.Rows[0];
                    email = currentUser[users.FIELD_USEREMAIL].ToString();
                }
            }
            users = null;
            dtUsers = null;
            currentUser = null;
            return email;
        }

        /// <summary>
        /// Uses the same first-row rule as GetUserEmail but reads the name field; an empty result
        /// makes getMessageBody_User leave out the name line.
        /// </summary>
        public string GetUserName()
        {
            string emailName = "";
            QuanoLix.easySuite.ConfigDAO.Users users = new QuanoLix.easySuite.ConfigDAO.Users();
            System.Data.DataTable dtUsers = users.Load();
            System.Data.DataRow currentUser = null;
            if (dtUsers != null)
            {
                if (dtUsers.Rows.Count > 0)
                {
                    currentUser = dtUsers.Rows[0];
                    emailName = currentUser[users.FIELD_USERNAME].ToString();
                }
            }
            users = null;
            dtUsers = null;
            currentUser = null;
            return emailName;
        }
    }
}
