/*
 * Supplies the embroidery design edit form with three pick lists: a rating combo box, a
 * design-category list box and a keyword list box. Each list is filled from a category whose ID
 * comes from a fixed key through inherited helpers. Both constructors only copy their arguments
 * into inherited fields, turning the mode string into a mode value with GetMode. The category list
 * builds its own filtered, sorted DataView over a category-item table that is loaded once and then
 * kept in an inherited field. The rating and keyword lists pass their category ID straight to the
 * inherited loaders.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController
{
    /// <summary>
    /// Description of Embroidery Design Add Edit Controller
    /// </summary>
    public class EmbroideryDesignAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "EmbroideryDesignAddEditItemController.cs";
		
		#region Constructors
		
			/// <summary>
			/// Row-based form for a design. The ID argument is stored in currentID.
			/// </summary>
			public EmbroideryDesignAddEditItemController(DataRow datarow, 
		                                 string mode, 
		                                 int currentid, 
		                                 Form mdiparent) : base()
		    {
               currentDataRow = datarow;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
               currentID = currentid;
		     }
		     
		   /// <summary>
		   /// Takes the same arguments as the row-based constructor plus the owning module, which
		   /// the shorter overload does not assign.
		   /// </summary>
		   public EmbroideryDesignAddEditItemController(DataRow datarow, 
		                                      string mode, 
		                                      int currentid, 
		                                      Form mdiparent,
		                                      easyModule currentmodule) : base()
		    {
               currentDataRow = datarow;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
               currentModule = currentmodule;
               currentID = currentid;
		     }

		  #endregion
		  
		  #region OverridenMethods
			
			/// <summary>
			/// Clears the combo box, looks up the category ID for the key RATINGS, and lets the
			/// inherited loader fill the box from that category.
			/// </summary>
			public override void LoadEmbroideryDesignRatingComboBox(ComboBox comboBoxEmbroideryDesignRating)
            {
               
               ClearComboBox(comboBoxEmbroideryDesignRating);
               
               int ratingCategoryID = GetCategoryID("RATINGS");
               LoadComboBox(comboBoxEmbroideryDesignRating, ratingCategoryID);
                            
            }

            public override void LoadEmbroideryDesignCategoryItemsListBox(ListBox listBoxEmbroideryDesignCategoryItems)
            {
               ClearListBox(listBoxEmbroideryDesignCategoryItems);

               int designCategoryID = GetCategoryID("DESIGNS");

               QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems categoryItems = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems();

               // DataView row filter: Convert casts each column value to Int32 or Boolean before
               // the comparison, and a value that cannot be converted raises an error when the
               // view is evaluated. For a category ID of 7 the filter reads Convert(<id column>,
               // 'System.Int32') = 7 and Convert(<deleted column>, 'System.Boolean') = false,
               // which keeps only the undeleted items of that category.
               string filter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + designCategoryID + 
                               " and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
               
               // The table loads only while the inherited field is still null. Later calls on the
               // same instance reuse it, so rows stored after the first load do not appear until
               // the field is set back to null.
               if (categoryItemsDataTable == null)
               {
                  categoryItemsDataTable = categoryItems.Load();
               }
               
               string tableName = categoryItems.TABLE_NAME;
               
               string sort = categoryItems.FIELD_CATEGORYITEMNAME;
               
               // CurrentRows keeps added, modified and unchanged rows and drops rows marked
               // deleted in the DataTable. The view is sorted by item name in ascending order.
               DataView categoryItemsDataView = new DataView(categoryItemsDataTable, filter, sort, System.Data.DataViewRowState.CurrentRows);


               // The view, the same filter string and the name column used as display text all go
               // to the inherited list loader.
               LoadListBox(listBoxEmbroideryDesignCategoryItems, 
                           categoryItemsDataView, 
                           filter, 
                           categoryItems.FIELD_CATEGORYITEMNAME);
            }
            
            /// <summary>
            /// Unlike the design-category list, keywords go through the shared category-item loader
            /// with the ID for the key KEYWORDS, with no local view and no cached table.
            /// </summary>
            public override void LoadEmbroideryDesignKeywordsListBox(ListBox listBoxEmbroideryDesignKeywords)
            {
               ClearListBox(listBoxEmbroideryDesignKeywords);

               int designkeywordCategoryID = GetCategoryID("KEYWORDS");

               LoadCategoryItemListBox(listBoxEmbroideryDesignKeywords, designkeywordCategoryID);
            }
		#endregion
		
		#region NonOverriddenMethods
		
        #endregion                            
	}
}
