using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController
{
	/// <summary>
	/// Controller of the column dialog: it offers the three text alignments.
	/// </summary>
	public class ColumnAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "ColumnAddEditItemController.cs";

		public ColumnAddEditItemController(DataRow datarow, string mode, easyModule currentmodule) : base(currentmodule)
		{
			currentDataRow = datarow;
			currentMode = GetMode(mode);
		}

		/// <summary>
		/// Fills the box with Left, Center and Right, in that order.
		/// </summary>
		public override void LoadColumnAlignmentComboBox(ComboBox comboBoxParent)
		{
			ClearComboBox(comboBoxParent);
			if (comboBoxParent != null)
			{
				comboBoxParent.Items.Add("Left");
				comboBoxParent.Items.Add("Center");
				comboBoxParent.Items.Add("Right");
				comboBoxParent.Sorted = false;
			}
		}
	}
}
