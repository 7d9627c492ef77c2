/*
 * Holds one radio station's name, frequency and two external station identifiers. The constructors
 * fill in whichever identifiers are known and put -1 in the numeric fields that are not supplied.
 * Every constructor that takes arguments rejects a null or empty name, and ToString prints the
 * frequency only when it is positive.
 */
using System;

namespace Radio
{
    /// <summary>
    /// ラジオ局の情報
    /// </summary>
    public class RadioStationData
    {
        /// <summary>
        /// ラジオ局名
        /// </summary>
        public string Name { set; get; }

        /// <summary>
        /// 周波数
        /// </summary>
        public decimal Freq { set; get; }

        /// <summary>
        /// Mufiから拝借しているラジオ局のID
        /// </summary>
        public string MufiID { set; get; }

        /// <summary>
        /// 日刊スポーツのラジオ局ID
        /// </summary>
        public int NikkanSportsID { set; get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RadioStationData()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">ラジオ局名</param>
        public RadioStationData(string name, int nid)
        {
            // IsNullOrEmpty rejects "" as well as null, and both cases throw ArgumentNullException
            // naming "name", so no object built this way has a blank Name.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            Name = name;
            // MufiID becomes "" rather than null, so callers can read it without a null check, and
            // Freq -1 marks the frequency as unknown, which ToString prints as "?".
            MufiID = "";
            Freq = -1;
            NikkanSportsID = nid;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">ラジオ局名</param>
        public RadioStationData(string name, decimal freq, int nid)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            Name = name;
            MufiID = "";
            // Freq is stored as given with no range check; zero or a negative value makes ToString
            // print "?" just like the -1 sentinel.
            Freq = freq;
            NikkanSportsID = nid;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">ラジオ局名</param>
        /// <param name="mufiId">"MufiID"</param>
        public RadioStationData(string name, decimal freq, string mufiId)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            Name = name;
            MufiID = mufiId;
            Freq = freq;
            // NikkanSportsID -1 marks that identifier as unknown here, the same way Freq -1 does
            // in the name-and-id constructor.
            NikkanSportsID = -1;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">ラジオ局名</param>
        /// <param name="mufiId">"MufiID"</param>
        /// <param name="nid">日刊スポーツのラジオ局ID</param>
        public RadioStationData(string name, decimal freq, string mufiId, int nid)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            Name = name;
            MufiID = mufiId;
            Freq = freq;
            NikkanSportsID = nid;
        }

        /// <summary>
        /// このラジオ局の情報を文字列に変換する
        /// </summary>
        public override string ToString()
        {
            // Only a strictly positive frequency is printed: Freq 90.5 with Name "X" gives "90.5 :
            // X", while -1, or the 0 left by the parameterless constructor, gives "? : X"; the
            // decimal separator follows the current culture.
            if (Freq > 0)
            {
                return string.Format("{0} : {1}", Freq, Name);
            }
            return string.Format("? : {0}", Name);
        }
    }
}
