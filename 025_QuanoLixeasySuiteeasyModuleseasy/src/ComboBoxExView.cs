using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView
{
	// SKELETON
	public class ComboBoxExView : System.Windows.Forms.ComboBox
	{
	}
}
