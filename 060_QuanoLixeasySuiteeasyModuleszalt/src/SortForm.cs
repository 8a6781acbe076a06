using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.SortView
{
	public class SortForm : System.Windows.Forms.Form
	{
	}
}
