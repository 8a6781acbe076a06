using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Views.ActivationWizard;

// One test at a time: Mono's drawing and the suite's windows are not safe to use from two test threads at once (two
// collections run side by side crashed the test host).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuanoLix.easySuite.Tests.Shell
{
	/// <summary>
	/// The web and SMTP server stand-ins (stubs/servers/*.py) started by a test on free ports of its own, with the
	/// website and e-mail settings in the test's system database (CONFIG) pointed at them; stopped on Dispose.
	/// </summary>
	public sealed class ServerStandIns : IDisposable
	{
		private readonly List<Process> servers = new List<Process>();

		public int WebPort { get; private set; }
		public int SmtpPort { get; private set; }
		public string MailFolder { get; private set; }

		public ServerStandIns(DatabaseFixture fixture, string latestBuild = "5000")
		{
			MailFolder = Path.Combine(fixture.Root, "mail-" + Guid.NewGuid().ToString("N"));
			WebPort = FreePort();
			SmtpPort = FreePort();
			string servers = Path.Combine(RepositoryRoot(), "stubs", "servers");
			Start(Path.Combine(servers, "webserver.py"), "--port " + WebPort + " --latest-version 5.0 --latest-build " + latestBuild, WebPort);
			Start(Path.Combine(servers, "smtpserver.py"), "--port " + SmtpPort + " --folder \"" + MailFolder + "\"", SmtpPort);
			PointConfigAt(fixture.SystemDatabase, "http://127.0.0.1:" + WebPort + "/", SmtpPort.ToString());
		}

		/// <summary>The messages the SMTP stand-in has stored, oldest first.</summary>
		public string[] Mail()
		{
			if (!Directory.Exists(MailFolder))
			{
				return new string[0];
			}
			return Directory.GetFiles(MailFolder, "*.eml").OrderBy(f => f).Select(File.ReadAllText).ToArray();
		}

		/// <summary>Rewrites the CONFIG website addresses to the given base and the SMTP port.</summary>
		public static void PointConfigAt(string systemDatabase, string webBase, string smtpPort)
		{
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + systemDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = "UPDATE CONFIG SET KEYVALUE = @base || substr(KEYVALUE, instr(substr(KEYVALUE, 8), '/') + 7) "
						+ "WHERE MODULEID = 0 AND KEYNAME LIKE 'WEBSITE_%' AND KEYVALUE LIKE 'http://%'";
					command.Parameters.AddWithValue("@base", webBase.TrimEnd('/'));
					command.ExecuteNonQuery();
					command.CommandText = "UPDATE CONFIG SET KEYVALUE = @port WHERE MODULEID = 0 AND KEYNAME = 'EMAIL_PORT'";
					command.Parameters.AddWithValue("@port", smtpPort);
					command.ExecuteNonQuery();
				}
			}
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private void Start(string script, string arguments, int port)
		{
			// The interpreter itself, not a launcher in front of it, so that Kill ends the server.
			ProcessStartInfo start = new ProcessStartInfo(Python(), "\"" + script + "\" " + arguments);
			start.UseShellExecute = false;
			// Its output is read here, so that the server holds none of the test host's own output streams.
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			Process server = Process.Start(start);
			server.BeginOutputReadLine();
			server.BeginErrorReadLine();
			servers.Add(server);
			for (int i = 0; i < 100; i++)
			{
				try
				{
					using (new TcpClient("127.0.0.1", port))
					{
						return;
					}
				}
				catch (SocketException)
				{
					System.Threading.Thread.Sleep(100);
				}
			}
			throw new InvalidOperationException(script + " did not start on port " + port);
		}

		private static string python;

		/// <summary>The interpreter itself (not a launcher in front of it, which Kill would end alone).</summary>
		internal static string Python()
		{
			if (python == null)
			{
				ProcessStartInfo start = new ProcessStartInfo("python3", "-c \"import sys; print(sys.executable)\"");
				start.UseShellExecute = false;
				start.RedirectStandardOutput = true;
				using (Process process = Process.Start(start))
				{
					python = process.StandardOutput.ReadToEnd().Trim();
					process.WaitForExit();
				}
			}
			return python;
		}

		public void Dispose()
		{
			foreach (Process server in servers)
			{
				try
				{
					server.Kill();
					server.WaitForExit(5000);
				}
				catch (InvalidOperationException)
				{
				}
			}
		}

		private static string RepositoryRoot()
		{
			DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (directory != null && !Directory.Exists(Path.Combine(directory.FullName, "stubs", "servers")))
			{
				directory = directory.Parent;
			}
			return directory.FullName;
		}
	}

	/// <summary>
	/// Answers the dialogs a job opens as a user would: while the test's code waits in a dialog's modal loop, a
	/// timer on the same thread finds the newest open form of the type asked for and runs the user's action on it
	/// (each action once, in order). A modal form that no step answers within 15 seconds is cancelled, and Dispose
	/// then fails the test with its name, so that a job that stops on an unexpected question can't hang the run.
	/// </summary>
	public sealed class DialogDriver : IDisposable
	{
		private readonly Timer timer = new Timer();
		private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();

		public List<string> Seen { get; private set; }

		private readonly List<string> unanswered = new List<string>();
		private Form waiting;
		private DateTime waitingSince;

		public DialogDriver()
		{
			Seen = new List<string>();
			timer.Interval = 200;
			timer.Tick += Tick;
			timer.Start();
		}

		/// <summary>Runs the action on the next shown form of type T (and matching the test, if one is given).</summary>
		public DialogDriver On<T>(Action<T> action, Func<T, bool> test = null) where T : Form
		{
			steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(
				form => form is T && (test == null || test((T)form)),
				form => action((T)form)));
			return this;
		}

		/// <summary>True for a message box (Mono's MessageBoxForm).</summary>
		public static bool IsMessage(Form form)
		{
			return form.GetType().Name == "MessageBoxForm";
		}

		/// <summary>Clicks the form's button that has the text given (an "&" of its access key left out).</summary>
		public static void Press(Form form, string text)
		{
			StartTests.Find<Button>(form).First(b => b.Text.Replace("&", "") == text).PerformClick();
		}

		public int Pending
		{
			get { return steps.Count; }
		}

		private void Tick(object sender, EventArgs e)
		{
			Form[] forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.IsDisposed).Reverse().ToArray();
			Form found = steps.Count == 0 ? null : forms.FirstOrDefault(steps.Peek().Key);
			if (found != null)
			{
				KeyValuePair<Func<Form, bool>, Action<Form>> step = steps.Dequeue();
				Seen.Add(found.GetType().Name + ": " + found.Text);
				// Mono doesn't tick a timer again while its Tick runs: the action runs after it, so that a dialog the
				// action opens is answered too.
				found.BeginInvoke((Action)(() => step.Value(found)));
				return;
			}
			Form modal = forms.FirstOrDefault(f => f.Modal);
			if (modal != waiting)
			{
				waiting = modal;
				waitingSince = DateTime.Now;
			}
			else if (modal != null && DateTime.Now - waitingSince > TimeSpan.FromSeconds(15))
			{
				unanswered.Add(modal.GetType().Name + ": " + modal.Text);
				waiting = null;
				modal.DialogResult = DialogResult.Cancel;
			}
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
			if (unanswered.Count > 0)
			{
				throw new InvalidOperationException("Unanswered dialogs: " + string.Join("; ", unanswered));
			}
		}
	}

	/// <summary>
	/// A module's jobs as a user runs them: the suite starts on the module (as a trial, with no chart left open from
	/// an earlier run), the job runs on it, and the suite is closed. A failing step is reported with the dialogs seen,
	/// also when an unanswered dialog follows.
	/// </summary>
	public static class ModuleJobs
	{
		public static void Run<T>(DatabaseFixture fixture, int moduleID, Action<FormeasySuite, T, DialogDriver> job) where T : class
		{
			StartTests.SetStartPreferences(moduleID);
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = "DELETE FROM OPENEDCHART WHERE MODULEID = @module";
					command.Parameters.AddWithValue("@module", moduleID);
					command.ExecuteNonQuery();
				}
			}

			Exception failure = null;
			List<string> seen = null;
			try
			{
				using (new ServerStandIns(fixture))
				using (DialogDriver driver = new DialogDriver())
				using (FormeasySuite suite = new FormeasySuite())
				{
					seen = driver.Seen;
					driver.On<ActivationWizardForm>(StartTests.ContinueTrial);
					suite.Show();
					Application.DoEvents();
					T module = Xunit.Assert.IsType<T>(suite.CurrentModule);
					try
					{
						job(suite, module, driver);
					}
					catch (Exception exception)
					{
						failure = exception;
					}
					suite.Close();
				}
			}
			catch (InvalidOperationException unanswered)
			{
				failure = new InvalidOperationException((failure == null ? "" : failure + "\n") + unanswered.Message, failure);
			}
			if (failure != null)
			{
				throw new Xunit.Sdk.XunitException("Dialogs seen: " + string.Join("; ", seen ?? new List<string>()) + "\n" + failure);
			}
		}

		/// <summary>A table opened by its menu item and closed by File > Close 110 times in one session (past the first
		/// hundred open charts): how many of the openings showed it.</summary>
		public static int TimesShownOfAHundredAndTen(MenuItem open, MenuItem close, Func<bool> shown)
		{
			int times = 0;
			for (int i = 0; i < 110; i++)
			{
				open.PerformClick();
				if (shown())
				{
					times++;
				}
				close.PerformClick();
			}
			return times;
		}
	}
}
