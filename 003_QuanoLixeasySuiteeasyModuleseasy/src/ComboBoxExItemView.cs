using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView
{
	public class ComboBoxExItemView
	{
	}
}
