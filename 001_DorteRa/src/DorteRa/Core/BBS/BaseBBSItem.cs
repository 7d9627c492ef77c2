/*
 * Holds a title and a URL that are fixed at construction. The constructor throws
 * ArgumentNullException for a null or empty value of either.
 */
using System;

namespace DorteRa.Core.BBS
{
    public class BaseBBSItem
    {
        public string Title
        {
            get;
            private set;
        }

        public string URL
        {
            get;
            private set;
        }

        public BaseBBSItem(string title, string url)
        {
            if (String.IsNullOrEmpty(title))
            {
                throw new ArgumentNullException("title");
            }

            if (String.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("url");
            }

            Title = title;
            URL = url;
        }
    }
}
