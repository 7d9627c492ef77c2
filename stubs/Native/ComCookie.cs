// Stand-in for COM interface pointers and CComPtr<T> reference counting: a "native pointer" here
// is a 4-byte slot in unmanaged memory holding the id of a managed stand-in object of the media host.
// Each slot is one reference: Copy = AddRef, Destroy = Release; when the last reference goes, an IDisposable object is disposed.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public static unsafe class ComCookie
{
    static readonly object _lock = new object();
    static readonly Dictionary<int, object> _objects = new Dictionary<int, object>();
    static int _nextId;

    /// <summary>object を指す新しいポインタ (スロット) を作ります。</summary>
    public static T* Wrap<T>(object target) where T : unmanaged
    {
        int* slot = (int*)Marshal.AllocHGlobal(sizeof(int));
        *slot = AddRef(target);
        return (T*)slot;
    }

    /// <summary>既にあるスロットに object を入れます (placement new)。</summary>
    public static void Construct(void* slot, object target)
    {
        *(int*)slot = AddRef(target);
    }

    public static object Get(void* p)
    {
        if (p == null) return null;
        lock (_lock)
        {
            object o;
            return _objects.TryGetValue(*(int*)p, out o) ? o : null;
        }
    }

    public static T Get<T>(void* p) where T : class
    {
        return Get(p) as T;
    }

    /// <summary>CComPtr のコピーコンストラクタ: target に source と同じ object を入れ、参照を一つ増やします。</summary>
    public static void Copy(void* target, void* source)
    {
        object o = Get(source);
        *(int*)target = o == null ? 0 : AddRef(o);
    }

    /// <summary>CComPtr のデストラクタ: スロットの参照を一つ減らします (スロットの領域はそのまま)。</summary>
    public static void Destroy(void* target)
    {
        if (target == null) return;
        int id = *(int*)target;
        *(int*)target = 0;
        if (id == 0) return;
        IDisposable last = null;
        lock (_lock)
        {
            object o;
            if (!_objects.TryGetValue(id, out o)) return;
            _objects.Remove(id);
            // 同じ object を指す残りのスロットがなければ最後の参照
            if (!_objects.ContainsValue(o)) last = o as IDisposable;
        }
        if (last != null) last.Dispose();
    }

    /// <summary>delete p: Destroy してからスロットの領域を解放します。</summary>
    public static void Delete(void* p)
    {
        if (p == null) return;
        Destroy(p);
        Marshal.FreeHGlobal((IntPtr)p);
    }

    static int AddRef(object target)
    {
        if (target == null) throw new ArgumentNullException("target");
        lock (_lock)
        {
            int id = ++_nextId;
            _objects[id] = target;
            return id;
        }
    }
}
