namespace DorteRa.Core
{
    using System;

    /// <summary>
    /// 呼び出し側で処理するべき例外
    /// </summary>
    public class CheckedException : ApplicationException
    {
        /// <summary>
        /// 初期化する
        /// </summary>
        public CheckedException()
        {
        }

        /// <summary>
        /// 元の例外を指定して初期化する
        /// </summary>
        /// <param name="err">元の例外</param>
        public CheckedException(Exception err)
            : base(err != null ? err.Message : string.Empty, err)
        {
            // The base constructor runs before this check, so the empty-string fallback only keeps
            // the base call from dereferencing null. The check then rejects the null.
            if (err == null)
            {
                throw new ArgumentNullException("err");
            }
        }

        /// <summary>
        /// メッセージを指定して初期化する
        /// </summary>
        /// <param name="mess">メッセージ</param>
        public CheckedException(string mess)
            : base(mess)
        {
        }

        /// <summary>
        /// メッセージと元の例外を指定して初期化する
        /// </summary>
        /// <param name="mess">メッセージ</param>
        /// <param name="err">元の例外</param>
        public CheckedException(string mess, Exception err)
            : base(mess + "\r\n" + err.Message, err)
        {
        }
    }
}
