using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView
{
    public class CategoryItemAddEditItemView : IAddEditItemView
    {
    }
}
