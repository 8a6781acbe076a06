using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView
{
	// SKELETON
	public class IAddEditItemView : System.Windows.Forms.Form
	{
		private const string MODULENAME = "IAddEditItemView.cs";

		public IAddEditItemView()
		{
		}

		public virtual void AddEditItemView_Load(object sender, EventArgs e)
		{ }

		public virtual void AddEditItemView_Resize(object sender, EventArgs e)
		{ }

		public virtual void InitializeComponent()
		{ }

		public virtual void LoadFabricComboBox()
		{ }

		public virtual void LoadFabricLineComboBox()
		{ }

		public virtual void LoadFabricManufacturerComboBox()
		{ }

		public virtual void LoadFabricPreCutComboBox()
		{ }

		public virtual void LoadFabricRatingComboBox()
		{ }

		public virtual void LoadMeasurementComboBox()
		{ }

		public virtual bool Save()
		{ return false; }

		public virtual bool SetData()
		{ return false; }

		public virtual bool ValidateForm()
		{ return false; }

		public virtual bool ValidateRequiredFields()
		{ return false; }

		public virtual void comboBoxFabricLine_SelectedIndexChanged(object sender, EventArgs e)
		{ }

		public virtual void comboBoxFabricManufacturer_SelectedIndexChanged(object sender, EventArgs e)
		{ }

		public virtual void comboBoxFabric_SelectedIndexChanged(object sender, EventArgs e)
		{ }

		public virtual void groupBoxDetails_Resize(object sender, EventArgs e)
		{ }

		public virtual void groupBoxFabric_Resize(object sender, EventArgs e)
		{ }
	}
}
