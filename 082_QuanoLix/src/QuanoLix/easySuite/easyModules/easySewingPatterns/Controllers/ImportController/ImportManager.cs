using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImportController
{
    public class ImportManager
    {
		public enum FileType
		{
			None,
			CSV,
			TXT,
			Encrypted
		}

		public enum SourceType
		{
			None,
			MyInventorySewingPatterns,
			MyWishListSewingPatterns,
			SewingPatternDataPack
		}
    }
}
