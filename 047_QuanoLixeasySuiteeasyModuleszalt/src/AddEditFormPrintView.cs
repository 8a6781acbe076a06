using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView
{
	public class AddEditFormPrintView
	{
	}
}
