using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.TreeViewController;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Views.TreeViewView
{
	/// <summary>
	/// The tree of the Available Websites panel: the website categories with their websites
	/// beneath them. Loading, expanding and editing the nodes is done by ITreeViewView; this class
	/// ties the tree to the websites' tree controller and to the websites' Tools menu.
	/// </summary>
	public class WebsiteTreeViewView : ITreeViewView
	{
		private const string MODULENAME = "WebsiteTreeViewView.cs";

		/// <summary>
		/// The text of the current node formatted for display; empty when no node is current.
		/// </summary>
		public string CurrentWebsiteName
		{
			get
			{
				string currentWebsiteName = "";

				if(CurrentTreeNode != null)
				{
					currentWebsiteName = commonFormatFunctions.FormatStringForDisplay(CurrentTreeNode.Text);
				}

				return currentWebsiteName;
			}
		}

		/// <summary>
		/// The controller is made before the tree is initialized, because InitializeTreeViewView
		/// reads its data table and font.
		/// </summary>
		public WebsiteTreeViewView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent, DataTable categoriesdatatable, DataTable charttypesdatatable)
		{
			InitializeComponent();

			CurrentChartType = ChartTypes.AvailableWebsites;

			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			mdiParent = mdiparent;
			categoriesDataTable = categoriesdatatable;
			chartTypesDataTable = charttypesdatatable;

			treeViewController = new WebsiteTreeViewController(tableName, suitestatusbar, currentmodule, mdiparent);
			treeViewController.SetChartTypeID();

			InitializeTreeViewView();

			InitializeToolTip();
		}

		public override void SetStatusBar()
		{
			if(suiteStatusBar != null)
			{
				suiteStatusBar.UpdateCurrentChildPanel(CurrentWebsiteName);
			}
		}

		/// <summary>
		/// A category node allows editing and deleting the category and viewing its websites; a
		/// website node allows editing and deleting the website. Adding a category or a website is
		/// always allowed.
		/// </summary>
		public override void EnableMenuItems_Tools()
		{
			bool isCategory = false;
			bool isWebsite = false;

			if(CurrentTreeNode != null)
			{
				DataRow dataRow = (DataRow)CurrentTreeNode.Tag;
				if(dataRow != null && dataRow.Table != null)
				{
					string tableName = dataRow.Table.TableName.ToUpper();
					isCategory = (tableName == "CATEGORYITEM");
					isWebsite = (tableName == "WEBSITE");
				}
			}

			if(currentModule != null)
			{
				if(currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.EnableMenuItems(
						true, isCategory, isCategory,
						true, isWebsite, isWebsite, isCategory,
						true, false, false, false,
						false, false, false);
				}
			}
		}

		/// <summary>
		/// "Are you sure you want to delete the Search Engines category?" for a category node, the
		/// same with "website" for a website node.
		/// </summary>
		public override string GetDeleteMessage()
		{
			string message = "";

			if(CurrentTreeNode != null)
			{
				string kind = "website";
				DataRow dataRow = (DataRow)CurrentTreeNode.Tag;
				if(dataRow != null && dataRow.Table != null)
				{
					if(dataRow.Table.TableName.ToUpper() == "CATEGORYITEM")
					{
						kind = "category";
					}
				}
				message = "Are you sure you want to delete the " + CurrentWebsiteName + " " + kind + "?";
			}

			return message;
		}
	}
}
