/*
 * Holds one saved configuration: the profiles with the index of the current one, plus the
 * compressor, channel and external tool settings. The constructor creates every list empty, and no
 * list has a setter. XML serialization therefore fills the existing lists in place, and callers
 * add or remove items on them directly.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RokuonsanCore
{
    /// <summary>
    /// 基本プロファイルを表します。
    /// </summary>
    public class RokuonsanProfile
    {
        #region private

        private List<ProfileSetting> _profileList;                      // プロファイルリスト
        /// <summary>
        /// Not checked against ProfileList; any int is accepted, so code that reads it must keep it
        /// within the list's bounds itself.
        /// </summary>
        private int _currentProfileIndex;                               // プロファイルのインデックス

        private List<CompressorSetting> _compressorList;                // コンプレッサーリスト
        private List<ChannelSetting> _channelList;                      // チャンネルリスト
        private List<ExternalToolSetting> _externalToolList;            // 外部ツールリスト

        #endregion

        #region public

        /// <summary>
        /// プロファイルのリストを取得します。
        /// </summary>
        public List<ProfileSetting> ProfileList
        {
            get
            {
                return this._profileList;
            }
        }
        /// <summary>
        /// プロファイルを取得し、取得または設定します。
        /// </summary>
        public int CurrentProfileIndex
        {
            get
            {
                return _currentProfileIndex;
            }
            set
            {
                _currentProfileIndex = value;
            }
        }

        /// <summary>
        /// 圧縮設定のリストを取得します。
        /// </summary>
        [XmlArrayItem(typeof(WAVECompressorSetting))]
        [XmlArrayItem(typeof(LameCompressorSetting))]
        [XmlArrayItem(typeof(RIFFCompressorSetting))]
        [XmlArrayItem(typeof(MP3CompressorSetting))]
        [XmlArrayItem(typeof(PipeCompressorSetting))]
        [XmlArrayItem(typeof(WMACompressorSetting))]
        public List<CompressorSetting> CompressorList
        {
            // The XmlArrayItem attributes name the six concrete setting types allowed here, so
            // each item is written under its own element name and read back as that type; a type
            // not listed is unknown to the serializer.
            get
            {
                return _compressorList;
            }
        }
        
        /// <summary>
        /// チャンネルプロファイルのリストを取得します。
        /// </summary>
        public List<ChannelSetting> ChannelList
        {
            get
            {
                return _channelList;
            }
        }
        
        /// <summary>
        /// 外部ツールのリストを取得します。
        /// </summary>
        public List<ExternalToolSetting> ExternalToolList
        {
            get
            {
                return _externalToolList;
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public RokuonsanProfile()
        {
            // The lists are created here and never replaced, so references taken from the
            // properties stay valid for the whole life of the object.
            _profileList = new List<ProfileSetting>();
            _compressorList = new List<CompressorSetting>();
            _channelList = new List<ChannelSetting>();
            _externalToolList = new List<ExternalToolSetting>();
        }

        #endregion
    }
}
