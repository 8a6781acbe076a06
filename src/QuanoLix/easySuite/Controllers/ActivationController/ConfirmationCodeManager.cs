using System;
using System.Data;
using QuanoLix.easySuite.ConfigDAO;

namespace QuanoLix.easySuite.Controllers.ActivationController
{
	/// <summary>
	/// Checks a confirmation code that the activation desk sent against the confirmation code
	/// format of the module's package in the activation key formats: the same dash-separated
	/// fields, each of the same length, with a digit where the format has a digit and a letter
	/// where it has a letter. A package with no confirmation code format accepts no code.
	/// </summary>
	public class ConfirmationCodeManager
	{
		private int currentModuleID = 0;

		public ConfirmationCodeManager(int moduleid)
		{
			currentModuleID = moduleid;
		}

		public bool verifyConfirmationCode(string confirmationCode, int package)
		{
			if (String.IsNullOrEmpty(confirmationCode))
			{
				return false;
			}
			ActivationKeyFormats activationKeyFormats = new ActivationKeyFormats();
			DataRow formatRow = activationKeyFormats.FindByModule(package, currentModuleID);
			if (formatRow == null)
			{
				return false;
			}
			string format = formatRow[activationKeyFormats.FIELD_ACTIVATIONKEYFORMATCONFIRMATIONCODE].ToString();
			return matchesFormat(confirmationCode.Trim().ToUpper(), format.Trim().ToUpper());
		}

		private bool matchesFormat(string code, string format)
		{
			if (format == "" || code.Length != format.Length)
			{
				return false;
			}
			for (int i = 0; i < format.Length; i++)
			{
				if (format[i] == '-' ? code[i] != '-' : Char.IsDigit(format[i]) != Char.IsDigit(code[i]) || !Char.IsLetterOrDigit(code[i]))
				{
					return false;
				}
			}
			return true;
		}
	}
}
