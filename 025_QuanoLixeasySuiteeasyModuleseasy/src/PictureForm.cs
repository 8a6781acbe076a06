using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.PictureView
{
	// SKELETON
	public class PictureForm : System.Windows.Forms.Form
	{
	}
}
