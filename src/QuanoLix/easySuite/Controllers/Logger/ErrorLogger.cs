/*
 * Appends formatted error and info entries to a .log file whose folder is looked up in the
 * registry on every call. Each public logging method first calls setVariables, which reads the
 * user-data and logs-subdirectory values through GetRegistryKeyValue and GetSubKey. The entry text
 * is then appended to that folder plus the fixed file name. Registry failures are themselves
 * logged through LogError, with a flag in GetSubKey that skips logging a failure raised while one
 * is already being logged.
 */
using System;

using QuanoLix.easySuite.Controllers.IOFunctions;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Security;

namespace QuanoLix.easySuite.Controllers.Logger
{
    public class ErrorLogger
    {
        /// <summary>
        /// Passed as the module name when this class logs its own registry failures.
        /// </summary>
        private const string MODULENAME = "ErrorLogger.cs";
        /// <summary>
        /// GetSubKey searches this path before SUBKEY_QUANOLIX, in both hives.
        /// </summary>
        public static readonly string SUBKEY_QUANOLIXSUITE = "SOFTWARE\\Easy Organizer Suite\\";
        public static readonly string SUBKEY_QUANOLIX = "SOFTWARE\\QuanoLix\\Easy Organizer Suite\\";

        private readonly string SUBKEY_VALUE_USERDATADIRECTORY = "UserDataDirectory";
        private readonly string SUBKEY_VALUE_LOGSSUBIRECTORY = "LogsSubDirectory";
        private string logsDirectory = "";
        private string logsSubDirectory = "";
        private string errorLogFileName = "EasyOrganizerSuite.log";
        private string directory_UserData;
        private string directory_Logs;
        /// <summary>
        /// Set only while GetSubKey is logging its own failure, so that a failure raised again
        /// inside that logging is not logged.
        /// </summary>
        private bool loggingRegistryError = false;

        public ErrorLogger()
        {}

        public void LogError(string moduleName, string methodName, string message, string notes)
        {
            // Reloads the folder from the registry on every call, so a registry change applies to
            // the next entry without a new instance.
            setVariables();
            string errorMessage = Environment.NewLine + "ERROR - " + formatDate(DateTime.Now) + " " + DateTime.Now.ToLongTimeString() + Environment.NewLine +
                                  "\tMODULE: \t" + moduleName + Environment.NewLine +
                                  "\tMETHOD: \t" + methodName + Environment.NewLine +
                                  "\tDESCRIPTION: \t" + message + Environment.NewLine +
                                  "\tNOTES: \t" + notes + Environment.NewLine + Environment.NewLine;
            // The parts are joined with no separator, so the registry values must carry their own
            // trailing separators, for example "C:\Data\" + "Logs\" + "EasyOrganizerSuite.log".
            writeToFile(logsDirectory + logsSubDirectory, errorLogFileName, errorMessage);
        }

        public void LogError(string moduleName, string methodName, string message, string notes, Exception ex)
        {
            setVariables();
            // A null exception writes nothing at all. Otherwise the exception message and stack
            // trace are added to the notes, and the other overload writes the entry.
            if (ex != null)
            {
                LogError(moduleName, methodName, message, notes + Environment.NewLine + "\tEXCEPTION.MESSAGE: \t" + ex.Message + Environment.NewLine + "\tEXCEPTION.STACKTRACE: \t" + ex.StackTrace);
            }
        }

        public void LogInfo(string moduleName, string methodName, string message, string notes)
        {
            setVariables();
            // Unlike LogError, the header uses the short time format.
            string infoMessage = Environment.NewLine + "INFO - " + formatDate(DateTime.Today) + " " + DateTime.Now.ToShortTimeString() + Environment.NewLine +
                                  "\tMODULE: \t" + moduleName + Environment.NewLine +
                                  "\tMETHOD: \t" + methodName + Environment.NewLine +
                                  "\tDESCRIPTION: \t" + message + Environment.NewLine +
                                  "\tNOTES: \t" + notes + Environment.NewLine + Environment.NewLine;
            writeToFile(logsDirectory + logsSubDirectory, errorLogFileName, infoMessage);
        }

