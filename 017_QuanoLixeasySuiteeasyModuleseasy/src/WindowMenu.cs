using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
{
	public class WindowMenu : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IWindowMenu
	{
	}
}
