using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView
{
	// SKELETON
	public class DatagridViewComboBoxColumn : System.Windows.Forms.DataGridTextBoxColumn
	{
	}
}
