/*
 * Wraps a ProgressForm dialog so long-running work can show a progress bar, advance it, read back
 * the user's cancel request and close it again. Range, step and description are cached in fields.
 * InitializeProgress only stores them while no dialog exists and pushes them onto the bar once one
 * does. OpenProgress builds the dialog on the calling thread, while StartProgress builds it and
 * runs its own message loop, after which other threads' updates are marshalled through Invoke. The
 * UpdateProgress overloads step the bar and return true once cancelling, and CloseProgress
 * disposes the dialog and clears progressForm. Exceptions are logged through errorLogger instead
 * of being rethrown.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.ProgressView;

namespace QuanoLix.easySuite.Views.ThreadedProgressView
{
	/// <summary>
	/// Drives a progress dialog for long running operations.
	/// </summary>
	public class ThreadedProgressViewForm
	{
		#region Class Members
		
		/// <summary>
		/// Passed as the module name to the errorLogger.LogError calls.
		/// </summary>
		private const string MODULENAME = "ThreadedProgressViewForm.cs";
		/// <summary>
		/// Cached range, step and description, kept while no dialog exists and reapplied by
		/// StartProgress and InitializeProgress.
		/// </summary>
		private int minimum=0;
		private int maximum=0;
		public int step=0;
		private string description="";

		/// <summary>
		/// Reset by OpenProgress; the UpdateProgress(string) overloads start from it and return
		/// true at once when it is set.
		/// </summary>
		private bool isCancelling=false;
		#endregion

		#region Public Variables

		/// <summary>
		/// Becomes the Owner of each dialog that OpenProgress or StartProgress creates.
		/// </summary>
		public System.Windows.Forms.Form mdiParent;
		public easySuite.Controllers.Logger.ErrorLogger errorLogger=new QuanoLix.easySuite.Controllers.Logger.ErrorLogger();
		/// <summary>
		/// Null means no dialog is open; CloseProgress sets it back to null.
		/// </summary>
		public QuanoLix.easySuite.Views.ProgressView.ProgressForm progressForm= null;
		#endregion

		/// <summary>
		/// Lets SetDescription be called through Control.Invoke with one string argument.
		/// </summary>
		private delegate void SetTextCallback(string text);

		#region Initialization

		public ThreadedProgressViewForm()
		{
		}

		public ThreadedProgressViewForm(System.Windows.Forms.Form mdiparent)
		{
			this.mdiParent=mdiparent;
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Open ProgressBar
		/// </summary>
		public void OpenProgress(
			int intMinimum, 
			int intStep, 
			int intMaximum,
			string descriptionText)
		{
			try
			{
				isCancelling=false;
				// A dialog that already exists is kept, and the new arguments are then ignored.
				if(progressForm==null)
				{
					progressForm=new QuanoLix.easySuite.Views.ProgressView.ProgressForm();
					progressForm.Owner=mdiParent;
					// progressForm is already set here, so InitializeProgress takes its apply
					// branch rather than only caching.
					InitializeProgress(
						intMinimum, 
						intStep, 
						intMaximum,
						descriptionText
						);
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"OpenProgress(int intMinimum, int intStep, int intMaximum, string descriptionText)",ex.Message,ex.StackTrace,ex);
			}
		}

		public void StartProgress()
		{
			try
			{	
				// Replaces any existing progressForm reference and applies the cached values
				// stored by an earlier InitializeProgress call made with no dialog.
				progressForm=new QuanoLix.easySuite.Views.ProgressView.ProgressForm();
				progressForm.Owner=mdiParent;
				InitializeProgress(minimum,step,maximum,description);
				// Application.Run blocks this thread in a message loop until the dialog closes, so
				// the dialog's controls belong to this thread and updates from other threads go
				// through the Invoke paths.
				Application.Run(progressForm);
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"StartProgress()",ex.Message,ex.StackTrace,ex);
			}
		}

		/// <summary>
		/// Initializes the range, step and description of the progress bar
		/// </summary>
		public void InitializeProgress(
			int intMinimum, 
			int intStep, 
			int intMaximum,
			string descriptionText)
		{
			try
			{	
				// Without a dialog, the values are only stored for a later StartProgress.
				if(progressForm==null)
				{
					minimum=intMinimum;
					maximum=intMaximum;
					step=intStep;
					description=descriptionText;
				}
				else
				{
					string fullProgramName="";
					
					fullProgramName=getFriendlyFullProgramName();
					try
					{
						progressForm.Text=fullProgramName;
					}
					catch
					{
					}
					// New values are taken only when intStep and intMaximum are both nonzero; for
					// example (0,0,0,"x") keeps the cached range and description. A description of
					// "same" keeps the previous text while still taking the new range.
					if(intStep!=0 
						&& intMaximum!=0
						&& (descriptionText!=""
						|| descriptionText!="same"
						)
						)
					{
						minimum=intMinimum;
						maximum=intMaximum;
						step=intStep;
						if(descriptionText!="same")
						{
							description=descriptionText;
						}
					}

					// Each bar property is written only when it differs and in its own try, so a
					// rejected value leaves that property unchanged while the rest still apply.
					// Minimum is written before Maximum.
					if(progressForm.progressBar.Minimum!=minimum)
					{
						try
						{
							progressForm.progressBar.Minimum=minimum;
						}
						catch
						{
						}
					}

					if(progressForm.progressBar.Maximum!=maximum)
					{	
						try
						{
							progressForm.progressBar.Maximum=maximum;
						}
						catch
						{
						}
					}

					if(progressForm.progressBar.Step!=step)
					{
						try
						{
							progressForm.progressBar.Step=step;
						}
						catch
						{
						}
					}

					// Moving Value back to minimum restarts the bar on each initialization.
					if(progressForm.progressBar.Value!=minimum)
					{
						try
						{
							progressForm.progressBar.Value=minimum;
						}
						catch
						{
						}
					}

					if(progressForm.labelDescription.Text!=description)
					{
						try
						{
							progressForm.labelDescription.Text=description;
						}
						catch
						{
						}
					}

					try
					{
						progressForm.Visible=true;
						progressForm.BringToFront();
						progressForm.Refresh();
					}
					catch
					{
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"InitializeProgress(int intMinimum, int intStep, int intMaximum, string descriptionText)",ex.Message,ex.StackTrace,ex);
			}
		}

		/// <summary>
		/// Increments the progress bar and returns whether the user is cancelling.
		/// </summary>
		public bool UpdateProgress()
		{
			// Returns false when there is no dialog, and true when the dialog reports cancelling.
			// It also returns true when the step itself found a cancel and closed the dialog,
			// leaving progressForm null.
			bool returnBool=false;
			try
			{
				if(progressForm==null)
				{
					returnBool=false;
				}
				else
				{
					
					returnBool=progressForm.isCancelling;
					if(returnBool==false)
					{
						// An empty description makes SetDescription reuse the current label text,
						// which advances its trailing dots.
						PerformUpdateProgress("");
						if(progressForm==null)
						{
							returnBool=true;
						}
						else
						{
							returnBool=progressForm.isCancelling;
						}
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"UpdateProgress(string descriptionText)",ex.Message,ex.StackTrace,ex);
			}
			return returnBool;
		}
		public bool UpdateProgress(string descriptionText)
		{
			bool returnBool=isCancelling;
			try
			{
				if(returnBool==false)
				{
					if(progressForm==null)
					{
						returnBool=false;
					}
					else
					{
						if(progressForm.isCancelling==true)
						{
							returnBool=true;
						}
						else
						{
							// A hidden dialog is not stepped and counts as not cancelled.
							if(progressForm.Visible==false)
							{
								returnBool=false;
							}
							else
							{
								PerformUpdateProgress(descriptionText);
								if(progressForm==null)
								{
									// PerformUpdateProgress closes the dialog when it sees a
									// cancel, so a null form here means the user cancelled.
									returnBool=true;
								}
								else
								{
									returnBool=progressForm.isCancelling;
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"UpdateProgress(string descriptionText)",ex.Message,ex.StackTrace,ex);
			}
			return returnBool;
		}
		public bool UpdateProgress(string descriptionText,int percentageComplete)
		{
			bool returnBool=isCancelling;
			try
			{
				if(returnBool==false)
				{
					if(progressForm==null)
					{
						returnBool=false;
					}
					else
					{
						// As in the overload above, a cancel already set on the dialog returns
						// true here.
						if(progressForm.isCancelling==true)
						{
							returnBool=true;
						}
						else
						{
							if(progressForm.Visible==false)
							{
								returnBool=false;
							}
							else
							{
								// percentageComplete is passed on, so the bar shows that value or,
								// for -1, wraps and steps.
								PerformUpdateProgress(descriptionText,percentageComplete);
								if(progressForm==null)
								{
									returnBool=true;
								}
								else
								{
									returnBool=progressForm.isCancelling;
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"UpdateProgress(string descriptionText, int percentageComplete)",ex.Message,ex.StackTrace,ex);
			}
			return returnBool;
		}
		public void PerformUpdateProgress(string descriptionText)
		{
			try
			{
				if(progressForm!=null)
				{	
					// Make sure the form is visible
					if(progressForm.progressBar.InvokeRequired==false)
					{
						progressForm.Visible=true;
						progressForm.Refresh();
						progressForm.Update();
						progressForm.BringToFront();
					}
					// Closing here nulls progressForm, so the later null checks skip the text and
					// step work.
					if(progressForm.isCancelling==true)
					{
						CloseProgress();
					}
				}
				// Pumps pending messages on the calling thread, so a Cancel click can be processed
				// when the work runs on the dialog's thread.
				Application.DoEvents();
				// Set the text
				if(progressForm!=null)
				{
					if(progressForm.labelDescription!=null)
					{
						// From a worker thread the description is set on the dialog's thread
						// through Invoke.
						if(progressForm.labelDescription.InvokeRequired==true)
						{
							SetTextCallback f= new SetTextCallback(SetDescription);
							try
							{
								// Invoke waits until SetDescription has finished on the dialog's
								// thread. A failure is logged and the step below still runs.
								progressForm.Invoke(f,new object[]{descriptionText});
							}
							catch (Exception ex)
							{
								errorLogger.LogError(MODULENAME,"PerformUpdateProgress(string descriptionText)",ex.Message,ex.StackTrace,ex);
							}
						}
						else
						{
							SetDescription(descriptionText);
						}
					}
				}
				// Step forward and increment
				if(progressForm!=null)
				{
					// From a worker thread the step is performed once on the dialog's thread
					// through Invoke.
					if(progressForm.progressBar.InvokeRequired==true)
					{
						progressForm.Invoke(new MethodInvoker(SetStep));
					}
					else
					{
						SetStep();
					}
				}
				if(progressForm!=null)
				{
					if(progressForm.progressBar.InvokeRequired==false)
					{
						progressForm.Refresh();
						progressForm.Update();
						progressForm.BringToFront();
					}
					// Checked again after stepping, so a cancel that arrived during the step also
					// closes the dialog.
					if(progressForm.isCancelling==true)
					{
						CloseProgress();
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"PerformUpdateProgress(string descriptionText)",ex.Message,ex.StackTrace,ex);
			}
			Application.DoEvents();
		}
		/// <summary>
		/// Sets the dialog title directly. SetDescription and the percentage update replace the
		/// title only when it is empty, but InitializeProgress overwrites it on each call.
		/// </summary>
		public void SetText(string name)
		{
			try
			{
				if(progressForm!=null)
				{
					progressForm.Text=name;
					progressForm.Refresh();
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"SetText(string name)",ex.Message,ex.StackTrace,ex);
			}
			Application.DoEvents();
		}
		public void SetDescription(string descriptionText)
		{
			try
			{
				if(progressForm!=null)
				{
					// Falls back to the configured program name when no title has been set.
					if(progressForm.Text=="")
					{
						progressForm.Text=getFriendlyFullProgramName();
					}

					if(descriptionText=="")
					{
						if(progressForm.labelDescription!=null)
						{
							descriptionText=progressForm.labelDescription.Text;
						}
					}

					// Animates trailing dots: the text from the first " ." to the end is the tail.
					// Below 10 characters another " ." is appended, and at 10 the tail collapses
					// back to one " .". Traced with an empty description each time: "Loading"
					// becomes "Loading .", then grows to "Loading . . . . ." (tail of 10), then
					// returns to "Loading .".
					string dots=" .";

					string tempPortion="";
					int indexNum=0;
					
					indexNum=descriptionText.IndexOf(dots);
					if(indexNum!=-1)
					{
						tempPortion=descriptionText.Substring(indexNum);
					}

					if(tempPortion.Length>=10)
					{
						descriptionText=descriptionText.Replace(tempPortion,dots);
					}
					else
					{
						descriptionText+=dots;
					}

					//Update the text
					if(progressForm.labelDescription!=null)
					{
						// Assigning only on change avoids needless repaints of the label.
						if(progressForm.labelDescription.Text != descriptionText)
						{
							progressForm.labelDescription.Text = descriptionText;
						}
					}
				
					progressForm.BringToFront();
					progressForm.Refresh();
				}
			}			
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"SetDescription(string descriptionText)",ex.Message,ex.StackTrace,ex);
			}
			Application.DoEvents();
		}
		public void SetStep()
		{
			try
			{
				if(progressForm!=null)
				{
					if(progressForm.progressBar!=null)
					{
						// PerformStep adds Step to Value and stops at Maximum. For example, with
						// 0..10 and step 3 the bar shows 3, 6, 9, 10, 10.
						if(progressForm.progressBar.Step!=step)
						{
							progressForm.progressBar.Step=step;
						}
						progressForm.progressBar.PerformStep();
						progressForm.Refresh();
					}
				}
			}			
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"SetStep()",ex.Message,ex.StackTrace,ex);
			}
			Application.DoEvents();
		}
		/// <summary>
		/// Runs entirely on the calling thread, with no Invoke, unlike the one-argument overload.
		/// </summary>
		public void PerformUpdateProgress(string descriptionText,int percentageComplete)
		{
			try
			{
				if(progressForm!=null)
				{
					if(progressForm.Text=="")
					{
						progressForm.Text=getFriendlyFullProgramName();
					}

					if(progressForm.progressBar!=null)
					{
						// With -1 the bar wraps, resetting from Maximum to Minimum before
						// stepping. For 0..10 with step 5 it shows 5, 10, 5, 10.
						if(percentageComplete==-1)
						{
							if(progressForm.progressBar.Step!=step)
							{
								progressForm.progressBar.Step=step;
							}

							if(progressForm.progressBar.Value==progressForm.progressBar.Maximum)
							{
								progressForm.progressBar.Value=progressForm.progressBar.Minimum;
							}
							progressForm.progressBar.PerformStep();
						}
						else
						{
							// The value is used as a raw bar value, so it must lie within the
							// bar's Minimum..Maximum. Otherwise the setter throws, the outer catch
							// logs it, and the description is not updated.
							progressForm.progressBar.Value=percentageComplete;
						}
						
						if(descriptionText=="")
						{
							descriptionText=progressForm.labelDescription.Text;
						}
			
						// Uses the same dot animation as SetDescription.
						string dots=" .";

						string tempPortion="";
						int indexNum=0;
						
						indexNum=descriptionText.IndexOf(dots);
						if(indexNum!=-1)
						{
							tempPortion=descriptionText.Substring(indexNum);
						}

						if(tempPortion.Length>=10)
						{
							descriptionText=descriptionText.Replace(tempPortion,dots);
						}
						else
						{
							descriptionText+=dots;
						}

						//Update the text
						if(progressForm.labelDescription!=null)
						{
							progressForm.labelDescription.Text=descriptionText;
						}
						progressForm.Refresh();
						if(progressForm.isCancelling==true)
						{
							CloseProgress();
						}
					}
				}
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"PerformUpdateProgress(string descriptionText, int percentageComplete)",ex.Message,ex.StackTrace,ex);
			}
			Application.DoEvents();
		}
		public void CloseProgress()
		{
			try
			{
				
				if(progressForm!=null)
				{
					// A dialog with a window handle is closed through KillMe on its own thread.
					// Invoke waits for it, so the Dispose below follows the close.
					if(progressForm.IsHandleCreated==true)
					{
						progressForm.Invoke(new EventHandler(progressForm.KillMe));
					}
					else
					{
						progressForm.Visible=false;
						progressForm.Close();
					}
					progressForm.Dispose();
					progressForm=null;
				}
				if(progressForm!=null)
				{
					if(progressForm.IsHandleCreated==true)
					{
						progressForm.Invoke(new EventHandler(progressForm.KillMe));
					}
					else
					{
						progressForm.Visible=false;
						progressForm.Close();
					}
					progressForm.Dispose();
					progressForm=null;
				}
				
				
				SetCursor(Cursors.Default,"");
			}
			catch(Exception ex)
			{
				errorLogger.LogError(MODULENAME,"CloseProgress()",ex.Message,ex.StackTrace,ex);
			}
		}

		/// <summary>
		/// Takes its arguments as text, minimum, maximum, step and reorders them into
		/// InitializeProgress's minimum, step, maximum, text.
		/// </summary>
		public void InitializeProgressBar(
			string strText, 
			int intMinimum, 
			int intMaximum, 
			int intStep)
		{
			InitializeProgress(intMinimum,intStep,intMaximum,strText);
		}
		
		/// <summary>
		/// The cancel result of UpdateProgress is discarded here and in the overload below.
		/// </summary>
		public void UpdateProgressBar()
		{
			UpdateProgress();
		}
		public void UpdateProgressBar(string description, int percentageComplete)
		{
			UpdateProgress(description,percentageComplete);
		}
		
		public void TerminateProgressBar()
		{
			CloseProgress();
		}

		public void SetCursor(Cursor newCursor, string text)
		{
		}

		/// <summary>
		/// Creates a Config_System, calls Load and returns its ProgramName. It is called on each
		/// applied InitializeProgress and whenever the dialog's title is empty.
		/// </summary>
		private string getFriendlyFullProgramName()
		{
			string returnValue="";
			easySuite.UpdateDAO.Config_System m_config_system = new easySuite.UpdateDAO.Config_System();
			bool m_bool_success=false;
			m_bool_success = m_config_system.Load();
									
			returnValue = m_config_system.ProgramName;
			m_config_system=null;
			return returnValue;
		}

		#endregion

	}
}
