/*
 * Defines an info panel controller that adds no behaviour beyond IInfoPanelController and only
 * fills the base's link view, module and parent form fields when built with them.
 */
using System.Windows.Forms;

using QuanoLix.easySuite.Views.LinkView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.AddEditItemView;


namespace QuanoLix.easySuite.Controllers.InfoPanelController
{
	public class AvailableAssociationsInfoPanelController : IInfoPanelController
	{
		private const string MODULENAME = "AvailableAssociationsInfoPanelController.cs";

		public AvailableAssociationsInfoPanelController()
			: base()
		{
		}

		/// <summary>
		/// The base parameterless constructor still runs first, so charDelimiter is set before
		/// these three shared fields are filled.
		/// </summary>
		public AvailableAssociationsInfoPanelController(ILinkView currentlinkview, easyModule currentmodule, Form mdiparent)
		{
			this.currentLinkView = currentlinkview;
			this.currentModule = currentmodule;
			this.mdiParent = mdiparent;
		}

	}
}
