using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView
{
	// SKELETON
	public class AvailableFabricsInfoPanelView : IInfoPanelView
	{
	}
}
