namespace DorteRa.Core
{
    using System;

    /// <summary>
    /// 設定のシリアライズに失敗したときの例外
    /// </summary>
    public class SettingSerializerException : CheckedException
    {
        /// <summary>
        /// 初期化する
        /// </summary>
        public SettingSerializerException()
        {
        }

        /// <summary>
        /// メッセージを指定して初期化する
        /// </summary>
        /// <param name="mess">メッセージ</param>
        public SettingSerializerException(string mess)
            : base(mess)
        {
        }

        /// <summary>
        /// メッセージと元の例外を指定して初期化する
        /// </summary>
        /// <param name="mess">メッセージ</param>
        /// <param name="err">元の例外</param>
        public SettingSerializerException(string mess, Exception err)
            : base(mess, err)
        {
        }
    }
}
