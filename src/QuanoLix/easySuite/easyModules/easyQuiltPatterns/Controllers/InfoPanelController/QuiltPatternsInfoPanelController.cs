using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.InfoPanelController
{
    /// <summary>
    /// Controller behind the quilt patterns info panel: it fills the manufacturer filter, turns
    /// manufacturer and rating names into ids, edits a quilt pattern in the panel's table and
    /// saves that table.
    /// </summary>
    public class QuiltPatternsInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "QuiltPatternsInfoPanelController.cs";

        public QuiltPatternsInfoPanelController(SuiteStatusBar suitestatusbar)
            : base(suitestatusbar)
        {
        }

        /// <summary>
        /// Lists the module's manufacturers that are not deleted, sorted by name, and keeps their
        /// table as the panel's parent table.
        /// </summary>
        public override void LoadComboBox(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return;
            }

            Manufacturers manufacturers = new Manufacturers();

            if (parentDataTable == null)
            {
                parentDataTable = manufacturers.LoadByModule(GetModuleID());
            }

            comboBox.Items.Clear();

            if (parentDataTable != null)
            {
                string rowFilter = "";
                if (parentDataTable.Columns.Contains(manufacturers.FIELD_MANUFACTURERISDELETED))
                {
                    rowFilter = "Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
                }

                DataView dataView = new DataView(parentDataTable, rowFilter, manufacturers.FIELD_MANUFACTURERNAME, DataViewRowState.CurrentRows);
                for (int i = 0; i < dataView.Count; i++)
                {
                    comboBox.Items.Add(dataView[i].Row[manufacturers.FIELD_MANUFACTURERNAME].ToString());
                }
            }

            manufacturers = null;
        }

        public override int GetManufacturerID(string manufacturerName)
        {
            int manufacturerID = 0;
            Manufacturers manufacturers = new Manufacturers();

            if (parentDataTable == null)
            {
                parentDataTable = manufacturers.LoadByModule(GetModuleID());
            }

            DataRow dataRow = manufacturers.Find(parentDataTable, commonFormatFunctions.FormatStringForSave(manufacturerName));
            if (dataRow == null)
            {
                dataRow = manufacturers.Find(parentDataTable, manufacturerName);
            }
            if (dataRow != null)
            {
                manufacturerID = Convert.ToInt32(dataRow[manufacturers.FIELD_MANUFACTURERID].ToString());
            }

            manufacturers = null;

            return manufacturerID;
        }

        public override int GetRatingID(string ratingName)
        {
            int ratingID = 0;
            Ratings ratings = new Ratings();

            // The rating is found among those not deleted, the ones the list shows: a deleted rating of the
            // same name came first.
            DataTable ratingsTable = new DataView(ratings.LoadByModule(GetModuleID()), "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable();
            DataRow dataRow = ratings.Find(ratingsTable, commonFormatFunctions.FormatStringForSave(ratingName));
            if (dataRow == null)
            {
                dataRow = ratings.Find(ratingsTable, ratingName);
            }
            if (dataRow != null)
            {
                ratingID = Convert.ToInt32(dataRow[ratings.FIELD_RATINGID].ToString());
            }

            ratings = null;

            return ratingID;
        }

        /// <summary>
        /// Changes the quilt pattern in the panel's table; nothing is written until Save. False
        /// when the table or the pattern is not there.
        /// </summary>
        public override bool Edit(int id, string name, string url, int manufacturerID, int ratingID, string imageFileName, string embeddedImage, string description)
        {
            bool isEdited = false;

            if (currentDataTable != null)
            {
                QuiltPatterns quiltPatterns = new QuiltPatterns();

                if (quiltPatterns.Find(currentDataTable, id) != null)
                {
                    isEdited = quiltPatterns.Change(currentDataTable, id, manufacturerID, name, url, description, ratingID, imageFileName, embeddedImage);
                    currentDataRow = quiltPatterns.Find(currentDataTable, id);
                }

                quiltPatterns = null;
            }

            return isEdited;
        }

        /// <summary>
        /// Writes the panel's quilt patterns; with no table there is nothing to write.
        /// </summary>
        public override bool Save()
        {
            bool isSaved = true;

            if (currentDataTable != null)
            {
                QuiltPatterns quiltPatterns = new QuiltPatterns();
                isSaved = quiltPatterns.Save(currentDataTable);
                quiltPatterns = null;
            }

            return isSaved;
        }

        public override void SetStatusBar()
        {
            if (suiteStatusBar != null)
            {
                QuiltPatterns quiltPatterns = new QuiltPatterns();
                string text = "";

                if ((currentDataRow != null) && (currentDataRow.RowState != DataRowState.Detached) && (currentDataRow.RowState != DataRowState.Deleted)
                    && currentDataRow.Table.Columns.Contains(quiltPatterns.FIELD_QUILTPATTERNNAME))
                {
                    text = commonFormatFunctions.FormatStringForDisplay(currentDataRow[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString());
                }

                suiteStatusBar.UpdateCurrentParentPanel(text);
                quiltPatterns = null;
            }
        }
    }
}
