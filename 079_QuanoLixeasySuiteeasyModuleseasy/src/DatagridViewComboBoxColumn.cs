using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView
{
    public class DatagridViewComboBoxColumn : System.Windows.Forms.DataGridTextBoxColumn
    {
    }
}
