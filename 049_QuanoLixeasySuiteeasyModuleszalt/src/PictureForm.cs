using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView
{
	public class PictureForm : System.Windows.Forms.Form
	{
	}
}
