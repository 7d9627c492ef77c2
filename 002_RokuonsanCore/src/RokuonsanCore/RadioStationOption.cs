/*
 * Pairs a GUID with an option string; the parameterless constructor leaves Guid.Empty and null.
 */
using System;

namespace RokuonsanCore
{
    public class RadioStationOption
    {
        public RadioStationOption(Guid guid, string option)
        {
            Guid = guid; Option = option;
        }
        public RadioStationOption()
        {
        }
        public Guid Guid { get { return _guid; } set { _guid = value; } }
        public string Option { get { return _option; } set { _option = value; } }

        string _option = null;
        Guid _guid = Guid.Empty;
    }
}
