using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.MoveRowView
{
	public class MoveRowForm : System.Windows.Forms.Form
	{
	}
}
