namespace QuanoLix.easySuite.easyModules.easyFabrics
{
	/// <summary>
	/// The module ids of the suite (the MODULEID of the MODULES table) that the easyFabrics module names.
	/// </summary>
	public enum ModuleEnum
	{
		easyFabrics = 5
	}
}
