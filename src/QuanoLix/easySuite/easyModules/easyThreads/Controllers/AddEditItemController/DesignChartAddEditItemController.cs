/*
 * Sets up the add/edit controller for chart designs. Three constructor overloads each store the
 * data row, MDI parent and module in the base-class fields. One overload also sets
 * defaultChartTitle and another sets currentImage. Whatever an overload does not set keeps its
 * default: an empty title or a null image.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.AddEditItemController
{
	public class DesignChartAddEditItemController : IAddEditItemController
	{
		//module name
		private const string MODULENAME = "DesignChartAddEditItemController.cs";

		/// <summary>
		/// Image passed in by the third constructor; it stays null when either of the other
		/// overloads is used.
		/// </summary>
		public Image currentImage = null;

		public DesignChartAddEditItemController(DataRow dataRow,
			string mode,
			Form mdiparent,
            easyModule currentmodule)
		{
			this.currentDataRow = dataRow;

			this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }

        /// <summary>
        /// The title stored here replaces the base default of an empty string in defaultChartTitle.
        /// </summary>
        public DesignChartAddEditItemController(DataRow dataRow,
            string mode,
            Form mdiparent,
            string defaultcharttitle,
            easyModule currentmodule)
		{
			this.currentDataRow = dataRow;
            this.defaultChartTitle = defaultcharttitle;

			this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
        }

		public DesignChartAddEditItemController(DataRow dataRow,
			string mode,
			Form mdiparent,
			Image image,
            easyModule currentmodule)
		{
			this.currentDataRow = dataRow;

			this.mdiParent = mdiparent;
			this.currentImage = image;
            this.currentModule = currentmodule;
        }
	}
}
