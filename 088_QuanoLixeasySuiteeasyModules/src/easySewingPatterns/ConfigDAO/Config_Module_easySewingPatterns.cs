using System;
using System.Data;

using QuanoLix.easySuite.easyModules.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.ConfigDAO
{
    public class Config_Module_easySewingPatterns : Config_Module
    {
    }
}
