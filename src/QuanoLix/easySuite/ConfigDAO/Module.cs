/*
 * Holds one module's settings as twelve plain values, one for each column constant declared in
 * Modules, with a property over each field. Nothing here reads the database or checks values.
 * Modules returns DataRow objects rather than instances of this class, so filling one from a row
 * is left to the caller.
 */
namespace QuanoLix.easySuite.ConfigDAO
{
    /// <summary>
    /// Represents an individual module entry.
    /// </summary>
    public class Module
    {
        #region " Class-Level Variables and Definitions"

        /// <summary>
        /// Until a setter runs, the int fields read 0, the strings null and the bools false, so a
        /// new instance cannot tell an unset value from a real 0 or false.
        /// </summary>
        private int moduleID;
        private string moduleName;
        private string moduleDescription;
        private int moduleImageIndexValue;
        private string moduleShortcut;
        private string moduleComponentName;
        private int moduleSequence;
        private string moduleTrialFileName;
        private string moduleVersion;
        private string moduleBuild;
        private bool moduleIsIncluded;
        private bool moduleIsActive;

        #endregion

        #region " Class Constructors"

        /// <summary>
        /// Sets nothing beyond the defaults above; callers assign each property after construction.
        /// </summary>
        public Module()
            : base()
        {
        }

        #endregion

        #region " Properties"

        public int ModuleID
        {
            get { return moduleID; }
            set { moduleID = value; }
        }

        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        public string ModuleDescription
        {
            get { return moduleDescription; }
            set { moduleDescription = value; }
        }

        public int ModuleImageIndexValue
        {
            get { return moduleImageIndexValue; }
            set { moduleImageIndexValue = value; }
        }

        public string ModuleShortcut
        {
            get { return moduleShortcut; }
            set { moduleShortcut = value; }
        }

        public string ModuleComponentName
        {
            get { return moduleComponentName; }
            set { moduleComponentName = value; }
        }

        public int ModuleSequence
        {
            get { return moduleSequence; }
            set { moduleSequence = value; }
        }

        public string ModuleTrialFileName
        {
            get { return moduleTrialFileName; }
            set { moduleTrialFileName = value; }
        }

        public string ModuleVersion
        {
            get { return moduleVersion; }
            set { moduleVersion = value; }
        }
        
        public string ModuleBuild
        {
            get { return moduleBuild; }
            set { moduleBuild = value; }
        }

        /// <summary>
        /// Both flags are stored as given; nothing here ties ModuleIsIncluded to ModuleIsActive,
        /// and Modules filters only on the active column.
        /// </summary>
        public bool ModuleIsIncluded
        {
            get { return moduleIsIncluded; }
            set { moduleIsIncluded = value; }
        }

        public bool ModuleIsActive
        {
            get { return moduleIsActive; }
            set { moduleIsActive = value; }
        }

        #endregion
    }
}
