/*
 * Registers the three-letter replacement keywords, each with a display label and sometimes a help
 * text, through the inherited AddReplaceKeyword. Subclasses choose which groups to add from their
 * constructors, as ArtistReplaceMacro does with the profile, date and program groups. Each Add
 * method turns its input into strings and uses an empty string where a source is null. The
 * late-night date group moves hours before 5 onto the previous day. The only state kept here is
 * the weekday-name table.
 */
using System;
using System.IO;
using DorteRa.Core;
using DorteRa.Core.Radio;

namespace RokuonsanCore
{
    /// <summary>
    /// 録音さんの置き換えマクロの基本クラスです。
    /// キーワードは「@」に続く3文字で、大文字・小文字を区別しません。
    /// </summary>
    public abstract class BaseRokuonsanReplaceMacro : ReplaceMacro
    {
        /// <summary>
        /// Indexed by (int)DayOfWeek, so Sunday (0) maps to the first entry and Saturday (6) to the
        /// last.
        /// </summary>
        private static readonly string[] _weekNames = { "日", "月", "火", "水", "木", "金", "土" };

        protected BaseRokuonsanReplaceMacro()
            : base()
        {
        }

        /// <summary>
        /// 名前関係のマクロ (NAM, NA2, PRO, CHA) を追加します。
        /// </summary>
        protected void AddNameMacro(string profile, string channel, AudioTag tag, RadioProgram program)
        {
            // A null tag or program gives null here, and FirstNotEmpty skips null just as it skips
            // an empty string.
            string title = (tag != null) ? tag.Title : null;
            string programTitle = (program != null) ? program.Title : null;

            // 名前: タイトル → 番組情報 → チャンネル → プロファイル名の順
            AddReplaceKeyword("NAM", FirstNotEmpty(title, programTitle, channel, profile), "名前",
                "タイトルがある場合タイトル。\r\nタイトルが無い場合番組情報。\r\n番組情報が無い場合チャンネル。\r\nチャンネルが無い場合プロファイル名。");
            // 名前2: タイトル → チャンネル → プロファイル名の順
            AddReplaceKeyword("NA2", FirstNotEmpty(title, channel, profile), "名前2",
                "タイトルがある場合タイトル。\r\nタイトルが無い場合チャンネル。\r\nチャンネルが無い場合プロファイル名。");
        }

        /// <summary>
        /// プロファイル名とチャンネル名のマクロ (PRO, CHA) を追加します。
        /// </summary>
        protected void AddProfileMacro(string profile, string channel)
        {
            AddReplaceKeyword("PRO", profile ?? "", "プロファイル名");
            AddReplaceKeyword("CHA", channel ?? "", "チャンネル名");
        }

        /// <summary>
        /// 日付関係のマクロを追加します。
        /// </summary>
        protected void AddDateMacro(DateTime date)
        {
            AddReplaceKeyword("YEA", date.ToString("yyyy"), "日付.年");
            AddReplaceKeyword("MON", date.ToString("MM"), "日付.月");
            AddReplaceKeyword("DAY", date.ToString("dd"), "日付.日");
            AddReplaceKeyword("WEE", _weekNames[(int)date.DayOfWeek], "日付.週");
            AddReplaceKeyword("HOU", date.ToString("HH"), "日付.時");
            AddReplaceKeyword("MIN", date.ToString("mm"), "日付.分");
            AddReplaceKeyword("SEC", date.ToString("ss"), "日付.秒");

            // 深夜(0時～4時)は前日の24時～28時として扱う
            DateTime programDate = date;
            int programHour = date.Hour;
            // Example: 2:30 on the 10th gives the 9th with hour 26, while 5:00 on the 10th stays
            // the 10th with hour 5. Only the date and hour move; the minutes and seconds come from
            // the plain keywords above.
            if (date.Hour < 5)
            {
                programDate = date.AddDays(-1);
                programHour += 24;
            }
            string info = "深夜(24～28)の場合、前日の日付に";
            AddReplaceKeyword("PYE", programDate.ToString("yyyy"), "深夜日付.年", info);
            AddReplaceKeyword("PMO", programDate.ToString("MM"), "深夜日付.月", info);
            AddReplaceKeyword("PDA", programDate.ToString("dd"), "深夜日付.日", info);
            AddReplaceKeyword("PWE", _weekNames[(int)programDate.DayOfWeek], "深夜日付.週", info);
            // The "00" format pads to two digits, so PHO runs from 05 to 28.
            AddReplaceKeyword("PHO", programHour.ToString("00"), "深夜日付.時", info);
        }

