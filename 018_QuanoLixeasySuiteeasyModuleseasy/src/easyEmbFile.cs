using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile
{
	public class easyEmbFile : easyModule
	{
	}
}
