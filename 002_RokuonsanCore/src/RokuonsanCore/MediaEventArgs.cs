/*
 * Immutable carrier for one graph event. GraphBase.GraphEventCallback builds it from the code and
 * two parameters returned by the graph's GetEvent and passes it to MediaEvent handlers.
 */
using System;

namespace RokuonsanCore
{
    public class MediaEventArgs : EventArgs
    {
        private int _code;

        private int _param1;

        private int _param2;

        public int Code
        {
            get
            {
                return _code;
            }
        }

        public int Param1
        {
            get
            {
                return _param1;
            }
        }

        public int Param2
        {
            get
            {
                return _param2;
            }
        }

        public MediaEventArgs(int code, int param1, int param2)
        {
            _code = code;
            _param1 = param1;
            _param2 = param2;
        }
    }
}
