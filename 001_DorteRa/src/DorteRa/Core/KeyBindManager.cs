/*
 * Ties key listeners to actions. The manager holds three collections: listener plugins keyed by
 * Guid, actions keyed by any object, and key binds, each naming an action key plus a plugin Guid
 * and parameter string. A bind is active only while it and the manager are both enabled; it then
 * sets the plugin's Param, asks it for a listener, and on each key press raises the manager's
 * KeyPressed and then the action, either directly or through the action's SynchronizingObject.
 * Plugins and actions can only be changed while the manager is disabled, so register them first,
 * then add binds and enable the manager.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace DorteRa.Core
{
    /// <summary>
    /// <para>キーに関する全体的な処理を請け負うクラス</para>
    /// </summary>
    [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
    [PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
    public class KeyBindManager : IDisposable
    {
        #region クラス/構造体
        /// <summary>
        /// Carries the key bind whose listener fired; a null bind is rejected.
        /// </summary>
        public class KeyBindEventArgs : EventArgs
        {
            public KeyBind KeyBind
            {
                get;
                private set;
            }
            public KeyBindEventArgs(KeyBind keybind)
            {
                if (keybind == null) throw new ArgumentNullException("keyBind");
                this.KeyBind = keybind;
            }
        }
        
        /// <summary>
        /// A named handler looked up by Key; when SynchronizingObject is set, key presses run it
        /// through that object's BeginInvoke, otherwise directly on the listener's thread.
        /// </summary>
        public class BindAction
        {
            public object Key
            {
                get;
                private set;
            }
            public string Name
            {
                get;
                set;
            }
            public ISynchronizeInvoke SynchronizingObject
            {
                get;
                set;
            }
            [field: NonSerialized]
            public event EventHandler Action;

            public BindAction(object key, string name)
                : this(key, name, null, null)
            { }
            public BindAction(object key, string name,EventHandler e)
                : this(key, name, e, null)
            { }
            public BindAction(object key, string name, ISynchronizeInvoke synchronizingObject)
                : this(key, name, null, synchronizingObject)
            { }
            public BindAction(object key, string name, EventHandler e, ISynchronizeInvoke synchronizingObject)
            {
                // Key is mandatory because it is the lookup key in BindActionCollection; name and
                // handler may be null.
                if (key == null) throw new ArgumentNullException("key");
                this.Key = key;
                this.Name = name;
                if (e != null) { Action += e; }
                this.SynchronizingObject = synchronizingObject;
            }
            public virtual void OnAction()
            {
                // Raises Action with this BindAction as sender; with no subscribers it does
                // nothing.
                if (Action != null) { Action(this, new EventArgs()); }
            }
            public override string ToString()
            {
                return Key + ":" + Name;
            }
        }
        /// <summary>
        /// Links one action key to one listener plugin and its parameter. It binds, creating a
        /// listener, whenever Bindable turns true and unbinds, disposing it, when Bindable turns
        /// false. A bind belongs to at most one manager at a time, set by KeyBindCollection.
        /// </summary>
        public class KeyBind
        {
            #region フィールド
            /// <summary>
            /// Guards the enabled flag, the manager reference and the listener against concurrent
            /// changes and key-press callbacks.
            /// </summary>
            private object _lock = new object();
            private bool _enabled = true;
            private KeyBindManager _manager;
            private IKeyListener _listener;
            #endregion
            #region プロパティ/パブリック属性
            public bool Bindable
            {
                // True only when this bind is enabled, it belongs to a manager, and that manager
                // is enabled.
                get { return this.Enabled && this.Manager != null && this.Manager.Enabled; }
            }
            public bool Binding
            {
                get
                {
                    return this._listener != null;
                }
            }
            public KeyBindManager Manager
            {
                get { return this._manager; }
            }
            public bool Enabled
            {
                get { return this._enabled; }
                set
                {
                    // A KeyListenerException from binding is swallowed, so the flag changes even
                    // when no listener could be created; Binding then stays false.
                    lock (this._lock)//ロック
                    {
                        if (this.Enabled != value)
                        {
                            this._enabled = value;
                            try
                            {
                                this.UpdateBind();
                            }
                            catch (KeyListenerException) { }
                        }
                    }
                }
            }
            public object BindActionKey
            {
                get;
                private set;
            }
            public Guid ListenerGUID
            {
                get;
                private set;
            }
            public string ListenerParam
            {
                get;
                private set;
            }
            #endregion
            #region コンストラクタ
            public KeyBind(object bindKey, Guid listenerGUID, string listenerParam)
            {
                if (bindKey == null) throw new ArgumentNullException("bindKey");
                // An empty Guid is rejected because it can't name a plugin.
                if (listenerGUID == Guid.Empty) throw new ArgumentNullException("listenerGUID");
                this.BindActionKey = bindKey;
                this.ListenerGUID = listenerGUID;
                this.ListenerParam = listenerParam;
            }

            #endregion
            #region メソッド
            /// <summary>
            /// Moving to another manager always unbinds first, so no listener survives from the old
            /// one; passing null just detaches and unbinds.
            /// </summary>
            internal void SetManager(KeyBindManager manager)
            {
                lock (this._lock)
                {
                    if (this._manager != manager)
                    {
                        this.Unbind();
                        this._manager = manager;
                        try
                        {
                            this.UpdateBind();
                        }
                        catch (KeyListenerException)
                        { }
                    }
                }
            }
            /// <summary>
            /// Binds or unbinds only when Bindable and Binding disagree; otherwise it leaves the
            /// current listener untouched.
            /// </summary>
            internal void UpdateBind()
            {
                if (this.Bindable && !this.Binding)
                {
                    this.Bind();
                }
                else if (!this.Bindable && this.Binding)
                {
                    this.Unbind();
                }
            }
            /// <summary>
            /// Throws KeyListenerException when the manager has no plugin for ListenerGUID or no
            /// action for BindActionKey; callers in this class catch it.
            /// </summary>
            private void Bind()
            {
                this.Unbind();
                IKeyListenerPlugin plugin = this.Manager.GetKeyListenerPlugin(this.ListenerGUID);
                BindAction action = this.Manager.GetAction(this.BindActionKey);
                if (plugin == null) throw new KeyListenerException("該当するKeyListenerPluginが取得出来ませんでした。");
                if (action == null) throw new KeyListenerException("該当するBindActionが取得出来ませんでした。");
                // A plugin instance may serve several binds with different parameters, so its
                // Param is set just before each listener is created.
                plugin.Param = this.ListenerParam;
                this._listener = plugin.CreateKeyListener();
                this._listener.KeyPressed += delegate(Object sender, EventArgs e)
                {
                    lock (this._lock)
                    {
                        // Presses from a listener this bind no longer holds, after a rebind or
                        // unbind, are ignored.
                        if (this._listener == (IKeyListener)sender)
                        {
                            ISynchronizeInvoke synchronizingObject = action.SynchronizingObject;
                            if (synchronizingObject != null)
                            {
                                try
                                {
                                    // The manager is copied because SetManager may clear _manager
                                    // before the queued delegate runs.
                                    KeyBindManager manager = _manager;
                                    // BeginInvoke queues the work and returns without waiting; if
                                    // it throws InvalidOperationException the press is dropped.
                                    synchronizingObject.BeginInvoke((MethodInvoker)delegate()
                                    {
                                        manager.OnKeyPressed(new KeyBindEventArgs(this));
                                        action.OnAction();

                                    }, null);
                                }
                                catch (InvalidOperationException)
                                { }
                            }
                            else
                            {
                                // Without a synchronizing object, the manager event and then the
                                // action run on the listener's thread while this bind's lock is
                                // held.
                                _manager.OnKeyPressed(new KeyBindEventArgs(this));
                                action.OnAction();
                            }
                        }

                    }
                };
            }
            private void Unbind()
            {
                if (this._listener != null)
                {
                    // Disposing the listener stops its key presses; Binding turns false once the
                    // field is cleared.
                    this._listener.Dispose();
                    this._listener = null;
                }
            }
            #endregion
        }

        /// <summary>
        /// Plugins keyed by their Guid. Every change is refused with InvalidOperationException
        /// while the manager is enabled, so active binds never lose their plugin.
        /// </summary>
        public class KeyListenerPluginCollection : KeyedCollection<Guid, IKeyListenerPlugin>
        {
            private KeyBindManager _manager;
            public KeyListenerPluginCollection(KeyBindManager manager)
            {
                if (manager == null) throw new ArgumentNullException("manager");
                this._manager = manager;
            }
            /// <summary>
            /// The base class asks for the key when an item is added or replaced, so this is
            /// guarded the same way as the other overrides.
            /// </summary>
            protected override Guid GetKeyForItem(IKeyListenerPlugin item)
            {
                if (this._manager.Enabled) throw new InvalidOperationException("KeyBindManager.Enabledがtrueの時はCollectionの変更は出来ません。");
                return item.Guid;
            }
            protected override void InsertItem(int index, IKeyListenerPlugin item)
            {
                if (this._manager.Enabled) throw new InvalidOperationException("KeyBindManager.Enabledがtrueの時はCollectionの変更は出来ません。");
                base.InsertItem(index, item);
            }
            protected override void RemoveItem(int index)
            {
                if (this._manager.Enabled) throw new InvalidOperationException("KeyBindManager.Enabledがtrueの時はCollectionの変更は出来ません。");
                base.RemoveItem(index);
            }
            protected override void SetItem(int index, IKeyListenerPlugin item)
            {
                if (this._manager.Enabled) throw new InvalidOperationException("KeyBindManager.Enabledがtrueの時はCollectionの変更は出来ません。");
                base.SetItem(index, item);
            }
            protected override void ClearItems()
            {
                if (this._manager.Enabled) throw new InvalidOperationException("KeyBindManager.Enabledがtrueの時はCollectionの変更は出来ません。");
                base.ClearItems();
            }
        }

        /// <summary>
        /// Actions keyed by BindAction.Key, with the same rule: no change while the manager is
        /// enabled.
        /// </summary>
        public class BindActionCollection : KeyedCollection<object, BindAction>
        {
            private KeyBindManager _manager;
            public BindActionCollection(KeyBindManager manager)
            {
                if (manager == null) throw new ArgumentNullException("manager");
                this._manager = manager;
            }
            protected override object GetKeyForItem(BindAction item)
            {
                if (this._manager.Enabled) throw new InvalidOperationException("KeyBindManager.Enabledがtrueの時はCollectionの変更は出来ません。");
                return item.Key;
            }
            protected override void InsertItem(int index, BindAction item)
            {
                if (this._manager.Enabled) throw new InvalidOperationException("KeyBindManager.Enabledがtrueの時はCollectionの変更は出来ません。");
                base.InsertItem(index, item);
            }
            protected override void RemoveItem(int index)
            {
                if (this._manager.Enabled) throw new InvalidOperationException("KeyBindManager.Enabledがtrueの時はCollectionの変更は出来ません。");
                base.RemoveItem(index);
            }
            protected override void SetItem(int index, BindAction item)
            {
                if (this._manager.Enabled) throw new InvalidOperationException("KeyBindManager.Enabledがtrueの時はCollectionの変更は出来ません。");
                base.SetItem(index, item);
            }
            protected override void ClearItems()
            {
                if (this._manager.Enabled) throw new InvalidOperationException("KeyBindManager.Enabledがtrueの時はCollectionの変更は出来ません。");
                base.ClearItems();
            }
        }

        /// <summary>
        /// Owns the manager link of each bind: adding a bind attaches it and may bind it at once;
        /// removing, replacing or clearing detaches it and unbinds it. Unlike the other two
        /// collections, it can be changed while the manager is enabled.
        /// </summary>
        public class KeyBindCollection : Collection<KeyBind>
        {
            private KeyBindManager _manager;
            public KeyBindCollection(KeyBindManager manager)
            {
                if (manager == null) throw new ArgumentNullException("manager");
                this._manager = manager;
            }
            protected override void InsertItem(int index, KeyBind item)
            {
                // A bind already attached to a manager, this one or another, is rejected with
                // ArgumentException.
                if (item.Manager != null) throw new ArgumentException("既に登録済みのアイテムです");
                item.SetManager(this._manager);
                base.InsertItem(index, item);
            }
            protected override void SetItem(int index, KeyBind item)
            {
                if (item.Manager != null) throw new ArgumentException("既に登録済みのアイテムです");
                // The old bind is detached before the new one is attached, so its listener is
                // disposed first.
                this[index].SetManager(null);
                item.SetManager(this._manager);
                base.SetItem(index, item);
            }
            protected override void RemoveItem(int index)
            {
                this[index].SetManager(null);
                base.RemoveItem(index);
            }
            protected override void ClearItems()
            {
                // Each bind is detached before the list empties, so all listeners are disposed.
                foreach (KeyBind bind in this)
                {
                    bind.SetManager(null);
                }
                base.ClearItems();
            }
        }
        #endregion
        #region イベント
        [field: NonSerialized]
        public event EventHandler EnabledChanged;
        [field: NonSerialized]
        public event EventHandler<KeyBindEventArgs> KeyPressed;
        #endregion
        #region フィールド

        private bool _enabled;
        #endregion
        #region プロパティ/パブリック属性
        public bool Enabled
        {
            get { return this._enabled; }
            set
            {
                // On an actual change every bind re-evaluates Bindable; a KeyListenerException
                // from one bind is swallowed so the others still update, and EnabledChanged is
                // raised afterwards.
                if (this._enabled != value)
                {
                    this._enabled = value;
                    foreach (KeyBind bind in this.KeyBinds)
                    {
                        try
                        {
                            bind.UpdateBind();
                        }
                        catch (KeyListenerException) { }
                    }
                    if (this.EnabledChanged != null) this.EnabledChanged(this, new EventArgs());
                }
            }
        }
        public KeyListenerPluginCollection Plugins
        {
            get;
            private set;
        }
        public BindActionCollection BindActions
        {
            get;
            private set;
        }
        public KeyBindCollection KeyBinds
        {
            get;
            private set;
        }
        #endregion
        #region コンストラクタ
        /// <summary>
        /// The collections start with the manager disabled, so plugins can be added here; when
        /// loadPlugin is true, every plugin found in the startup folder is added, and two plugins
        /// with the same Guid would make Add throw.
        /// </summary>
        public KeyBindManager(bool loadPlugin)
        {
            this.Plugins = new KeyListenerPluginCollection(this);
            this.BindActions = new BindActionCollection(this);
            this.KeyBinds = new KeyBindCollection(this);
            if (loadPlugin)
            {
                foreach (IKeyListenerPlugin plugin in PluginLoader<IKeyListenerPlugin>.CreatePluginInstanceDirectory(Application.StartupPath))
                {
                    this.Plugins.Add(plugin);
                }
            }
        }
        public KeyBindManager()
            : this(true)
        { }
        #endregion
        #region メソッド
        public void Dispose()
        {
            // Clearing the binds detaches and unbinds each one; Enabled and the plugin and action
            // collections are left as they are.
            this.KeyBinds.Clear();
        }
        public BindAction GetAction(object key)
        {
            // Returns null for a null key or a key with no registered action.
            if (key != null && this.BindActions.Contains(key))
            {
                return this.BindActions[key];
            }
            return null;
        }
        public IKeyListenerPlugin GetKeyListenerPlugin(Guid guid)
        {
            // Returns null when no plugin has this Guid.
            if (this.Plugins.Contains(guid))
            {
                return this.Plugins[guid];
            }
            return null;
        }
        /// <summary>
        /// Private, but nested KeyBind instances call it before running their action.
        /// </summary>
        private void OnKeyPressed(KeyBindEventArgs e)
        {
            if (e == null) throw new ArgumentNullException("e");
            EventHandler<KeyBindEventArgs> handler = this.KeyPressed;
            if (handler != null) { handler(this, e); }
        }
        #endregion
    }
}
