using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.InfoPanelController;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Views.AddEditItemView;
using QuanoLix.easySuite.Views.LinkView;
using Xunit;
using AssociationsDAO = QuanoLix.easySuite.ConfigDAO.Associations;
using UserAssociationsDAO = QuanoLix.easySuite.ConfigDAO.UserAssociations;

namespace QuanoLix.easySuite.Tests.ModuleAssociations
{
	/// <summary>
	/// Associations between items of different modules, through the shell's classes on databases made from
	/// schema/*.sql: a link picked in the Add Link dialog (AssociationAddEditItemView and its controller) and saved
	/// by the associations info panel's controller is in the database and shown by the links view; a link deleted
	/// from the links view is gone from both. The items are the sample quilt patterns (easyQuiltPatterns, module 6)
	/// and the sample project (zalteRex, module 3) the schema ships.
	/// </summary>
	[Collection("Database")]
	public class AssociationTests
	{
		private const int QUILTPATTERNS = 6;
		private const int PROJECTS = 3;
		private const int SAMPLEPROJECT = 301;

		private readonly DatabaseFixture fixture;

		public AssociationTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void LinkPickedInTheAddLinkDialogIsSavedAndShownInTheLinksView()
		{
			const int logCabin = 1;
			LinkThroughTheAddLinkDialog(logCabin);

			DataRow[] rows = LinksOf(logCabin);
			Assert.Single(rows);
			AssociationsDAO dao = new AssociationsDAO();
			Assert.Equal(QUILTPATTERNS, Convert.ToInt32(rows[0][dao.FIELD_ASSOCIATIONPARENTMODULEID]));
			Assert.Equal(PROJECTS, Convert.ToInt32(rows[0][dao.FIELD_ASSOCIATIONCHILDMODULEID]));
			Assert.Equal(SAMPLEPROJECT, Convert.ToInt32(rows[0][dao.FIELD_ASSOCIATIONCHILDMODULEITEMID]));
			int associationID = Convert.ToInt32(rows[0][dao.FIELD_ASSOCIATIONID]);
			Assert.True(new UserAssociationsDAO().Exists(associationID));

			using (AssociationsLinkView linkView = new AssociationsLinkView(null, null))
			{
				linkView.ApplyFilter(QUILTPATTERNS, logCabin);
				Assert.Single(linkView.CurrentDataView.Cast<DataRowView>());
				Panel linkPanel = FindLinkPanel(linkView, associationID);
				Assert.NotNull(linkPanel);
				Assert.Equal("Sample project", linkPanel.Text);

				// Shown again (the module's current item set anew), the view holds the link once.
				linkView.ApplyFilter(QUILTPATTERNS, logCabin);
				Assert.Single(linkView.Controls.Cast<Control>().Where(control => control.Name.StartsWith("linkPanel") && !control.IsDisposed));
			}

			// Opened again, the dialog lists the link checked.
			using (AssociationAddEditItemView view = OpenAddLinkDialog(logCabin))
			{
				Assert.Contains(",3-301,", view.currentChildModuleItemIDs);
				TreeNode projectNode = view.addEditItemController.FindTreeNode(view.treeViewChildModuleItem.Nodes, view.addEditItemController.moduleItem_TableName, SAMPLEPROJECT);
				Assert.True(projectNode.Checked);
			}
		}

		[Fact]
		public void LinkDeletedFromTheLinksViewIsGoneFromTheDatabase()
		{
			const int ninePatch = 2;
			LinkThroughTheAddLinkDialog(ninePatch);
			int associationID = Convert.ToInt32(LinksOf(ninePatch)[0][new AssociationsDAO().FIELD_ASSOCIATIONID]);

			using (AssociationsLinkView linkView = new AssociationsLinkView(null, null))
			{
				linkView.ApplyFilter(QUILTPATTERNS, ninePatch);
				Panel linkPanel = FindLinkPanel(linkView, associationID);
				Assert.NotNull(linkPanel);

				// What the Delete key and the panel's Delete button do once the user says Yes.
				linkView.SetCurrentPanel(linkPanel);
				linkView.linkController.DeleteLinkPanel(linkView);
				Assert.Null(FindLinkPanel(linkView, associationID));
			}

			Assert.Empty(LinksOf(ninePatch));
			Assert.False(new UserAssociationsDAO().Exists(associationID));
			using (AssociationsLinkView linkView = new AssociationsLinkView(null, null))
			{
				linkView.ApplyFilter(QUILTPATTERNS, ninePatch);
				Assert.Empty(linkView.CurrentDataView.Cast<DataRowView>());
			}
		}

		/// <summary>
		/// Opens the Add Link dialog for a quilt pattern, picks zalteRex and ticks the sample project, then saves
		/// through the info panel's controller, as its OK does.
		/// </summary>
		private static void LinkThroughTheAddLinkDialog(int quiltPatternID)
		{
			AvailableAssociationsInfoPanelController controller = new AvailableAssociationsInfoPanelController(null, null, null);
			controller.associationsDataTable = new AssociationsDAO().LoadByModuleAndModuleItem(QUILTPATTERNS, quiltPatternID);
			using (AssociationAddEditItemView view = OpenAddLinkDialog(quiltPatternID, controller.associationsDataTable))
			{
				TreeNode projectNode = view.addEditItemController.FindTreeNode(view.treeViewChildModuleItem.Nodes, view.addEditItemController.moduleItem_TableName, SAMPLEPROJECT);
				Assert.NotNull(projectNode);
				Assert.Equal("Sample project", projectNode.Text);
				projectNode.Checked = true;
				view.treeViewChildModuleItem_AfterCheck(view.treeViewChildModuleItem, new TreeViewEventArgs(projectNode, TreeViewAction.ByMouse));

				controller.addEditItem = view;
				controller.SaveAssociations(QUILTPATTERNS, quiltPatternID);
			}
		}

