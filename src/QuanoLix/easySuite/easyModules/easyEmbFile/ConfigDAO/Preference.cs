using System;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO
{
	/// <summary>
	/// easyEmbFile's preferences: the modules' preference rows (PREFERENCE) read and written for
	/// module 2, so the per-module keys (new chart window, startup, titles ...) are this module's own.
	/// </summary>
	public class Preference : QuanoLix.easySuite.easyModules.ConfigDAO.Preference
	{
		private const string MODULENAME = "Preference.cs";
		private const int MODULEID_easyEmbFile = 2;

		public Preference() : base(MODULEID_easyEmbFile)
		{
		}

		/// <summary>
		/// Loads the preference rows; the per-module keys are taken from this module's rows only.
		/// </summary>
		public override bool LoadByModule(bool doSetFields)
		{
			return this.Load(doSetFields);
		}
	}
}
