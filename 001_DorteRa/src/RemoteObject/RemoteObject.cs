using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace RemoteObject
{
    public class RemoteObject : MarshalByRefObject
    {
        IpcServerChannel _serverChannel;

        // 引数は使用するポート番号
        public RemoteObject(string port)
        {
            // 使用するポート番号のサーバーチャンネルを作る
            _serverChannel = new IpcServerChannel(port);
            ChannelServices.RegisterChannel(_serverChannel, true);
            // The runtime type name is used, so a derived class is published under its own name,
            // matching the URI that GetRemoteObject builds from type.Name.
            RemotingServices.Marshal(
                this,
                this.GetType().Name,
                this.GetType()
                );
        }
        public void Close(RemoteObjectDisposer disposer)
        {
            try
            {
                if (_serverChannel != null)
                {
                    System.Runtime.Remoting.RemotingServices.Disconnect(this);
                    System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(_serverChannel);
                }
                // Once the field is null, later calls to Close do nothing; any exception during
                // teardown is swallowed.
                _serverChannel = null;
            }
            catch
            {
            }
        }

        // 寿命制御がinfiniteになるようオーバーライド
        public override object InitializeLifetimeService() { return null; }

        // 何もしないメソッド
        public void TestRemoteObject() { }

        // 引数オブジェクトの名前, 引数は使用するポート番号
        public static RemoteObject GetRemoteObject(Type type, string port)
        {
            // ソースコード中にサーバーURLが記述されたオブジェクトをクライアント側プロセス用に登録
            try
            {
                IpcClientChannel ch = new IpcClientChannel();
                ChannelServices.RegisterChannel(ch, true);
            }
            catch (RemotingException)
            { /* 既にチャンネルが登録されている */}

            // Activator.GetObject only builds a proxy without contacting the server, so the test
            // call below is what reaches the server.
            RemoteObject ret = (RemoteObject)Activator.GetObject(
                typeof(RemoteObject),
                "ipc://" + port + "/" + type.Name);

            // 何もしないメソッドを実行して接続をテスト
            ret.TestRemoteObject();

            // MarshailByRefObject
            return ret;
        }
    }
}
