using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.SortView
{
	public class SortForm : System.Windows.Forms.Form
	{
	}
}
