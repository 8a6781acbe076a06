/*
 * Builds one MailMessage from the address, subject and body properties and sends it with
 * SmtpClient, reading the server, port and account from a Config_System loaded anew on each Send.
 * Address lists take ';' or ',' as separators. Attachments come from the log and data folders
 * under the user data directory and from a list of the user's own files, each only when its flag
 * is set. Set the properties before calling Send; the message and its client are disposed once
 * each send ends.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using QuanoLix.easySuite.UpdateDAO;

namespace QuanoLix.easySuite.Controllers.EmailController
{
	/// <summary>
	/// Sends one e-mail through the SMTP server, port and account that the system config names,
	/// with the suite's log files, user data files and files the user chose attached on request.
	/// </summary>
	public class EmailManager
	{
		private string to = "";
		private string from = "";
		private string cc = "";
		private string bcc = "";
		private string subject = "";
		private string body = "";
		private bool doAttachLogFiles = false;
		private bool doAttachDataFiles = false;
		private bool doAttachUserFiles = false;

		// ---------------------------------------------------------------------------
		#region "Constructor"
		public EmailManager()
		{}
		#endregion
		// ---------------------------------------------------------------------------
		#region "Properties"
		public string To
		{
			get { return to; }
			set { to = value; }
		}

		public string From
		{
			get { return from; }
			set { from = value; }
		}

		public string Cc
		{
			get { return cc; }
			set { cc = value; }
		}

		public string Bcc
		{
			get { return bcc; }
			set { bcc = value; }
		}

		public string Subject
		{
			get { return subject; }
			set { subject = value; }
		}

		public string Body
		{
			get { return body; }
			set { body = value; }
		}

		public bool DoAttachLogFiles
		{
			get { return doAttachLogFiles; }
			set { doAttachLogFiles = value; }
		}

		public bool DoAttachDataFiles
		{
			get { return doAttachDataFiles; }
			set { doAttachDataFiles = value; }
		}

		public bool DoAttachUserFiles
		{
			get { return doAttachUserFiles; }
			set { doAttachUserFiles = value; }
		}
		#endregion
		// ---------------------------------------------------------------------------
		#region "class methods"
		public void Send()
		{
			Send("");
		}

		/// <summary>
		/// Sends the message; attachedFileNames is a semicolon-separated list of the user's files,
		/// attached when DoAttachUserFiles is set. A failure throws to the caller.
		/// </summary>
		public void Send(string attachedFileNames)
		{
			Config_System configSystem = new Config_System();
			configSystem.Load();

			using (MailMessage message = new MailMessage())
			{
				// MailAddress throws on an empty or malformed From, so Send fails before anything
				// is attached.
				message.From = new MailAddress(from);
				addAddresses(message.To, to);
				addAddresses(message.CC, cc);
				addAddresses(message.Bcc, bcc);
				message.Subject = subject;
				message.Body = body;

				if (doAttachLogFiles)
				{
					// The folder path is plain concatenation, so the config values must carry
					// their own separators.
					attachFolder(message, configSystem.Directory_UserData + configSystem.Directory_Logs);
				}
				if (doAttachDataFiles)
				{
					attachFolder(message, configSystem.Directory_UserData + configSystem.Directory_Data);
				}
				if (doAttachUserFiles && !String.IsNullOrEmpty(attachedFileNames))
				{
					// Each name is trimmed; a name with no file behind it, such as a blank between
					// two ';', is skipped without error.
					foreach (string fileName in attachedFileNames.Split(';'))
					{
						if (File.Exists(fileName.Trim()))
						{
							message.Attachments.Add(new Attachment(fileName.Trim()));
						}
					}
				}

				int port = 25;
				Int32.TryParse(configSystem.Email_Port, out port);
				using (SmtpClient client = new SmtpClient(configSystem.Email_SMTPServer, port))
				{
					// With no user name the client sends without credentials.
					if (!String.IsNullOrEmpty(configSystem.Email_UserName))
					{
						client.Credentials = new NetworkCredential(configSystem.Email_UserName, configSystem.Email_Password);
					}
					// Disposing the message at the end of the using block also disposes its
					// attachments, including the memory streams.
					client.Send(message);
				}
			}
		}
		#endregion
		// ---------------------------------------------------------------------------
		#region "private methods"
		private void addAddresses(MailAddressCollection addresses, string addressList)
		{
			if (String.IsNullOrEmpty(addressList))
			{
				return;
			}
			foreach (string address in addressList.Split(';', ','))
			{
				if (address.Trim() != "")
				{
					addresses.Add(address.Trim());
				}
			}
		}

		private void attachFolder(MailMessage message, string folder)
		{
			if (!Directory.Exists(folder))
			{
				return;
			}
			// Only the files directly in the folder are attached, not those in its subfolders;
			// each is read whole into memory and named by its file name alone.
			foreach (string fileName in Directory.GetFiles(folder))
			{
				message.Attachments.Add(new Attachment(new MemoryStream(File.ReadAllBytes(fileName)), Path.GetFileName(fileName)));
			}
		}
		#endregion
	}
}
