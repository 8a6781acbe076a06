using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MenuUtility
{
	// SKELETON
	public class EditMenu : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IEditMenu
	{
	}
}
