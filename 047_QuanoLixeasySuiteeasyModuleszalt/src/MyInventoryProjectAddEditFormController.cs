using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditFormController
{
	public class MyInventoryProjectAddEditFormController : IAddEditFormController
	{
	}
}
