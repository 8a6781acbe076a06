using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO
{
	// SKELETON
	public class Config_Module_easyFabrics : QuanoLix.easySuite.easyModules.ConfigDAO.Config_Module
	{
	}
}
