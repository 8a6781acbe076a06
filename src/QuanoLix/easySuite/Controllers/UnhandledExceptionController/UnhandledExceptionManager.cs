/*
 * Builds and sends the fatal-error report email and supplies the configuration, lookup, file and
 * dialog helpers that the unhandled-exception screens call. SendErrorReport takes the recipient
 * from the system configuration and the sender from the first user row, then sends
 * GetMessageBody's text with log files attached. GetMessageBody joins the user, license, module
 * and operating system sections in a fixed order, and each section reads its own data row through
 * the Get…DataRow methods. The only instance state these methods read is currentModuleID, which
 * selects the module row; each configuration getter reloads Config_System on every call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.EmailController;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.ConfigDAO;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;


namespace QuanoLix.easySuite.Controllers.UnhandledExceptionController
{
    //*******************************************************************
    //NAME         : UnhandledExceptionManager.cs
    //CREATION DATE: 6/1/2010
    //DESCRIPTION  : This class handles the actions for the 
    //               UnhandledExceptionManager object.
    public class UnhandledExceptionManager
    {
        private const string MODULENAME = "UnhandledExceptionManager.cs";

        //create and initialize the error log
        ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Module ID used by getMessageBody_Module to look up its row; stays 0 unless the int
        /// constructor is used.
        /// </summary>
        private int currentModuleID = 0;
        private string currentProgramName = "Easy Organizer Suite™";
        private string currentProgramFileName = "";


        /// <summary>
        /// Initializes a new instance of the <see cref="UnhandledExceptionManager"/> class.
        /// </summary>
        public UnhandledExceptionManager()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="UnhandledExceptionManager"/> class.
        /// </summary>
        /// <param name="currentmoduleid">The currentmoduleid.</param>
        public UnhandledExceptionManager(int currentmoduleid)
        {
            currentModuleID = currentmoduleid;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnhandledExceptionManager"/> class.
        /// </summary>
        public UnhandledExceptionManager(string programname, string programfilename)
        {
            currentProgramName = programname;
            currentProgramFileName = programfilename;
        }



        //*************************************************************
        //NAME        : SendErrorReport
        //CREATION DATE: 1/30/2010
        public void SendErrorReport()
        {
            // Every property is set before Send, so the mail goes out with the support address as
            // recipient and the user's address, or its fallback, as sender.
            EmailManager emailManager = new EmailManager();
            string email_support = GetEmail_Support();

            emailManager.To = email_support;
            emailManager.From = GetUserEmailAddress();
            emailManager.Subject = "Fatal Error - Report Attached";
            string msgbody = GetMessageBody();
            emailManager.Body = msgbody;
            // Only log files are attached; the body says the error details are in the attached log
            // file, so leaving them out would leave the report without details.
            emailManager.DoAttachDataFiles = false;
            emailManager.DoAttachLogFiles = true;
            emailManager.Send();
            emailManager = null;
        }



        //*************************************************************
        //NAME        : GetMessageBody
        //CREATION DATE: 1/30/2010
        public string GetMessageBody()
        {
            // Builds header, user, license, module and OS sections in that order; a section whose
            // data row is missing is empty or, for the license, reduced to the mode line.
            string message = "";


            message = message + "A user has experienced a fatal error.  The details of the error are in the attached log file.  " + Environment.NewLine;
            message = message + Environment.NewLine + "--------------------------------------------------------------------" + Environment.NewLine;


            //retrieve the user's data
            message += getMessageBody_User();

            //retrieve the license data
            message += getMessageBody_License();


            //retrieve the current module
            message += getMessageBody_Module();


            //retrieve the operating system
            message += getMessageBody_OS();



            //convert the message
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();
            // The conversion covers the header and every section, but the closing rule below is
            // added afterwards and is not converted.
            message = commonConvertFunctions.ConvertCRLFToNewLine(message);
            commonConvertFunctions = null;


            // The closing rule plus an extra newline ends the body.
            message = message + Environment.NewLine + "--------------------------------------------------------------------" + Environment.NewLine;
            message += Environment.NewLine;


            return message;
        }


        /// <summary>
        /// Returns "" when there is no user row, so the user section is simply absent from the
        /// report.
        /// </summary>
        private string getMessageBody_User()
        {
            string temp = "";

            Users users = new Users();
            DataRow userRow = GetUserDataRow();

            if (userRow != null)
            {
                // Each section begins with two newlines, which puts a blank line between it and
                // the text before it.
                temp = temp + Environment.NewLine + Environment.NewLine + "My Email Address is: " + userRow[users.FIELD_USEREMAIL].ToString();
                temp = temp + Environment.NewLine + Environment.NewLine + "My Name is: " + userRow[users.FIELD_USERNAME].ToString();
            }

            users = null;
            userRow = null;

            return temp;
        }



        /// <summary>
        /// With no license row, only the mode line is written, and GetCurrentModeName("", "") gives
        /// "Trial".
        /// </summary>
        private string getMessageBody_License()
        {
            string temp = "";

            Licenses licenses = new Licenses();
            DataRow licenseRow = GetLicenseDataRow();

            if (licenseRow != null)
            {
                temp = temp + Environment.NewLine + Environment.NewLine + "My Product Activation Key is: " + licenseRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString();
                temp = temp + Environment.NewLine + "My Service Agreement Key is: " + licenseRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
                temp = temp + Environment.NewLine + "My Edition Activation Key is: " + licenseRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString();
                // The mode is derived from the same product and edition keys printed above, so the
                // reported mode always matches the printed keys.
                temp = temp + Environment.NewLine + "My Version Mode is: " + GetCurrentModeName(licenseRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString(), licenseRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString());
            }
            else
            {
                // The two empty keys reach neither branch in GetCurrentModeName, so the mode stays
                // "Trial".
                temp = temp + Environment.NewLine + Environment.NewLine + "My Version Mode is: " + GetCurrentModeName("", "");
            }


            licenses = null;
            licenseRow = null;


            return temp;
        }


        private string getMessageBody_Module()
        {
            string temp = "";

            Modules modules = new Modules();
            // currentModuleID is 0 when either of the other constructors was used, so the lookup
            // is then made for ID 0.
            DataRow moduleRow = GetModuleDataRow(currentModuleID);

            // If no module matches the ID, the module section is left out entirely.
            if (moduleRow != null)
            {
                temp = temp + Environment.NewLine + Environment.NewLine + "My Module is: " + moduleRow[modules.FIELD_MODULENAME].ToString();
                temp = temp + Environment.NewLine + "My Version is: " + moduleRow[modules.FIELD_MODULEVERSION].ToString();
                temp = temp + Environment.NewLine + "My Build is: " + moduleRow[modules.FIELD_MODULEBUILD].ToString();
            }


            modules = null;
            moduleRow = null;

            return temp;
        }


        private string getMessageBody_OS()
        {
            string temp = "";

            // Environment.OSVersion is an OperatingSystem object, and the concatenation inserts
            // its ToString text.
            temp = temp + Environment.NewLine + Environment.NewLine + "My Operating System is: " + Environment.OSVersion;

            return temp;
        }


        //*************************************************************
        //NAME        : GetUserEmailAddress
        //CREATION DATE: 2/1/2010
        public string GetUserEmailAddress()
        {
            // Falls back to a fixed address both when there is no user row and when the stored
            // email is empty, so the sender is never empty; a null field value becomes "" through
            // DBNull.ToString.
            string userEmailAddress = "";
            Users users = new Users();

            DataRow userRow = GetUserDataRow();



            if (userRow != null)
            {
                userEmailAddress = userRow[users.FIELD_USEREMAIL].ToString();
            }



            // Checks only for the empty string; a value made of spaces is kept as it is.
            if (userEmailAddress == "")
            {
                userEmailAddress = "unknown@support.example";
            }



            userRow = null;


            return userEmailAddress;
        }


        //*************************************************************
        //NAME        : GetCurrentModeName
        //CREATION DATE: 6/1/2010
        public string GetCurrentModeName(string productActivationKey, string editionActivationKey)
        {
            // Later checks override earlier ones, so the edition key wins: ("", "") gives Trial,
            // ("K", "") gives Standard, and ("", "E") or ("K", "E") give Pro.
            string modeName = "Trial";


            // A null argument is not equal to "", so null counts as a present key here.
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



        //*************************************************************
        //NAME        : GetEmail_Support
        //CREATION DATE: 1/30/2010
        public string GetEmail_Support()
        {
            // Each configuration getter creates a new Config_System and calls Load before reading
            // a property, so every call rereads the configuration and the property is never read
            // unloaded.
            string email_support = "";
            Config_System config_System = new Config_System();

            config_System.Load();
            email_support = config_System.Email_Support;
            config_System = null;


            return email_support;
        }




        //*************************************************************
        //NAME        : GetFile_Program
        //CREATION DATE: 1/30/2010
        public string GetFile_Program()
        {
            string file_program = "";
            Config_System config_System = new Config_System();

            config_System.Load();
            file_program = config_System.File_Program;
            config_System = null;


            return file_program;
        }


        //*************************************************************
        //NAME        : GetDirectory_Program
        //CREATION DATE: 1/30/2010
        public string GetDirectory_Program()
        {
            string directory_program = "";
            Config_System config_System = new Config_System();

            config_System.Load();
            directory_program = config_System.Directory_Program;
            config_System = null;


            return directory_program;
        }


        //*************************************************************
        //NAME        : GetDirectory_Temp
        //CREATION DATE: 1/30/2010
        public string GetDirectory_Temp()
        {
            string directory_temp = "";
            Config_System config_System = new Config_System();

            config_System.Load();
            directory_temp = config_System.Directory_Temp;
            config_System = null;


            return directory_temp;
        }


        //*************************************************************
        //NAME        : GetProgramName
        //CREATION DATE: 1/30/2010
        public string GetProgramName()
        {
            string programname = "";
            Config_System config_System = new Config_System();

            config_System.Load();
            programname = config_System.ProgramName;
            config_System = null;

            return programname;
        }


        //*************************************************************
        //NAME        : GetModuleDataRow
        //CREATION DATE: 4/15/2010
        public DataRow GetModuleDataRow(int moduleID)
        {
            DataRow dataRow = null;

            Modules modules = new Modules();
            // Returns whatever Modules.Find gives; callers treat null as "no module" and skip its
            // fields.
            dataRow = modules.Find(moduleID);
            modules = null;

            return dataRow;
        }


        //*************************************************************
        //NAME        : GetLicenseDataRow
        //CREATION DATE: 4/15/2010
        public DataRow GetLicenseDataRow()
        {
            // Only the first row of the license table is used. Null is returned when the table,
            // its Rows collection or every row is missing.
            DataRow dataRow = null;

            Licenses licenses = new Licenses();
            DataTable dt = licenses.Load();
            if (dt != null)
            {
                if (dt.Rows != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        dataRow = dt.Rows[0];
                    }
                }
            }

            licenses = null;

            return dataRow;
        }


        //*************************************************************
        //NAME        : GetUserDataRow
        //CREATION DATE: 4/15/2010
        public DataRow GetUserDataRow()
        {
            // Only the first user row is used. Unlike the license lookup, Rows is not checked for
            // null before Count is read.
            DataRow dataRow = null;

            Users users = new Users();
            DataTable dt = users.Load();
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    dataRow = dt.Rows[0];
                }
            }

            users = null;
            dt = null;

            return dataRow;
        }



        //*************************************************************
        //NAME        : IsExistingFile
        //CREATION DATE: 7/1/2010
        public bool IsExistingFile(string filePath)
        {
            // Delegates to FileFunctions.IsExistingFile and returns its answer unchanged.
            bool exists = false;


            //create an instance of the fileFunctions class
            FileFunctions fileFunctions = new FileFunctions();
            exists = fileFunctions.IsExistingFile(filePath);
            fileFunctions = null;


            return exists;
        }



        //*************************************************************
        //NAME        : DisplayMessage
        //CREATION DATE: 3/12/2010
        public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons buttons)
        {
            DialogResult dialogResult = DialogResult.None;

            CommonFormFunctions CommonFormFunctions = new CommonFormFunctions();
            // A null owner is passed to MsgBox, and its DialogResult is returned to the caller.
            dialogResult = CommonFormFunctions.MsgBox(null, message, caption, buttons);
            CommonFormFunctions = null;

            return dialogResult;
        }
    }
}
