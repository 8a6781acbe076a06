using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MenuUtility
{
	// SKELETON
	public class WindowMenu : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IWindowMenu
	{
	}
}
