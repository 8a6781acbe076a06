/*
 * Supports a module selector form by counting the included and active modules in a supplied module
 * table, resolving module names, finding menu items by text, switching the current module's menus
 * on or off, and hiding or showing controls on an MDI parent by name. The module table, MDI parent
 * and current module come from the constructors or the public fields, and each method falls back
 * to a default result when the one it needs is null. HideControl returns the width it removed so
 * that a caller can hand it back to ShowControl.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;

namespace QuanoLix.easySuite.Controllers.ModuleSelecterController
{
	/// <summary>
	/// A Helper Class for the <c>ModuleSelecterForm</c>.
	/// </summary>
	public class ModuleSelecterFormController
	{
		private const string MODULENAME = "ModuleSelecterFormController.cs";
		public int spacer = 14;
		public int currentModuleID = 0;
		public string modeName = "";
		public Form mdiParent;
		public easyModule currentModule;
		public DataTable modulesDataTable;
		public int panelOptionsWidth = 0;
		public int panelAssociationsWidth = 0;

		public int CurrentModuleID
		{
			get
			{
				return currentModuleID;
			}
			set
			{
				currentModuleID = value;
			}
		}

		public string ModeName
		{
			get
			{
				// Computed on first read and cached; an empty string, including one assigned
				// through the setter, makes the next read recompute it. The checks run in order
				// and a later match overwrites an earlier one, so Pro beats Standard, which beats
				// Special. For example, a row with both activation keys set gives "Pro ". No row
				// gives "Trial ". Every result ends with a space.
				if (modeName == "")
				{
					modeName = "Trial ";
					Licenses licenses = new Licenses();
					DataRow foundRow = licenses.Find(currentModuleID);
					if (foundRow != null)
					{
						if (foundRow[licenses.FIELD_LICENSESPECIALEDITIONNAME].ToString() != "")
						{
							modeName = foundRow[licenses.FIELD_LICENSESPECIALEDITIONNAME].ToString() + " Special ";
						}

						if (foundRow[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() != "")
						{
							modeName = "Standard ";
						}

						if (foundRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() != "")
						{
							modeName = "Pro ";
						}
					}
					licenses = null;
					foundRow = null;
				}
				return modeName;
			}
			set
			{
				modeName = value;
			}
		}

		public ModuleSelecterFormController()
		{
		}

		public ModuleSelecterFormController(int currentmoduleid)
		{
			this.currentModuleID = currentmoduleid;
		}

		public ModuleSelecterFormController(int currentmoduleid, easyModule currentmodule)
		{
			this.currentModuleID = currentmoduleid;
			this.currentModule = currentmodule;
		}

		public ModuleSelecterFormController(int currentmoduleid, easyModule currentmodule, Form mdiparent, DataTable modulesdatatable)
		{
			this.currentModuleID = currentmoduleid;
			this.currentModule = currentmodule;
			this.mdiParent = mdiparent;
			this.modulesDataTable = modulesdatatable;
		}

		public ModuleSelecterFormController(Form mdiparent)
		{
			this.mdiParent = mdiparent;
		}
		/// <summary>
		/// Counts rows whose included and active fields both convert to true. A null table gives 0.
		/// Convert.ToBoolean on a string throws if a field is neither "True" nor "False", ignoring
		/// case.
		/// </summary>
		public int GetNumberOfModules()
		{
			int result = 0;
			Modules modules = new Modules();
			if (modulesDataTable != null)
			{
				foreach(DataRow row in modulesDataTable.Rows)
				{
					if (Convert.ToBoolean(row[modules.FIELD_MODULEISINCLUDED].ToString()))
					{
						if (Convert.ToBoolean(row[modules.FIELD_MODULEISACTIVE].ToString()))
						{
							result ++;
						}
					}
				}
			}
			modules = null;
			return result;
		}
		/// <summary>
		/// Counts included and active rows as GetNumberOfModules does, and also converts each
		/// module ID to an integer. A null table gives 0.
		/// </summary>
		public int GetNumberOfModulesWithSeparators()
		{
			int result = 0;
			Modules modules = new Modules();
			if (modulesDataTable != null)
			foreach(DataRow row in modulesDataTable.Rows)
			{
				if (Convert.ToInt32(row[modules.FIELD_MODULEID].ToString()) == Convert.ToInt32(row[modules.FIELD_MODULEID].ToString()))
				{
					if (Convert.ToBoolean(row[modules.FIELD_MODULEISINCLUDED].ToString()))
					{
						if (Convert.ToBoolean(row[modules.FIELD_MODULEISACTIVE].ToString()))
						{
							result ++;
						}
					}
				}
			}
			result ++;
			modules = null;
			return result - 1;
		}
		/// <summary>
		/// Finds the row by name, reads its ID, then looks the row up again by that ID and returns
		/// its name field. If either lookup finds nothing, the argument is returned unchanged.
		/// </summary>
		public string GetModuleName(string moduleName)
		{
			Modules modules = new Modules();
			DataRow foundRow = modules.Find(modulesDataTable, moduleName);
			if (foundRow != null)
			{
				int moduleID = Convert.ToInt32(foundRow[modules.FIELD_MODULEID].ToString());
				DataRow foundRow2 = modules.Find(modulesDataTable, moduleID);
				if (foundRow2 != null)
				{
					moduleName = foundRow2[modules.FIELD_MODULENAME].ToString();
				}
			}
			modules = null;
			return moduleName;
		}
		/// <summary>
		/// Searches only the top-level items and returns the first one whose Text matches exactly
		/// and case-sensitively, or null if none does.
		/// </summary>
		public MenuItem GetMainMenuItem(MainMenu mainMenu, string menuItemName)
		{
			MenuItem result = null;
			foreach(MenuItem menuItem in mainMenu.MenuItems)
			{
				if (menuItem.Text == menuItemName)
				{
					result = menuItem;
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Like GetMainMenuItem, but searches only the direct children of the given item, not
		/// deeper submenus.
		/// </summary>
		public MenuItem GetMenuItem(MenuItem mainMenuItem, string menuItemName)
		{
			MenuItem result = null;
			foreach(MenuItem menuItem in mainMenuItem.MenuItems)
			{
				if (menuItem.Text == menuItemName)
				{
					result = menuItem;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Applies defaultValue to every flag of each menu utility the current module has, skipping
		/// utilities that are null. The help menu is always fully enabled, whatever the argument.
		/// </summary>
		public void EnableMenuItems(bool defaultValue)
		{
			if (currentModule != null)
			{
				if (currentModule.fileMenuUtility != null)
				{
					currentModule.fileMenuUtility.EnableMenuItems(defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue);
				}
				if (currentModule.editMenuUtility != null)
				{
					currentModule.editMenuUtility.EnableMenuItems(defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue);
				}
				if (currentModule.viewMenuUtility != null)
				{
					currentModule.viewMenuUtility.EnableMenuItems(defaultValue);
				}
				if (currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.EnableMenuItems(defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue);
				}
				if (currentModule.windowMenuUtility != null)
				{
					currentModule.windowMenuUtility.EnableMenuItems(defaultValue, defaultValue, defaultValue, defaultValue, defaultValue);
				}
				if (currentModule.helpMenuUtility != null)
				{
					currentModule.helpMenuUtility.EnableMenuItems(true, true, true, true, true, true, true, true);
				}
			}
		}
		/// <summary>
		/// Collapses the width to 0 as well as hiding the control, and returns the old width so
		/// ShowControl can restore it. If there is no parent or no matching control, it returns 0.
		/// </summary>
		public int HideControl(string controlName)
		{
			int controlWidth = 0;
			int controlIndex = GetControlIndex(controlName);
			if (mdiParent != null)
			{
				// The index is looked up again on every call, so the bounds check guards against
				// the name not being found, which gives -1.
				if (controlIndex >= 0 && mdiParent.Controls.Count > controlIndex)
				{
					if (mdiParent.Controls[controlIndex] != null)
					{
						controlWidth = mdiParent.Controls[controlIndex].Width;
						mdiParent.Controls[controlIndex].Width = 0;
						mdiParent.Controls[controlIndex].Visible = false;
					}
				}
			}
			return controlWidth;
		}

		/// <summary>
		/// Returns true only when a matching control was found and resized.
		/// </summary>
		public bool ShowControl(string controlName, int controlWidth)
		{
			bool result = false;
			int controlIndex = GetControlIndex(controlName);
			if (mdiParent != null)
			{
				if (controlIndex >= 0 && mdiParent.Controls.Count > controlIndex)
				{
					if (mdiParent.Controls[controlIndex] != null)
					{
						mdiParent.Controls[controlIndex].Width = controlWidth;
						mdiParent.Controls[controlIndex].Visible = true;
						result = true;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Compares Name against the parent's direct children only, not nested controls, and
		/// returns the index of the first match, or -1 if none matches or there is no parent.
		/// </summary>
		public int GetControlIndex(string controlName)
		{
			int result = -1;
			if (mdiParent != null)
			{
				for (int i=0; i < mdiParent.Controls.Count; i++)
				{
					Control control = mdiParent.Controls[i];
					if (control.Name == controlName)
					{
						result = i;
						break;
					}
				}
			}
			return result;
		}
	}
}
