using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ModuleController
{
	// SKELETON
	public class ModuleManager
	{
	}
}
