using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.LinksView
{
	// SKELETON
	public class CategoryItemFabricsLinksView : ILinksView
	{
	}
}
