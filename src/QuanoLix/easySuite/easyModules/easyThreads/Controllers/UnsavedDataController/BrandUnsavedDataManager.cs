/*
 * Pushes pending edits from the Brands and Categories charts' data grids into the matching tables
 * held by other open charts, the available-threads grid and, for brands, the information panel.
 * Each manager takes its source table from its own chart's grid, points targetDataTable at one
 * destination at a time, and then applies the changes. Add copies rows in the Added state, Change
 * overwrites differing cells of rows in the ModifiedCurrent state, and Remove drops rows whose
 * deleted flag is true. sourceDataTable, targetDataTable and hasChanges are shared instance state,
 * so SetSourceDataTable must run before the passes and targetDataTable must be set before each
 * destination is processed. Each write to a destination sets hasChanges, which the brand manager
 * checks before reloading combo boxes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController
{
    /// <summary>
    /// Reads pending brand edits from the Brands chart grid and applies them to the brand tables of
    /// other views, and also drives the manufacturer and category item managers with the Brands
    /// chart as their destination.
    /// </summary>
    public class BrandUnsavedDataManager : IUnsavedDataManager
    {
        //****
        //Variables
        //****



        //*******Private Variables

        /// <summary>
        /// Modulename
        /// </summary>
        const string MODULENAME = "BrandUnsavedDataManager.cs";



        //****
        //Functions
        //****



        public BrandUnsavedDataManager(OpenChartsManager openchartsmanager,
                                       SuiteStatusBar suitestatusbar,
                                       IDatagridView availablethreadscurrentgrid,
                                       IInfoPanelView availablethreadsinformationpanel)
        {
            // None of these references is checked here; UpdateUnsavedDataInOpenCharts reads
            // brandsDataTable from the information panel, so that pass needs a non-null
            // availablethreadsinformationpanel.
            this.openChartsManager = openchartsmanager;
            this.suiteStatusBar = suitestatusbar;
            this.availableThreadsCurrentGrid = availablethreadscurrentgrid;
            this.availableThreadsCurrentInformationPanel = availablethreadsinformationpanel;
        }



        /// <summary>
        /// Maintains the Unsaved Data in the Brand Chart
        /// </summary>
        public override bool UpdateUnsavedDataInChart()
        {
            bool _result = false;
            // The Brands chart type ID is handed to the other managers as their destination, so
            // they write their pending edits into whichever open chart this ID resolves to.
            int _chartypeid = GetChartTypeID(IChartView.ChartTypes.Brands);
            IChartView _openbrandchart = GetOpenedChart(IChartView.ChartTypes.Brands);
            IChartView _openmanufacturerchart = GetOpenedChart(IChartView.ChartTypes.Manufacturers);

            // Manufacturer edits are applied first, and the Brands chart's combo box is reloaded
            // when they changed anything. That reload reads _openbrandchart, so it expects the
            // Brands chart to be open whenever the manufacturer manager reports changes.
            if (_openmanufacturerchart != null)
            {
                var manufacturermanager = new ManufacturerUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid);
                _result = manufacturermanager.UpdateUnsavedDataInChart(_chartypeid);
                if (manufacturermanager.hasChanges == true)
                {
                    _openbrandchart.currentInfoPanelView.ReloadComboBox();
                }
            }

            // Category item edits are applied second and overwrite _result, so the return value
            // reports only the last manager that ran; with neither chart open it stays false.
            IChartView _opencategoryitemchart = GetOpenedChart(IChartView.ChartTypes.CategoryItems);
            if (_opencategoryitemchart != null)
            {
                var categoryitemmanager = new CategoryItemUnsavedDataManager(openChartsManager, suiteStatusBar, availableThreadsCurrentGrid);
                _result = categoryitemmanager.UpdateUnsavedDataInChart(_chartypeid);
            }

            return _result;
        }



        /// <summary>
        /// Maintains the Unsaved Data in the Brand Chart
        /// </summary>
        public override bool UpdateUnsavedDataInChart(int chartypeid)
        {
            // Returns false when the Brands chart or the destination chart is not open, true when
            // the Brands chart has no pending edits, and otherwise the value returned by the
            // Remove pass.
            bool _result = false;

            IChartView _openchart = GetOpenedChart(IChartView.ChartTypes.Brands);

            if (_openchart != null)
            {
                bool chartisdirty = IsChartDirty(_openchart);

                if (chartisdirty == true)
                {
                    // The source must be refreshed before the passes run, because Add, Change and
                    // Remove all read sourceDataTable.
                    this.SetSourceDataTable();

                    // The caller's chart type ID picks the destination chart, and that chart's
                    // brand table becomes targetDataTable for the three passes.
                    IChartView.ChartTypes _charttype = GetChartType(chartypeid);
                    IChartView _selectedchart = GetOpenedChart(_charttype);

                    if (_selectedchart != null)
                    {
                        targetDataTable = this.GetDataTable(_selectedchart, TABLENAME_BRAND);

                        //Process the changes
                        _result = this.Add();
                        // Each assignment overwrites _result, so only Remove's result is returned.
                        // Order matters: Add runs first so new rows exist before Change compares
                        // cells, and Change copies a changed deleted flag into the destination
                        // before Remove, whose remove helper leaves a destination row alone once
                        // its own flag is already true.
                        _result = this.Change();
                        _result = this.Remove();

                        //Reload InfoPanel
                        if (hasChanges == true)
                        {
                            // The destination's combo box is reloaded only when some pass has set
                            // hasChanges.
                            _selectedchart.currentInfoPanelView.ReloadComboBox();
                        }
                    }
                        
                    

                }
                else
                {
                    // A Brands chart with no pending edits counts as success, and no destination
                    // is touched.
                    _result = true;
                }
            }

            return _result;
        }



        /// <summary>
        /// Maintains the Unsaved Data in the availableThreadsCurrentGrid
        /// </summary>
        public override bool UpdateUnsavedDataInOpenCharts()
        {
            bool _result = false;

            // The same sourceDataTable is applied to three kinds of destination in turn: the
            // available-threads grid, the information panel's brand table, then each open chart of
            // the listed types. targetDataTable is reassigned before each UpdateUnsavedData call,
            // and _result keeps only the last call's value.
            this.SetSourceDataTable();
            targetDataTable = GetDataTable(availableThreadsCurrentGrid, TABLENAME_BRAND);
            _result = UpdateUnsavedData();

            // After the panel's brand table is updated, LoadComboBox is called on the panel so its
            // list can be rebuilt from that table.
            targetDataTable = availableThreadsCurrentInformationPanel.brandsDataTable;
            _result = UpdateUnsavedData();
            availableThreadsCurrentInformationPanel.LoadComboBox();

            if (openChartsManager != null)
            {
                foreach (IChartView _availablechart in openChartsManager.openedCharts)
                {
                    if (_availablechart != null)
                    {
                        // Only charts of these seven types receive brand edits; other open charts,
                        // including the Brands chart itself, are skipped.
                        if (_availablechart.currentChartType == IChartView.ChartTypes.Threads ||
                            _availablechart.currentChartType == IChartView.ChartTypes.ThreadSets ||
                            _availablechart.currentChartType == IChartView.ChartTypes.ThreadSetThreads ||
                            _availablechart.currentChartType == IChartView.ChartTypes.MatchingThread ||
                            _availablechart.currentChartType == IChartView.ChartTypes.Inventory ||
                            _availablechart.currentChartType == IChartView.ChartTypes.Favorites ||
                            _availablechart.currentChartType == IChartView.ChartTypes.DesignChart)
                        {
                            // Each matching chart's brand table becomes the destination in turn.
                            // For example, with an open Threads chart and an open Inventory chart,
                            // both tables are updated, but only the Threads chart's combo box is
                            // reloaded.
                            targetDataTable = this.GetDataTable(_availablechart, TABLENAME_BRAND);
                            _result = this.UpdateUnsavedData();

                            // Of these charts, only the Threads and ThreadSets charts show brand
                            // selection lists in their information panels, so only those are
                            // reloaded.
                            if (_availablechart.currentChartType == IChartView.ChartTypes.Threads ||
                                _availablechart.currentChartType == IChartView.ChartTypes.ThreadSets)
                            {
                                _availablechart.currentInfoPanelView.ReloadComboBox();
                            }

                        }
                        
                    }
                }
            }

            return _result;
        }



        /// <summary>
        /// Sets the source DataTable in the Brands Chart
        /// </summary>
        public override bool SetSourceDataTable()
        {
            // When the Brands chart is closed or has no grid, sourceDataTable is not cleared and
            // keeps whatever table an earlier call set, so later passes work on that table; true
            // is returned in every case.
            IChartView _brandschart = GetOpenedChart(IChartView.ChartTypes.Brands);

            if (_brandschart != null)
            {
                if (_brandschart.currentDatagridView != null)
                {
                    this.sourceDataTable = _brandschart.currentDatagridView.dataTable;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies every row that the Brands grid holds in the Added state into targetDataTable
        /// through add. Returns false when there is no source or no added rows, otherwise the last
        /// add result, which is always true.
        /// </summary>
        protected override bool Add()
        {
            bool _result = false;

            //*******Check if any records exist
            if(sourceDataTable != null)
            {
                Brands _br = new Brands();

                string _datatablefilter = "";
                // An empty filter and sort with DataViewRowState.Added select only rows inserted
                // since the table's changes were last accepted, in the table's own order.
                DataRow[] _foundbrands = sourceDataTable.Select(_datatablefilter, "", DataViewRowState.Added);

                if (_foundbrands != null)
                {
                    if (_foundbrands.Length > 0)
                    {
                        foreach (DataRow _foundrow in _foundbrands)
                        {
                            // Each cell goes through ToString before conversion, so a DBNull cell
                            // becomes an empty string, which Convert.ToInt32 rejects with a
                            // FormatException; the integer columns must therefore hold values.
                            int _brandid = Convert.ToInt32(_foundrow[_br.FIELD_BRANDID].ToString());
                            int _brandmanufacturerid = Convert.ToInt32(_foundrow[_br.FIELD_BRANDMANUFACTURERID].ToString());
                            string _brandname = _foundrow[_br.FIELD_BRANDNAME].ToString();
                            string _branddisplayname = _foundrow[_br.FIELD_BRANDDISPLAYNAME].ToString();
                            int _brandtypeid = Convert.ToInt32(_foundrow[_br.FIELD_BRANDTYPEID].ToString());
                            int _brandweightid = Convert.ToInt32(_foundrow[_br.FIELD_BRANDWEIGHTID].ToString());
                            int _brandspoolid = Convert.ToInt32(_foundrow[_br.FIELD_BRANDSPOOLID].ToString());
                            string _branddescription = _foundrow[_br.FIELD_BRANDDESCRIPTION].ToString();
                            bool _brandisincluded = commonConvertFunctions.ConvertStringToBoolean(_foundrow[_br.FIELD_BRANDISINCLUDED].ToString());
                            bool _brandisdeleted = commonConvertFunctions.ConvertStringToBoolean(_foundrow[_br.FIELD_BRANDISDELETED].ToString());
                            _result = this.add(_brandid, _brandmanufacturerid, _brandname, _branddisplayname, _brandtypeid, _brandweightid, _brandspoolid, _branddescription, _brandisincluded, _brandisdeleted);

                        }
                    }
                }

                _br = null;
            }

            return _result;
        }



        /// <summary>
        /// Appends one brand to targetDataTable unless a row with the same ID is already there,
        /// which keeps repeated runs from duplicating rows. For example, with added IDs 7 and 9 and
        /// a destination already holding 9, only 7 is appended. The result is true whether or not a
        /// row was written, so only hasChanges shows that something changed.
        /// </summary>
        private bool add(int brandID,
                         int brandManufacturerID,
                         string brandName,
                         string brandDisplayName,
                         int brandTypeID,
                         int brandWeightID,
                         int brandSpoolID,
                         string brandDescription,
                         bool brandIsIncluded,
                         bool brandIsDeleted)
        {

            bool _result = false;

            Brands _br = new Brands();

            // The ID is looked up in the source again, and nothing is written if that lookup finds
            // no row.
            DataRow _foundbrand = _br.Find(sourceDataTable, brandID);

            if (_foundbrand != null)
            {
                DataRow _existingfoundbrand = _br.Find(targetDataTable, brandID);
                if (_existingfoundbrand == null)
                {
                    // A destination without the brand ID column is left untouched, so a target
                    // table of another shape is skipped instead of raising a column error on
                    // assignment.
                    if (targetDataTable != null)
                    {
                        if (targetDataTable.Columns.Contains(_br.FIELD_BRANDID) == true)
                        {
                            DataRow _newbrand = targetDataTable.NewRow();
                            _newbrand[_br.FIELD_BRANDID] = brandID;
                            _newbrand[_br.FIELD_BRANDMANUFACTURERID] = brandManufacturerID;
                            _newbrand[_br.FIELD_BRANDNAME] = brandName;
                            _newbrand[_br.FIELD_BRANDDISPLAYNAME] = brandDisplayName;
                            _newbrand[_br.FIELD_BRANDTYPEID] = brandTypeID;
                            _newbrand[_br.FIELD_BRANDWEIGHTID] = brandWeightID;
                            _newbrand[_br.FIELD_BRANDSPOOLID] = brandSpoolID;
                            _newbrand[_br.FIELD_BRANDDESCRIPTION] = brandDescription;
                            _newbrand[_br.FIELD_BRANDISINCLUDED] = brandIsIncluded;
                            _newbrand[_br.FIELD_BRANDISDELETED] = brandIsDeleted;

                            // The new row enters the destination in the Added state, so the
                            // destination also lists it among its added rows until its changes are
                            // accepted.
                            targetDataTable.Rows.Add(_newbrand);
                            hasChanges = true;
                        }
                    }
                }
            }

            _result = true;
            _br = null;

            return _result;
        }

        /// <summary>
        /// Pushes the current values of source rows in the ModifiedCurrent state into the
        /// destination row with the same ID through change; the return value follows the same rule
        /// as Add.
        /// </summary>
        protected override bool Change()
        {
            bool _result = false;

            //*******Check if any records have been modified
            if (sourceDataTable != null)
            {
                Brands _br = new Brands();

                string _datatablefilter = "";
                // ModifiedCurrent yields the current, edited version of each modified row, so the
                // values copied are the ones now held in the source, not the originals.
                DataRow[] _foundbrands = sourceDataTable.Select(_datatablefilter, "", DataViewRowState.ModifiedCurrent);

                if (_foundbrands != null)
                {
                    if (_foundbrands.Length > 0)
                    {
                        foreach (DataRow _foundrow in _foundbrands)
                        {
                            int _brandid = Convert.ToInt32(_foundrow[_br.FIELD_BRANDID].ToString());
                            int _brandmanufacturerid = Convert.ToInt32(_foundrow[_br.FIELD_BRANDMANUFACTURERID].ToString());
                            string _brandname = _foundrow[_br.FIELD_BRANDNAME].ToString();
                            string _branddisplayname = _foundrow[_br.FIELD_BRANDDISPLAYNAME].ToString();
                            int _brandtypeid = Convert.ToInt32(_foundrow[_br.FIELD_BRANDTYPEID].ToString());
                            int _brandweightid = Convert.ToInt32(_foundrow[_br.FIELD_BRANDWEIGHTID].ToString());
                            int _brandspoolid = Convert.ToInt32(_foundrow[_br.FIELD_BRANDSPOOLID].ToString());
                            string _branddescription = _foundrow[_br.FIELD_BRANDDESCRIPTION].ToString();
                            bool _brandisincluded = commonConvertFunctions.ConvertStringToBoolean(_foundrow[_br.FIELD_BRANDISINCLUDED].ToString());
                            bool _brandisdeleted = commonConvertFunctions.ConvertStringToBoolean(_foundrow[_br.FIELD_BRANDISDELETED].ToString());
                            _result = this.change(_brandid, _brandmanufacturerid, _brandname, _branddisplayname, _brandtypeid, _brandweightid, _brandspoolid, _branddescription, _brandisincluded, _brandisdeleted);

                        }
                    }
                }

                _br = null;
            }

            return _result;
        }
        /// <summary>
        /// Compares the destination row with the incoming values field by field and writes only the
        /// cells that differ, so an identical row keeps its row state and hasChanges is left alone.
        /// For example, a destination name of Alpha and an incoming Beta, with all else equal,
        /// writes one cell and sets hasChanges. The brand ID is the lookup key and is never
        /// rewritten; a missing destination row is ignored and true is still returned.
        /// </summary>
        private bool change(int brandID,
                            int brandManufacturerID,
                            string brandName,
                            string brandDisplayName,
                            int brandTypeID,
                            int brandWeightID,
                            int brandSpoolID,
                            string brandDescription,
                            bool brandIsIncluded,
                            bool brandIsDeleted)
        {
            bool _result = false;

            Brands _br = new Brands();

            DataRow _foundbrand = _br.Find(targetDataTable, brandID);

            if (_foundbrand != null)
            {
                //*******Check which values have been changed and process them

                //*******BrandManufacturerID
                if (Convert.ToInt32(_foundbrand[_br.FIELD_BRANDMANUFACTURERID].ToString()) != brandManufacturerID)
                {
                    // Integer cells are compared as parsed numbers and text cells as strings, so a
                    // text cell holding DBNull compares as an empty string.
                    _foundbrand[_br.FIELD_BRANDMANUFACTURERID] = brandManufacturerID;
                    hasChanges = true;
                }

                //*******BrandName
                if (_foundbrand[_br.FIELD_BRANDNAME].ToString() != brandName)
                {
                    _foundbrand[_br.FIELD_BRANDNAME] = brandName;
                    hasChanges = true;
                }

                //*******BrandDisplayName
                if (_foundbrand[_br.FIELD_BRANDDISPLAYNAME].ToString() != brandDisplayName)
                {
                    _foundbrand[_br.FIELD_BRANDDISPLAYNAME] = brandDisplayName;
                    hasChanges = true;
                }

                //*******BrandTypeID
                if (Convert.ToInt32(_foundbrand[_br.FIELD_BRANDTYPEID].ToString()) != brandTypeID)
                {
                    _foundbrand[_br.FIELD_BRANDTYPEID] = brandTypeID;
                    hasChanges = true;
                }

                //*******BrandWeightID
                if (Convert.ToInt32(_foundbrand[_br.FIELD_BRANDWEIGHTID].ToString()) != brandWeightID)
                {
                    _foundbrand[_br.FIELD_BRANDWEIGHTID] = brandWeightID;
                    hasChanges = true;
                }

                //*******BrandSpoolID
                if (Convert.ToInt32(_foundbrand[_br.FIELD_BRANDSPOOLID].ToString()) != brandSpoolID)
                {
                    _foundbrand[_br.FIELD_BRANDSPOOLID] = brandSpoolID;
                    hasChanges = true;
                }

                //*******BrandDescription
                if (_foundbrand[_br.FIELD_BRANDDESCRIPTION].ToString() != brandDescription)
                {
                    _foundbrand[_br.FIELD_BRANDDESCRIPTION] = brandDescription;
                    hasChanges = true;
                }

                //*******brandIsIncluded
                if (commonConvertFunctions.ConvertStringToBoolean(_foundbrand[_br.FIELD_BRANDISINCLUDED].ToString()) != brandIsIncluded)
                {
                    // Flag cells are compared after ConvertStringToBoolean, so two stored values
                    // that convert to the same boolean count as equal and nothing is written.
                    _foundbrand[_br.FIELD_BRANDISINCLUDED] = brandIsIncluded;
                    hasChanges = true;
                }

                //*******brandIsDeleted
                if (commonConvertFunctions.ConvertStringToBoolean(_foundbrand[_br.FIELD_BRANDISDELETED].ToString()) != brandIsDeleted)
                {
                    // Copying a true deleted flag here means the later remove helper finds the
                    // destination flag already true and does not remove that row.
                    _foundbrand[_br.FIELD_BRANDISDELETED] = brandIsDeleted;
                    hasChanges = true;
                }
            }

            _result = true;
            _br = null;

            return _result;
        }

        /// <summary>
        /// Collects every source row whose deleted flag converts to true and passes its ID to
        /// remove. When the source has no deleted-flag column, nothing is selected and false is
        /// returned.
        /// </summary>
        protected override bool Remove()
        {
            bool _result = false;

            //*******Check if any records have been removed
            if (sourceDataTable != null)
            {
                Brands _br = new Brands();

                DataRow[] _foundbrands = null;

                if(sourceDataTable.Columns.Contains(_br.FIELD_BRANDISDELETED) == true)
                {
                    // Concatenating the boolean gives the text True, so the expression reads
                    // Convert(column, 'System.Boolean') = True. Without a row-state argument,
                    // Select searches current rows, so rows flagged before the last accepted
                    // change are visited again on every run.
                    string _datatablefilter = "Convert(" + _br.FIELD_BRANDISDELETED + ", 'System.Boolean') = " + true;
                    _foundbrands = sourceDataTable.Select(_datatablefilter, "");
                }

                if (_foundbrands != null)
                {
                    if (_foundbrands.Length > 0)
                    {
                        foreach (DataRow _foundrow in _foundbrands)
                        {
                            int _brandid = Convert.ToInt32(_foundrow[_br.FIELD_BRANDID].ToString());
                            _result = this.remove(_brandid);
                        }
                    }
                }

                _br = null;
            }

            return _result;
        }
        /// <summary>
        /// Drops a destination row only while its own deleted flag is false, so a row already
        /// marked deleted there is kept and a second run finds nothing to do. For example, with
        /// source row 4 flagged true and destination row 4 flagged false, Remove is called for 4
        /// and hasChanges is set. Returns true in every case.
        /// </summary>
        private bool remove(int brandid)
        {
            bool _result = false;

            Brands _br = new Brands();

            DataRow _foundbrand = _br.Find(targetDataTable, brandid);
            if (_foundbrand != null)
            {
                bool branddeleted = commonConvertFunctions.ConvertStringToBoolean(_foundbrand[_br.FIELD_BRANDISDELETED].ToString());
                if (branddeleted == false)
                {
                    _br.Remove(targetDataTable, brandid);
                    hasChanges = true;
                }
            }

            _result = true;
            _br = null;

            return _result;
        }
    }



    /// <summary>
    /// Category unsaved data manager
    /// </summary>
    public class CategoryUnsavedDataManager : IUnsavedDataManager
    {
        //****
        //Variables
        //****



        //*******Private Variables

        /// <summary>
        /// Modulename
        /// </summary>
        const string MODULENAME = "CategoryUnsavedDataManager.cs";



        //****
        //Functions
        //****



        public CategoryUnsavedDataManager(OpenChartsManager openchartsmanager,
                                          SuiteStatusBar suitestatusbar,
                                          IDatagridView availablethreadscurrentgrid)
        {
            // This manager takes no information panel, and its open-charts pass updates only grids
            // and CategoryItems charts.
            this.openChartsManager = openchartsmanager;
            this.suiteStatusBar = suitestatusbar;
            this.availableThreadsCurrentGrid = availablethreadscurrentgrid;
        }



        /// <summary>
        /// Maintains the Unsaved Data in the Category Chart
        /// </summary>
        public override bool UpdateUnsavedDataInChart(int chartypeid)
        {
            // Returns false when the Categories chart or the destination chart is not open, true
            // when the Categories chart has no pending edits, and otherwise the value returned by
            // Remove.
            bool _result = false;

            IChartView _openchart = GetOpenedChart(IChartView.ChartTypes.Categories);

            if (_openchart != null)
            {
                bool chartisdirty = IsChartDirty(_openchart);

                if (chartisdirty == true)
                {
                    this.SetSourceDataTable();

                    IChartView.ChartTypes _charttype = GetChartType(chartypeid);
                    IChartView _selectedchart = GetOpenedChart(_charttype);

                    if (_selectedchart != null)
                    {
                        // The destination chart's category table receives the three passes in the
                        // same order, and with the same deleted-flag interplay between Change and
                        // Remove, as in the brand manager.
                        targetDataTable = this.GetDataTable(_selectedchart, TABLENAME_CATEGORY);

                        //Process the changes
                        _result = this.Add();
                        _result = this.Change();
                        _result = this.Remove();

                        //Reload InfoPanel
                        if(_selectedchart.currentInfoPanelView != null)
                        {
                            // The combo box is reloaded whenever the destination has an
                            // information panel, whether or not hasChanges was set.
                            _selectedchart.currentInfoPanelView.ReloadComboBox();
                        }
                    }
                }
                else
                {
                    _result = true;
                }
            }

            return _result;
        }



        /// <summary>
        /// Maintains the Unsaved Data in the availableThreadsCurrentGrid
        /// </summary>
        public override bool UpdateUnsavedDataInOpenCharts()
        {
            bool _result = false;

            // Only the available-threads grid and each open CategoryItems chart receive category
            // edits; targetDataTable is reassigned before each UpdateUnsavedData call, and _result
            // keeps the last value.
            this.SetSourceDataTable();
            targetDataTable = GetDataTable(availableThreadsCurrentGrid, TABLENAME_CATEGORY);
            _result = UpdateUnsavedData();

            if (openChartsManager != null)
            {
                foreach (IChartView _availablechart in openChartsManager.openedCharts)
                {
                    if (_availablechart != null)
                    {
                        if (_availablechart.currentChartType == IChartView.ChartTypes.CategoryItems)
                        {
                            targetDataTable = this.GetDataTable(_availablechart, TABLENAME_CATEGORY);
                            _result = this.UpdateUnsavedData();
                        }
                    }
                }
            }

            return _result;
        }



        /// <summary>
        /// Sets the source DataTable in the Category Chart
        /// </summary>
        public override bool SetSourceDataTable()
        {
            // As with brands, a closed Categories chart leaves sourceDataTable as it was, and true
            // is returned.
            IChartView _categorychart = GetOpenedChart(IChartView.ChartTypes.Categories);

            if (_categorychart != null)
            {
                if (_categorychart.currentDatagridView != null)
                {
                    this.sourceDataTable = _categorychart.currentDatagridView.dataTable;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies category rows in the Added state into the destination. The deleted flag here is
        /// converted by a locally created CommonConvertFunctions instead of the
        /// commonConvertFunctions member used by the other passes.
        /// </summary>
        protected override bool Add()
        {
            bool _result = false;

            //*******Check if any records exist
            if (sourceDataTable != null)
            {
                Categories _cat = new Categories();
                QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions commoncfunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonConvertFunctions();

                string _datatablefilter = "";
                DataRow[] _foundcategories = sourceDataTable.Select(_datatablefilter, "", DataViewRowState.Added);

                if (_foundcategories != null)
                {
                    if(_foundcategories.Length > 0)
                    {
                        foreach (DataRow _foundrow in _foundcategories)
                        {
                            // A DBNull ID or parent ID becomes an empty string and makes
                            // Convert.ToInt32 throw, so both columns must hold numbers.
                            int _categoryid = Convert.ToInt32(_foundrow[_cat.FIELD_CATEGORYID].ToString());
                            string _categoryname = _foundrow[_cat.FIELD_CATEGORYNAME].ToString();
                            string _categorydescription = _foundrow[_cat.FIELD_CATEGORYDESCRIPTION].ToString();
                            int _categoryparentid = Convert.ToInt32(_foundrow[_cat.FIELD_CATEGORYPARENTID].ToString());
                            bool _categoryisdeleted = commoncfunctions.ConvertStringToBoolean(_foundrow[_cat.FIELD_CATEGORYISDELETED].ToString());
                            _result = this.add(_categoryid, _categoryname, _categorydescription, _categoryparentid, _categoryisdeleted);
                        }
                    }
                }

                _cat = null;
            }

            return _result;
        }



        /// <summary>
        /// Appends the category unless its ID already exists in the destination, skips destinations
        /// that lack the category ID column, and returns true either way.
        /// </summary>
        private bool add(int categoryID,
                         string categoryName,
                         string categoryDescription,
                         int categoryParentID,
                         bool categoryIsDeleted)
        {

            bool _result = false;

            Categories _cat = new Categories();

            DataRow _foundcat = _cat.Find(sourceDataTable, categoryID);

            if (_foundcat != null)
            {
                DataRow _existingfoundcat = _cat.Find(targetDataTable, categoryID);
                if (_existingfoundcat == null)
                {
                    if (targetDataTable != null)
                    {
                        if (targetDataTable.Columns.Contains(_cat.FIELD_CATEGORYID) == true)
                        {
                            DataRow _newcat = targetDataTable.NewRow();
                            _newcat[_cat.FIELD_CATEGORYID] = categoryID;
                            _newcat[_cat.FIELD_CATEGORYNAME] = categoryName;
                            _newcat[_cat.FIELD_CATEGORYDESCRIPTION] = categoryDescription;
                            _newcat[_cat.FIELD_CATEGORYPARENTID] = categoryParentID;
                            _newcat[_cat.FIELD_CATEGORYISDELETED] = categoryIsDeleted;

                            targetDataTable.Rows.Add(_newcat);
                            hasChanges = true;
                        }
                    }
                }
            }

            _result = true;
            _cat = null;

            return _result;
        }

        protected override bool Change()
        {
            bool _result = false;

            //*******Check if any records have been modified
            if (sourceDataTable != null)
            {
                Categories _cat = new Categories();

                string _datatablefilter = "";
                DataRow[] _foundcategories = sourceDataTable.Select(_datatablefilter, "", DataViewRowState.ModifiedCurrent);

                if (_foundcategories != null)
                {
                    if (_foundcategories.Length > 0)
                    {
                        foreach (DataRow _foundrow in _foundcategories)
                        {
                            int _categoryid = Convert.ToInt32(_foundrow[_cat.FIELD_CATEGORYID].ToString());
                            string _categoryname = _foundrow[_cat.FIELD_CATEGORYNAME].ToString();
                            string _categorydescription = _foundrow[_cat.FIELD_CATEGORYDESCRIPTION].ToString();
                            int _categoryparentid = Convert.ToInt32(_foundrow[_cat.FIELD_CATEGORYPARENTID].ToString());
                            bool _categoryisdeleted = commonConvertFunctions.ConvertStringToBoolean(_foundrow[_cat.FIELD_CATEGORYISDELETED].ToString());
                            _result = this.change(_categoryid, _categoryname, _categorydescription, _categoryparentid, _categoryisdeleted);

                        }
                    }
                }

                _cat = null;
            }

            return _result;
        }
        /// <summary>
        /// Writes only the name, description, parent ID and deleted-flag cells that differ from the
        /// destination row, each write setting hasChanges; a missing destination row is ignored.
        /// </summary>
        private bool change(int categoryID,
                            string categoryName,
                            string categoryDescription,
                            int categoryParentID,
                            bool categoryIsDeleted)
        {
            bool _result = false;

            Categories _cat = new Categories();

            DataRow _foundcat = _cat.Find(targetDataTable, categoryID);

            if (_foundcat != null)
            {
                //*******Check which values have been changed and process them

                //*******CategoryName
                if (_foundcat[_cat.FIELD_CATEGORYNAME].ToString() != categoryName)
                {
                    _foundcat[_cat.FIELD_CATEGORYNAME] = categoryName;
                    hasChanges = true;
                }

                //*******CategoryDescription
                if (_foundcat[_cat.FIELD_CATEGORYDESCRIPTION].ToString() != categoryDescription)
                {
                    _foundcat[_cat.FIELD_CATEGORYDESCRIPTION] = categoryDescription;
                    hasChanges = true;
                }

                //*******CategoryParentID
                if (Convert.ToInt32(_foundcat[_cat.FIELD_CATEGORYPARENTID].ToString()) != categoryParentID)
                {
                    _foundcat[_cat.FIELD_CATEGORYPARENTID] = categoryParentID;
                    hasChanges = true;
                }

                //*******CategoryIsDeleted
                if (commonConvertFunctions.ConvertStringToBoolean(_foundcat[_cat.FIELD_CATEGORYISDELETED].ToString()) != categoryIsDeleted)
                {
                    _foundcat[_cat.FIELD_CATEGORYISDELETED] = categoryIsDeleted;
                    hasChanges = true;
                }
            }

            _result = true;
            _cat = null;

            return _result;
        }

        protected override bool Remove()
        {
            bool _result = false;

            //*******Check if any records have been removed
            if (sourceDataTable != null)
            {
                Categories _cat = new Categories();

                DataRow[] _foundcatgories = null;

                if (sourceDataTable.Columns.Contains(_cat.FIELD_CATEGORYISDELETED) == true)
                {
                    // Uses the same filter shape as for brands: rows whose category deleted flag
                    // converts to True, taken from current rows only; a source without that column
                    // yields false.
                    string _datatablefilter = "Convert(" + _cat.FIELD_CATEGORYISDELETED + ", 'System.Boolean') = " + true;
                    _foundcatgories = sourceDataTable.Select(_datatablefilter, "");
                }

                if (_foundcatgories != null)
                {
                    if (_foundcatgories.Length > 0)
                    {
                        foreach (DataRow _foundrow in _foundcatgories)
                        {
                            int _categoryid = Convert.ToInt32(_foundrow[_cat.FIELD_CATEGORYID].ToString());
                            _result = this.remove(_categoryid);
                        }
                    }
                }

                _cat = null;
            }

            return _result;
        }
        /// <summary>
        /// Removes the destination category only when its own deleted flag is false, so a flag
        /// already copied by change keeps the row in place; returns true in every case.
        /// </summary>
        private bool remove(int categoryID)
        {
            bool _result = false;

            Categories _cat = new Categories();

            DataRow _foundcat = _cat.Find(targetDataTable, categoryID);
            if (_foundcat != null)
            {
                bool categorydeleted = commonConvertFunctions.ConvertStringToBoolean(_foundcat[_cat.FIELD_CATEGORYISDELETED].ToString());
                if (categorydeleted == false)
                {
                    _cat.Remove(targetDataTable, categoryID);
                    hasChanges = true;
                }
            }

            _result = true;
            _cat = null;

            return _result;
        }
    }
}
