using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.MoveRowController
{
    public class MoveRowFormController
    {
    }
}
