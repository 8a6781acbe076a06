/*
 * Keeps a project's inventory entries in a DataTable and passes each add, change and removal to
 * the MyInventoryProjects DAO. InitializeDataTable loads the table only once. Add, Edit and the
 * two-argument Delete replace it with the caller's table, so later calls work on whichever table
 * was handed in last. Add and Edit write the table to the store through Save right after the DAO
 * call, and Add then copies the last row's ID into CurrentID. Delete does not save, so a removal
 * reaches the store only with a later Save.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.LinksController
{
/// <summary>
/// Controller for links between a project and the inventory; unlike the wish list controller, Edit
/// saves straight away.
/// </summary>
public class MyInventoryProjectLinksController : ILinksController
    {
    private const string MODULENAME = "MyInventoryProjectLinksController.cs";
    //-- Construction
    public MyInventoryProjectLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
        charDelimiter = delimiter.ToCharArray();
        suiteStatusBar = suitestatusbar;
        currentModule = currentmodule;
        // currentmodule must not be null, since its module ID is read at once and kept, so later
        // calls do not go back to the module for it.
        currentModuleID = currentmodule.currentModuleID;
        }
    //-- Properties
    public string CurrentAssociationName
        {
        get
            {
            string currentAssociationName = "";
            CommonFormatFunctions commonFormatFunctions;

            // Returns an empty string when no link panel is set; otherwise it returns the panel's
            // text as FormatStringForDisplay gives it.
            if (CurrentLinkPanel != null)
                {
                commonFormatFunctions = new CommonFormatFunctions();
                if (CurrentLinkPanel != null)
                    {
                    currentAssociationName = commonFormatFunctions.FormatStringForDisplay(CurrentLinkPanel.Text);
                    }
                commonFormatFunctions = null;
                }
            return currentAssociationName;
            }
        }
    //-- Methods
    public override void InitializeVariables()
        {
        programDirectory = GetProgramDirectory();
        // Names the key column of an inventory entry for the base class.
        COLUMNNAME_ID = "MYINVENTORYPROJECTID";
        }
    public override void InitializeDataTable()
        {
        // Reads from the store only while no table is held; once Add, Edit or Delete has set one,
        // that table is kept and not read again.
        if (currentDataTable == null)
            {
            MyInventoryProjects myInventoryProjects = new MyInventoryProjects();
            currentDataTable = myInventoryProjects.Load();
            myInventoryProjects = null;
            }
        }
    public override bool Save(DataTable datatable)
        {
        bool save = false;
        MyInventoryProjects myInventoryProjects = new MyInventoryProjects();

        // Writes currentDataTable through the DAO and returns the DAO's result.
        save = myInventoryProjects.Save(currentDataTable);
        myInventoryProjects = null;
        return save;
        }
    public override bool Add(DataTable dataTable, int projectID, decimal amount, int projectSizeid, int ratingid, string description)
        {
        bool add = false;
        DataRow dataRow;
        MyInventoryProjects myInventoryProjects = new MyInventoryProjects();

        currentDataTable = dataTable;
        add = myInventoryProjects.Add(currentDataTable,
                                        projectID,
                                        amount,
                                        projectSizeid,
                                        ratingid,
                                        CurrentParentID,
                                        description);
        // The result of this save is dropped, so add reports only whether the DAO's Add worked.
        Save(currentDataTable);

        if (currentDataTable != null)
            {
            if (currentDataTable.Rows.Count > 0)
                {
                // The table's last row is taken as the new entry and read after the save. If its
                // ID is "42", CurrentID becomes 42. An ID that isNumber rejects leaves CurrentID
                // as it was.
                dataRow = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
                if (dataRow != null)
                    {
                    if (isNumber(dataRow[myInventoryProjects.FIELD_MYINVENTORYPROJECTID].ToString()))
                        {
                        CurrentID = Convert.ToInt32(dataRow[myInventoryProjects.FIELD_MYINVENTORYPROJECTID].ToString());
                        }
                    }
                }
            }
        myInventoryProjects = null;
        return add;
        }
    public override bool Edit(DataTable dataTable, int id, int projectID, decimal amount, int projectSizeid, int ratingid, string description)
        {
        bool edit = false;
        MyInventoryProjects myInventoryProjects = new MyInventoryProjects();

        currentDataTable = dataTable;
        edit = myInventoryProjects.Change(currentDataTable,
                                            id,
                                            projectID,
                                            amount,
                                            projectSizeid,
                                            ratingid,
                                            CurrentParentID,
                                            description);
        // As in Add, this save's result does not change what Edit returns.
        Save(currentDataTable);
        myInventoryProjects = null;
        return edit;
        }
    public override bool Delete(DataTable dataTable, int myInventoryProjectID)
        {
        bool delete = false;

        // Makes the caller's table the held one before delegating, so the removal acts on that
        // table.
        currentDataTable = dataTable;
        delete = Delete(myInventoryProjectID);
        return delete;
        }
    public override bool Delete(int myInventoryProjectID)
        {
        bool delete = false;
        MyInventoryProjects myInventoryProjects = new MyInventoryProjects();

        // Removes the entry from the held table only; nothing is saved here.
        delete = myInventoryProjects.Remove(currentDataTable, myInventoryProjectID);
        myInventoryProjects = null;
        return delete;
        }
    public override string GetDeleteMessage(string linkName)
        {
        // For linkName "Shelf" this gives "Are you sure you want to delete the Shelf project?".
        string message = "Are you sure you want to delete the " + linkName + " project?";
        return message;
        }
    }
}
