using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.MenuUtility
{
	public class MenuUtility_Handler : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IMenuUtility_Handler
	{
	}
}
