using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.CustomizeColumnsView
{
	public class CustomizeColumnsForm : System.Windows.Forms.Form
	{
	}
}
