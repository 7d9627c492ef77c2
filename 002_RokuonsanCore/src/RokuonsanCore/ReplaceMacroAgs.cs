/*
 * Bundles a date, a profile string, a channel string and an AudioTag into one mutable object; the
 * constructor fills all four through the property setters, and each can be read or replaced
 * afterward.
 */
using System;

namespace RokuonsanCore
{
    /**
    * 文字列置換の引数
    */
    public class ReplaceMacroAgs
    {
        DateTime _date;
        public DateTime Date { get { return _date; } set { _date = value; } }
        
        string _profile;
        public string Profile { get { return _profile; } set { _profile = value; } }
        
        string _channel;
        public string Channel { get { return _channel; } set { _channel = value; } }
        
        AudioTag _tag;
        public AudioTag Tag { get { return _tag; } set { _tag = value; } }

        /// <summary>
        /// No argument is checked, so null strings or a null tag are stored as given.
        /// </summary>
        public ReplaceMacroAgs(DateTime date, string profile, string channel, AudioTag tag)
        {
            Date = date;
            Profile = profile;
            Channel = channel;
            Tag = tag;
        }
    }

}
