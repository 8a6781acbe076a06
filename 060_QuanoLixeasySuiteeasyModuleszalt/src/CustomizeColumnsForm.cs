using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.CustomizeColumnsView
{
	public class CustomizeColumnsForm : System.Windows.Forms.Form
	{
	}
}
