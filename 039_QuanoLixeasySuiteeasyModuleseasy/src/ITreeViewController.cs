using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.TreeViewController
{
	// SKELETON
	public class ITreeViewController
	{
		private const string MODULENAME = "ITreeViewController.cs";

		public ITreeViewController()
		{
		}

		public virtual bool Save(DataTable datatable)
		{ return false; }
	}
}
