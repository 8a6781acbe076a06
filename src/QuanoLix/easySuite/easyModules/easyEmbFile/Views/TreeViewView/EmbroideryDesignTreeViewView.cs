using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.TreeViewController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.TreeViewView
{
	/// <summary>
	/// The design tree of the available-designs panel: the categories of designs and the designs
	/// in them, run by an EmbroideryDesignTreeViewController.
	/// </summary>
	public class EmbroideryDesignTreeViewView : ITreeViewView
	{
		private const string MODULENAME = "EmbroideryDesignTreeViewView.cs";

		public EmbroideryDesignTreeViewView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent,
			DataTable categoriesdatatable, DataTable charttypesdatatable) : base()
		{
			CurrentChartType = ChartTypes.AvailableDesigns;

			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			mdiParent = mdiparent;

			categoriesDataTable = categoriesdatatable;
			chartTypesDataTable = charttypesdatatable;

			treeViewController = new EmbroideryDesignTreeViewController(tableName, suitestatusbar, currentmodule, mdiparent, categoriesdatatable, charttypesdatatable);

			InitializeTreeViewView();
			InitializeToolTip();
		}

		/// <summary>
		/// The confirmation text for deleting the selected node: a category or an embroidery design,
		/// named as the tree shows it.
		/// </summary>
		public override string GetDeleteMessage()
		{
			string message = "Are you sure you want to delete this Category or Embroidery Design?";

			if(CurrentTreeNode != null)
			{
				if(CurrentTreeNodeType == ITreeViewView.TreeNodeTypes.Category)
				{
					message = "Are you sure you want to delete the Category \"" + CurrentTreeNode.Text + "\"?";
				}
				else
				{
					message = "Are you sure you want to delete the Embroidery Design \"" + CurrentTreeNode.Text + "\"?";
				}
			}

			return message;
		}
	}
}
