using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.LinksController
{
	public class LinksPrintController : ILinksController
	{
	}
}
