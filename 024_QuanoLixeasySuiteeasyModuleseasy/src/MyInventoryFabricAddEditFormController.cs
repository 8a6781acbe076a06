using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditFormController
{
	// SKELETON
	public class MyInventoryFabricAddEditFormController : IAddEditFormController
	{
	}
}
