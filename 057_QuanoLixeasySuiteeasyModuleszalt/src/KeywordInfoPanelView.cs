using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
	public class KeywordInfoPanelView : IInfoPanelView
	{
	}
}
