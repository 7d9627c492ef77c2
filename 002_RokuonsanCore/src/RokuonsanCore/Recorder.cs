using System;
using System.IO;
using RokuonsanCore.Properties;
using RokuonsanComponent;

namespace RokuonsanCore
{
    partial class Recorder : CaptureGraphBase
    {
        #region プロパティー

        public string Path { get { return _path; } }
        /// <summary>
        /// The recorder's own filters are released before the base releases the shared capture
        /// interfaces; the finally block still runs base.Dispose if that release throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseRecorderFilters();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        string _path;
        AudioTag _tag;
        public AudioTag Tag { get { return _tag; } }

        /// <summary>
        /// Boxed as ValueType, so the value is null until it is set.
        /// </summary>
        ValueType _beginTime;
        public ValueType BeginTime { get { return _beginTime; } }

        #endregion

        #region private CaptureFilterHandle _dstFilter;
        CaptureFilterHandle _dstFilter;
        #endregion
    }
}
