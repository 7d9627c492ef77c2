/*
 * Downloads a station's schedule script over HTTP and turns it into RadioProgram objects without a
 * JSON parser. A regular expression picks out each "key": value pair in text order, and a switch
 * acts on each key as a small state machine. A programId key starts a new program, later keys fill
 * in its fields, and isRecorded closes it, adding it only if it begins on the requested date. The
 * dow and ymd keys move a shared anchor date to which later begin and end times are attached.
 * GetProgram searches the requested day's list first and then the previous day's.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Radio
{
    public class MufiProgramGeter : IRadioProgramGeter
    {
        public override string ToString()
        {
            return "Mufi番組";
        }

        /// <summary>
        /// Returns the program whose half-open span [Begin, End) contains date, or null. The
        /// previous day is fetched because a program is listed under its start day: a show from
        /// 23:00 to 01:00 matches a query at 00:30 only in the earlier day's list. Each call
        /// downloads the schedule once or twice.
        /// </summary>
        public RadioProgram GetProgram(RadioStation station,DateTime date)
        {
            RadioProgram[] programs= GetPrograms(station, date);
            foreach (RadioProgram item in programs)
            {
                if (date >= item.Begin && date < item.End)
                {
                    return item;
                }
            }
            programs = GetPrograms(station, date.AddDays(-1));
            foreach (RadioProgram item in programs)
            {
                if (date >= item.Begin && date < item.End)
                {
                    return item;
                }
            }
            return null;
        }

        public RadioProgram[] GetPrograms(RadioStation station,DateTime date)
        {
            if (station == null) throw new ArgumentNullException("station");
            // A station without this ID cannot be looked up, and that is reported as
            // RadioProgramGeterException rather than as an argument error.
            if (string.IsNullOrEmpty(station.MufiID)) throw new RadioProgramGeterException("Mufiに対応しない局です。");

            // Anchor date for the times. It starts as now and is replaced by dow or ymd keys as
            // they appear.
            DateTime currentDateTime = DateTime.Now;
            try
            {
                using (System.Net.WebClient Client = new System.Net.WebClient())
                {
                    // The station ID is placed into a fixed address, and the reply is read as
                    // UTF-8.
                    string url = "http://music.e-onkyo.com/0001/PROGRAM_" + station.MufiID + ".js";
                    using (System.IO.Stream Stream = Client.OpenRead(url))
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(Stream, System.Text.Encoding.UTF8))
                    {
                        List<RadioProgram> programs= new List<RadioProgram>();
                        RadioProgram curPorgram = null;

                        // Group 1 is the key and group 2 the raw value: null, true, false, a
                        // number or a quoted string. Nesting is ignored, so keys are seen flat in
                        // text order whatever object holds them.
                        string pattern = "\"([^\"]*)\"\\s*:\\s*(null|(?:(?:\"[^\"\\\\]*\\\\)*\"[^\"]*\")|true|false|[+-]?[\\d\\.]+)";
                        Regex regex = new Regex(pattern);
                        MatchCollection collection = regex.Matches(sr.ReadToEnd());
                        foreach (Match match in collection)
                        {
                            string key = match.Groups[1].Value;
                            switch (key)
                            {
                                case "programId":
                                    // A new programId drops any program not yet closed by
                                    // isRecorded.
                                    curPorgram = new RadioProgram(station);
                                    break;
                                // isRecorded ends a program's fields, so values must come before
                                // it in the text to be stored. A program not starting on date's
                                // day, including one whose Begin was never set, is not added.
                                // curPorgram stays set, so later keys still write to it until the
                                // next programId.
                                case "isRecorded":
                                    if (curPorgram == null) break;
                                    if (curPorgram.Begin.Date != date.Date) break;
                                    programs.Add(curPorgram);
                                    break;
                                case "title":
                                    if (curPorgram == null) break;
                                    // Trim removes only the surrounding quotes; escape sequences
                                    // inside the text are kept as written.
                                    curPorgram.Title = match.Groups[2].Value.Trim('"');
                                    break;
                                case "url":
                                    if (curPorgram == null) break;
                                    curPorgram.URL = match.Groups[2].Value.Trim('"');
                                    // Slashes escaped as \/ in the script are turned back into
                                    // plain slashes.
                                    curPorgram.URL = curPorgram.URL.Replace("\\/", "/");
                                    break;
                                case "comment":
                                    if (curPorgram == null) break;
                                    curPorgram.Comment = match.Groups[2].Value.Trim('"');
                                    break;
                                case "dow":
                                    // Moves the anchor to the given weekday of the week that holds
                                    // date, counted from Sunday. Example: date Wednesday the 10th
                                    // with dow 5 gives Friday the 12th. The key has no effect
                                    // before the first programId.
                                    if (curPorgram != null)
                                    {
                                        int week;
                                        try
                                        {
                                            week = int.Parse(match.Groups[2].Value.Trim('"'));
                                        }
                                        catch (Exception err)
                                        {
                                            // Any value that does not parse, such as null, aborts
                                            // the whole fetch.
                                            throw new RadioProgramGeterException(err);
                                        }
                                        currentDateTime = date.Date.AddDays(-(int)date.DayOfWeek).AddDays(week);
                                        break;
                                    }
                                    break;
                                case "beginHHMM":
                                    {
                                        if (curPorgram == null) break;
                                        string times = match.Groups[2].Value.Trim('"');

                                        try
                                        {
                                            // Example: "0930" sets Begin to 09:30 on the anchor
                                            // date. A value shorter than four characters throws
                                            // and aborts the fetch.
                                            int hour = int.Parse(times.Substring(0, 2));
                                            int min = int.Parse(times.Substring(2, 2));
                                            curPorgram.Begin = currentDateTime.Date;
                                            curPorgram.Begin = curPorgram.Begin += new TimeSpan(hour, min, 0);
                                            break;
                                        }
                                        catch (Exception err)
                                        {
                                            throw new RadioProgramGeterException(err);
                                        }
                                    }
                                // The rollover check needs Begin set first. If endHHMM comes
                                // before beginHHMM, Begin is still DateTime.MinValue and End is
                                // never moved to the next day.
                                case "endHHMM":
                                    {
                                        if (curPorgram == null) break;
                                        string times = match.Groups[2].Value.Trim('"');

                                        try
                                        {
                                            int hour = int.Parse(times.Substring(0, 2));
                                            int min = int.Parse(times.Substring(2, 2));
                                            // End uses the same day as Begin; an end time past
                                            // midnight such as "0100" lands before Begin on that
                                            // day and is moved to the next day.
                                            curPorgram.End = currentDateTime.Date;
                                            curPorgram.End = curPorgram.End += new TimeSpan(hour, min, 0);
                                            if (curPorgram.End < curPorgram.Begin) curPorgram.End = curPorgram.End.AddDays(1);
                                            break;
                                        }
                                        catch  (Exception err)
                                        {
                                            throw new RadioProgramGeterException(err);
                                        }
                                    }
                                // Sets the anchor to an exact date. A value not in yyyyMMdd form
                                // is skipped without error and the anchor stays as it was.
                                case "ymd":
                                    {
                                        if (curPorgram == null) break;
                                        string ymd = match.Groups[2].Value.Trim('"');

                                        try
                                        {
                                            DateTime dt;
                                            if (DateTime.TryParseExact(ymd, "yyyyMMdd", null,
                                                System.Globalization.DateTimeStyles.None,
                                                out dt))
                                            {
                                                currentDateTime = dt;
                                            }
                                            break;
                                        }
                                        catch  (Exception err)
                                        {
                                            throw new RadioProgramGeterException(err);
                                        }
                                    }
                            }
                        }
                        return programs.ToArray();
                    }
                }
            }
            catch (System.Net.WebException err)
            {
                // Network failures become RadioProgramGeterException; other exception types pass
                // through.
                throw new RadioProgramGeterException(err);
            }
        }
    }
}
