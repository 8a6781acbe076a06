using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    public class MyInventoryLists
    {
    }
}
