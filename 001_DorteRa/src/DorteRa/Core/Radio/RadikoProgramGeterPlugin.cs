/*
 * Downloads Radiko's daily program XML for one area over HTTP and turns the entries of a single
 * station into RadioProgram objects. RadikoProgramGeterPlugin exposes a title, a description and
 * the class's Guid attribute, and hands a new RadikoProgramGeter with the "Radiko_" prefix to
 * DBRadioProgramGeter. The station setting is a string "stationID,areaNumber" that
 * EditRadioStation edits through RadikoDialog. GetPrograms treats the broadcast day as starting at
 * 5:00, picks the today or tomorrow feed, and keeps programs that begin on the requested date. The
 * parsers walk the XML as a small state machine, narrow full-width letters, digits and half-width
 * katakana, strip HTML from performer and description text, and retry when a feed yields nothing;
 * a static semaphore limits downloads to three at once across all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using DorteRa.Core.HTML;
using System.Xml;
using System.IO;
using System.Net;

namespace DorteRa.Core.Radio
{
    /// <summary>
    /// Radikoから番組情報を得るプラグイン。
    /// </summary>
    [Guid("E3646EFE-6BB4-47ee-8209-A8E0EDCFE37A")]
    public class RadikoProgramGeterPlugin : DBRadioProgramGeter, IRadioProgramGeterPlugin
    {

        public string Title
        {
            get { return "Radiko番組"; }
        }
        public string Description
        {
            get { return "Radikoの番組表から番組情報を取得します。"; }
        }
        public Guid Guid
        {
            // Type.GUID returns the value of the GuidAttribute on the class, so every instance
            // reports the same id.
            get { return GetType().GUID; }
        }

        public RadikoProgramGeterPlugin()
            : base(new RadikoProgramGeter(), "Radiko_")
        {

        }


    }

    /// <summary>
    /// Implements GetPrograms and EditRadioStation over Radiko's XML feeds; the only state kept
    /// across calls is the static semaphore.
    /// </summary>
    public class RadikoProgramGeter : DorteRa.Core.Radio.BaseRadioProgramGeter
    {
        /// <summary>
        /// Static, so all getters share it: at most three downloads run at once, and each slot
        /// taken by WaitOne is returned in the finally block of the fetch loop.
        /// </summary>
        static System.Threading.Semaphore semaphore = new System.Threading.Semaphore(3, 3);

        /// <summary>
        /// Full-width katakana listed in the order of the half-width block from ｱ to ﾝ, 45
        /// characters, indexed by a character's offset from 'ｱ'.
        /// </summary>
        private const string WideKana = "アイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン";


        public override RadioProgram[] GetPrograms(string arg, DateTime date)
        {
            List<RadioProgram> rs = new List<RadioProgram>();

            DateTime now = DateTime.Now;

            // Example: at 2:00 on day D, today becomes D-1 5:00; at 9:00 on day D, it becomes D
            // 5:00.
            DateTime today;
            // Radikoの番組表の深夜番組を正しく取得できるように 一旦 午前5時時で丸める

            if (now.Hour < 5)
                today = System.DateTime.Now.Date.AddDays(-1).AddHours(5);
            else
                today = System.DateTime.Now.Date.AddHours(5);

            // The today feed serves the broadcast day's date and the next date, because late-night
            // programs begin after midnight; with today at D-1 5:00 this covers D-1 and D.
            if (date.Date >= today.Date && date.Date <= today.AddDays(1).Date)
            {
                foreach (RadioProgram p in GetRadioPrograms(arg, true))
                {
                    if (p.Begin.Date == date.Date)
                        rs.Add(p);
                }
            }
            // The tomorrow feed covers the next two dates, so the date one day after today's date
            // falls in both ranges and gets programs from both feeds; from either feed, only
            // programs whose Begin falls on the requested date are kept.
            if (date.Date >= today.Date.AddDays(1) && date.Date <= today.AddDays(2).Date)
            {
                foreach (RadioProgram p in GetRadioPrograms(arg, false))
                {
                    if (p.Begin.Date == date.Date)
                        rs.Add(p);
                }
            }
            // Every returned program expires at the next 5:10: at 4:00 that is 5:10 the same day,
            // and at 6:00 it is 5:10 the following day.
            foreach (RadioProgram p in rs)
            {
                p.ExpirationDate = System.DateTime.Now.Date.AddHours(5).AddMinutes(10);
                if (System.DateTime.Now.Hour >= 5)
                    p.ExpirationDate = p.ExpirationDate.AddDays(1);
            }
            return rs.ToArray();
        }






        /// <summary>
        /// The dialog's SelectID is returned only when the user presses OK, otherwise the original
        /// setting comes back unchanged; the using block disposes the dialog either way.
        /// </summary>
        public override string EditRadioStation(IWin32Window dialogOwner, string arg)
        {
            using (RadikoDialog dialog = new RadikoDialog())
            {
                dialog.SelectID = arg;
                if (DialogResult.OK == dialog.ShowDialog(dialogOwner))
                {
                    return dialog.SelectID;
                }
            }
            return arg;
        }



        /// <summary>
        /// Builds a new string one character at a time, and characters outside the four handled
        /// ranges pass through as they are.
        /// </summary>
        private string ToNarrow(string s)
        {
            StringBuilder arrival = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char schar = s[i];
                // Full-width Latin letters and digits shift by a fixed offset, so 'Ａ' becomes 'A'
                // and '９' becomes '9'. A half-width kana such as 'ｶ' sits 5 past 'ｱ' and maps to
                // WideKana[5], 'カ'. Voiced marks, small kana and the long-vowel mark lie outside
                // the range and stay half-width.
                if (schar >= 'Ａ' && schar <= 'Ｚ') schar -= (char)('Ａ' - 'A');
                else if (schar >= 'ａ' && schar <= 'ｚ') schar -= (char)('ａ' - 'a');
                else if (schar >= '０' && schar <= '９') schar -= (char)('０' - '0');
                else if (schar >= 'ｱ' && schar <= 'ﾝ') schar = WideKana[schar - 'ｱ'];
                arrival.Append(schar);
            }
            return arrival.ToString();
        }





        /// <summary>
        /// Same parsing as GetRadioPrograms, but against the epgapi.php endpoint, where the feed
        /// date comes from the date attribute of the progs element instead of from a date element.
        /// </summary>
        private RadioProgram[] GetRadioPrograms_Old(string id, bool today)
        {
            if (string.IsNullOrEmpty(id))
                throw new RadioProgramGeterException("Radikoについての設定が未設定です。");

            // "TBS,13" splits into the station ID "TBS", which is matched against station id
            // attributes, and the area "13", which is sent as area_id=JP13; empty pieces are
            // dropped, so ",13" fails the length check.
            string[] pram = id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (pram.Length < 2)
                throw new RadioProgramGeterException("Radikoについての設定が不足しています。");

            // The loop ends only by returning programs or by throwing; count rises by one with
            // each retry after an empty result.
            for (int count = 0; ; count++)
            {
                // The slot is taken before the try, so the finally block releases only a slot that
                // was actually obtained.
                semaphore.WaitOne();
                try
                {
                    //今日の番組表を得る
                    string url = "http://radiko.jp/epg/newepg/epgapi.php?area_id=JP" + pram[1] + "&mode=" + (today ? "today" : "tomorrow");
                    using (WebClient req = new WebClient())
                    using (Stream resp = req.OpenRead(url))
                    {
                        using (XmlReader xmlR = new XmlTextReader(resp) { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null })
                        {
                            List<RadioProgram> rs = new List<RadioProgram>();
                            RadioProgram p = null;
                            string idattr = "";

                            // Starting value for the date part of program IDs; a progs date
                            // attribute in the feed replaces it.
                            DateTime today_root;
                            // Radikoの番組表の深夜番組を正しく取得できるように 一旦 午前5時時で丸める
                            if (DateTime.Now.Hour < 5)
                                today_root = System.DateTime.Today.AddDays(-1);
                            else
                                today_root = System.DateTime.Today;

                            if (today)
                                today_root = today_root.AddDays(1);

                            while (xmlR.Read())
                            {
                                if (xmlR.NodeType == XmlNodeType.Element)
                                {
                                    switch (xmlR.Name)
                                    {
                                        case "progs":
                                            string dateAttr = xmlR.GetAttribute("date");
                                            if (string.IsNullOrEmpty(dateAttr))
                                                throw new RadioProgramGeterException("読み込めないフォーマットです。");
                                            // With a null provider, TryParseExact uses the current
                                            // culture; on failure it sets MinValue, but the throw
                                            // fires first.
                                            if (!DateTime.TryParseExact(dateAttr, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out today_root))
                                                throw new RadioProgramGeterException("読み込めないフォーマットです。");
                                            break;
                                        case "station":
                                            idattr = xmlR.GetAttribute("id");
                                            break;
                                        case "prog":
                                            // Programs of other stations leave p null, so their
                                            // title, pfm, url and desc children are skipped.
                                            if (idattr != pram[0])
                                                break;
                                            string ft = xmlR.GetAttribute("ft");
                                            string to = xmlR.GetAttribute("to");
                                            DateTime f, t;
                                            if (!string.IsNullOrEmpty(ft) && !string.IsNullOrEmpty(to)
                                                && DateTime.TryParseExact(ft, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out f)
                                                && DateTime.TryParseExact(to, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out t))
                                            {
                                                p = new RadioProgram();
                                                p.Begin = f;
                                                p.End = t;
                                            }
                                            break;
                                        case "title":
                                            if (p == null)
                                                break;
                                            // Titles take the element's text with full-width
                                            // characters narrowed.
                                            p.Title = ToNarrow(xmlR.ReadString());
                                            break;
                                        case "pfm":
                                            if (p == null)
                                                break;
                                            string pstr = xmlR.ReadString();
                                            if (string.IsNullOrEmpty(pstr))
                                                break;
                                            HTMLReader pread = new HTMLReader(pstr);
                                            StringBuilder psb = new StringBuilder();
                                            while (pread.Read())
                                            {
                                                if (!string.IsNullOrEmpty(pread.Text))
                                                    psb.Append(System.Web.HttpUtility.HtmlDecode(pread.Text));
                                                else if (!string.IsNullOrEmpty(pread.Tag))
                                                    switch (pread.Tag)
                                                    {
                                                        case "br":
                                                            psb.Append(" ");
                                                            break;
                                                    }
                                            }
                                            p.Personality = ToNarrow(psb.ToString());
                                            break;
                                        case "url":
                                            if (p == null)
                                                break;
                                            // URLs are stored exactly as read, without narrowing.
                                            p.URL = xmlR.ReadString();
                                            break;
                                        case "desc":
                                            if (p == null)
                                                break;
                                            string dstr = xmlR.ReadString();
                                            if (string.IsNullOrEmpty(dstr))
                                                break;
                                            HTMLReader dread = new HTMLReader(dstr);
                                            StringBuilder dsb = new StringBuilder();
                                            while (dread.Read())
                                            {
                                                if (!string.IsNullOrEmpty(dread.Text))
                                                    dsb.Append(System.Web.HttpUtility.HtmlDecode(dread.Text));
                                                else if (!string.IsNullOrEmpty(dread.Tag))
                                                    switch (dread.Tag)
                                                    {
                                                        case "br":
                                                            dsb.Append("\r\n");
                                                            break;
                                                    }
                                            }
                                            p.Comment = ToNarrow(dsb.ToString());
                                            break;
                                    }
                                }
                                else if (xmlR.NodeType == XmlNodeType.EndElement && xmlR.Name == "prog" && p != null)
                                {
                                    //前の番組を上書きしてしまっているデータのとき
                                    if (rs.Count > 0 && rs[rs.Count - 1].End > p.Begin && rs[rs.Count - 1].End > p.End)
                                        p = null;

                                    //番組の終了
                                    if (p != null)
                                    {
                                        if (today_root == DateTime.MinValue)
                                            throw new RadioProgramGeterException("読み込めないフォーマットです。");
                                        p.ProgramID = today_root.ToString("yyyyMMdd") + rs.Count;
                                        rs.Add(p);
                                    }
                                    // Clearing p means any title or desc that appears outside a
                                    // prog element is ignored.
                                    p = null;
                                }
                            }

                            if (rs.Count == 0)
                            {
                                if (count < 5)
                                {
                                    System.Threading.Thread.Sleep(1000 * count);
                                    continue;
                                }
                                else
                                {
                                    throw new RadioProgramGeterException("RadikoAPIから番組情報が0のXMLが返されました。");
                                }
                            }
                            return rs.ToArray();
                        }
                    }
                }
                catch (XmlException xe)
                {
                    // Exceptions raised inside the try, including the RadioProgramGeterException
                    // thrown above, reach these handlers and leave wrapped in a new
                    // RadioProgramGeterException; the finally block still releases the semaphore.
                    throw new RadioProgramGeterException(xe);
                }
                catch (WebException we)
                {
                    throw new RadioProgramGeterException(we);
                }
                catch (IOException ie)
                {
                    throw new RadioProgramGeterException(ie);
                }
                catch (Exception e)
                {
                    throw new RadioProgramGeterException(e);
                }
                finally
                {
                    semaphore.Release();
                }
            }
        }



        /// <summary>
        /// Fetches the today or tomorrow list from the v2 program API for the configured area and
        /// returns the configured station's programs in feed order.
        /// </summary>
        private RadioProgram[] GetRadioPrograms(string id, bool today)
        {
            if (string.IsNullOrEmpty(id))
                throw new RadioProgramGeterException("Radikoについての設定が未設定です。");

            string[] pram = id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (pram.Length < 2)
                throw new RadioProgramGeterException("Radikoについての設定が不足しています。");

            for (int count = 0; ; count++)
            {
                semaphore.WaitOne();
                try
                {
                    //今日の番組表を得る
                    string url = "http://radiko.jp/v2/api/program/" + (today ? "today" : "tomorrow") + "?area_id=JP" + pram[1];
                    // WebClient and the response stream are disposed when the using blocks end,
                    // including when an exception escapes.
                    using (WebClient req = new WebClient())
                    using (Stream resp = req.OpenRead(url))
                    {
                        // DTDs are ignored and no XmlResolver is set, so the reader resolves no
                        // external resources.
                        using (XmlReader xmlR = new XmlTextReader(resp) { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null })
                        {
                            List<RadioProgram> rs = new List<RadioProgram>();
                            RadioProgram p = null;
                            string idattr = "";

                            DateTime today_root;

                            // Radikoの番組表の深夜番組を正しく取得できるように 一旦 午前5時時で丸める
                            if (DateTime.Now.Hour < 5)
                                today_root = System.DateTime.Today.AddDays(-1);
                            else
                                today_root = System.DateTime.Today;
                            // If no date element appears, IDs use the broadcast day, moved one day
                            // ahead when today is true.
                            if (today)
                                today_root = today_root.AddDays(1);

                            while (xmlR.Read())
                            {
                                if (xmlR.NodeType == XmlNodeType.Element)
                                {
                                    switch (xmlR.Name)
                                    {
                                        case "date":
                                            // ReadString returns the element's text; a value that
                                            // is empty or not in yyyyMMdd form aborts parsing with
                                            // a format error.
                                            string dateStr = xmlR.ReadString();
                                            if (string.IsNullOrEmpty(dateStr))
                                                throw new RadioProgramGeterException("読み込めないフォーマットです。");
                                            if (!DateTime.TryParseExact(dateStr, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out today_root))
                                                throw new RadioProgramGeterException("読み込めないフォーマットです。");
                                            break;
                                        case "station":
                                            // The current station ID is kept until the next
                                            // station element, so every prog that follows is
                                            // attributed to that station.
                                            idattr = xmlR.GetAttribute("id");
                                            break;
                                        case "prog":
                                            if (idattr != pram[0])
                                                break;
                                            string ft = xmlR.GetAttribute("ft");
                                            string to = xmlR.GetAttribute("to");
                                            DateTime f, t;
                                            // A program starts only when both ft and to parse as
                                            // yyyyMMddHHmmss; otherwise p stays null and the
                                            // entry's details are skipped.
                                            if (!string.IsNullOrEmpty(ft) && !string.IsNullOrEmpty(to)
                                                && DateTime.TryParseExact(ft, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out f)
                                                && DateTime.TryParseExact(to, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out t))
                                            {
                                                p = new RadioProgram();
                                                p.Begin = f;
                                                p.End = t;
                                            }
                                            break;
                                        case "title":
                                            if (p == null)
                                                break;
                                            p.Title = ToNarrow(xmlR.ReadString());
                                            break;
                                        case "pfm":
                                            if (p == null)
                                                break;
                                            // Performer text is HTML inside the XML: text runs are
                                            // HTML-decoded and joined, br tags become a space, and
                                            // every other tag is dropped.
                                            string pstr = xmlR.ReadString();
                                            if (string.IsNullOrEmpty(pstr))
                                                break;
                                            HTMLReader pread = new HTMLReader(pstr);
                                            StringBuilder psb = new StringBuilder();
                                            while (pread.Read())
                                            {
                                                if (!string.IsNullOrEmpty(pread.Text))
                                                    psb.Append(System.Web.HttpUtility.HtmlDecode(pread.Text));
                                                else if (!string.IsNullOrEmpty(pread.Tag))
                                                    switch (pread.Tag)
                                                    {
                                                        case "br":
                                                            psb.Append(" ");
                                                            break;
                                                    }
                                            }
                                            p.Personality = ToNarrow(psb.ToString());
                                            break;
                                        case "url":
                                            if (p == null)
                                                break;
                                            p.URL = xmlR.ReadString();
                                            break;
                                        case "desc":
                                            if (p == null)
                                                break;
                                            // Descriptions follow the same scheme, except that br
                                            // becomes "\r\n" so line breaks survive.
                                            string dstr = xmlR.ReadString();
                                            if (string.IsNullOrEmpty(dstr))
                                                break;
                                            HTMLReader dread = new HTMLReader(dstr);
                                            StringBuilder dsb = new StringBuilder();
                                            while (dread.Read())
                                            {
                                                if (!string.IsNullOrEmpty(dread.Text))
                                                    dsb.Append(System.Web.HttpUtility.HtmlDecode(dread.Text));
                                                else if (!string.IsNullOrEmpty(dread.Tag))
                                                    switch (dread.Tag)
                                                    {
                                                        case "br":
                                                            dsb.Append("\r\n");
                                                            break;
                                                    }
                                            }
                                            p.Comment = ToNarrow(dsb.ToString());
                                            break;
                                    }
                                }
                                else if (xmlR.NodeType == XmlNodeType.EndElement && xmlR.Name == "prog" && p != null)
                                {
                                    //前の番組を上書きしてしまっているデータのとき
                                    if (rs.Count > 0 && rs[rs.Count - 1].End > p.Begin && rs[rs.Count - 1].End > p.End)
                                        p = null;

                                    //番組の終了
                                    if (p != null)
                                    {
                                        if (today_root == DateTime.MinValue)
                                            throw new RadioProgramGeterException("読み込めないフォーマットです。");
                                        // ProgramID is the feed date as yyyyMMdd followed by the
                                        // number of programs already kept, so the third kept
                                        // program gets the date digits followed by 2.
                                        p.ProgramID = today_root.ToString("yyyyMMdd") + rs.Count;
                                        rs.Add(p);
                                    }
                                    p = null;
                                }
                            }
                            // An empty result triggers a retry after 1000*count ms: counts 0 to 4
                            // wait 0, 1, 2, 3 and 4 seconds, and the sixth empty download, at
                            // count 5, throws.
                            if (rs.Count == 0)
                            {
                                if (count < 5)
                                {
                                    // The sleep happens while this call still holds its semaphore
                                    // slot; continue leaves the try, and the finally block
                                    // releases the slot before the next WaitOne.
                                    System.Threading.Thread.Sleep(1000 * count);
                                    continue;
                                }
                                else
                                {
                                    throw new RadioProgramGeterException("RadikoAPIから番組情報が0のXMLが返されました。");
                                }
                            }
                            return rs.ToArray();
                        }
                    }
                }
                catch (XmlException xe)
                {
                    throw new RadioProgramGeterException(xe);
                }
                catch (WebException we)
                {
                    throw new RadioProgramGeterException(we);
                }
                catch (IOException ie)
                {
                    throw new RadioProgramGeterException(ie);
                }
                catch (Exception e)
                {
                    throw new RadioProgramGeterException(e);
                }
                finally
                {
                    // Runs on return, continue and throw alike, which keeps the three-slot count
                    // balanced.
                    semaphore.Release();
                }
            }
        }

    }

}
