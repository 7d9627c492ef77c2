/*
 * Builds one day's program list from bulletin-board posts. The argument "boardURL,keyword" selects
 * the threads whose titles contain the keyword, ignoring case. Their replies are merged and sorted
 * by time, and each reply posted on the given day becomes a program lasting until the next reply.
 * EditRadioStation edits the same two-field argument through _2chDialog.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DorteRa.Core.BBS;
using System.Windows.Forms;

namespace DorteRa.Core.Radio
{
    public class _2chGeter : BaseRadioProgramGeter
    {
        public override RadioProgram[] GetPrograms(string arg, DateTime date)
        {
            if (string.IsNullOrEmpty(arg))
                throw new RadioProgramGeterException("スレッド抽出設定がされていません。");
            var s = arg.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (s.Length < 2)
                throw new RadioProgramGeterException("スレッド抽出設定がされていません。");
            if (string.IsNullOrEmpty(s[0]) || string.IsNullOrEmpty(s[1]))
                throw new RadioProgramGeterException("スレッド抽出設定がされていません。");

            var list = new List<BBSResItem>();
            try
            {
                var keyword = s[1].ToLower();
                foreach (var a in Array.FindAll(_2chUtility.GetThreadItems(s[0]),
                                                delegate(BBSThreadItem x) { return x.Title.ToLower().IndexOf(keyword) >= 0; }))
                {
                    // A thread dated after the requested day is skipped. Earlier threads are kept,
                    // and their replies are filtered by day below.
                    if (a.Time.Date <= date.Date)
                        list.AddRange(_2chUtility.GetResItems(a.URL));
                }
            }
            catch (BBSException ex)
            {
                throw new RadioProgramGeterException(ex);
            }
            // Sorting replies from all threads together makes "next reply" in the loop below mean
            // the next post across every matched thread.
            list.Sort(delegate(BBSResItem x, BBSResItem y) { return x.Time.CompareTo(y.Time); });

            var list1 = new List<RadioProgram>();
            for (int i = 0; i != list.Count; i++)
            {
                var r = list[i];
                if (r.Time >= date.Date && r.Time < date.AddDays(1).Date)
                {
                    // A program ends where the next reply begins, even if that reply is on the
                    // next day, and the last reply runs until now. For example, replies at 10:00
                    // and 10:05 give a five-minute program at 10:00.
                    var end = (i + 1 < list.Count) ? list[i + 1].Time : DateTime.Now;
                    list1.Add(new RadioProgram(r.Res, null, string.Format("{0}:{1}:{2}", r.Number, r.Name, r.ID), "", "", r.Time, end - r.Time));
                }
            }
            list1.Sort(delegate(RadioProgram x, RadioProgram y) { return x.Begin.CompareTo(y.Begin); });
            return list1.ToArray();
        }

        public override string EditRadioStation(IWin32Window dialogOwner, string arg)
        {
            using (var f = new _2chDialog())
            {
                if (!string.IsNullOrEmpty(arg))
                {
                    var args = arg.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    f.BordURL = (args.Length > 0) ? args[0] : null;
                    f.ThreadKeyword = (args.Length > 1) ? args[1] : null;
                }
                if (f.ShowDialog(dialogOwner) == DialogResult.OK)
                    return string.Join(",", new string[] { f.BordURL, f.ThreadKeyword });
                return arg;
            }
        }
    }
}
