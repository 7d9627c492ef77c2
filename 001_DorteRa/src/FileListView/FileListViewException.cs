/*
 * Exception type for the file list view, built on CheckedException; each constructor passes its
 * arguments to the matching base constructor.
 */
using System;
using DorteRa.Core;

namespace DorteRa.Controls
{
    public class FileListViewException : CheckedException
    {
        public FileListViewException(string message) : base(message) { }
        public FileListViewException(Exception err) : base(err) { }
        public FileListViewException(string message, Exception err) : base(message, err) { }
    }
}
