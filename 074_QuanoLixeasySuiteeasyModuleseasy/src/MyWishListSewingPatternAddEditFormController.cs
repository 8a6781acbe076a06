using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.AddEditFormController
{
    public class MyWishListSewingPatternAddEditFormController
    {
    }
}
