namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// The category items each quilt pattern is filed under (MODULEITEMCATEGORYITEM, by module and
    /// item), read and written through easyWebsites' data class for that table.
    /// </summary>
    public class ModuleItemCategoryItems : QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleItemCategoryItems
    {
        public ModuleItemCategoryItems()
        {
        }
    }
}
