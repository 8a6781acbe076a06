/*
 * Builds a hidden TextBox in both constructors; the Boolean overload also sets its ReadOnly from
 * the argument, while the parameterless one keeps the TextBox default.
 */
using System;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController
{
    public class ColumnStyleController : IDatagridController
    {
        private const string MODULENAME = "ColumnStyleController.cs";

        public ColumnStyleController() {
            _textBox = new TextBox();
            _textBox.Visible = false;
        }

        public ColumnStyleController(Boolean readOnly)
        {
            _textBox = new TextBox();
            _textBox.Visible = false;
            _textBox.ReadOnly = readOnly;
        }

    }
}
