using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;

namespace QuanoLix.easySuite.Controllers.AboutController {
    public class AboutFormController {
        private const string MODULENAME = "AboutFormController.cs";
        private int currentModuleID = 0;
        private ErrorLogger errorLogger = new ErrorLogger();
        private easyModule currentModule = null;
        public Form mdiParent = null;
        public DataTable licensesDataTable = null;
        public DataTable usersDataTable = null;
        public DataTable modulesDataTable = null;

        public AboutFormController() {
        }

        /// <summary>
        /// currentModuleID is copied only when a module is given; with a null module it stays 0.
        /// </summary>
        public AboutFormController(easyModule currentmodule, Form mdiparent) {
            this.currentModule = currentmodule;
            if (this.currentModule != null) {
                this.currentModuleID = currentModule.currentModuleID;
            }
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// Shows the text in a message box with no owner form, an empty caption and a single OK
        /// button.
        /// </summary>
        public void DisplayMessage(string message) {
            CommonFormFunctions myCommon = new CommonFormFunctions();
            myCommon.MsgBox(null, message, "", MessageBoxButtons.OK);
            myCommon = null;
        }


        /// <summary>
        /// Reads the license row's module ID column through its string form and looks it up with
        /// the Find overload that takes no table, unlike the int-based lookups that search
        /// modulesDataTable. With a null row the ID stays 0 and Find(0) is still called. A value
        /// that is not an integer makes Convert.ToInt32 throw. The result is "" when no module row
        /// is found.
        /// </summary>
        public string GetModuleName(DataRow licenseDataRow) {
            string ModuleName = "";
            Licenses myLicense = new Licenses();
            Modules myModule = new Modules();
            int ModuleID = 0;

            DataRow myModuleDataRow;

            if (licenseDataRow != null) {
                ModuleID = Convert.ToInt32(licenseDataRow[myLicense.FIELD_LICENSEMODULEID].ToString());
            }
            myModuleDataRow = myModule.Find(ModuleID);
            if (myModuleDataRow != null) {
                ModuleName = myModuleDataRow[myModule.FIELD_MODULENAME].ToString();
            }

            myLicense = null;
            myModule = null;
            myModuleDataRow = null;
            return ModuleName;
        }

        /// <summary>
        /// Searches only the table held in modulesDataTable, so its result depends on the caller
        /// having filled that field.
        /// </summary>
        public DataRow GetModuleDataRow(int moduleID) {
            DataRow myModuleDataRow = null;
            Modules myModule = new Modules();
            myModuleDataRow = myModule.Find(modulesDataTable, moduleID);
            myModule = null;
            return myModuleDataRow;
        }

        public string GetModuleName(int moduleID) {
            string ModuleName = "";
            Modules myModule = new Modules();
            DataRow myModuleDataRow = myModule.Find(modulesDataTable, moduleID);
            if (myModuleDataRow != null) {
                ModuleName = myModuleDataRow[myModule.FIELD_MODULENAME].ToString();
            }

            myModule = null;
            return ModuleName;
        }

        /// <summary>
        /// Loads the user table on the first call and returns only its first row, or null when the
        /// table is null or has no rows. An empty table is kept and is not reloaded on later calls.
        /// </summary>
        public DataRow GetUserDataRow() {
            DataRow myUserDataRow = null;
            Users myUser = new Users();

            if (usersDataTable == null) {
                usersDataTable = myUser.Load();
            }

            if (usersDataTable != null) {
                if (usersDataTable.Rows.Count > 0) {
                    myUserDataRow = usersDataTable.Rows[0];
                }
            }
            myUser = null;
            return myUserDataRow;
        }

        /// <summary>
        /// Once a table is loaded it is returned unchanged on every later call. If Load returns
        /// null, the next call tries again.
        /// </summary>
        public DataTable GetLicenseDataTable() {
            if (licensesDataTable == null) {
                Licenses myLicense = new Licenses();
                licensesDataTable = myLicense.Load();
                myLicense = null;
            }
            return licensesDataTable;
        }

        /// <summary>
        /// Maps IDs 0 to 3 to their level names. Any other ID, for example 4 or -1, matches no case
        /// and gives "".
        /// </summary>
        public string GetServiceAgreementName(int packageTypeID) {
            string ServiceAgreementName = "";
            switch (packageTypeID) {
                case 0: {
                        ServiceAgreementName = "None";
                        break;
                    }
                case 1: {
                        ServiceAgreementName = "Gold";
                        break;
                    }
                case 2: {
                        ServiceAgreementName = "Silver";
                        break;
                    }
                case 3: {
                        ServiceAgreementName = "Bronze";
                        break;
                    }
            }
            return ServiceAgreementName;
        }


        public string GetFriendlyFullProgramName() {
            string ProgramName = "";
            if (currentModule != null) {
                if (currentModule.systemConfig_System != null) {
                    ProgramName = currentModule.systemConfig_System.ProgramName;
                }
            }
            return ProgramName;
        }
        public string GetCopyright() {
            string Copyright = "";
            if (currentModule != null) {
                if (currentModule.systemConfig_System != null) {
                    Copyright = currentModule.systemConfig_System.Copyright;
                }
            }
            return Copyright;
        }

        public string GetWarning() {
            string Warning = "";
            if (currentModule != null) {
                if (currentModule.systemConfig_System != null) {
                    Warning = currentModule.systemConfig_System.Warning;
                }
            }
            return Warning;
        }

        /// <summary>
        /// Tries an integer conversion first and falls back to decimal. For example, "12" passes at
        /// once, "12.5" fails the int step and passes the decimal step, and "" or "abc" fails both
        /// and returns false. A null string gives true, because Convert.ToInt32 returns 0 for null.
        /// </summary>
        public bool IsNumber(string numberText) {
            try {
                int v = Convert.ToInt32(numberText);
                return true;
            } catch {
                try {
                    decimal v = Convert.ToDecimal(numberText);
                    return true;
                } catch {
                    return false;
                }
            }
        }

    }
}
