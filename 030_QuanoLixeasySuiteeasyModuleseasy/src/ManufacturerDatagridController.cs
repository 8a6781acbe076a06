using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController
{
	// SKELETON
	public class ManufacturerDatagridController : IDatagridController
	{
	}
}
