/*
 * Reads and writes application settings as values of one registry key, found by trying the local
 * machine hive and then the current user hive under the first path, then both hives under the
 * second path. The first key found is used. Reads open it read-only, while writes open it with
 * full control after adding an allow-full-control rule for the current account to its access list.
 * Errors are logged and turned into null, an empty string or false instead of being thrown.
 */
using System;
using System.Security.AccessControl;
using Microsoft.Win32;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.DALController
{
	public class RegistryManager
	{
		private const string MODULENAME = "RegistryManager.cs";
		private ErrorLogger errorLogger = new ErrorLogger();

		public RegistryManager()
		{
		}

		/// <summary>
		/// Returns the stored authorization value, or an empty string when the value is missing or
		/// cannot be read.
		/// </summary>
		public string getKey()
		{
			try
			{
				string registrationKey = GetRegistryKeyValue(SUBKEY_VALUE_AUTHORIZATIONKEY);
				return registrationKey;
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "getKey()", ex.Message, ex.StackTrace, ex);
				return string.Empty;
			}
		}

		public RegistryKey GetSubKey()
		{
			bool writable = false;
			RegistryKey subKey = GetSubKey(writable);
			return subKey;
		}

		public RegistryKey GetSubKey(bool writable)
		{
			RegistryKey subKey = null;
			try
			{
				if (writable)
				{
					subKey = GetWritableSubKey();
				}
				else
				{
					// Null is returned only when all four locations are absent.
					subKey = Registry.LocalMachine.OpenSubKey(SUBKEY_QUANOLIXSUITE);
					if (subKey == null)
					{
						subKey = Registry.CurrentUser.OpenSubKey(SUBKEY_QUANOLIXSUITE);
					}
					if (subKey == null)
					{
						subKey = Registry.LocalMachine.OpenSubKey(SUBKEY_QUANOLIX);
					}
					if (subKey == null)
					{
						subKey = Registry.CurrentUser.OpenSubKey(SUBKEY_QUANOLIX);
					}
				}
				return subKey;
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "GetSubKey(bool writable)", ex.Message, ex.StackTrace, ex);
				return null;
			}
		}

		public RegistryKey GetWritableSubKey()
		{
			RegistryKey subKey = null;

			try
			{
				// The rule targets the current domain and user name joined by a backslash.
				string SID = Environment.UserDomainName + @"\" + Environment.UserName;
				RegistryAccessRule rule = new RegistryAccessRule(@SID, RegistryRights.FullControl, AccessControlType.Allow);
				RegistrySecurity sec = new RegistrySecurity();
				sec.AddAccessRule(rule);
				// If a key exists but opening it with full control or rewriting its access list is
				// refused, the exception ends the search and null is returned without trying the
				// later locations.
				subKey = Registry.LocalMachine.OpenSubKey(SUBKEY_QUANOLIXSUITE, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
				// The key's own access list replaces the blank one made above; the rule is added
				// to it and written back.
				if (subKey != null) { sec = subKey.GetAccessControl(); sec.AddAccessRule(rule); subKey.SetAccessControl(sec); }
				if (subKey == null)
				{
					subKey = Registry.CurrentUser.OpenSubKey(SUBKEY_QUANOLIXSUITE, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
					if (subKey != null) { sec = subKey.GetAccessControl(); sec.AddAccessRule(rule); subKey.SetAccessControl(sec); }
				}
				if (subKey == null)
				{
					subKey = Registry.LocalMachine.OpenSubKey(SUBKEY_QUANOLIX, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
					if (subKey != null) { sec = subKey.GetAccessControl(); sec.AddAccessRule(rule); subKey.SetAccessControl(sec); }
				}
				if (subKey == null)
				{
					subKey = Registry.CurrentUser.OpenSubKey(SUBKEY_QUANOLIX, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
					if (subKey != null) { sec = subKey.GetAccessControl(); sec.AddAccessRule(rule); subKey.SetAccessControl(sec); }
				}
				return subKey;
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "GetWritableSubKey()", ex.Message, ex.StackTrace, ex);
				return null;
			}
		}

		public string GetRegistryKeyValue(string valuename)
		{
			try
			{
				string returnValue = "";
				RegistryKey key = GetSubKey();
				if (key != null)
				{
					// A missing key or value gives an empty string, and a non-string value comes
					// back through ToString, e.g. a DWORD 5 as "5".
					if (key.GetValue(valuename) != null)
					{
						returnValue = key.GetValue(valuename).ToString();
					}
					key.Close();
				}
				key = null;
				return returnValue;
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "GetRegistryKeyValue(string subKeyName, string valuename)", ex.Message + Environment.NewLine + "ValueName: " + valuename, ex.StackTrace, ex);
				return string.Empty;
			}
		}

		public bool SaveRegistryKeyValue(string valuename, String text)
		{
			bool textSaved = false;
			try
			{
				bool writable = true;
				RegistryKey key = GetSubKey(writable);
				// False when no writable key was found or opening it failed.
				if (key != null)
				{
					key.SetValue(valuename, text);
					textSaved = true;
					key.Close();
				}
				key = null;
				return textSaved;
			}
			catch (Exception ex)
			{
				// When the authorization value is being written, the log shows *** instead of its
				// text.
				string loggedText = valuename == SUBKEY_VALUE_AUTHORIZATIONKEY ? "***" : text;
				errorLogger.LogError(MODULENAME, "SaveRegistryKeyValue(string subKeyName, string valuename, string text)", ex.Message + Environment.NewLine + "ValueName: " + valuename + Environment.NewLine + "text: " + loggedText, ex.StackTrace, ex);
				return false;
			}
		}

		/// <summary>
		/// Both lookups search the first path before the second.
		/// </summary>
		public static readonly string SUBKEY_QUANOLIXSUITE = "SOFTWARE\\Easy Organizer Suite\\";
		public static readonly string SUBKEY_QUANOLIX = "SOFTWARE\\Bluebell Software\\Easy Organizer Suite\\";
		private static readonly string SUBKEY_VALUE_AUTHORIZATIONKEY = "tgbtg";
	}
}