        private void writeToFile(string filePath, string fileName, string message)
        {
            FileFunctions ffunc = new FileFunctions();
            string type = ".log";
            // Only writes when the first ".log" in the name sits at its very end. "a.log" passes
            // (index 1 equals 5 - 4). "a.log.log" fails (index 1, not 5), and so does an empty
            // name (-1 versus -4).
            if (fileName.IndexOf(type) == (fileName.Length - type.Length)) {
                ffunc.AppendToFile(filePath + fileName, message, false);
            }
            ffunc = null;
        }

        private void setVariables()
        {
            logsDirectory = Directory_UserData;
            logsSubDirectory = Directory_Logs;
        }

        #region Reading / Writing Registry Keys
        public string Directory_UserData
        {
            get
            {
                // Each get overwrites the backing field with the registry value, so a value set
                // through the setter is replaced on the next read.
                directory_UserData = GetRegistryKeyValue(SUBKEY_VALUE_USERDATADIRECTORY);
                return directory_UserData;
            }
            set
            {
                directory_UserData = value;
            }
        }
        public string Directory_Logs
        {
            get
            {
                directory_Logs = GetRegistryKeyValue(SUBKEY_VALUE_LOGSSUBIRECTORY);
                return directory_Logs;
            }
            set
            {
                directory_Logs = value;
            }
        }

        /// <summary>
        /// Gets the value of sub key
        /// </summary>
        /// <param name="valuename">The name of the value to return.</param>
        /// <returns>string</returns>
        /// <seealso cref="string.Empty"/>
        /// <seealso cref="string"/>
        public string GetRegistryKeyValue(string valuename)
        {
            try
            {
                // Stays empty when no key is found or the named value is absent.
                string subKeyValue = "";
                RegistryKey subKey = GetSubKey();
                if (subKey != null)
                {
                    object value = subKey.GetValue(valuename);
                    if (value != null)
                    {
                        subKeyValue = value.ToString();
                    }
                }
                if (subKey != null)
                {
                    // GetSubKey hands back an open key, so closing it here is the caller's job.
                    subKey.Close();
                }
                subKey = null;
                return subKeyValue;
            }
            catch (Exception ex)
            {
                // This logging reads the registry again through setVariables.
                LogError(MODULENAME, "GetRegistryKeyValue(string subKeyName, string valuename)", ex.Message + Environment.NewLine + "ValueName: " + valuename, ex.StackTrace, ex);
                return string.Empty;
            }
        }

        public RegistryKey GetSubKey()
        {
            RegistryKey subKey = null;

            try
            {
                // The first of four locations that opens wins: machine then user for the suite
                // path, then machine then user for the QuanoLix path. Null means none exists.
                subKey = Registry.LocalMachine.OpenSubKey(SUBKEY_QUANOLIXSUITE);
                if (subKey == null)
                {
                    subKey = Registry.CurrentUser.OpenSubKey(SUBKEY_QUANOLIXSUITE);
                }
                if (subKey == null)
                {
                    subKey = Registry.LocalMachine.OpenSubKey(SUBKEY_QUANOLIX);
                }
                if (subKey == null)
                {
                    subKey = Registry.CurrentUser.OpenSubKey(SUBKEY_QUANOLIX);
                }
                
                return subKey;
            }
            catch (Exception ex)
            {
                if (!loggingRegistryError)
                {
                    loggingRegistryError = true;
                    try
                    {
                        LogError(MODULENAME, "GetSubKey()",   ex.Message, ex.StackTrace, ex);
                    }
                    finally
                    {
                        // Cleared in finally so that a throw from the logging does not leave later
                        // failures unlogged.
                        loggingRegistryError = false;
                    }
                }
                return null;
            }
        }
        #endregion Reading / Writing Registry Keys


        #region private methods
        private string formatDate(DateTime dateTime)
        {
            string month = dateTime.Month.ToString();
            string day = dateTime.Day.ToString();
            string year = dateTime.Year.ToString();
            // Month and day have no zero padding and come first, so March 7 gives "3/7/" followed
            // by the full year.
            string mydate = month + "/" + day + "/" + year;
            return mydate;
        }
        #endregion

    }
}
