using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.PanelView
{
	// SKELETON
	public class AvailableFabricsPanelView : System.Windows.Forms.Panel
	{
	}
}
