using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController
{
	public class OpenChartsManager
	{
	}
}
