/*
 * Tracks a per-module trial period and derives from it whether the trial has begun, how many days
 * remain and whether it has expired. Each public property recomputes its answer on every read, and
 * reads can write. The start date is kept as a date string in a trial file, found through the
 * module's Trials row and the system config's trial directory. The first check without that file
 * creates it and may open a welcome web page once. The expiry check stores its result back into
 * the Trials row and saves it. Every method loads the shared config_System lazily when it is null.
 */
using System;
using QuanoLix.easySuite.ConfigDAO;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;

namespace QuanoLix.easySuite.Controllers.ActivationController
{
    public class TrialManager
    {
        #region Variables

        private const string MODULENAME = "TrialManager.cs";
        public Controllers.Logger.ErrorLogger errorLogger = new Controllers.Logger.ErrorLogger();

        /// <summary>
        /// Shared by all methods and loaded on first use when not passed in.
        /// getWelcomeWebsitePageURL also reloads it for the current module.
        /// </summary>
        public Config_System config_System;
        /// <summary>
        /// Selects both the Trials row and the welcome preference. It stays 0 when the
        /// parameterless constructor is used.
        /// </summary>
        public int currentModuleID = 0;
        /// <summary>
        /// Only meaningful after hasTrialBegun has run, because that method sets it from the trial
        /// file or to the current time.
        /// </summary>
        private DateTime trialBeginDate;
        private string delimiter = "-";
        private char[] charDelimiter;

        #endregion

        #region Properties

        /// <summary>
        /// Reading this property can create the trial file and open the welcome page, so it is not
        /// a pure query.
        /// </summary>
        public bool TrialBegun
        {
            get { return hasTrialBegun(); }
        }
        /// <summary>
        /// Reading this property runs the full begin and days-left logic and then saves the Trials
        /// table.
        /// </summary>
        public bool TrialExpired
        {
            get { return hasTrialExpired(); }
        }
        public int TrialDaysLeft
        {
            get { return getTrialDaysLeft(); }
        }

        #endregion

        #region Contructors

        /// <summary>
        /// Creates New Instance of TrialManager
        /// </summary>
        public TrialManager()
        {
            charDelimiter = delimiter.ToCharArray();
        }

        /// <summary>
        /// Creates New Instance of TrialManager
        /// </summary>
        /// <param name="moduleid">Pass the ID of the calling module</param>
        public TrialManager(int moduleid)
        {
            currentModuleID = moduleid;
            charDelimiter = delimiter.ToCharArray();
        }

