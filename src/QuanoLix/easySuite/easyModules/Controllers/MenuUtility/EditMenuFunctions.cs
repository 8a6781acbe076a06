/*
 * Carries out Cut, Copy and Paste for the focused text box of the active MDI child window, and
 * shows, hides, enables or disables the Edit menu items and their toolbar buttons. Each edit
 * handler acts only when its menu item is enabled and visible. It then finds the focused text box
 * by searching the active child's control tree, performs the clipboard operation, turns Paste on
 * through setPasteEnabled, and clears the located-control fields so the next command searches
 * again. The enable helpers read the current Enabled state of the other menu items and pass it
 * back through enableMenuEdit, which changes one flag while re-applying the rest. Each public
 * method wraps its body in a try block that logs and swallows exceptions.
 */
using System;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.easyModules.Controllers.MenuUtility
{
	public class EditMenuFunctions
	{
		/// <summary>
		/// Passed to every LogError call so the log shows which module caught the error.
		/// </summary>
		private const string MODULENAME = "EditMenuFunctions.cs";
		private ErrorLogger errorLogger = new ErrorLogger();
		/// <summary>
		/// Holds the menu items, toolbar buttons and MDI parent that the Edit handlers work on.
		/// When it is null, as after the parameterless constructor, the handlers and the display
		/// and enable methods do nothing.
		/// </summary>
		private IEditMenu editMenu = null;
		private IToolsMenu toolsMenu = null;
		/// <summary>
		/// Scratch slot shared by setCurrentControl, getCurrentTextBox and getTextBox. The
		/// recursive search writes candidates here, the edit handlers read the final result, and
		/// clearCurrentControls resets it.
		/// </summary>
		private TextBox currentControl_TextBox = null;
		private DataGridTextBox currentControl_DataGridTextBox = null;
		private Control currentControl_Unknown = null;
		/// <summary>
		/// Resolved at runtime by getType. Text box detection compares each control's exact runtime
		/// type against this value, so if resolution fails and it stays null, no control matches
		/// and the edit handlers find nothing to act on.
		/// </summary>
		private Type typeTextBox = null;
		private Type typeLabel = null;
		
		#region Constructors
		
		/// <summary>
		/// On a new instance typeTextBox is still null, so the lookup always runs here. No menus
		/// are supplied, so editMenu stays null.
		/// </summary>
		public EditMenuFunctions()
		{
			if (typeTextBox == null) 
			{
				typeTextBox = getType("System.Windows.Forms.TextBox");
				typeLabel = getType("System.Windows.Forms.Label");
			}
		}

		/// <summary>
		/// Resolves the control types and then stores the menu interfaces. Either argument may be
		/// null, because each method that uses editMenu checks it first.
		/// </summary>
		public EditMenuFunctions(IEditMenu editmenu, IToolsMenu toolsmenu)
		{			
			if (typeTextBox == null) 
			{
				typeTextBox = getType("System.Windows.Forms.TextBox");
				typeLabel = getType("System.Windows.Forms.Label");
			}

			editMenu = editmenu;
			toolsMenu = toolsmenu;
		}

		/// <summary>
		/// Retries the type lookup only when an earlier attempt left typeTextBox null; otherwise it
		/// changes nothing.
		/// </summary>
		public void Initialize()
		{
			try
			{
				if (typeTextBox == null) 
				{
					typeTextBox = getType("System.Windows.Forms.TextBox");
					typeLabel = getType("System.Windows.Forms.Label");
				}
			}			
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "Initialize()", ex.Message, ex.StackTrace, ex);
			}
		}
		#endregion 

		#region Edit Menu
		/// <summary>
		/// Runs only when the Cut item exists and is both enabled and visible, so a call routed
		/// here while the item is hidden or greyed out has no effect. The focused text box is
		/// looked up fresh on each call.
		/// </summary>
		public void Cut(object sender, System.EventArgs e)
		{
			try
			{				
				if (editMenu != null)
				{
					if (editMenu.menuItemEditCut != null)
					{
						if (editMenu.menuItemEditCut.Enabled && editMenu.menuItemEditCut.Visible)
						{
							setCurrentControl();

							if (currentControl_TextBox != null)
							{
								// Cut is skipped when nothing is selected, so Paste is turned on
								// only after a cut that moved text.
								if (currentControl_TextBox.SelectedText != "")
								{
									currentControl_TextBox.Cut();									
									// Turns on the Paste menu item and, through enableMenuEdit,
									// the Paste toolbar button unless that button is hidden.
									setPasteEnabled(true);
								}	
							}
							else
							{
								if (currentControl_DataGridTextBox != null)
								{
									currentControl_DataGridTextBox.Cut();									
									setPasteEnabled(true);
								}		
							}

							// Drops the located control so a later command cannot act on a box
							// that has since lost focus or been closed.
							clearCurrentControls();
						}
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "Cut()", ex.Message, ex.StackTrace, ex);
			}
		}
		
		/// <summary>
		/// Uses the same gate and lookup as Cut. The selection is tested through SelectionLength,
		/// and Paste is enabled after each copy of a non-empty selection.
		/// </summary>
		public void Copy(object sender, System.EventArgs e)
		{
			try
			{
				if (editMenu != null)
				{	
					if (editMenu.menuItemEditCopy != null)
					{
						if (editMenu.menuItemEditCopy.Enabled && editMenu.menuItemEditCopy.Visible)
						{
							setCurrentControl();

							if (currentControl_TextBox != null)
							{
								if (currentControl_TextBox.SelectionLength > 0)
								{
									currentControl_TextBox.Copy();									
									setPasteEnabled(true);
								}
							}
							else if (currentControl_DataGridTextBox != null)
							{
								if (currentControl_DataGridTextBox.SelectionLength > 0)
								{
									currentControl_DataGridTextBox.Copy();	
									setPasteEnabled(true);
								}
							}

							clearCurrentControls();
						}
					}
				}
			}			
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "Copy()", ex.Message, ex.StackTrace, ex);
			}
		}
		
		/// <summary>
		/// Unlike Cut and Copy, Paste changes no menu state. It pastes only when the clipboard
		/// holds data in text format, so other clipboard content leaves the box unchanged.
		/// </summary>
		public void Paste(object sender, System.EventArgs e)
		{
			try
			{
				if (editMenu != null)
				{
					if (editMenu.menuItemEditPaste != null)
					{
						if (editMenu.menuItemEditPaste.Enabled && editMenu.menuItemEditPaste.Visible)
						{
							setCurrentControl();
							
							if (Clipboard.GetDataObject() != null)
							{
								if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
								{
									if (currentControl_TextBox != null)
									{				
										currentControl_TextBox.Paste();
									}
									else if (currentControl_DataGridTextBox != null)
									{	
										currentControl_DataGridTextBox.Paste();
									}
								}
							}

							clearCurrentControls();
						}
					}
				}
			}			
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "Paste()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Sets Visible on each Edit menu item from its flag, then applies the same flag to the
		/// matching toolbar button. Each item or button that is null is skipped on its own, so a
		/// menu with only some entries still has the rest updated.
		/// </summary>
		public void displayMenuEdit(bool blnDisplayUndo,
										bool blnDisplayRedo,
										bool blnDisplaySeparator1,
										bool blnDisplayCut,
										bool blnDisplayCopy,
										bool blnDisplayPaste,
										bool blnDisplayPasteSpecial,
										bool blnDisplaySeparator2,
										bool blnDisplayClear,
										bool blnDisplaySelectAll,
										bool blnDisplaySeparator3,
										bool blnDisplayFind,
										bool blnDisplayReplace,
										bool blnDisplayGoTo,
										bool blnDisplaySeparator4) 
			{

			try
			{
				if (editMenu != null)
				{
					if (editMenu.menuItemEditUndo != null)
					{
						editMenu.menuItemEditUndo.Visible = blnDisplayUndo;
					}

					if (editMenu.menuItemEditRedo != null)
					{
						editMenu.menuItemEditRedo.Visible = blnDisplayRedo;
					}

					if (editMenu.menuItemEditSeparator1 != null)
					{
						editMenu.menuItemEditSeparator1.Visible = blnDisplaySeparator1;
					}

					if (editMenu.menuItemEditCut != null)
					{
						editMenu.menuItemEditCut.Visible = blnDisplayCut;
					}

					if (editMenu.menuItemEditCopy != null)
					{
						editMenu.menuItemEditCopy.Visible = blnDisplayCopy;
					}

					if (editMenu.menuItemEditPaste != null)
					{
						editMenu.menuItemEditPaste.Visible = blnDisplayPaste;
					}

					if (editMenu.menuItemEditPasteSpecial != null)
					{
						editMenu.menuItemEditPasteSpecial.Visible = blnDisplayPasteSpecial;
					}

					if (editMenu.menuItemEditSeparator2 != null)
					{
						editMenu.menuItemEditSeparator2.Visible = blnDisplaySeparator2;
					}

					if (editMenu.menuItemEditClear != null)
					{
						editMenu.menuItemEditClear.Visible = blnDisplayClear;
					}

					if (editMenu.menuItemEditSelectAll != null)
					{
						editMenu.menuItemEditSelectAll.Visible = blnDisplaySelectAll;
					}

					if (editMenu.menuItemEditSeparator3 != null)
					{
						editMenu.menuItemEditSeparator3.Visible = blnDisplaySeparator3;
					}

					if (editMenu.menuItemEditFind != null)
					{
						editMenu.menuItemEditFind.Visible = blnDisplayFind;
					}

					if (editMenu.menuItemEditReplace != null)
					{
						editMenu.menuItemEditReplace.Visible = blnDisplayReplace;
					}

					if (editMenu.menuItemEditGoTo != null)
					{
						editMenu.menuItemEditGoTo.Visible = blnDisplayGoTo;
					}

					// Only Undo, Redo, the first two separators, Cut, Copy, Paste and Find have
					// toolbar buttons. Because they share the menu flags, this method never shows
					// a button differently from its menu item.
					if (editMenu.toolBarButtonEditUndo != null)
					{
						editMenu.toolBarButtonEditUndo.Visible = blnDisplayUndo;
					}

					if (editMenu.toolBarButtonEditRedo != null)
					{
						editMenu.toolBarButtonEditRedo.Visible = blnDisplayRedo;
					}

					if (editMenu.toolBarButtonEditSeparator1 != null)
					{
						editMenu.toolBarButtonEditSeparator1.Visible = blnDisplaySeparator1;
					}

					if (editMenu.toolBarButtonEditCut != null)
					{
						editMenu.toolBarButtonEditCut.Visible = blnDisplayCut;
					}

					if (editMenu.toolBarButtonEditCopy != null)
					{
						editMenu.toolBarButtonEditCopy.Visible = blnDisplayCopy;
					}

					if (editMenu.toolBarButtonEditPaste != null)
					{
						editMenu.toolBarButtonEditPaste.Visible = blnDisplayPaste;
					}

					if (editMenu.toolBarButtonEditSeparator2 != null)
					{
						editMenu.toolBarButtonEditSeparator2.Visible = blnDisplaySeparator2;
					}

					if (editMenu.toolBarButtonEditFind != null)
					{
						editMenu.toolBarButtonEditFind.Visible = blnDisplayFind;
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "displayMenuEdit()", ex.Message, ex.StackTrace, ex);
			}	
		}	

		/// <summary>
		/// Menu items take the caller's flags directly, while toolbar buttons take the same flags
		/// except that a hidden button is forced to disabled. For example, with blnEnableCut true
		/// and the Cut button hidden, the Cut menu item becomes enabled and the Cut button becomes
		/// disabled.
		/// </summary>
		public void enableMenuEdit(bool blnEnableUndo,
			bool blnEnableRedo,
			bool blnEnableSeparator1,
			bool blnEnableCut,
			bool blnEnableCopy,
			bool blnEnablePaste,
			bool blnEnablePasteSpecial,
			bool blnEnableSeparator2,
			bool blnEnableClear,
			bool blnEnableSelectAll,
			bool blnEnableSeparator3,
			bool blnEnableFind,
			bool blnEnableReplace,
			bool blnEnableGoTo)
		{
			
			try
			{
				if (editMenu != null)
				{
					if (editMenu.menuItemEditUndo != null)
					{
						editMenu.menuItemEditUndo.Enabled = blnEnableUndo;
					}

					if (editMenu.menuItemEditRedo != null)
					{
						editMenu.menuItemEditRedo.Enabled = blnEnableRedo;
					}

					if (editMenu.menuItemEditSeparator1 != null)
					{
						editMenu.menuItemEditSeparator1.Enabled = blnEnableSeparator1;
					}

					if (editMenu.menuItemEditCut != null)
					{
						editMenu.menuItemEditCut.Enabled = blnEnableCut;
					}

					if (editMenu.menuItemEditCopy != null)
					{
						editMenu.menuItemEditCopy.Enabled = blnEnableCopy;
					}

					if (editMenu.menuItemEditPaste != null)
					{
						editMenu.menuItemEditPaste.Enabled = blnEnablePaste;
					}

					if (editMenu.menuItemEditPasteSpecial != null)
					{
						editMenu.menuItemEditPasteSpecial.Enabled = blnEnablePasteSpecial;
					}

					if (editMenu.menuItemEditSeparator2 != null)
					{
						editMenu.menuItemEditSeparator2.Enabled = blnEnableSeparator2;
					}

					if (editMenu.menuItemEditClear != null)
					{
						editMenu.menuItemEditClear.Enabled = blnEnableClear;
					}

					if (editMenu.menuItemEditSelectAll != null)
					{
						editMenu.menuItemEditSelectAll.Enabled = blnEnableSelectAll;
					}

					if (editMenu.menuItemEditSeparator3 != null)
					{
						editMenu.menuItemEditSeparator3.Enabled = blnEnableSeparator3;
					}

					if (editMenu.menuItemEditFind != null)
					{
						editMenu.menuItemEditFind.Enabled = blnEnableFind;
					}

					if (editMenu.menuItemEditReplace != null)
					{
						editMenu.menuItemEditReplace.Enabled = blnEnableReplace;
					}

					if (editMenu.menuItemEditGoTo != null)
					{
						editMenu.menuItemEditGoTo.Enabled = blnEnableGoTo;
					}
					
					// The flags are value parameters, so clearing them here affects only the
					// toolbar assignments below. The menu items already set above and the caller's
					// variables keep the original values.
					if (editMenu.toolBarButtonEditUndo != null)
					{
						if (editMenu.toolBarButtonEditUndo.Visible == false)
						{
							blnEnableUndo = false;
						}
					}

					if (editMenu.toolBarButtonEditRedo != null)
					{
						if (editMenu.toolBarButtonEditRedo.Visible == false)
						{
							blnEnableRedo = false;
						}
					}

					if (editMenu.toolBarButtonEditSeparator1 != null)
					{
						if (editMenu.toolBarButtonEditSeparator1.Visible == false)
						{
							blnEnableSeparator1 = false;
						}
					}

					if (editMenu.toolBarButtonEditCut != null)
					{
						if (editMenu.toolBarButtonEditCut.Visible == false)
						{
							blnEnableCut = false;
						}
					}

					if (editMenu.toolBarButtonEditCopy != null)
					{
						if (editMenu.toolBarButtonEditCopy.Visible == false)
						{
							blnEnableCopy = false;
						}
					}

					if (editMenu.toolBarButtonEditPaste != null)
					{
						if (editMenu.toolBarButtonEditPaste.Visible == false)
						{
							blnEnablePaste = false;
						}
					}

					if (editMenu.toolBarButtonEditSeparator2 != null)
					{
						if (editMenu.toolBarButtonEditSeparator2.Visible == false)
						{
							blnEnableSeparator2 = false;
						}
					}

					if (editMenu.toolBarButtonEditFind != null)
					{
						if (editMenu.toolBarButtonEditFind.Visible == false)
						{
							blnEnableFind = false;
						}
					}

					// These assignments must follow the visibility pass; moving them earlier would
					// enable hidden buttons.
					if (editMenu.toolBarButtonEditUndo != null)
					{
						editMenu.toolBarButtonEditUndo.Enabled = blnEnableUndo;
					}

					if (editMenu.toolBarButtonEditRedo != null)
					{
						editMenu.toolBarButtonEditRedo.Enabled = blnEnableRedo;
					}

					if (editMenu.toolBarButtonEditSeparator1 != null)
					{
						editMenu.toolBarButtonEditSeparator1.Enabled = blnEnableSeparator1;
					}

					if (editMenu.toolBarButtonEditCut != null)
					{
						editMenu.toolBarButtonEditCut.Enabled = blnEnableCut;
					}

					if (editMenu.toolBarButtonEditCopy != null)
					{
						editMenu.toolBarButtonEditCopy.Enabled = blnEnableCopy;
					}

					if (editMenu.toolBarButtonEditPaste != null)
					{
						editMenu.toolBarButtonEditPaste.Enabled = blnEnablePaste;
					}

					if (editMenu.toolBarButtonEditSeparator2 != null)
					{
						editMenu.toolBarButtonEditSeparator2.Enabled = blnEnableSeparator2;
					}

					if (editMenu.toolBarButtonEditFind != null)
					{
						editMenu.toolBarButtonEditFind.Enabled = blnEnableFind;
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "enableMenuEdit()", ex.Message, ex.StackTrace, ex);
			}	
		}
		#endregion
	
		#region Tools Menu
		public void DisplayMenuTools(bool blnDisplayConvert,
										bool blnDisplayShowMatches,
										bool blnDisplayViewSwatches,
										bool blnDisplaySeparator1,
										bool blnDisplayAccept,
										bool blnDisplaySeparator2,
										bool blnDisplayRemoveMatch,
										bool blnDisplayDeleteRow,
										bool blnDisplaySeparator3,
										bool blnDisplayReorderColorStops) 
		{
			try
			{
				//First, Second, Third rows - Add Separator1 if any menu present
				if (blnDisplayConvert || blnDisplayShowMatches || blnDisplayViewSwatches)
				{
					blnDisplaySeparator1 = true;
				}
				else
				{
					blnDisplaySeparator1 = false;
				}

				//Fourth, Fifth rows
				if (blnDisplayAccept)
				{
					blnDisplaySeparator2 = true;
				}
				else
				{
					blnDisplaySeparator2 = false;
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "DisplayMenuTools()", ex.Message, ex.StackTrace, ex);
			}	
		}	

		public void EnableMenuTools(bool blnEnableConvert,
			bool blnEnableShowMatches,
			bool blnEnableViewSwatches,
			bool blnEnableSeparator1,
			bool blnEnableAccept,
			bool blnEnableSeparator2,
			bool blnEnableRemoveMatch,
			bool blnEnableDeleteRow,
			bool blnEnableSeparator3,
			bool blnEnableReorderColorStops,
			bool blnIsThreadList)
		{
			try
			{
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "EnableMenuTools()", ex.Message, ex.StackTrace, ex);
			}	
		}
		#endregion
		
		#region File Menu
		public void EnableMenuFile(bool blnEnableFileClose,
			bool blnEnableFileSave,
			bool blnEnableFileSaveAs,
			bool blnEnableFilePrintPreview,
			bool blnEnableFilePrint,
			bool blnEnableFileInformation)
		{
			try
			{
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "EnableMenuFile()", ex.Message, ex.StackTrace, ex);
			}	
		}
		#endregion

		/// <summary>
		/// Stores the control in currentControl_Unknown. The next Cut, Copy or Paste that passes
		/// its menu gate resets it to null through clearCurrentControls.
		/// </summary>
		public void SetExplicitCurrentControl(Control control)
		{
			try
			{
				currentControl_Unknown = control;
			}			
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "SetExplicitCurrentControl()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Fills only the TextBox slot. When the menu has no MDI parent, the slot keeps its earlier
		/// value, which is null after clearCurrentControls or on a new instance.
		/// </summary>
		private void setCurrentControl()
		{
			try
			{
				// The focused text box of the form in front (a grid's cell editor is one too).
				if (editMenu != null && editMenu.mdiParent != null)
				{
					// ActiveMdiChild is null when no child is active, and getCurrentTextBox then
					// returns null.
					currentControl_TextBox = getCurrentTextBox(editMenu.mdiParent.ActiveMdiChild);
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "setCurrentControl()", ex.Message, ex.StackTrace, ex);
			}	
		}

		private void setControl(int intRowNumber, int intColumnNumber)
		{			
			try
			{
			}					
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "setControl()", ex.Message, ex.StackTrace, ex);
			}	
		}

		private void resetCurrentControl()
		{
			try
			{
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "resetCurrentControl()", ex.Message, ex.StackTrace, ex);
			}	
		}

		/// <summary>
		/// Changes only the Paste flag: it reads the current Enabled state of the thirteen other
		/// Edit items and passes those values back through enableMenuEdit, which also refreshes the
		/// mirrored toolbar buttons. If any of those thirteen items is null, nothing changes; the
		/// Paste item itself is not required to exist.
		/// </summary>
		private void setPasteEnabled(bool blnPasteEnabled) 
		{
			try
			{
				if (editMenu != null)
				{		
					if (editMenu.menuItemEditUndo != null &&
						editMenu.menuItemEditRedo != null &&		
						editMenu.menuItemEditSeparator1 != null &&		
						editMenu.menuItemEditCut != null &&		
						editMenu.menuItemEditCopy != null &&							
						editMenu.menuItemEditPasteSpecial != null &&							
						editMenu.menuItemEditSeparator2 != null &&										
						editMenu.menuItemEditClear != null &&										
						editMenu.menuItemEditSelectAll != null &&										
						editMenu.menuItemEditSeparator3 != null &&										
						editMenu.menuItemEditFind != null &&										
						editMenu.menuItemEditReplace != null &&										
						editMenu.menuItemEditGoTo != null)
					{
						enableMenuEdit(editMenu.menuItemEditUndo.Enabled,
									editMenu.menuItemEditRedo.Enabled,
									editMenu.menuItemEditSeparator1.Enabled,
									editMenu.menuItemEditCut.Enabled,
									editMenu.menuItemEditCopy.Enabled,
									blnPasteEnabled,
									editMenu.menuItemEditPasteSpecial.Enabled,
									editMenu.menuItemEditSeparator2.Enabled,
									editMenu.menuItemEditClear.Enabled,
									editMenu.menuItemEditSelectAll.Enabled,
									editMenu.menuItemEditSeparator3.Enabled,
									editMenu.menuItemEditFind.Enabled,
									editMenu.menuItemEditReplace.Enabled,
									editMenu.menuItemEditGoTo.Enabled);
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "setPasteEnabled()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Same read-and-reapply pattern as setPasteEnabled, with Undo as the changed flag. Here
		/// the Paste item is among the thirteen required items and Undo is not.
		/// </summary>
		private void setUndoEnabled(bool blnUndoEnabled) 
		{
			try
			{			
				if (editMenu != null)
				{		
					if (editMenu.menuItemEditRedo != null &&		
						editMenu.menuItemEditSeparator1 != null &&		
						editMenu.menuItemEditCut != null &&		
						editMenu.menuItemEditCopy != null &&		
						editMenu.menuItemEditPaste != null &&							
						editMenu.menuItemEditPasteSpecial != null &&							
						editMenu.menuItemEditSeparator2 != null &&										
						editMenu.menuItemEditClear != null &&										
						editMenu.menuItemEditSelectAll != null &&										
						editMenu.menuItemEditSeparator3 != null &&										
						editMenu.menuItemEditFind != null &&										
						editMenu.menuItemEditReplace != null &&										
						editMenu.menuItemEditGoTo != null)
					{
						enableMenuEdit(blnUndoEnabled,
									editMenu.menuItemEditRedo.Enabled,
									editMenu.menuItemEditSeparator1.Enabled,
									editMenu.menuItemEditCut.Enabled,
									editMenu.menuItemEditCopy.Enabled,
									editMenu.menuItemEditPaste.Enabled,
									editMenu.menuItemEditPasteSpecial.Enabled,
									editMenu.menuItemEditSeparator2.Enabled,
									editMenu.menuItemEditClear.Enabled,
									editMenu.menuItemEditSelectAll.Enabled,
									editMenu.menuItemEditSeparator3.Enabled,
									editMenu.menuItemEditFind.Enabled,
									editMenu.menuItemEditReplace.Enabled,
									editMenu.menuItemEditGoTo.Enabled);
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "setUndoEnabled()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Same pattern with Redo as the changed flag, exposed publicly so callers outside this
		/// class can toggle Redo.
		/// </summary>
		public void setRedoEnabled (bool blnRedoEnabled) 
		{
			try
			{
				if (editMenu != null)
				{		
					if (editMenu.menuItemEditUndo != null &&		
						editMenu.menuItemEditSeparator1 != null &&		
						editMenu.menuItemEditCut != null &&		
						editMenu.menuItemEditCopy != null &&		
						editMenu.menuItemEditPaste != null &&							
						editMenu.menuItemEditPasteSpecial != null &&							
						editMenu.menuItemEditSeparator2 != null &&										
						editMenu.menuItemEditClear != null &&										
						editMenu.menuItemEditSelectAll != null &&										
						editMenu.menuItemEditSeparator3 != null &&										
						editMenu.menuItemEditFind != null &&										
						editMenu.menuItemEditReplace != null &&										
						editMenu.menuItemEditGoTo != null)
					{
						enableMenuEdit(editMenu.menuItemEditUndo.Enabled,
							blnRedoEnabled,
							editMenu.menuItemEditSeparator1.Enabled,
							editMenu.menuItemEditCut.Enabled,
							editMenu.menuItemEditCopy.Enabled,
							editMenu.menuItemEditPaste.Enabled,
							editMenu.menuItemEditPasteSpecial.Enabled,
							editMenu.menuItemEditSeparator2.Enabled,
							editMenu.menuItemEditClear.Enabled,
							editMenu.menuItemEditSelectAll.Enabled,
							editMenu.menuItemEditSeparator3.Enabled,
							editMenu.menuItemEditFind.Enabled,
							editMenu.menuItemEditReplace.Enabled,
							editMenu.menuItemEditGoTo.Enabled);
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "setRedoEnabled()", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Resets all three located-control slots. The edit handlers call it at the end of each
		/// gated command.
		/// </summary>
		private void clearCurrentControls ()
		{
			try
			{
				currentControl_TextBox = null;
				currentControl_DataGridTextBox = null;
				currentControl_Unknown = null;				
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "clearCurrentControls()", ex.Message, ex.StackTrace, ex);
			}
		}		

		/// <summary>
		/// Scans the form's direct children in order. A TextBox child becomes the candidate and
		/// ends the scan if it is focused. Any other child clears the candidate and, if it has
		/// children, is searched by getTextBox, whose first hit ends the scan. An unfocused TextBox
		/// stays the candidate until a later child replaces or clears it. Example: children [panel
		/// holding a focused TextBox, TextBox] return the box inside the panel, while [panel with
		/// no text box, unfocused TextBox] return that unfocused TextBox.
		/// </summary>
		private TextBox getCurrentTextBox(Form currentForm)
		{
			currentControl_TextBox = null;

			try
			{							
				if (currentForm != null)
				{
					//for every control in currentForm,
					for (int i = 0; i < currentForm.Controls.Count; i++) 
					{
						if (currentForm.Controls[i] != null)
						{
							// Exact runtime type comparison: a control whose class derives from
							// TextBox does not match here and is searched for child controls
							// instead.
							if (currentForm.Controls[i].GetType() == typeTextBox)
							{
								currentControl_TextBox = (TextBox)currentForm.Controls[i];
							
								if (currentControl_TextBox.Focused)
								{
									break;
								}
							}
							else 
							{	
								currentControl_TextBox = null;

								if (currentForm.Controls[i].Controls.Count > 0)
								{										
									currentControl_TextBox = getTextBox(currentForm.Controls[i]);

									if (currentControl_TextBox != null)
									{
										break;
									}										
								}
							}					
						}					
					}
				}

				return currentControl_TextBox;
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "getCurrentTextBox()", ex.Message, ex.StackTrace, ex);
				// On an exception this returns whatever candidate the search held at that moment.
				return currentControl_TextBox;
			}
		}

		/// <summary>
		/// Depth-first search of a control's descendants for a focused TextBox. Unlike the
		/// form-level scan, an unfocused TextBox is discarded at once, so without exceptions the
		/// result is a focused box or null. Each recursive call resets the shared field on entry,
		/// and the loop restores it from the return value.
		/// </summary>
		private TextBox getTextBox(Control control)
		{
			currentControl_TextBox = null;

			try
			{					
				if (control != null)
				{
					//for every control in control,
					for (int i = 0; i < control.Controls.Count; i++) 
					{
						if (control.Controls[i] != null)
						{
							if (control.Controls[i].GetType() == typeTextBox)
							{
								currentControl_TextBox = (TextBox)control.Controls[i];
					
								if (currentControl_TextBox.Focused)
								{
									break;
								}
								else
								{
									currentControl_TextBox = null;
								}
							}	
							else
							{
								if (control.Controls[i].Controls.Count > 0)
								{
									currentControl_TextBox = getTextBox(control.Controls[i]);
				
									if (currentControl_TextBox != null)
									{
										break;
									}										
								}							
							}			
						}					
					}
				}

				return currentControl_TextBox;
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "getTextBox()", ex.Message, ex.StackTrace, ex);
				return currentControl_TextBox;
			}
		}

		/// <summary>
		/// Type.GetType with a name that is not assembly-qualified looks only in the calling
		/// assembly and the core library. The Windows Forms name can fail there and raise
		/// TypeResolve, and MyResolver then supplies the Windows Forms assembly so the lookup
		/// succeeds.
		/// </summary>
		private Type getType(string typeName)
		{	
			Type currentType = null;

			try
			{
				AppDomain domain = AppDomain.CurrentDomain;
				// Removing before adding keeps a single subscription across instances and repeated
				// calls. Removing a handler that was never added does nothing, and delegates for
				// the same static method compare equal.
				domain.TypeResolve -= new ResolveEventHandler(MyResolver);
				domain.TypeResolve += new ResolveEventHandler(MyResolver);

				try 
				{
					// With throwOnError true, a missing type throws, and the inner catch turns
					// that into a null result.
					currentType = Type.GetType(typeName,true);
				}
				catch
				{
					currentType = null;
				}

				return currentType;
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME, "getType()", ex.Message, ex.StackTrace, ex);
				// If the handler registration itself throws, the current typeTextBox value is
				// returned, which is null on the first call from a constructor.
				return typeTextBox;
			}
		}		

		/// <summary>
		/// Ignores the requested name and always answers with the Windows Forms assembly. While
		/// this handler is registered, any type name that fails to resolve in the domain is looked
		/// up there.
		/// </summary>
		private static System.Reflection.Assembly MyResolver(object sender, ResolveEventArgs args) 
		{
			return typeof(System.Windows.Forms.TextBox).Assembly;
		}
	}
}
