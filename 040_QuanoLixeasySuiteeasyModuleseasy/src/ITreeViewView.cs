using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.TreeViewView
{
	// SKELETON
	public class ITreeViewView : System.Windows.Forms.TreeView
	{
		private const string MODULENAME = "ITreeViewView.cs";

		public ITreeViewView()
		{
		}

		public virtual void AddRow(int rowIndex, int lineid, string name, string url, string description, int colorfamilyid, int ratingid, string imagefilename, string embeddedimage)
		{ }

		public virtual void ApplyFilter(int id)
		{ }

		public virtual void DeleteTreeNode()
		{ }

		public virtual void EnableMenuItems_Tools()
		{ }

		public virtual string GetDeleteMessage()
		{ return null; }

		public virtual void InitializeVariables()
		{ }

		public virtual void Load()
		{ }

		public virtual void SetStatusBar()
		{ }

		public virtual void resizeTreeViewView(int containerWidth, int containerHeight, int top)
		{ }
	}
}
