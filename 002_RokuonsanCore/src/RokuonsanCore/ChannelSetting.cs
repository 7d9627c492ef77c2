/*
 * Holds one channel entry: a trimmed title, a tuner mode and channel number, a visibility flag,
 * and a GUID with its list of RadioStationOption values. Title and TunerMode validate what they
 * accept, and ToString shows the title.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RokuonsanCore
{
    public class ChannelSetting
    {
        #region プロパティー
        /// <summary>
        /// Throws on null or empty before trimming, so a value of only spaces is stored as an empty
        /// string.
        /// </summary>
        public string Title { get { return _title; } set { if (string.IsNullOrEmpty(value)) { throw new ArgumentNullException(); } if (!string.IsNullOrEmpty(value)) { value = value.Trim();} if (_title != value) { _title = value; } } }
        /// <summary>
        /// Non is rejected only when it differs from the current value, because the check sits
        /// inside the change test.
        /// </summary>
        public TunerModeType TunerMode { get { return _tunerMode; } set { if (_tunerMode != value) { if (value == TunerModeType.Non) { throw new ArgumentNullException("TunerMode"); } _tunerMode = value; } } }
        public int Channel { get { return _channel; } set { if (_channel != value) { _channel = value; } } }
        public bool Visible { get { return _visible; } set { if (_visible != value) { _visible = value; } } }
        public Guid GeterID { get { return _geterID; } set { if (_geterID != value) { _geterID = value; } } }
        public List<RadioStationOption> GeterOptions { get { return _geterOptions; } }
        #endregion
        #region private メンバー変数
        private string _title;
        private TunerModeType _tunerMode;
        private int _channel;
        private bool _visible = true;
        private Guid _geterID;
        private List<RadioStationOption> _geterOptions = new List<RadioStationOption>();

        #endregion

        #region public ChannelSetting()
        public ChannelSetting()
        {
           
        }
        #endregion
        public override string ToString()
        {
            // Returns null until Title has been set.
            return this.Title;
        }
    }
}
