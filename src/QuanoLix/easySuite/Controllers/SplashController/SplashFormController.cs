/*
 * Shows a SplashForm in two ways: as an instance form shown modelessly on the caller's thread, or
 * as a shared static form running its own message loop. updateSplashScreen writes a message to
 * whichever form exists, and each close method clears its own reference.
 */
using System;
using System.Data;

using System.Windows.Forms;
using QuanoLix.easySuite.Views.SplashView;

namespace QuanoLix.easySuite.Controllers.SplashController
{

	/// <summary>
	/// This is the controller class for SplashForm functionality.
	/// </summary>

	public class SplashFormController
	{

		/// <summary>
		/// Shared by every controller instance; StartSplash sets it and CloseSplash clears it.
		/// </summary>
		public static SplashForm splash = null;

		public SplashForm splashForm;

		private int currentModuleID=0;

		public int CurrentModuleID
		{
			get { return currentModuleID; }
			set { currentModuleID = value; }
		}


		public SplashFormController()
		{
		}

		public void ShowSplashScreen(int currentmoduleid, DataTable modulesdatatable, DataTable licensesdatatable)
		{
				currentModuleID=currentmoduleid;
				splashForm = new SplashForm(CurrentModuleID, modulesdatatable, licensesdatatable);
				splashForm.SetLabels();
				splashForm.BringToFront();

				splashForm.Show();


		}


		public void CloseSplashScreen()
		{
			if (splashForm != null)
			{
				splashForm.Close();
				// Clearing the reference makes later close calls do nothing.
				splashForm = null;
			}
		}


		static public void StartSplash(int currentmoduleid, DataTable modulesdatatable, DataTable licensesdatatable)
		{
				splash=new SplashForm(currentmoduleid, modulesdatatable, licensesdatatable);
				// Application.Run blocks the calling thread until this form closes.
				Application.Run(splash);
		}

		public void CloseSplash()
		{
			if(splash==null)
				return;

			// Invoke runs KillMe on the thread that owns the form, as Windows Forms requires.
			splash.Invoke(new System.EventHandler(splash.KillMe));
			splash.Dispose();
			splash=null;
		}

		public void updateSplashScreen(string strMessage)
		{

			if (splashForm != null)
			{
				splashForm.labelProcess.Text = strMessage;
				splashForm.SetLabels();

			}


			// When both forms exist, both are updated.
			if (splash != null)
			{
				splash.labelProcess.Text = strMessage;
				splash.SetLabels();
			}

		}


	}
}
