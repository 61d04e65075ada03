/*
 * Declares four event source kinds for check results, and an interface whose members move among
 * named options and get or set string attributes on them.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace renrorel
{


    public enum CheckResultType
    {
        LocalWindowsEvent,
        RemoteWindowsEvent,
        SyslogEvent,
        SNMPTrap
    }

    public interface ILandetroCommsConfig
    {
        bool MoveFirstOption();
        bool MoveNextOption();
        bool MoveToOptionByName(string optionName);
        void SetOptionAttribute(string attribute, string val);
        string GetOptionAttribute(string attribute);
    }
}
