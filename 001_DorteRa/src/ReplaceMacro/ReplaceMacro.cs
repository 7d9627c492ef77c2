/*
 * Expands escape sequences in a text. A backslash followed by a fixed number of characters that
 * are neither whitespace nor backslash is passed to the Replace event, and the handler supplies
 * the substitute. A doubled backslash becomes a single one. DoReplace's data argument reaches
 * every handler unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace ReplaceMacro
{
    public class ReplaceMacro
    {
        public class ReplaceEventArgs : EventArgs
        {
            public bool Processed { get; set; }
            public string Result { get; set; }

            public string Source { get; private set; }
            public object Data { get; private set; }

            public ReplaceEventArgs(string source, object data)
            {
                this.Processed = false;
                this.Source = source;
                this.Data = data;
            }
        }

        public delegate void ReplaceEventHandler(object sender, ReplaceEventArgs e);
        public event ReplaceEventHandler Replace;

        private int _replaceWordLength;
        public int ReplaceWordLength
        {
            get { return _replaceWordLength; }
            set
            {
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("ReplaceWordLength");
                }
                _replaceWordLength = value;
            }
        }

        public bool IsNotProcessedLeave { get; set; }

        public ReplaceMacro()
        {
            this.IsNotProcessedLeave = true;
            this.ReplaceWordLength = 3;
        }

        public string DoReplace(string macro, object data)
        {
            // Null becomes empty, but the handler check below still throws for it.
            if (string.IsNullOrEmpty(macro))
                macro = "";

            if (Replace == null)
            {
                throw new InvalidOperationException("Replaceイベントが設定されていません。");
            }

            // With the default length 3 the pattern is (\\[^\\\s]{3})|(\\\\). Example: x\dat\\y
            // asks the handler about dat, turns the double backslash into one, and leaves x and y
            // as they are. A backslash followed by fewer than three such characters is not
            // matched.
            string pattern = string.Format(@"(\\[^\\\s]{{{0}}})|(\\\\)", ReplaceWordLength);
            Regex r = new Regex(pattern);

            return r.Replace(macro, match =>
            {
                if (match.Value == @"\\")
                {
                    return @"\";
                }

                ReplaceEventArgs e = new ReplaceEventArgs(match.Value.Substring(1), data);
                Replace(this, e);

                // If no handler set Processed, the original sequence is kept while
                // IsNotProcessedLeave is true; otherwise whatever is in Result is returned.
                if (!e.Processed && IsNotProcessedLeave)
                {
                    e.Result = match.Value;
                }

                return e.Result;
            });
        }
    }
}
