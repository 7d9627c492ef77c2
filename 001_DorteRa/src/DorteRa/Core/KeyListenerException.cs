/*
 * Error type for when a key listener can't be created or bound; KeyBind code catches it so a
 * failing bind just stays inactive.
 */
using System;

namespace DorteRa.Core
{
    /// <summary>
    /// Thread Safe な型です。
    /// </summary>
    public class KeyListenerException : CheckedException
    {
        public KeyListenerException()
            : base()
        { }
        public KeyListenerException(Exception err)
            : base(err)
        { }
        public KeyListenerException(string mess)
            : base(mess)
        { }
        public KeyListenerException(string mess, Exception err)
            : base(mess, err)
        { }

    }
}
