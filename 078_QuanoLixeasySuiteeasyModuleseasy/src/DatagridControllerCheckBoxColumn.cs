using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController
{
    public class DatagridControllerCheckBoxColumn
    {
    }
}
