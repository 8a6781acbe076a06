/*
 * Holds one module's descriptive, ordering, version and status values as a plain mutable object,
 * where each property reads or writes only its own backing field, with no checks or conversion.
 */
namespace QuanoLix.easySuite.UpdateDAO
{
    public class Module
    {
        private int moduleID;
        private string moduleName;
        private string moduleDescription;
        /// <summary>
        /// Any int is accepted here, including negative values, since no range is enforced.
        /// </summary>
        private int moduleImageIndexValue;
        private string moduleShortcut;
        private string moduleComponentName;
        private int moduleSequence;
        private string moduleTrialFileName;
        /// <summary>
        /// Version and build are kept as free-form strings, so nothing in this class parses or
        /// compares them.
        /// </summary>
        private string moduleVersion;
        private string moduleBuild;
        private bool moduleIsIncluded;
        private bool moduleIsActive;
        /// <summary>
        /// A new instance has null strings, zero for the three int values and false for both flags
        /// until the properties are set.
        /// </summary>
        public Module()
        { }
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
    }
}