        /// <summary>
        /// IDタグ関係のマクロを追加します。
        /// </summary>
        /// <param name="tag">タグ。null の場合は空文字列になります。</param>
        /// <param name="title">タイトル (TIT) を含むかどうか。</param>
        protected void AddTagMacro(AudioTag tag, bool title)
        {
            // Swapping in an empty tag lets the ?? fallbacks below also cover a missing tag.
            if (tag == null) tag = new AudioTag();

            if (title)
            {
                AddReplaceKeyword("TIT", tag.Title ?? "", "IDタグ.タイトル");
            }
            AddReplaceKeyword("ART", tag.Artist ?? "", "IDタグ.アーティスト");
            AddReplaceKeyword("ALB", tag.Album ?? "", "IDタグ.アルバム");
            AddReplaceKeyword("GEN", tag.Genre ?? "", "IDタグ.ジャンル");
            AddReplaceKeyword("TYE", tag.Year ?? "", "IDタグ.年");

            AddReplaceKeyword("TRA", tag.Track ?? "", "IDタグ.トラック番号.トラック番号");
            // 桁数をそろえたトラック番号。トラック番号が無い場合は空
            for (int digits = 1; digits <= 5; digits++)
            {
                // Example: track 7 gives TR1 "7", TR3 "007" and TR5 "00007". The D format only
                // pads, so a number longer than the digit count is written in full.
                string track = string.IsNullOrEmpty(tag.Track) ? "" : tag.TrackNumber.ToString("D" + digits);
                AddReplaceKeyword("TR" + digits, track, string.Format("IDタグ.トラック番号.{0}桁", digits));
            }
        }

        /// <summary>
        /// 番組情報関係のマクロを追加します。
        /// </summary>
        protected void AddProgramMacro(RadioProgram program)
        {
            string info = "番組情報。\r\n回線状況やタイミングによって、必ず設定出来るとは限りません。";
            // Both a null program and a null field give an empty string.
            AddReplaceKeyword("PTI", (program != null) ? program.Title ?? "" : "", "番組情報.タイトル", info);
            AddReplaceKeyword("PPE", (program != null) ? program.Personality ?? "" : "", "番組情報.パーソナリティ", info);
            AddReplaceKeyword("PUR", (program != null) ? program.URL ?? "" : "", "番組情報.URL", info);
            AddReplaceKeyword("PCO", (program != null) ? program.Comment ?? "" : "", "番組情報.コメント", info);
        }

        /// <summary>
        /// 録音ファイル名関係のマクロを追加します。
        /// </summary>
        /// <param name="path">録音ファイルのフルパス。null の場合は空文字列になります。</param>
        protected void AddFileNameMacro(string path)
        {
            string fileName = "", extension = "", directory = "";
            if (!string.IsNullOrEmpty(path))
            {
                fileName = Path.GetFileNameWithoutExtension(path);
                // GetExtension keeps the dot, which TrimStart removes: "a.mp3" gives "mp3".
                extension = Path.GetExtension(path).TrimStart('.');
                // GetDirectoryName returns null for a root path, so the fallback keeps DIR
                // non-null.
                directory = Path.GetDirectoryName(path) ?? "";
            }
            // FIL is the path as given, so it is an empty string only when the path is null.
            AddReplaceKeyword("FIL", path ?? "", "録音ファイル名.フルパス");
            AddReplaceKeyword("FIN", fileName, "録音ファイル名.拡張子無しファイル名");
            AddReplaceKeyword("EXT", extension, "録音ファイル名.拡張子");
            AddReplaceKeyword("DIR", directory, "録音ファイル名.ディレクトリ");
        }

        /// <summary>
        /// チャンネルの表題名を返します。チャンネルが無い場合は null。
        /// </summary>
        protected static string GetChannelName(RokuonsanChannel channel)
        {
            return (channel != null) ? channel.Title : null;
        }

        /// <summary>
        /// Returns the first argument that is neither null nor empty, or an empty string when none
        /// is, so NAM and NA2 never receive null.
        /// </summary>
        private static string FirstNotEmpty(params string[] values)
        {
            foreach (string value in values)
            {
                if (!string.IsNullOrEmpty(value)) return value;
            }
            return "";
        }
    }
}
