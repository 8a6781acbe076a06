using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.BackupRecoveryView
{
	public class BackupRecoveryForm : System.Windows.Forms.Form
	{
	}
}
