using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView
{
	// SKELETON
	public class CategoryItemAddEditItemView : IAddEditItemView
	{
	}
}
