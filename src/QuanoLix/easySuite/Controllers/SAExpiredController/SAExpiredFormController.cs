/*
 * Builds the text and stored settings for a prompt that tells the user a module's service
 * agreement has expired. GetMessage reads the module's first license row through GetLicenseDataRow
 * and parses the activation key field as a package number. It then joins GetServiceAgreementName
 * and GetServiceAgreementExpirationDate into a renewal question. The ask-again flag and the
 * purchase website come from Preference and Config_System objects, which are created and loaded
 * fresh on every call. SaveSettings loads the preferences before it sets the flag and saves them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;
using Preference = QuanoLix.easySuite.UpdateDAO.Preference;

namespace QuanoLix.easySuite.Controllers.SAExpiredController
{
    public class SAExpiredFormController
    {
        #region Declarations

        private const string MODULENAME = "SAExpiredFormController.cs";
        private ErrorLogger errorLogger = new ErrorLogger();
        private int currentModuleID = 0;

        /// <summary>
        /// The MDI parent
        /// </summary>
        public Form mdiParent = null;

        #endregion

        #region Constructors

        public SAExpiredFormController()
        {

        }

        public SAExpiredFormController(Form mdiparent)
        {
            mdiParent = mdiparent;
        }

        public SAExpiredFormController(int currentmoduleid, Form mdiparent)
        {
            currentModuleID = currentmoduleid;
            mdiParent = mdiparent;
        }

        #endregion

        public string GetMessage(int moduleID)
        {
            string message = "";
            Licenses licenses_Cfg = new Licenses();

            // A missing license row or an empty activation key leaves the message as an empty
            // string, which a caller can take to mean there is nothing to show.
            DataRow licenseDataRow = GetLicenseDataRow(moduleID);

            if (licenseDataRow != null)
            {
                string licenseKey = licenseDataRow[licenses_Cfg.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString();
                int servicAgreementPackageTypeID = 0;

                // The activation key field is used both as the presence check and as the package
                // number. A non-numeric key keeps package 0, which is named "None" and gets 365
                // days. A key of "2" gives "Silver" and 720 days.
                if (isNumber(licenseDataRow[licenses_Cfg.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString()))
                    servicAgreementPackageTypeID = System.Convert.ToInt32(licenseDataRow[licenses_Cfg.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString());

                string saActivationDateText = licenseDataRow[licenses_Cfg.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString();

                if (!string.IsNullOrEmpty(licenseKey))
                {
                    string saName = GetServiceAgreementName(servicAgreementPackageTypeID);
                    string expirationDateText = GetServiceAgreementExpirationDate(servicAgreementPackageTypeID, saActivationDateText);
                    message = "Your " + saName + " Service Agreement expired on " + expirationDateText + ".  Would you like to renew your Service Agreement?";
                }
            }

            return message;
        }

        public bool GetAskSAExpired()
        {
            bool askSAExpired = false;
            

            Preference prefCfg = new Preference();
            prefCfg.Load();
            askSAExpired = prefCfg.AskSAExpired;

            prefCfg = null;

            return askSAExpired;
        }

        public void SaveSettings(bool askAgain)
        {
            Preference prefCfg = new Preference();
            // The preferences are loaded first so the object holds the stored values before
            // AskSAExpired is changed and everything is saved.
            bool loaded = prefCfg.Load();
            prefCfg.AskSAExpired = askAgain;
            prefCfg.Save();

            prefCfg = null;
        }

        public string GetServiceAgreementName(int packageTypeID)
        {
            string saName = "";

            // Any package number outside 0 to 3 falls through the switch and returns an empty
            // name.
            switch (packageTypeID)
            {
                case 0:
                    saName = "None";
                    break;
                case 1:
                    saName = "Gold";
                    break;
                case 2:
                    saName = "Silver";
                    break;
                case 3:
                    saName = "Bronze";
                    break;
            }

            return saName;
        }

        public string GetServiceAgreementExpirationDate(int packageTypeID, string activationDateText)
        {
            string expirationDateText = "";

            // Package 1 gets no date and returns an empty string. Package 2 adds 720 days to the
            // activation date, and every other number adds 365 days. Activation text that
            // Convert.ToDateTime cannot parse, including an empty string, throws a FormatException
            // that this method does not catch.
            if (packageTypeID != 1)
            {
                int AFTER_DAY_PERIOD = 365;
                if (packageTypeID == 2)
                    AFTER_DAY_PERIOD = 720;

                DateTime activationDate = System.Convert.ToDateTime(activationDateText);
                DateTime expirationDate = activationDate.AddDays(AFTER_DAY_PERIOD);

                // The short date format follows the current culture, so the same date can read
                // differently on different machines.
                expirationDateText = expirationDate.ToShortDateString();
            }

            return expirationDateText;
        }

        public string GetWebsite_PurchaseServiceAgreement()
        {
            string website = "";

            Config_System sysCfg = new Config_System();
            bool loaded = sysCfg.Load();

            website = sysCfg.Website_PurchaseServiceAgreement;

            sysCfg = null;

            return website;
        }

        public DataRow GetLicenseDataRow(int moduleID)
        {
            DataRow licenseRow = null;
            Licenses licenses_Cfg = new Licenses();
            DataTable dtLicense = licenses_Cfg.Load(moduleID);

            // Only the first row is used when several come back, and null is returned when the
            // table is empty.
            if (dtLicense.Rows.Count > 0)
            {
                licenseRow = dtLicense.Rows[0];
            }

            licenses_Cfg = null;
            dtLicense = null;

            return licenseRow;
        }

        private bool isNumber(string numberText)
        {
            // Convert.ToInt32 throws on empty, non-numeric or out-of-range text, such as "12a" or
            // "99999999999". The catch turns each of these cases into false.
            try
            {
                int value = System.Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
