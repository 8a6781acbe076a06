using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
{
	public class HelpMenu : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IHelpMenu
	{
	}
}
