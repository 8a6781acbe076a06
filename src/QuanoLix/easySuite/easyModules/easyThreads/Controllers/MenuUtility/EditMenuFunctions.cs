/*
 * Routes Edit menu Cut, Copy and Paste either to the focused text box, to the cell editor of the
 * current chart's data grid, or to whole selected grid rows, and keeps the Paste, Undo and Redo
 * menu items enabled to match. Each command checks that its menu item is enabled and visible,
 * calls setCurrentControl to decide the target, acts, then calls clearCurrentControls so the next
 * command decides again. A row copy does not use the clipboard: Copy stores one delimited string
 * per selected row in copyRowDetailArray, and Paste turns those strings back into rows of the same
 * grid view. The text box search compares exact runtime types against Type objects looked up by
 * name when the object is built.
 */
using System;
namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility
{
	using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;

	using Utility = QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions;

	/// <summary>
	/// Holds per-command state in instance fields, so one instance should serve one edit menu and
	/// one open-charts manager.
	/// </summary>
	public class EditMenuFunctions
	{
		private const string MODULENAME = "EditMenuFunctions.cs";

		/// <summary>
		/// Only the three-argument constructor sets these references, and every command does
		/// nothing while editMenu is null.
		/// </summary>
		public OpenChartsManager	openChartsManager;
		public EditMenu				editMenu;
		public ToolsMenu			toolsMenu;
		/// <summary>
		/// Filled by a row Copy and set to null by a row Paste, so rows can be pasted only once for
		/// each copy.
		/// </summary>
		private string[]			copyRowDetailArray;

		/// <summary>
		/// Compared with GetType() results in getCurrentTextBox and getTextBox, so a class derived
		/// from TextBox does not match.
		/// </summary>
		private Type				typeTextBox	=	null;
		private Type				typeLabel		=	null;

		public System.Windows.Forms.TextBox							currentControl_TextBox;
		public System.Windows.Forms.DataGridTextBox					currentControl_DataGridTextBox			=	null;
		private System.Data.DataRow									currentControl_DataRows	=	null;
		private System.Windows.Forms.Control						currentControl_Unknown					=	null;
		/// <summary>
		/// Built once in each constructor from delimiter, so a later assignment to delimiter does
		/// not change the Split in Paste.
		/// </summary>
		public char[]												charDelimiter;
		private int													previousRowNumber						=	0;
		private int													previousColumnNumber					=	0;
		public string												delimiter								= ";";
		private int													m_intPreviousRowNumber					= 0;
		private int													m_intPreviousColumnNumber				= 0;

		/// <summary>
		/// Looks up the Type objects by name through getType, which shows a message box and leaves
		/// the field null if a lookup fails.
		/// </summary>
		public EditMenuFunctions()
		{
			if (typeTextBox == null)
			{
				typeTextBox	=	getType("System.Windows.Forms.TextBox");
				typeLabel	=	getType("System.Windows.Forms.Label");
			}
			charDelimiter	=	delimiter.ToCharArray();
		}

		/// <summary>
		/// Same set-up as the default constructor, then wires the menus and the charts manager that
		/// all commands go through.
		/// </summary>
		public EditMenuFunctions(EditMenu editmenu, ToolsMenu toolsmenu, OpenChartsManager openchartsmanager)
		{
			if (typeTextBox == null)
			{
				typeTextBox	=	getType("System.Windows.Forms.TextBox");
				typeLabel	=	getType("System.Windows.Forms.Label");
			}
			charDelimiter	=	delimiter.ToCharArray();
			editMenu		=	editmenu;
			toolsMenu		=	toolsmenu;
			openChartsManager =	openchartsmanager;
		}

		public void Cut(System.Object sender, System.EventArgs e)
		{
			if (editMenu != null)
				if (editMenu.menuItemEditCut != null)
					if (editMenu.menuItemEditCut.Enabled == true && editMenu.menuItemEditCut.Visible == true)
					{
						setCurrentControl();

						if (currentControl_TextBox != null)
						{
							// The plain text box is cut only with a non-empty selection, and only
							// then is Paste enabled.
							if (currentControl_TextBox.SelectedText != "")
							{
								currentControl_TextBox.Cut();
								setPasteEnabled(true);
							}
						}
						else if (currentControl_DataGridTextBox != null)
						{
							// Unlike the text box branch, the grid cell editor is cut and Paste
							// enabled without a selection check.
							currentControl_DataGridTextBox.Cut();
							setPasteEnabled(true);
						}
						// Clears the text-box references and currentControl_DataRows.
						clearCurrentControls();
					}
		}

		public void Copy(System.Object sender, System.EventArgs e)
		{
			if (editMenu != null)
				if (editMenu.menuItemEditCopy != null)
					if (editMenu.menuItemEditCopy.Enabled == true && editMenu.menuItemEditCopy.Visible == true)
					{
						setCurrentControl();

						// setCurrentControl sets currentControl_DataRows only when grid rows are
						// selected, so a row selection takes this branch before any text box.
						if (currentControl_DataRows != null)
						{
							if (openChartsManager != null)
								if (openChartsManager.currentChartView != null)
									if (openChartsManager.currentChartView.currentDatagridView != null)
									{
										// The array is sized by the selected-row count, while the
										// loop below walks currentSelectedRowIndexes, which
										// SetCurrentSelectedRows fills.
										int intRowsSelected	=	openChartsManager.currentChartView.currentDatagridView.getNumberOfSelectedRows();

										copyRowDetailArray	=	new string[intRowsSelected];
										// Must run before the loop so that
										// currentSelectedRowIndexes reflects the current
										// selection.
										openChartsManager.currentChartView.currentDatagridView.SetCurrentSelectedRows();

										if (openChartsManager.currentChartView.currentDatagridView.CurrentDataView != null)
										{
											for (int i = 0; i < openChartsManager.currentChartView.currentDatagridView.currentSelectedRowIndexes.Length; i++)
											{
												if (openChartsManager.currentChartView.currentDatagridView.currentSelectedRowIndexes != null)
												{
													System.Data.DataRowView objDataView	=	(System.Data.DataRowView) openChartsManager.currentChartView.currentDatagridView.CurrentDataView[openChartsManager.currentChartView.currentDatagridView.currentSelectedRowIndexes[i]];
													// The appended delimiter guarantees IndexOf finds a
													// separator, so a row string with no ';' of its own
													// becomes empty. For example "x;7;3;2" becomes
													// "x;7;3;2;" and keeps "7;3;2;" from index 2.
													string strData						=	openChartsManager.currentChartView.currentDatagridView.GetDataFromRow(objDataView) + delimiter;
													int intIndexOfDelimeter				=	strData.IndexOf(";") + 1;
													copyRowDetailArray[i]				=	strData.Substring(intIndexOfDelimeter);
												}
											}
										}
										// Paste is enabled even when the view was null and no row
										// strings were stored. Paste then skips null entries.
										setPasteEnabled(true);
									}
						}
						else if (currentControl_TextBox != null)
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

		public void Paste(System.Object sender, System.EventArgs e)
		{
			if (editMenu != null)
				if (editMenu.menuItemEditPaste != null)
					if (editMenu.menuItemEditPaste.Enabled == true && editMenu.menuItemEditPaste.Visible == true)
					{
						setCurrentControl();

						// Row paste uses the copied rows in copyRowDetailArray and not the
						// clipboard text. The clipboard has to hold text only for a text-box
						// paste.
						if (currentControl_DataRows != null || System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent(System.Windows.Forms.DataFormats.Text) == true)
						{
							if (currentControl_DataRows != null)
							{
								// A row paste with nothing copied does nothing, but
								// clearCurrentControls still runs below.
								if (copyRowDetailArray != null)
								{
									// Collects the final row index of each pasted row, as strings,
									// for the reselect step after the loop.
									string[]			strRowIdentifierArray					=	new string[copyRowDetailArray.Length];
									for (int i = 0; i < copyRowDetailArray.Length; i++)
									{
										if (copyRowDetailArray[i] != null)
										{
											// The first value is the ID, the second number is the row index, the third number is the Match
											string[] sData =	copyRowDetailArray[i].Split(charDelimiter);

											if (openChartsManager != null)
												if (openChartsManager.currentChartView != null)
													if (openChartsManager.currentChartView.currentDatagridView != null)
													{
														// Uses the three numbers left by Copy. With "7;3;2;"
														// the split gives 7, 3, 2 and a trailing empty
														// entry, which is ignored.
														openChartsManager.currentChartView.currentDatagridView.AddRow(Convert.ToInt32(sData[0]), Convert.ToInt32(sData[1]));
														// Set the Count
														openChartsManager.currentChartView.currentDatagridView.AddMatch(Convert.ToInt32(sData[0]), Convert.ToInt32(sData[2]));
														if (openChartsManager.currentChartView.currentDatagridView.CurrentDataView != null)
														{
															// Move the row so that it is in the original position
															int intNewLastRow					=	openChartsManager.currentChartView.currentDatagridView.CurrentDataView.Count - 1;
															// The new row goes to the end of the view, so its
															// index is Count - 1. For example it is 9 when the
															// view then holds 10 rows.
															strRowIdentifierArray[i]			=	Convert.ToString(intNewLastRow);
															// If the grid's row index differs from the last row,
															// the new row is moved up to the current row. With
															// 10 rows and current row 3 the row goes from 9 to
															// 3.
															if (Convert.ToInt32(openChartsManager.currentChartView.currentDatagridView.getRowIndex()) != intNewLastRow)
															{
																int	intOriginalRowIndex			=	openChartsManager.currentChartView.currentDatagridView.CurrentRowIndex;

																openChartsManager.currentChartView.currentDatagridView.MoveRow(intNewLastRow, intOriginalRowIndex);
																System.Windows.Forms.DataGridCell	objCell	=	openChartsManager.currentChartView.currentDatagridView.CurrentCell;
																// The entry is changed to the restored index when the
																// row was moved.
																strRowIdentifierArray[i]					=	Convert.ToString(intOriginalRowIndex);

																// DataGridCell is a struct, so the copy is changed
																// and then assigned back to CurrentCell. Here the
																// cursor moves one row past the restored row, to row
																// 4 in the example.
																objCell.RowNumber					=	intOriginalRowIndex+1;
																openChartsManager.currentChartView.currentDatagridView.CurrentCell	=	objCell;
															}
														}
													}
										}
									}

									// Second, for each row mark it selected.
									if (openChartsManager != null)
										if (openChartsManager.currentChartView != null)
											if (openChartsManager.currentChartView.currentDatagridView != null)
											{
												// Clears the old selection so that only the pasted
												// rows end up selected.
												openChartsManager.currentChartView.currentDatagridView.UnselectAllRows();
												for(int i=0;i<strRowIdentifierArray.Length;i++)
													openChartsManager.currentChartView.currentDatagridView.Select(Convert.ToInt32(strRowIdentifierArray[i]));

												// Third, make the first selected row the current cell
												System.Windows.Forms.DataGridCell	objCell	=	openChartsManager.currentChartView.currentDatagridView.CurrentCell;
												// Takes the first entry, so the current cell lands
												// on the first pasted row.
												objCell.RowNumber					=	Convert.ToInt32(strRowIdentifierArray[0]);
												openChartsManager.currentChartView.currentDatagridView.CurrentCell	=	objCell;

												// Clearing here stops the same rows from being added
												// again by a second Paste. Paste stays enabled in
												// the menu.
												copyRowDetailArray					=	null;
											}
								}
							}
							else if (currentControl_TextBox != null)
							{
								currentControl_TextBox.Paste();
							}
							else if (currentControl_DataGridTextBox != null)
							{
								currentControl_DataGridTextBox.Paste();
							}
						}

						clearCurrentControls();
					}
		}

		/// <summary>
		/// Returns null when the name cannot be resolved, after telling the user. The callers then
		/// compare control types with null, which finds nothing.
		/// </summary>
		private Type getType(string strTypeName)
		{
			Type type							=	null;
			AppDomain calldomain				=	AppDomain.CurrentDomain;
			// Removes the handler before adding it, so only one stays registered. The resolver
			// sends any type name that cannot be resolved to the Windows Forms
			// assembly.
			calldomain.TypeResolve				-=	new ResolveEventHandler(MyResolver);
			calldomain.TypeResolve				+=	new ResolveEventHandler(MyResolver);

			try
			{
				// Names without an assembly are not found by Type.GetType alone. The TypeResolve
				// handler supplies the Windows Forms assembly when the first lookup fails, and
				// throwOnError makes other failures reach the catch.
				type							=	Type.GetType(strTypeName, true);
			}
			catch (Exception e)
			{
				// The error is shown with a message box rather than rethrown, so construction goes
				// on with a null type.
				type							=	null;
				Utility							objUtility =	new Utility();
				System.Windows.Forms.DialogResult objResult	 =	objUtility.MsgBox(null, "ERROR: " + e.Message, "", System.Windows.Forms.MessageBoxButtons.OK);
				objUtility						=	null;
			}

			return type;
		}

		/// <summary>
		/// Ignores the requested name and returns the assembly that holds TextBox, which is enough
		/// for the two names looked up above.
		/// </summary>
		static System.Reflection.Assembly MyResolver(object sender, ResolveEventArgs args)
		{
			return typeof(System.Windows.Forms.TextBox).Assembly;
		}


		/// <summary>
		/// EnableMenuItems takes every Edit menu flag in a fixed order, so every flag but Paste is
		/// passed back as its current Enabled value. The argument order must match that signature.
		/// </summary>
		private void setPasteEnabled(bool blnPasteEnabled)
		{
			if (editMenu != null)
			{
				editMenu.EnableMenuItems(
					editMenu.menuItemEditUndo.Enabled,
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
					editMenu.menuItemEditGoTo.Enabled
					);
			}
		}

		/// <summary>
		/// Same pattern as setPasteEnabled, with only the first flag replaced.
		/// </summary>
		public void setUndoEnabled(bool blnUndoEnabled)
		{
			if (editMenu != null)
			{
				editMenu.EnableMenuItems(
					blnUndoEnabled,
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
					editMenu.menuItemEditGoTo.Enabled
					);
			}
		}

		/// <summary>
		/// Same pattern, with only the second flag, Redo, replaced.
		/// </summary>
		public void setRedoEnabled(bool blnRedoEnabled)
		{
			if (editMenu != null)
			{
				editMenu.EnableMenuItems(
					editMenu.menuItemEditUndo.Enabled,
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
					editMenu.menuItemEditGoTo.Enabled
					);
			}
		}

		/// <summary>
		/// Gives the ID column name only for a design chart with a grid view. In every other case
		/// it gives an empty string.
		/// </summary>
		public string getRowIDColumnName()
		{
			string	strIDColumnName	=	"";

			if (openChartsManager != null)
				if (openChartsManager.currentChartView != null)
					if (openChartsManager.currentChartView.currentChartType == QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView.ChartTypes.DesignChart)
						if (openChartsManager.currentChartView.currentDatagridView != null)
						{
							strIDColumnName	=	openChartsManager.currentChartView.currentDatagridView.COLUMNNAME_ID;
						}
		
			return strIDColumnName;
		}

		/// <summary>
		/// Does nothing when no chart or grid view is open.
		/// </summary>
		public void unselectAllRows()
		{
			if (openChartsManager != null)
				if (openChartsManager.currentChartView != null)
					if (openChartsManager.currentChartView.currentDatagridView != null)
					{
						openChartsManager.currentChartView.currentDatagridView.UnselectAllRows();
					}
		}

		/// <summary>
		/// Decides the target of the next edit command. It leaves the fields unchanged when no grid
		/// view exists.
		/// </summary>
		public void setCurrentControl()
		{
			if (openChartsManager != null)
				if (openChartsManager.currentChartView != null)
					if (openChartsManager.currentChartView.currentDatagridView != null)
					{
						// A selected row wins over a focused text box. clearCurrentControls
						// clears currentControl_DataRows after each command.
						int	intSelectedRows		=	openChartsManager.currentChartView.currentDatagridView.getNumberOfSelectedRows();

						if (intSelectedRows > 0)
						{
							// Reads the row at the grid's current row index, not each selected
							// row. Copy collects the selected rows itself.
							System.Data.DataRow objDataRow	=	openChartsManager.currentChartView.currentDatagridView.dataTable.Rows[Convert.ToInt32(openChartsManager.currentChartView.currentDatagridView.CurrentRowIndex)];
							currentControl_DataRows	=	objDataRow;
						}
						else
						{
							// The search runs only with no rows selected. The grid cell editor is
							// tried only when no focused text box is found.
							currentControl_TextBox			=	getCurrentTextBox(openChartsManager.currentChartView);

							if (currentControl_TextBox == null)
								currentControl_DataGridTextBox	=	getCurrentDataGridTextBox(openChartsManager.currentChartView);
						}
					}
		}

		/// <summary>
		/// Moves the grid's current cell and makes that cell's text box editor the current control.
		/// The old row and column are saved in previousRowNumber and previousColumnNumber first.
		/// </summary>
		public void setControl(int rowNumber, int columnNumber)
		{
			if (openChartsManager != null)
				if (openChartsManager.currentChartView != null)
					if (openChartsManager.currentChartView.currentDatagridView != null)
					{
						// DataGridCell is a value type, so the change takes effect only when the
						// copy is assigned back to CurrentCell.
						System.Windows.Forms.DataGridCell objCell		=	openChartsManager.currentChartView.currentDatagridView.CurrentCell;
						previousRowNumber	=	openChartsManager.currentChartView.currentDatagridView.CurrentCell.RowNumber;
						previousColumnNumber=	openChartsManager.currentChartView.currentDatagridView.CurrentCell.ColumnNumber;
						objCell.RowNumber	=	rowNumber;
						objCell.ColumnNumber=	columnNumber;
						openChartsManager.currentChartView.currentDatagridView.CurrentCell	=	objCell;
						currentControl_DataGridTextBox			=	getCurrentDataGridTextBox(openChartsManager.currentChartView);
					}
		}

		/// <summary>
		/// Called at the end of each command so that a stale row or text box is not reused by the
		/// next one.
		/// </summary>
		public void clearCurrentControls()
		{
			currentControl_TextBox							= null;
			currentControl_DataGridTextBox					= null;
			currentControl_Unknown							= null;
			currentControl_DataRows							= null;

		}

		/// <summary>
		/// Returns null if the grid has no rows or the current column's style is a
		/// DataGridComboBoxColumn. Otherwise it returns the text box of the current column in the
		/// first table style.
		/// </summary>
		private System.Windows.Forms.DataGridTextBox getCurrentDataGridTextBox(QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView.IChartView currentFormChart)
		{
			System.Windows.Forms.DataGridTextBox objDataGridTextBox				=	null;

			if (currentFormChart != null)
				if (currentFormChart.currentDatagridView != null)
					if (currentFormChart.currentDatagridView.dataTable.Rows.Count > 0)
			{
				// The style is read from currentFormChart while the column number comes from
				// openChartsManager's current view. Both refer to the same view when
				// setCurrentControl or setControl is the caller.
				if (openChartsManager != null)
					if (openChartsManager.currentChartView != null)
						if (openChartsManager.currentChartView.currentDatagridView != null)
							if (((System.Windows.Forms.DataGrid)currentFormChart.currentDatagridView).TableStyles[0].GridColumnStyles[((System.Windows.Forms.DataGrid)openChartsManager.currentChartView.currentDatagridView).CurrentCell.ColumnNumber].GetType() != System.Type.GetType("QuanoLix.easySuite.easyModules.easyThreads.Controllers.Datagrid.DataGridComboBoxColumn"))
							{
								// Assumes every column style that is not a combo box column is a
								// DataGridTextBoxColumn.
								System.Windows.Forms.DataGridTextBoxColumn	objTextBoxColumn	=
									(System.Windows.Forms.DataGridTextBoxColumn) ((System.Windows.Forms.DataGrid)currentFormChart.currentDatagridView).TableStyles[0].GridColumnStyles[((System.Windows.Forms.DataGrid)openChartsManager.currentChartView.currentDatagridView).CurrentCell.ColumnNumber];
						objDataGridTextBox					=
							(System.Windows.Forms.DataGridTextBox)objTextBoxColumn.TextBox;
					}
			}

			return objDataGridTextBox;
		}

		/// <summary>
		/// The control is kept only until clearCurrentControls runs.
		/// </summary>
		public void setExplicitCurrentControl(System.Windows.Forms.Control objControl)
		{
			currentControl_Unknown							=	objControl;
		}

		/// <summary>
		/// Puts the current cell back at m_intPreviousRowNumber and m_intPreviousColumnNumber,
		/// using the same copy-and-assign-back step for the DataGridCell struct.
		/// </summary>
		private void resetCurrentControl()
		{
			if (openChartsManager != null)
				if (openChartsManager.currentChartView != null)
					if (openChartsManager.currentChartView.currentDatagridView != null)
					{
						System.Windows.Forms.DataGridCell	objCell		=	openChartsManager.currentChartView.currentDatagridView.CurrentCell;
						objCell.RowNumber			=	m_intPreviousRowNumber;
						objCell.ColumnNumber		=	m_intPreviousColumnNumber;
						openChartsManager.currentChartView.currentDatagridView.CurrentCell	=	objCell;
					}
		}

		/// <summary>
		/// Returns the first focused control of exact type TextBox found among the form's controls,
		/// searching child containers depth-first through getTextBox. It also stores the result in
		/// currentControl_TextBox.
		/// </summary>
		public System.Windows.Forms.TextBox getCurrentTextBox(System.Windows.Forms.Form objCurrentForm)
		{
			currentControl_TextBox							= null;

			if (objCurrentForm != null)
			{
				for(int i=0;i<objCurrentForm.Controls.Count; i++)
				{
					// Exact type comparison, so only plain TextBox instances count here.
					if (objCurrentForm.Controls[i].GetType() == typeTextBox)
					{
						currentControl_TextBox				=	(System.Windows.Forms.TextBox) objCurrentForm.Controls[i];

						// Without focus the loop goes on and the TextBox is dropped, as in
						// getTextBox.
						if (currentControl_TextBox.Focused == true)
							break;

						currentControl_TextBox				=	null;
					}
					else
					{
						currentControl_TextBox							= null;
					
						// Controls without children are skipped. A container is searched and the
						// loop stops on the first focused text box it holds.
						if (objCurrentForm.Controls[i].Controls.Count > 0)
						{
							currentControl_TextBox						=	getTextBox(objCurrentForm.Controls[i]);
						
							if (currentControl_TextBox != null)
								break;
						}
					}
				}
			}
			return currentControl_TextBox;
		}

		/// <summary>
		/// Recursive helper of getCurrentTextBox with the same rules. It writes
		/// currentControl_TextBox at each level, and each caller reassigns it from the return
		/// value.
		/// </summary>
		private System.Windows.Forms.TextBox getTextBox(System.Windows.Forms.Control objControl)
		{
			currentControl_TextBox							= null;

			if (objControl != null)
			{
				for(int i=0;i<objControl.Controls.Count; i++)
				{
					if (objControl.Controls[i].GetType() == typeTextBox)
					{
						currentControl_TextBox				=	(System.Windows.Forms.TextBox) objControl.Controls[i];

						if (currentControl_TextBox.Focused == true)
							break;

						currentControl_TextBox				=	null;
					}
					else
					{
						// Unlike getCurrentTextBox, this branch does not reset the field first,
						// but an unfocused match was already set back to null above.
						if (objControl.Controls[i].Controls.Count > 0)
						{
							currentControl_TextBox						=	getTextBox(objControl.Controls[i]);
						
							if (currentControl_TextBox != null)
								break;
						}
					}
				}
			}
			return currentControl_TextBox;
		}

	}
}