        /// <summary>
        /// Creates New Instance of TrialManager
        /// </summary>
        /// <param name="moduleid">Pass the ID of the calling module</param>
        /// <param name="config_system">Pass config_system if you have already loaded it.</param>
        public TrialManager(int moduleid, Config_System config_system)
        {
            currentModuleID = moduleid;
            charDelimiter = delimiter.ToCharArray();
            config_System = config_system;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Checks if trial has begun.
        /// </summary>
        /// <returns>If has begun.</returns>
        private bool hasTrialBegun()
        {

            // Stays false when no Trials row exists for the module, so an unknown module counts as
            // not begun.
            bool returnValue = false;

            Controllers.IOFunctions.FileFunctions iOFunctions = new Controllers.IOFunctions.FileFunctions();
            if (config_System == null)
            {
                config_System = new Config_System();
                config_System.Load();
            }

            Trials trials = new Trials();
            DataRow trial = trials.Find(currentModuleID);

            string directory = config_System.Directory_TrialFile;

            if (trial != null)
            {
                string trialFilename = trial[trials.FIELD_TRIALFILENAME].ToString();

                // The trial file holds only the begin date as text. Its presence is what marks the
                // trial as started.
                if (iOFunctions.IsExistingFile(directory + "\\" + trialFilename))
                {
                    string data = iOFunctions.OpenFile(directory + "\\" + trialFilename, true);
                    Controllers.CommonFunctions.CommonConvertFunctions commonConvertFunctions = new Controllers.CommonFunctions.CommonConvertFunctions();
                    trialBeginDate = commonConvertFunctions.ConvertStringToDateTime(data);
                    commonConvertFunctions = null;
                    // A begin date later than now counts as not begun.
                    if (trialBeginDate <= DateTime.Now)
                    {
                        returnValue = true;
                    }
                }
                else
                {
                    // The file is created only when the row is not flagged expired and its stored
                    // days-left does not exceed the configured period, for example 30 or less for
                    // a 30-day trial.
                    if (!(Convert.ToBoolean(trial[trials.FIELD_TRIALISEXPIRED].ToString())) && (Convert.ToInt32(trial[trials.FIELD_TRIALDAYSLEFT].ToString()) <= Convert.ToInt32(config_System.TrialPeriodDays)))
                    {
                        createTrialFile();
                        trialBeginDate = DateTime.Now;
                        if (!hasViewedWelcome())
                        {
                            openWelcomeWebsitePage();
                            setHasViewedWelcome(true);
                        }
                    }
                    // The trial counts as begun whenever the row exists, even if the file was not
                    // created. In that case trialBeginDate keeps its earlier value, which is
                    // DateTime.MinValue on a fresh instance, so getTrialDaysLeft then yields 0.
                    returnValue = true;
                }
            }
            iOFunctions = null;
            trials = null;

            return returnValue;
        }

        private bool hasTrialExpired()
        {
            // Defaults to expired. Only a days-left value from 1 up to the configured period
            // clears it: with 30 days, 0 left means expired and 12 left means active.
            bool returnValue = true;

            if (config_System == null)
            {
                config_System = new Config_System();
                config_System.Load();
            }

            Trials trials = new Trials();
            // Looks the row up with FindByModule, whereas the begin check and file creation use
            // Find.
            DataRow trialValues = trials.FindByModule(currentModuleID);

            // Calls hasTrialBegun indirectly, so this can create the trial file before the expiry
            // decision is made.
            int trialDaysLeft = getTrialDaysLeft();

            if (trialDaysLeft > 0 && trialDaysLeft <= Convert.ToInt32(config_System.TrialPeriodDays))
            {
                returnValue = false;
            }

            if (trialValues != null)
            {
                // The comparison is done on string forms. A bool becomes "True" or "False", so the
                // field is rewritten only when its text differs.
                if (trialValues[trials.FIELD_TRIALISEXPIRED].ToString() != returnValue.ToString())
                {
                    trialValues[trials.FIELD_TRIALISEXPIRED] = returnValue;
                }
                if (trialValues[trials.FIELD_TRIALDAYSLEFT].ToString() != trialDaysLeft.ToString())
                {
                    trialValues[trials.FIELD_TRIALDAYSLEFT] = trialDaysLeft;
                }
            }

            // Save is called even when no row was found or nothing changed.
            bool saveResult = trials.Save();

            trials = null;

            return returnValue;
        }

        private bool createTrialFile()
        {
            bool returnValue = false;

            Controllers.IOFunctions.FileFunctions iOFunctions = new Controllers.IOFunctions.FileFunctions();
            if (config_System == null)
            {
                config_System = new Config_System();
                config_System.Load();
            }

            Trials trials = new Trials();
            DataRow trial = trials.Find(currentModuleID);

            string directory = config_System.Directory_TrialFile;

            if (trial != null)
            {
                string trialFilename = trial[trials.FIELD_TRIALFILENAME].ToString();

                Controllers.CommonFunctions.CommonConvertFunctions commonConvertFunctions = new Controllers.CommonFunctions.CommonConvertFunctions();
                // Writes the current time as the begin date, in the same string format
                // hasTrialBegun converts back.
                string data = commonConvertFunctions.ConvertDateTimeToString(DateTime.Now);
                commonConvertFunctions = null;
                returnValue = iOFunctions.SaveFile(directory + "\\" + trialFilename, data, true);
            }
            iOFunctions = null;
            trials = null;

            return returnValue;
        }

        private int getTrialDaysLeft()
        {
            int returnValues = 0;

            if (config_System == null)
            {
                config_System = new Config_System();
                config_System.Load();
            }

            // Must run first, because it sets trialBeginDate, which the subtraction below depends
            // on.
            bool trialHasBegun = hasTrialBegun();
            int trialDays = Convert.ToInt32(config_System.TrialPeriodDays);

            if (trialHasBegun)
            {
                // Counts whole days only. With a 30-day trial begun 10 days and 5 hours ago, Days
                // is 10 and the result is 20.
                TimeSpan diffTimeSpan = DateTime.Now.Subtract(trialBeginDate);
                if (diffTimeSpan.Days >= 0)
                {
                    // Once more days than the period have elapsed, the result stays 0. With 30
                    // days and 31 elapsed, 0 is returned.
                    if (diffTimeSpan.Days <= trialDays)
                    {
                        returnValues = trialDays - diffTimeSpan.Days;
                    }
                }
            }
            else
            {
                // A trial that has not begun reports the full configured period.
                returnValues = trialDays;
            }

            return returnValues;
        }

        private bool hasViewedWelcome()
        {
            bool returnValues = false;
            // Only the two module IDs tested here have a stored flag. Any other module returns
            // false.
            if (currentModuleID == (int)Enums.ModuleIDs.easyThreads)
            {
                QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference threadsPreference = new QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference();
                threadsPreference.LoadByModule(true);
                returnValues = Convert.ToBoolean(threadsPreference.ViewedWelcome);
                threadsPreference = null;
            }
            else if (currentModuleID == (int)Enums.ModuleIDs.easyModems)
            {
                QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference modemsPreference = new QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference();
                modemsPreference.LoadByModule(true);
                returnValues = Convert.ToBoolean(modemsPreference.ViewedWelcome);
                modemsPreference = null;
            }
            return returnValues;
        }

        private void setHasViewedWelcome(bool newValue)
        {
            // Mirrors hasViewedWelcome. For other modules nothing is stored.
            if (Enums.ModuleIDs.easyThreads == (Enums.ModuleIDs)currentModuleID)
            {
                QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference threadsPreference = new QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference();
                threadsPreference.LoadByModule(true);
                threadsPreference.ViewedWelcome = newValue;
                threadsPreference.Save();
                threadsPreference = null;
            }
            else if (Enums.ModuleIDs.easyModems == (Enums.ModuleIDs)currentModuleID)
            {
                QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference modemsPreference = new QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.Preference();
                modemsPreference.LoadByModule(true);
                modemsPreference.ViewedWelcome = newValue;
                modemsPreference.Save();
                modemsPreference = null;
            }
        }

        private bool openWelcomeWebsitePage()
        {
            string welcomeWebsitePageURL = getWelcomeWebsitePageURL();
            if (!string.IsNullOrEmpty(welcomeWebsitePageURL))
            {
                // Hands the URL to the shell, which opens it with the system's default handler.
                System.Diagnostics.Process.Start(welcomeWebsitePageURL);
            }
            // Returns true whether or not a URL was configured.
            return true;
        }

        private string getWelcomeWebsitePageURL()
        {
            string welcomeWebsitePageURL = "";
            if (config_System == null)
            {
                config_System = new Config_System();
                config_System.Load();
            }

            // Reloads the shared config_System for this module. Later readers of config_System in
            // this instance see the module-specific values.
            bool isLoaded = config_System.LoadByModule(currentModuleID);
            welcomeWebsitePageURL = config_System.Website_Welcome;
            return welcomeWebsitePageURL;
        }

        #endregion


    }
}
