/*
 * Plugin wrapping a TBSProgramGeter in the SQLite cache, with a fixed title and description. The
 * Guid attribute fixes the type GUID, which both the Guid property and the cache file name
 * "TBS_<guid>.db" use.
 */
using System;

using System.Runtime.InteropServices;
using DorteRa.Core.Radio;
using System.Data.Common;

namespace DorteRa.Core.Radio
{
    [Guid("A08B4A42-D83B-4199-B4B2-7274ECFF8171")]
    public class TBSProgramGeterPlugin : DBRadioProgramGeter, IRadioProgramGeterPlugin
    {
        public string Title
        {
            get 
            { 
                return "TBSラジオ番組";
            }
        }

        public string Description
        {
            get 
            { 
                return "TBSラジオの番組表から番組情報を取得します。";
            }
        }

        public Guid Guid
        {
            get 
            { 
                return GetType().GUID;
            }
        }

        public TBSProgramGeterPlugin()
            : base(new TBSProgramGeter(), "TBS_")
        {
        }
    }
}
