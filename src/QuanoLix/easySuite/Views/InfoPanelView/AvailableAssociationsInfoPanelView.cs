using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.InfoPanelController;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.LinkView;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.Views.InfoPanelView
{
	/// <summary>
	/// The strip at the top of the associations panel: the "Links" title and the buttons that add
	/// or edit the links of the item shown (both open the Add Link dialog, which lists the item's
	/// links checked) and delete the selected link.
	/// </summary>
	public class AvailableAssociationsInfoPanelView : IInfoPanelView
	{
		private const string MODULENAME = "AvailableAssociationsInfoPanelView.cs";

		#region Constructor
		public AvailableAssociationsInfoPanelView(ILinkView currentlinkview, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent)
			: base()
		{
			this.currentLinkView = currentlinkview;
			this.suiteStatusBar = suitestatusbar;
			this.currentModule = currentmodule;
			this.mdiParent = mdiparent;

			this.infoPanelController = new AvailableAssociationsInfoPanelController(currentlinkview, currentmodule, mdiparent);
			this.infoPanelController.suiteStatusBar = suitestatusbar;

			this.Name = "AvailableAssociationsInfoPanelView";
			this.labelChartTitle.Text = "Links";
		}
		#endregion

		#region Buttons
		/// <summary>
		/// Add and Edit need an item to link from; Delete needs a link selected in the link view.
		/// </summary>
		public override void EnableButtons()
		{
			bool itemSelected = false;
			bool linkSelected = false;

			if (currentLinkView != null)
			{
				itemSelected = (currentLinkView.CurrentModuleID != 0 && currentLinkView.CurrentModuleItemID != 0);
				linkSelected = (currentLinkView.CurrentSelectedLinkPanel != null && !currentLinkView.CurrentSelectedLinkPanel.IsDisposed);
			}

			buttonAdd.Enabled = itemSelected;
			buttonEdit.Enabled = itemSelected && linkSelected;
			buttonDelete.Enabled = linkSelected;
		}

		public override void buttonAdd_Click(object sender, EventArgs e)
		{
			OpenAddEditItemForm();
		}

		public override void buttonEdit_Click(object sender, EventArgs e)
		{
			OpenAddEditItemForm();
		}

		/// <summary>
		/// Asks as the link view's Delete key does, then deletes the selected link through the
		/// link view's controller, which saves at once.
		/// </summary>
		public override void buttonDelete_Click(object sender, EventArgs e)
		{
			try
			{
				if (currentLinkView != null && currentLinkView.linkController != null && currentLinkView.CurrentSelectedLinkPanel != null)
				{
					DialogResult result = currentLinkView.linkController.MsgBox(currentLinkView.GetDeleteMessage(), "Confirm Delete", MessageBoxButtons.YesNo);
					if (result == DialogResult.Yes)
					{
						currentLinkView.linkController.DeleteLinkPanel(currentLinkView);
						currentLinkView.SetCurrentPanel(currentLinkView.linkController.CurrentSelectedLinkPanel);
						currentLinkView.ResizeLinkPanels();
					}
				}
				EnableButtons();
			}
			catch (Exception exception)
			{
				errorLogger.LogError(MODULENAME, "buttonDelete_Click()", exception.Message, exception.StackTrace, exception);
			}
		}

		/// <summary>
		/// Opens the Add Link dialog for the item the link view shows; the dialog's choices are
		/// saved and the link view reloaded by the controller.
		/// </summary>
		private void OpenAddEditItemForm()
		{
			try
			{
				if (currentLinkView != null && infoPanelController != null)
				{
					infoPanelController.OpenAssociatesAddEditItemForm(mdiParent, currentLinkView.CurrentModuleID, currentLinkView.CurrentModuleItemID);
				}
				EnableButtons();
			}
			catch (Exception exception)
			{
				errorLogger.LogError(MODULENAME, "OpenAddEditItemForm()", exception.Message, exception.StackTrace, exception);
			}
		}
		#endregion
	}
}