		private static AssociationAddEditItemView OpenAddLinkDialog(int quiltPatternID)
		{
			return OpenAddLinkDialog(quiltPatternID, new AssociationsDAO().LoadByModuleAndModuleItem(QUILTPATTERNS, quiltPatternID));
		}

		/// <summary>
		/// The dialog as it loads, with zalteRex picked in its module list (the handlers its events run).
		/// </summary>
		private static AssociationAddEditItemView OpenAddLinkDialog(int quiltPatternID, DataTable associations)
		{
			AssociationAddEditItemView view = new AssociationAddEditItemView(null, QUILTPATTERNS, quiltPatternID, null, associations);
			view.AddEditItemView_Load(view, EventArgs.Empty);
			Assert.Contains("zalteRex", view.comboBoxChildModule.Items.Cast<object>().Select(item => item.ToString()));
			view.comboBoxChildModule.SelectedItem = "zalteRex";
			view.comboBoxChildModule_SelectedIndexChanged(view.comboBoxChildModule, EventArgs.Empty);
			Assert.Equal(PROJECTS, view.currentChildModuleID);
			return view;
		}

		/// <summary>
		/// The quilt pattern's links (not deleted) as the suite reads them.
		/// </summary>
		private static DataRow[] LinksOf(int quiltPatternID)
		{
			AssociationsDAO dao = new AssociationsDAO();
			DataTable table = dao.LoadByModuleAndModuleItem(QUILTPATTERNS, quiltPatternID);
			return table.Select("Convert(" + dao.FIELD_ASSOCIATIONISDELETED + ", 'System.Boolean') = false");
		}

		[Fact]
		public void LinksLoadedByParentModuleAreTheLinksWhoseParentIsThatModule()
		{
			// Two links the user made: a quilt pattern's link to the sample project (zalteRex the child) and the
			// sample project's link to a quilt pattern (zalteRex the parent). By parent module zalteRex gives the
			// second only; by child module, the first only.
			fixture.RunOnUserDatabase("INSERT INTO ASSOCIATION VALUES (@id, 6, 1, 3, 301, NULL, false, 'ADD')", "@id", 900801);
			fixture.RunOnUserDatabase("INSERT INTO ASSOCIATION VALUES (@id, 3, 301, 6, 2, NULL, false, 'ADD')", "@id", 900802);
			try
			{
				AssociationsDAO dao = new AssociationsDAO();
				int[] byParent = dao.LoadByParentModule(PROJECTS).Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row[dao.FIELD_ASSOCIATIONID])).ToArray();
				Assert.Contains(900802, byParent);
				Assert.DoesNotContain(900801, byParent);
				int[] byChild = dao.LoadByChildModule(PROJECTS).Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row[dao.FIELD_ASSOCIATIONID])).ToArray();
				Assert.Contains(900801, byChild);
				Assert.DoesNotContain(900802, byChild);
			}
			finally
			{
				fixture.RunOnUserDatabase("DELETE FROM ASSOCIATION WHERE ASSOCIATIONID IN (900801, 900802)");
			}
		}

		[Fact]
		public void LinksLoadedByItemAreEachLinkOfThatItemOnceAnEditedOneIsAmongThem()
		{
			// The sample project's two links to quilt patterns, the second edited since (its change code CHANGE): by
			// parent item, by child module and item, and by item, each of them is there.
			fixture.RunOnUserDatabase("INSERT INTO ASSOCIATION VALUES (@id, 3, 301, 6, 1, NULL, false, 'ADD')", "@id", 900811);
			fixture.RunOnUserDatabase("INSERT INTO ASSOCIATION VALUES (@id, 3, 301, 6, 2, NULL, false, 'CHANGE')", "@id", 900812);
			fixture.RunOnUserDatabase("INSERT INTO ASSOCIATION VALUES (@id, 6, 2, 3, 301, NULL, false, 'CHANGE')", "@id", 900813);
			try
			{
				AssociationsDAO dao = new AssociationsDAO();
				Func<DataTable, int[]> ids = table => table.Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row[dao.FIELD_ASSOCIATIONID])).OrderBy(id => id).ToArray();
				Assert.Equal(new[] { 900811, 900812 }, ids(dao.LoadByParentModuleItem(PROJECTS, SAMPLEPROJECT)));
				Assert.Equal(new[] { 900811, 900813 }, ids(dao.LoadByChildModuleItem(QUILTPATTERNS, 1)).Concat(ids(dao.LoadByChildModuleItem(PROJECTS, SAMPLEPROJECT))).ToArray());
				Assert.Equal(new[] { 900811, 900812, 900813 }, ids(dao.LoadByModuleItem(SAMPLEPROJECT)));
			}
			finally
			{
				fixture.RunOnUserDatabase("DELETE FROM ASSOCIATION WHERE ASSOCIATIONID IN (900811, 900812, 900813)");
			}
		}

		private static Panel FindLinkPanel(AssociationsLinkView linkView, int associationID)
		{
			foreach (Control control in linkView.Controls)
			{
				Panel panel = control as Panel;
				if (panel != null && !panel.IsDisposed && panel.Tag != null && panel.Tag.ToString().StartsWith(associationID + ","))
				{
					return panel;
				}
			}
			return null;
		}
	}
}
