/*
 * Program lookups that also report an expiry: each out overload gets a deadline from the
 * subclass's GetExpirationDate for the fetch time, then delegates to the inherited two-argument
 * lookup.
 */
namespace DorteRa.Core.Radio
{
    /// <summary>
    /// ラジオの番組を返すクラスの基本クラス(期限付き)
    /// </summary>
    public abstract class BaseRadioProgramGeter2 : BaseRadioProgramGeter, IRadioProgramGeter2
    {
        /// <summary>
        /// 番組情報の有効期限を決める
        /// </summary>
        /// <param name="date">番組情報を取得した日時</param>
        /// <returns>番組情報の有効期限</returns>
        public abstract System.DateTime GetExpirationDate(System.DateTime date);

        public RadioProgram[] GetPrograms(string arg, System.DateTime date, out System.DateTime expirationDate)
        {
            // The deadline depends only on date, not arg, so both overloads give the same expiry
            // for the same fetch time.
            expirationDate = this.GetExpirationDate(date);
            return this.GetPrograms(arg, date);
        }

        public RadioProgram GetProgram(string arg, System.DateTime date, out System.DateTime expirationDate)
        {
            expirationDate = this.GetExpirationDate(date);
            return this.GetProgram(arg, date);
        }
    }
}
