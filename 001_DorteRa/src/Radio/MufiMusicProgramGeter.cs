/*
 * Downloads a station's daily on-air song list as XML, with an address built from a Mufi ID and a
 * date, and turns each qe element into a RadioProgram. GetPrograms checks the ID and hands off to
 * the private parser, which keeps only entries that start on the requested day. GetProgram then
 * looks for the entry whose time span contains a given moment, first in that day and then in the
 * previous one. XML, network and stream failures reach callers as RadioProgramGeterException.
 * EditRadioStation lets the user pick an ID through a MufiDialog.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Net;
using System.Windows.Forms;

namespace DorteRa.Core.Radio
{
    /// <summary>
    /// Mufiオンエア曲取得クラス
    /// </summary>
    public class MufiMusicProgramGeter : IRadioProgramGeter
    {
        /// <summary>
        /// 文字列表現
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Mufiオンエア曲";
        }
        /// <summary>
        /// Mufiオンエア曲番組の取得
        /// </summary>
        /// <param name="mufiId">ラジオ局のMufiID</param>
        /// <param name="date">日時</param>
        /// <returns>Mufiオンエア曲情報配列</returns>
        private RadioProgram[] GetMufiMusicPrograms(string mufiId, DateTime date)
        {
            // XmlTextReader downloads the document itself from the URL. Network and stream errors
            // therefore arise inside this try together with XML errors, and each of them is
            // wrapped in RadioProgramGeterException.
            try
            {

                //MufiコードからXMLアドレスの作成
                string xmlUrl = "http://qs1.mufi-club.com/0000/QST_" + mufiId + date.ToString("_yyyyMMdd") + ".xml";

                //XML読み込み開始
                using (XmlTextReader reader = new XmlTextReader(xmlUrl))
                {
                    // A DOCTYPE in the downloaded file is skipped instead of processed, so its
                    // presence does not stop the read.
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    List<RadioProgram> result = new List<RadioProgram>();
                    // This is the entry being built. It is null between qe blocks, so the null
                    // checks below ignore any title, artist or time element found outside a qe.
                    RadioProgram program = null;

                    //XMLを末尾まで読み込み
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // A continue inside this switch goes on to the next Read of the
                            // enclosing while loop, not just out of the switch. ReadString also
                            // moves the reader past the element's text.
                            switch (reader.Name)
                            {
                                //qe要素の場合
                                //番組の作成開始
                                case "qe":
                                    program = new RadioProgram();
                                    break;
                                //タイトル要素
                                //番組名に設定
                                case "title":
                                    if(program == null) continue;
                                    program.Title = reader.ReadString();
                                    break;
                                //Artist要素
                                //パーソナリティ名に設定
                                case "artist":
                                    if(program == null) continue;
                                    program.Personality = reader.ReadString();
                                    break;
                                //Ec_info要素でtype属性がlocationの場合
                                //番組Urlに選曲情報のURLを設定
                                case "ec_info":
                                    // Only an ec_info whose type attribute is location becomes the
                                    // entry's URL. Any other ec_info is skipped.
                                    if (program == null || reader.GetAttribute("type") != "location") continue;
                                    program.URL = reader.ReadString();
                                    break;
                                //開始時刻要素で開始時刻を設定
                                case "t_begin":
                                    int begin;
                                    if (program == null || !int.TryParse(reader.GetAttribute("t"), out begin)) continue;
                                    // The t attribute counts seconds from 1970-01-01 UTC. For
                                    // example, t=3600 gives 01:00 UTC on that day, which
                                    // ToLocalTime turns into 10:00 on a UTC+9 machine.
                                    DateTime beginTime = new DateTime(1970, 1, 1, 0, 0, 0);
                                    //あり得ない時刻指定に対応
                                    try
                                    {
                                        beginTime = beginTime.AddSeconds(int.Parse(reader.GetAttribute("t")));
                                    }
                                    catch (Exception e)
                                    {
                                        // Any failure while adding the seconds reaches the caller
                                        // as a RadioProgramGeterException rather than as the raw
                                        // exception.
                                        throw new RadioProgramGeterException(e);
                                    }
                                    // The base time has unspecified kind, and TimeZone.ToLocalTime
                                    // treats it as UTC. Begin is therefore stored in local time,
                                    // which is what the date comparison below expects.
                                    beginTime = TimeZone.CurrentTimeZone.ToLocalTime(beginTime);
                                    program.Begin = beginTime;
                                    break;
                                //終了時刻要素で終了時刻を設定
                                case "t_end":
                                    // This branch mirrors t_begin and sets the end time.
                                    int end;
                                    if (program == null || !int.TryParse(reader.GetAttribute("t"), out end)) continue;
                                    DateTime endTime = new DateTime(1970, 1, 1, 0, 0, 0);
                                    //あり得ない時刻指定に対応
                                    try
                                    {
                                        endTime = endTime.AddSeconds(int.Parse(reader.GetAttribute("t")));
                                    }
                                    catch (Exception e)
                                    {
                                        throw new RadioProgramGeterException(e);
                                    }
                                    endTime = TimeZone.CurrentTimeZone.ToLocalTime(endTime);
                                    program.End = endTime;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "qe")
                        {
                            //qe要素の終了が読み込まれたら番組情報を作成終了し、当日分のみ結果配列に加える
                            if (program != null)
                            {
                                // Only entries whose local start falls on the same calendar day as
                                // date are kept. A song that starts at 23:58 the day before is
                                // left to the previous day's list.
                                if (program.Begin.Date == date.Date)
                                {
                                    result.Add(program);
                                }
                                // Resetting here sends elements that appear between qe blocks into
                                // the null checks, so they cannot overwrite the finished entry.
                                program = null;
                            }
                        }
                    }

                    //結果配列を返す
                    return result.ToArray();
                }
            }
            catch (XmlException ex)
            {
                //XML読み込み失敗
                throw new RadioProgramGeterException(ex);
            }
            catch (WebException ex)
            {
                //アクセス失敗
                throw new RadioProgramGeterException(ex);
            }
            catch (System.IO.IOException ex)
            {
                //読み込み中の切断
                throw new RadioProgramGeterException(ex);
            }
        }
        /// <summary>
        /// 指定した局で指定した日時にラジオ番組をしているラジオ番組を取得する。
        /// </summary>
        /// <param name="mufiId">ラジオ局のMufiID</param>
        /// <param name="date">日時</param>
        /// <returns>日時が番組時刻に含まれるラジオ番組</returns>
        public RadioProgram GetProgram(string mufiId, DateTime date)
        {
            //指定した日時のラジオ番組をすべて取り出し
            RadioProgram[] programs = GetPrograms(mufiId, date);
            // The match is half-open. A program whose End equals date is not returned, so at a
            // boundary the next program is chosen.
            foreach (RadioProgram program in programs)
            {
                //番組時刻に含まれる番組があったら返す
                if (date >= program.Begin && date < program.End)
                {
                    return program;
                }
            }

            //前日の番組検索
            programs = GetPrograms(mufiId, date.AddDays(-1.0));
            // Each day's list holds only programs that start that day. A program that began before
            // midnight and runs past it is found only in the previous day's list, which costs a
            // second download.
            foreach (RadioProgram program in programs)
            {
                //前日の番組かつ日時が番組時刻に含まれる番組があったら返す
                if (date >= program.Begin && date < program.End)
                {
                    return program;
                }
            }

            //見つからなかった。
            return null;
        }
        /// <summary>
        /// 指定した局で指定した日時にラジオ番組をしているラジオ番組を取得する。
        /// </summary>
        /// <param name="mufiId">ラジオ局のMufiID</param>
        /// <param name="date">日時</param>
        /// <returns>日時を含む番組配列</returns>
        public RadioProgram[] GetPrograms(string mufiId, DateTime date)
        {
            // A null ID raises ArgumentNullException. An empty ID means the station has no Mufi ID
            // and is reported as a RadioProgramGeterException.
            if (mufiId == null) throw new ArgumentNullException("mufiId");
            if (string.IsNullOrEmpty(mufiId))
            {
                throw new RadioProgramGeterException("Mufiに対応しない局です。");
            }

            List<RadioProgram> result = new List<RadioProgram>();
            // The parsed programs are returned unchanged. Copying them through a list yields a new
            // array.
            result.AddRange(GetMufiMusicPrograms(mufiId, date));

            return result.ToArray();
        }
        /// <summary>
        /// 局のMufiIDを選ぶダイアログを表示する。
        /// </summary>
        /// <returns>OKなら選んだMufiID、キャンセルなら元のMufiID</returns>
        public string EditRadioStation(IWin32Window dialogOwner, string arg)
        {
            // The dialog receives this getter and starts with the current ID selected. If the user
            // cancels, the caller gets arg back unchanged.
            using (MufiDialog dialog = new MufiDialog(this))
            {
                dialog.SelectID = arg;
                if (dialog.ShowDialog(dialogOwner) == DialogResult.OK)
                {
                    return dialog.SelectID;
                }
                return arg;
            }
        }
    }
}
