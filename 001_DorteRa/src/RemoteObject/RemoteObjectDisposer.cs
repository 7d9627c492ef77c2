/*
 * Provides a single RemoteObjectDisposer, created the first time Instance is read; the protected
 * constructor still allows subclasses.
 */
namespace RemoteObject
{
    public class RemoteObjectDisposer
    {
        private static RemoteObjectDisposer _instance = null;

        protected RemoteObjectDisposer()
            : base()
        {
        }
        public static RemoteObjectDisposer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RemoteObjectDisposer();
                }
                return _instance;
            }
        }
    }
}
