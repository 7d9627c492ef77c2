/*
 * Builds one day's radio schedule for one station by downloading program listing pages and reading
 * them with HTMLReader. GetPrograms parses the station setting string and fetches the previous and
 * requested days through GetYahooPrograms. It keeps only programs starting on the requested
 * calendar day and stamps each with an expiration date. GetYahooPrograms reads the station count
 * and names from the page, then gives each program cell to the station whose timeline ends
 * earliest. CreatePath builds the page address, and EditRadioStation lets the user edit the
 * setting string in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Windows.Forms;

using DorteRa.Core.HTML;

namespace DorteRa.Core.Radio
{
    public class YahooProgramGeter : BaseRadioProgramGeter
    {
        /// <summary>
        /// Returns the dialog's edited setting only when the dialog closes with OK; any other
        /// result returns arg unchanged.
        /// </summary>
        public override string EditRadioStation(IWin32Window dialogOwner, string arg)
        {
            using (YahooDialog dlg = new YahooDialog())
            {
                dlg.GeterArgText = arg;
                // 閉じた後のTreeViewはハンドルを作る前の選択を返す(Mono)ので、閉じる時に読んでおく
                string selected = arg;
                dlg.FormClosing += delegate { selected = dlg.GeterArgText; };
                if (DialogResult.OK == dlg.ShowDialog(dialogOwner))
                    return selected;
            }

            return arg;
        }

        public override RadioProgram[] GetPrograms(string id, DateTime date)
        {
            // id = area, category, stationIndex -> e.g. 13,32,46
            if (string.IsNullOrEmpty(id))
                throw new RadioProgramGeterException("Yahoo局情報についての設定が未設定です。");

            // Empty fields are removed before counting, so "a,,b" yields two parts and is rejected
            // as incomplete; parts after the third are ignored.
            string[] splidStrs = id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (splidStrs.Length < 3)
                throw new RadioProgramGeterException("Yahoo局情報についての設定が不足しています。");

            string area = splidStrs[0];
            string category = splidStrs[1];
            int stationIndex = 0;
            try
            {
                // A non-numeric index surfaces as RadioProgramGeterException wrapping the parse
                // error.
                stationIndex = int.Parse(splidStrs[2]);
            }
            catch (Exception ex)
            {
                throw new RadioProgramGeterException(ex);
            }

            if (string.IsNullOrEmpty(category))
                throw new RadioProgramGeterException("カテゴリ設定が不正です。");
            if (string.IsNullOrEmpty(area))
                throw new RadioProgramGeterException("エリア設定が不正です。");

            if (stationIndex < 0)
                throw new RadioProgramGeterException("局Indexが不正です。");

            // 一日づつしか取得できないので、日付が変われば取り直し
            List<RadioProgram> progs = new List<RadioProgram>();

            // 前日のプログラムの末尾取得
            try
            {
                // A page's programs are chained forward from its own date, so the previous day's
                // page can carry programs that begin after midnight inside date; only those
                // starting within date's calendar day are kept. If this fetch fails, the day is
                // built from its own page alone. For example, when date is yesterday, the day
                // before is rejected as too old.
                RadioProgram[] befDateProgs = GetYahooPrograms(date.AddDays(-1), area, category, stationIndex);
                foreach (RadioProgram prog in befDateProgs)
                {
                    if (prog.Begin >= date.Date)
                        if (prog.Begin < date.AddDays(1).Date)
                            progs.Add(prog);
                }
            }
            catch (RadioProgramGeterException)
            {
                // 前日のプログラム取得の失敗を無視する
            }

            // 指定の日付のプログラム取得
            foreach (RadioProgram prog in GetYahooPrograms(date, area, category, stationIndex))
            {
                // The requested day's page keeps only programs that start before the next
                // midnight; later ones belong to the following day.
                if (prog.Begin >= date.Date)
                    if (prog.Begin < date.AddDays(1).Date)
                        progs.Add(prog);
            }

            // Expiration設定
            foreach (RadioProgram prog in progs)
            {
                // Past days expire one month after their date; today and future days expire at the
                // next local midnight.
                prog.ExpirationDate = date.Date.AddMonths(1);
                if (date.Date >= DateTime.Now.Date)
                    prog.ExpirationDate = DateTime.Now.Date.AddDays(1).Date;
            }

            return progs.ToArray();
        }

        private RadioProgram[] GetYahooPrograms(DateTime date, string area, string category, int stationIndex)
        {
            if (string.IsNullOrEmpty(category))
                throw new ArgumentNullException("category");
            if (string.IsNullOrEmpty(area))
                throw new ArgumentNullException("area");
            if (stationIndex < 0)
                throw new ArgumentOutOfRangeException("stationIndex");

            // Only yesterday onward is accepted; earlier dates throw before any download.
            if (date.Date < DateTime.Now.Date.AddDays(-1))
                throw new RadioProgramGeterException("Yahooが未対応の日付指定です。番組データは存在しません。");
            
            // Every exception raised inside, including the RadioProgramGeterException thrown for a
            // bad page structure, leaves this method wrapped in a new RadioProgramGeterException.
            try
            {
                // 番組取得
                using (System.Net.WebClient web = new System.Net.WebClient())
                {
                    string path = CreatePath(date, area, category);

                    using (System.IO.Stream strm = web.OpenRead(path))
                    {
                        // The page is decoded as EUC-JP.
                        using (System.IO.StreamReader reader = new System.IO.StreamReader(strm, Encoding.GetEncoding("EUC-JP")))
                        {
                            // 読み込み
                            HTMLReader html = new HTMLReader(reader.ReadToEnd());

                            // 局のリストを取得
                            List<Pair<string, List<RadioProgram>>> progList = new List<Pair<string, List<RadioProgram>>>();

                            // 局数を取得
                            int stationCount = 0;
                            while (html.Read())
                            {
                                if (html.State == HTMLReaderState.BeginTag)
                                {
                                    HTMLAttribute attr = html.Attributes["class"];
                                    if (attr != null && attr.Value.StartsWith("channel"))
                                    {
                                        try
                                        {
                                            // The class value after the seven characters of
                                            // "channel" is the station count, so "channel5" gives
                                            // 5; the first such element ends the search.
                                            stationCount = int.Parse(attr.Value.Substring(7));
                                            break;
                                        }
                                        catch (Exception ex)
                                        {
                                            throw new RadioProgramGeterException(ex);
                                        }
                                    }
                                }
                            }
                            if (stationCount == 0)
                                throw new RadioProgramGeterException("局が存在しません。読み込めないHTMLの構造です。");
                            // stationIndex is zero-based, so it must be below the count.
                            if (stationCount <= stationIndex)
                                throw new RadioProgramGeterException("局Indexの設定が不正です。");

                            // 局名の取得
                            while (html.Read())
                            {
                                if (html.State == HTMLReaderState.BeginTag)
                                {
                                    HTMLAttribute attr = html.Attributes["class"];
                                    // Station names are taken in page order, one program list per
                                    // station, until stationCount names are collected; the
                                    // progList index therefore matches stationIndex.
                                    if (attr != null && attr.Value.ToLower().StartsWith("station"))
                                    {
                                        progList.Add(new Pair<string, List<RadioProgram>>(html.ReadTagText(), new List<RadioProgram>()));

                                        if (progList.Count >= stationCount)
                                            break;
                                    }
                                }
                            }

                            // 各取得 <td rowspan=(long)....>....<a href=...>title..</a>....[time]</td>
                            while (html.Read())
                            {
                                if (html.State == HTMLReaderState.BeginTag)
                                {
                                    // Each element with a rowspan attribute is one program cell,
                                    // and its rowspan value becomes the program length in minutes;
                                    // rowspan 30 gives a 30-minute program.
                                    HTMLAttribute rowspanAttr = html.Attributes.Find("rowspan");
                                    if (rowspanAttr != null)
                                    {
                                        // Span
                                        int span = 0;

                                        try
                                        {
                                            span = int.Parse(rowspanAttr.Value);
                                        }
                                        catch (Exception ex)
                                        {
                                            throw new RadioProgramGeterException(ex);
                                        }

                                        // Scroller情報は対象外
                                        HTMLAttribute valueAttr = html.Attributes.Find("class");
                                        // Cells whose class starts with "scroller" are skipped and
                                        // assigned to no station.
                                        if (valueAttr != null && valueAttr.Value.ToLower().StartsWith("scroller"))
                                            continue;

                                        string title = null;
                                        string url = null;
                                        DateTime begin = date.Date;

                                        StringBuilder comment = new StringBuilder();

                                        // ReadChildTag feeds each child node of the cell to this
                                        // callback. Text nodes are decoded, trimmed and appended
                                        // to the comment, and link targets become the program URL.
                                        // Elements whose class starts with title or time supply
                                        // the title and the start time.
                                        html.ReadChildTag(new MethodInvoker(delegate
                                        {
                                            if (html.State == HTMLReaderState.Text)
                                            {
                                                comment.Append(HttpUtility.HtmlDecode(html.Text).Trim());

                                                return;
                                            }

                                            if (html.State == HTMLReaderState.BeginTag)
                                            {
                                                HTMLAttribute attr = null;

                                                // URL
                                                if (html.Tag.ToLower() == "a")
                                                {
                                                    // Relative link targets are made absolute by
                                                    // prefixing the site host.
                                                    if ((attr = html.Attributes["href"]) != null)
                                                        url = "http://tv.yahoo.co.jp" + attr.Value;
                                                }

                                                // title
                                                if ((attr = html.Attributes.Find("class")) != null)
                                                {
                                                    if (attr.Value.ToLower().StartsWith("title"))
                                                        title = HttpUtility.HtmlDecode(html.ReadTagText()).Trim();
                                                    if (attr.Value.ToLower().StartsWith("time"))
                                                    {
                                                        // 開始時刻
                                                        // XX:XX
                                                        string timeStr = html.ReadTagText().Trim();

                                                        // Parses "H:MM" around the first colon, so "5:30"
                                                        // becomes 05:30 on date. A missing colon makes
                                                        // Substring throw, and that is rethrown as
                                                        // RadioProgramGeterException.
                                                        int colonIndex = timeStr.IndexOf(':');
                                                        try
                                                        {
                                                            int hour = int.Parse(timeStr.Substring(0, colonIndex));
                                                            int min = int.Parse(timeStr.Substring(colonIndex + 1));

                                                            begin = date.Date.AddHours(hour).AddMinutes(min);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            throw new RadioProgramGeterException(ex);
                                                        }
                                                    }
                                                }
                                            }
                                        }));

                                        // 局の取得
                                        // 遅れている局を探す
                                        List<RadioProgram> radioList = null;
                                        // Table cells arrive row by row, so the next cell belongs
                                        // to the station whose timeline is furthest behind. A
                                        // station with no programs wins at once; otherwise the one
                                        // whose last program ends earliest wins, with ties going
                                        // to the earlier station. With A ending at 06:00 and B at
                                        // 05:30, the cell goes to B.
                                        foreach (Pair<string, List<RadioProgram>> kvp in progList)
                                        {
                                            if (radioList == null)
                                                radioList = kvp.Second;
                                            else
                                            {
                                                if (kvp.Second.Count == 0)
                                                    radioList = kvp.Second;
                                                else
                                                {
                                                    // 局の最後時間を比較し、小さい（＝遅れている）方を採用
                                                    if (radioList[radioList.Count - 1].End > kvp.Second[kvp.Second.Count - 1].End)
                                                        radioList = kvp.Second;
                                                }
                                            }

                                            if (radioList.Count == 0)
                                                break;
                                        }

                                        if (radioList != null)
                                        {
                                            RadioProgram prog;
                                            // Once a station has programs, each new one starts
                                            // where the previous one ends, so the parsed time only
                                            // sets the first program. A 04:00 start followed by
                                            // cells of 60 and 30 minutes gives programs at 04:00,
                                            // 05:00 and 05:30.
                                            if (!string.IsNullOrEmpty(title) && begin != DateTime.MinValue)
                                            {
                                                // 開始は直前の番組の終了時刻
                                                if (radioList.Count > 0)
                                                    begin = radioList[radioList.Count - 1].End;

                                                prog = new RadioProgram(title,
                                                    null, null, comment.ToString(), url,
                                                    begin, new TimeSpan(0, span, 0));
                                            }
                                            else
                                            {
                                                // Cells without a title still fill their span so
                                                // later programs stay aligned; a station's first
                                                // such cell starts at 04:00 on date.
                                                DateTime emptyBegin = date.Date.AddHours(4);
                                                if (radioList.Count > 0)
                                                    emptyBegin = radioList[radioList.Count - 1].End;

                                                prog = new RadioProgram("番組情報がありません",
                                                    null, null, null, url,
                                                    emptyBegin, new TimeSpan(0, span, 0));
                                            }
                                            radioList.Add(prog);
                                        }
                                    }
                                }
                            }

                            // 取得
                            return progList[stationIndex].Second.ToArray();
                        }
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                throw new RadioProgramGeterException(ex);
            }
            catch (System.IO.IOException ex)
            {
                throw new RadioProgramGeterException(ex);
            }
            catch (Exception ex)
            {
                throw new RadioProgramGeterException(ex);
            }
        }

        public static string CreatePath(DateTime date, string area, string category)
        {
            if (string.IsNullOrEmpty(category))
                throw new ArgumentNullException("category");
            if (string.IsNullOrEmpty(area))
                throw new ArgumentNullException("area");

            // area, category and the date formatted as yyyyMMdd are appended without URL escaping;
            // the other query values are fixed.
            return "http://tv.yahoo.co.jp/listings/?span=24&starttime=4&detail=1&gcode=0&cal=0&type=normal&category=" + category + "&area=" + area + "&date=" + date.ToString("yyyyMMdd");
        }
    }
}
