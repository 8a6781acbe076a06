using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.PictureController
{
    public class PictureFormController
    {
    }
}
