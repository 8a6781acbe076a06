namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// The links between a module and the manufacturers it uses (MODULEMANUFACTURER), read and
    /// written through easyThreads' data class for that table.
    /// </summary>
    public class ModuleManufacturers : QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.ModuleManufacturers
    {
        public ModuleManufacturers()
        {
        }
    }
}
