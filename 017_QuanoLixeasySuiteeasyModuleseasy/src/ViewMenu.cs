using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
{
	public class ViewMenu : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IViewMenu
	{
	}
}
