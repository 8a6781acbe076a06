using System;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO
{
	/// <summary>
	/// easyEmbFile's config data handler: the modules' config handler (system and user databases,
	/// value conversions) under the name this module's config classes use.
	/// </summary>
	public class easyEmbFileConfigDAO_Handler : QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler
	{
		public easyEmbFileConfigDAO_Handler()
		{
		}
	}
}
