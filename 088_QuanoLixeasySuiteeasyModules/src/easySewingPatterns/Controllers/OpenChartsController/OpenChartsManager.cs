using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.OpenChartsController
{
    public class OpenChartsManager
    {
    }
}
