using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.BackupRecoveryView
{
	public class BackupRecoveryForm : System.Windows.Forms.Form
	{
	}
}
