using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
{
	public class FileMenu : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IFileMenu
	{
	}
}
