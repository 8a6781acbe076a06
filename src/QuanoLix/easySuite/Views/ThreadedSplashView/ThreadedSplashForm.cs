using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.SplashView;

namespace QuanoLix.easySuite.Views.ThreadedSplashView
{
	/// <summary>
	/// Summary description for ThreadedSplashForm.
	/// </summary>
	public class ThreadedSplashForm
	{
		private int currentModuleID = 0;
		public int CurrentModuleID
		{
			get => currentModuleID;
		    set => currentModuleID = value;
		}

		public SplashForm splashForm;
		public Form mdiParent;
		public DataTable modulesDataTable;
		public DataTable licensesDataTable;
		public static SplashForm splash = null;	// Reference to our splash window instance


		/// <summary>
		/// this is the threaded splashform
		/// </summary>
		public ThreadedSplashForm()
		{
		}
		public ThreadedSplashForm(DataTable modulesdatatable, DataTable licensesdatatable)
		{
			modulesDataTable = modulesdatatable;
			licensesDataTable = licensesdatatable;
		}

		/// <summary>
		/// Passing mdiParent to Show makes it the owner, so the splash stays above it; SetLocation
		/// runs after Show so the size is final.
		/// </summary>
		public void ShowSplashScreen(int currentmoduleid, DataTable modulesdatatable, DataTable licensesdatatable)
		{
			currentModuleID = currentmoduleid;
			modulesDataTable = modulesdatatable;
			licensesDataTable = licensesdatatable;

			splashForm = new SplashForm(currentModuleID, modulesDataTable, licensesDataTable);
			splashForm.SetLabels( );
			Control bringtofront = splashForm;
			bringtofront.BringToFront();

			Form form = splashForm;
			form.Show(mdiParent);

			SetLocation();
		}
		public void CloseSplashScreen()
		{
			if (splashForm == null)	return;

			splashForm.Close();
			splashForm = null;
		}
		/// <summary>
		/// Static method to create an instance of the splash form on its own
		/// thread and show it. It will stay up until reference is set to null.
		/// </summary>
		
		public static void StartSplash(int currentmoduleid, DataTable modulesdatatable, DataTable licensesDataTable)
		{
			splash = new SplashForm(currentmoduleid, modulesdatatable, licensesDataTable);
			// Application.Run blocks until the form closes, so this must run on its own thread.
			Application.Run(splash);
		}

		/// <summary>
		/// Method to tell a splash form (running on another thread)
		/// to close and dispose itself.
		/// </summary>
		public   void CloseSplash()
		{
			if (splash == null)
				return;		// Nothing to do

			// Notice that we invoke the KillMe event procedure ON the thread
			// where splash was created. This avoids a threading deadlock.

			// Invoke takes a delegate for a target, EventHandler expects
			// parameters (Object, EventArgs) so need a dummy param.
			// Wait until the splash thread has created the window handle.
			while (!splash.IsHandleCreated)
				System.Threading.Thread.Sleep(10);
			splash.Invoke(new EventHandler(splash.KillMe));
			splash.Dispose();			// Lets run on new thread dispose & exit now
			splash = null;				// Remove reference - thread gets cleaned up
		}


		/// <summary>
		/// Both the owned and the static splash get the message when both exist.
		/// </summary>
		public void updateSplashScreen(string strMessage)
		{
			//Threaded method
			if (splashForm != null)
			{
				splashForm.labelProcess.Text = strMessage;
				splashForm.SetLabels( );
				Control bringtofront = splashForm;
				bringtofront.BringToFront();

			}

			//static method
			if (splash != null)
			{
				SplashForm s = splash;
				MethodInvoker update = delegate
				{
					s.labelProcess.Text = strMessage;
					s.SetLabels( );
					Control bringtofront = s;
					bringtofront.BringToFront();
				};
				if (s.InvokeRequired)
					s.Invoke(update);
				else
					update();
			}


		}
		public void SetLocation()
		{
			var p = new ConfigDAO.Preference();
			// get last main window position
			bool visible = true;
			// The return value is unused; only MainWindow_Size filled in on p matters here.
			var found = p.LoadByModule(0, visible);
			int left = 0;
			int top = 0;
			int width = 0;
			int height = 0;
			if (!string.IsNullOrEmpty(p.MainWindow_Size))
			{
				var strSep = ",";
				char[] charSeparator = strSep.ToCharArray();
				// Split yields "{Width=…" first and "Height=…}" second; with no comma strMenu[1]
				// does not exist and the indexing throws.
				string[] strMenu = p.MainWindow_Size.Split(charSeparator);
				var width1 = strMenu[0];
				// Worked case: "{Width=1024, Height=768}" gives 1024 here and 768 below;
				// Convert.ToInt32 accepts the leading space.
				width = Convert.ToInt32(width1.Replace("{Width=", ""));
				var height1 = strMenu[1];
				height = Convert.ToInt32(height1.Replace("Height=", "").Replace("}", ""));
			}
			int x = left;
			int y = top;
			// The saved size wins over mdiParent; with a saved 1024x768 and a 400x300 splash the
			// form goes to (312, 234).
			if (width != 0 && height != 0)
			{
				// This branch reads splashForm without a null check, so it assumes
				// ShowSplashScreen has already set it.
				x = (width - splashForm.Width) / 2;
				y = (height - splashForm.Height) / 2;
			}
			else
			{
				if (mdiParent != null && splashForm != null)
				{
					x = (mdiParent.Width - splashForm.Width) / 2;
					y = (mdiParent.Height - splashForm.Height) / 2;
				}
			}

			if (splashForm != null)
			{
				splashForm.Location = new Point(x, y);
			}
		}
		public void SetLocation(int left, int top)
		{
			if (splashForm != null)
			{
				splashForm.Location = new Point(left, top);
			}
		}
	}
}
