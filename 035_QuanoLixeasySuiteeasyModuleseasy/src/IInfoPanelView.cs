using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.InfoPanelView
{
	// SKELETON
	public class IInfoPanelView : System.Windows.Forms.Panel
	{
		private const string MODULENAME = "IInfoPanelView.cs";

		public IInfoPanelView()
		{
		}

		public virtual void EnableEditButtons()
		{ }

		public virtual void EnableMenuItems_Tools()
		{ }

		public virtual void InitializeButtons()
		{ }

		public virtual void InitializeChartInformation()
		{ }

		public virtual void InitializeChartTitle()
		{ }

		public virtual void InitializeData()
		{ }

		public virtual void InitializeFilters()
		{ }

		public virtual void InitializeGroupHeadings()
		{ }

		public virtual void InitializeInformationData()
		{ }

		public virtual void InitializeInformationLabel()
		{ }

		public virtual void InitializePanel(int paneltoolbarheight)
		{ }

		public virtual void InitializePicture()
		{ }

		public virtual void ResizePanel(int chartWidth, int top)
		{ }

		public virtual void ResizePanel(int chartWidth, int top, int spacerLeft)
		{ }

		public virtual bool Save()
		{ return false; }

		public virtual void SetButtonsBounds(int intLeft)
		{ }

		public virtual void SetChartInformationBounds()
		{ }

		public virtual void SetChartInformationData()
		{ }

		public virtual void SetChartInformationDataBounds()
		{ }

		public virtual void SetFiltersBounds()
		{ }

		public virtual void SetGroupColumnsBounds()
		{ }

		public virtual void SetPictureBounds()
		{ }

		public virtual void buttonAdd_Click(object sender, EventArgs e)
		{ }

		public virtual void buttonDelete_Click(object sender, EventArgs e)
		{ }

		public virtual void buttonEdit_Click(object sender, EventArgs e)
		{ }

		public virtual void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
		{ }

		public virtual void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{ }
	}
}
