/*
 * Exception raised when fetching radio programs fails. It derives from CheckedException, and each
 * constructor hands its arguments to the matching base constructor.
 */
using System;

namespace Radio
{
    public class RadioProgramGeterException : MyApplication.CheckedException
    {
        public RadioProgramGeterException()
        {
        }
        public RadioProgramGeterException(Exception err) : base(err) { }
        public RadioProgramGeterException(string mess) : base(mess) { }
        public RadioProgramGeterException(string mess, Exception err) : base(mess, err) { }
    }
}
