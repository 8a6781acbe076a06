using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.PictureView
{
	public class PictureForm : System.Windows.Forms.Form
	{
	}
}
