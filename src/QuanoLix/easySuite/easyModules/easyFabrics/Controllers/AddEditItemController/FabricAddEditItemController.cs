using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
	public class FabricAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "FabricAddEditItemController.cs";

		#region "Constructors"

		/// <summary>
		/// The currentid argument is ignored here. currentModuleID is only set by the overload that
		/// receives an easyModule.
		/// </summary>
		public FabricAddEditItemController( DataRow datarow, string mode, int currentid, Form mdiparent )
		{
			currentDataRow = datarow ;
			currentMode = GetMode( mode );
			mdiParent = mdiparent ;
		}

		public FabricAddEditItemController( DataRow datarow, string mode, int currentid, Form mdiparent, easyModule currentmodule )
		{
			currentDataRow = datarow ;
			currentMode = GetMode( mode );
			mdiParent = mdiparent ;
			currentModule = currentmodule ;
			// A null module leaves currentModuleID at whatever the base class holds instead of
			// throwing.
			if ( currentModule != null )
			{
				currentModuleID = currentModule.currentModuleID;
			}
		}

		#endregion

		#region "Methods"

		/// <summary>
		/// Loads the fabric line combo box.
		/// </summary>
		/// <param name="comboBoxFabricLine">The combo box fabric line.</param>
		/// <returns></returns>
		public override ComboBox LoadFabricLineComboBox( ComboBox comboBoxFabricLine )
		{
			//Clear the Combobox
			ClearComboBox( comboBoxFabricLine ) ;

			Lines	lines = new Lines();

			DataTable   datatable   = lines.Load() ;

			// The deleted flag is converted to Boolean first, so the filter also works when the
			// column is not typed as bool. The rows hidden here are those whose flag is true.
			string rowfilter = "Convert(" + lines.FIELD_LINEISDELETED + ", 'System.Boolean') = false";
			string table = lines.TABLE_NAME ;
			string sort  = lines.FIELD_LINENAME ;

			// CurrentRows also includes added and modified rows and drops rows marked deleted in
			// the table itself.
			DataView	dataview	= new DataView( datatable, rowfilter, sort, DataViewRowState.CurrentRows );

			// The lines are listed by name, ascending.
			LoadComboBox( comboBoxFabricLine, dataview, lines.FIELD_LINENAME );

			return comboBoxFabricLine;
		}


		/// <summary>
		/// Loads the fabric color family combo box.
		/// </summary>
		/// <param name="comboBoxFabricColorFamily">The combo box fabric color family.</param>
		/// <returns></returns>
		public override ComboBox LoadFabricColorFamilyComboBox( ComboBox comboBoxFabricColorFamily )
		{
			//Clear the Combobox
			ClearComboBox( comboBoxFabricColorFamily ) ;

			// Use the category ID

			int		categoryid	= GetCategoryID( "COLORFAMILY" );

			// Colour families are read as entries of the "COLORFAMILY" category rather than from a
			// table of their own.
			comboBoxFabricColorFamily = LoadComboBox( comboBoxFabricColorFamily, categoryid );
			
			return comboBoxFabricColorFamily;
		}

		/// <summary>
		/// Loads the fabric rating combo box.
		/// </summary>
		/// <param name="comboBoxFabricRating">The combo box fabric rating.</param>
		/// <returns></returns>
		public override ComboBox LoadFabricRatingComboBox( ComboBox comboBoxFabricRating )
		{
			//Clear the Combobox
			ClearComboBox( comboBoxFabricRating ) ;

			Ratings	ratings = new Ratings();

			DataTable   datatable   = ratings.Load() ;

			string rowfilter = "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";
			string table = ratings.TABLE_NAME ;
			// Ratings are sorted by name descending, so the highest rating name comes first. This
			// is a string sort, so for example "10" comes before "9".
			string sort  = ratings.FIELD_RATINGNAME + " DESC" ;

			DataView	dataview	= new DataView( datatable, rowfilter, sort, DataViewRowState.CurrentRows );

			LoadComboBox( comboBoxFabricRating, dataview, ratings.FIELD_RATINGNAME );

			return comboBoxFabricRating;
		}


		#endregion
	}
}
