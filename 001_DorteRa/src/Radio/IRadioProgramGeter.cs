using System;

namespace Radio {
    /// <summary>
    /// 無線ラジオ番組情報を取得する<see cref="IRadioProgramGeter"/>を表します。
    /// </summary>
    public interface IRadioProgramGeter {
        /// <summary>
        /// ラジオ局の日付を指定して番組情報を取得します。
        /// </summary>
        RadioProgram[] GetPrograms(RadioStation station, DateTime date);
        /// <summary>
        /// ラジオ局の時間を指定して番組情報を取得します。
        /// </summary>
        RadioProgram GetProgram(RadioStation station, DateTime date);
    }
}
