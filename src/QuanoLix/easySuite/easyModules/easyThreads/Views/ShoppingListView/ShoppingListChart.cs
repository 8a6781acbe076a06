using System;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.MasterChartView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.ShoppingListView
{
    /// <summary>
    /// Create Shopping List dialog: like the master thread chart, but a thread already held in
    /// the inventory is left out, so the new chart lists only the threads to buy.
    /// </summary>
    public class ShoppingListChart : MasterChart
    {
        private const string MODULENAME = "ShoppingListChart.cs";

        public ShoppingListChart(OpenChartsManager openchartsmanager, Form mdiparent, easyModule currentmodule)
            : base(openchartsmanager, mdiparent, currentmodule)
        {
            leaveOutInventory = true;
            this.Name = "ShoppingListChart";
            this.Text = "Create Shopping List";
            textBoxName.Text = "Shopping List";
        }
    }
}
