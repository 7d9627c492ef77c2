/*
 * Finds plugin classes of type TPlugin by reflection and creates instances of them, from a given
 * assembly, a single DLL path, or every DLL in a directory plus the running executable. Path-based
 * entry points go through LoadAssembly, and type discovery goes through the LoadPluginType
 * overloads. Instance creation runs through CreatePluginInstanceCore. Overloads that take a GUID
 * select one plugin and mostly report problems by throwing AssemblyPluginLoaderException. The list
 * overloads skip anything that cannot be loaded or constructed and return whatever succeeded. All
 * members are static and keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace DorteRa.Core
{
	/// <summary>
	/// Error type for loader failures; the two-argument constructor appends the inner exception's
	/// message after a CRLF, so one string carries both messages.
	/// </summary>
	public class AssemblyPluginLoaderException : CheckedException
	{
		public AssemblyPluginLoaderException()
		{
		}
		public AssemblyPluginLoaderException(string mess)
			: base(mess)
		{
		}
		public AssemblyPluginLoaderException(string mess, Exception err)
			: base(mess + "\r\n" + err.Message, err)
		{
		}
	}
	public class AssemblyPluginLoader<TPlugin> where TPlugin : class
	{
		/// <summary>
		/// Builds the candidate list with the host executable first, then the *.dll files directly
		/// in dirPath, so plugin classes compiled into the executable are found too. Subdirectories
		/// are not searched.
		/// </summary>
		static string[] GetPathDirectory(string dirPath)
		{
			List<string> pathList = new List<string>();
			pathList.Add(Application.ExecutablePath);
			pathList.AddRange(Directory.GetFiles(dirPath, "*.dll"));
			return pathList.ToArray();
		}

		static Assembly LoadAssembly(string path, bool throwErr)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path");
			}
			// The executable is matched by comparing normalized full paths, and the
			// already-running entry assembly is returned instead of loading the file a second
			// time.
			if (Path.GetFullPath(path) == Path.GetFullPath(Application.ExecutablePath))
			{
				return Assembly.GetEntryAssembly();
			}
			// Only bad-image, I/O and access errors are translated; with throwErr false each falls
			// through to return null, which callers treat as no plugins.
			try
			{
				return Assembly.LoadFile(path);
			}
			catch (BadImageFormatException err)
			{
				if (throwErr)
				{
					throw new AssemblyPluginLoaderException("指定されたAssemblyを読み込めませんでした。\r\n"
						+ "path=" + path, err);
				}
			}
			catch (IOException err)
			{
				if (throwErr)
				{
					throw new AssemblyPluginLoaderException("指定されたAssemblyを読み込めませんでした。\r\n"
						+ "path=" + path, err);
				}
			}
			catch (UnauthorizedAccessException err)
			{
				if (throwErr)
				{
					throw new AssemblyPluginLoaderException("指定されたAssemblyを読み込めませんでした。\r\n"
						+ "path=" + path, err);
				}
			}
			return null;
		}

		/// <summary>
		/// Takes the first type whose GUID equals guid and then validates it: it must be a public,
		/// non-abstract class implementing TPlugin with a public parameterless constructor. A
		/// failed check throws rather than moving on to another type with the same GUID, and a GUID
		/// matching no type also throws.
		/// </summary>
		public static Type LoadPluginType(Assembly assembly, System.Guid guid)
		{
			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}
			if (guid == Guid.Empty)
			{
				throw new ArgumentNullException("guid");
			}
			string FullName = typeof(TPlugin).FullName;
			try
			{
				foreach (Type t in assembly.GetTypes())
				{
					if (t.GUID != guid)
					{
						continue;
					}
					if (t.IsClass == false)
					{
						throw new AssemblyPluginLoaderException("指定されたAssemblyから指定されたプラグインはClassではありません。\r\n"
								+ "guid" + guid.ToString());
					}
					if (t.IsPublic == false)
					{
						throw new AssemblyPluginLoaderException("指定されたAssemblyから指定されたプラグインはPublicではありません。\r\n"
								+ "guid" + guid.ToString());
					}
					if (t.IsAbstract == true)
					{
						throw new AssemblyPluginLoaderException("指定されたAssemblyから指定されたプラグインはAbstractです。\r\n"
								+ "guid" + guid.ToString());
					}
					// GetInterface looks the interface up by full name, so TPlugin is expected to
					// be an interface. IsAssignableFrom then demands the identical Type, so a
					// same-named interface from another assembly passes this test but fails the
					// next.
					if (t.GetInterface(FullName) == null)
					{
						throw new AssemblyPluginLoaderException("指定されたAssemblyから指定されたプラグインはInterfaceを実装していません。\r\n"
								+ "guid" + guid.ToString());
					}
					if (typeof(TPlugin).IsAssignableFrom(t) == false)
					{
						throw new AssemblyPluginLoaderException("指定されたAssemblyから指定されたプラグインはキャストできません。\r\n"
								+ "guid" + guid.ToString());
					}
					ConstructorInfo cInfo = t.GetConstructor(Type.EmptyTypes);
					if (cInfo == null)
					{
						throw new AssemblyPluginLoaderException("指定されたAssemblyから指定されたプラグインはデフォルトコンストラクタを持っていません。\r\n"
								+ "guid" + guid.ToString());
					}
					return t;
				}

			}
			catch (ReflectionTypeLoadException err)
			{
				throw new AssemblyPluginLoaderException("指定されたAssemblyから指定されたプラグインを読み込めませんでした。\r\n"
								+ "guid" + guid.ToString(), err);
			}
			throw new AssemblyPluginLoaderException("指定されたAssemblyから指定されたプラグインが見つかりませんでした。\r\n"
								+ "guid" + guid.ToString());
		}
		/// <summary>
		/// Applies the same filters as the GUID overload, but a type failing any check is skipped
		/// instead of reported. If GetTypes throws ReflectionTypeLoadException, nothing has been
		/// collected yet, so the result is empty.
		/// </summary>
		public static Type[] LoadPluginType(Assembly assembly)
		{
			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}
			string FullName = typeof(TPlugin).FullName;
			List<Type> l = new List<Type>();
			try
			{
				Type[] ts = assembly.GetTypes();
				foreach (Type t in ts)
				{
					if (t.IsClass == false)
					{
						continue;
					}
					if (t.IsPublic == false)
					{
						continue;
					}
					if (t.IsAbstract == true)
					{
						continue;
					}
					if (t.GetInterface(FullName) == null)
					{
						continue;
					}
					if (typeof(TPlugin).IsAssignableFrom(t) == false)
					{
						continue;
					}
					ConstructorInfo cInfo = t.GetConstructor(Type.EmptyTypes);
					if (cInfo == null)
					{
						continue;
					}
					if (l.Contains(t))
					{
						continue;
					}

					l.Add(t);
				}

			}
			catch (ReflectionTypeLoadException)
			{ }
			return l.ToArray();
		}
		/// <summary>
		/// An unloadable file yields an empty array rather than an exception.
		/// </summary>
		public static Type[] LoadPluginType(string dllPath)
		{
			if (string.IsNullOrEmpty(dllPath))
			{
				throw new ArgumentNullException("dllPath");
			}
			Assembly assembly = LoadAssembly(dllPath, false);
			if (assembly != null)
			{
				return LoadPluginType(assembly);
			}
			return new Type[] {};
		}
		/// <summary>
		/// Loads with throwErr true, so load failures surface as AssemblyPluginLoaderException
		/// before the GUID search starts.
		/// </summary>
		public static Type LoadPluginType(string dllPath, System.Guid guid)
		{
			return LoadPluginType(LoadAssembly(dllPath, true), guid);
		}
		/// <summary>
		/// Example: with a.dll and b.dll in dirPath, the result lists the executable's plugin types
		/// first, then those of the two DLLs in the order Directory.GetFiles returns them.
		/// </summary>
		public static Type[] LoadPluginTypeDirectory(string dirPath)
		{
			if (string.IsNullOrEmpty(dirPath))
			{
				throw new ArgumentNullException("dirPath");
			}

			List<Type> types = new List<Type>();
			string[] pathList = GetPathDirectory(dirPath);
			foreach (string path in pathList)
			{
				types.AddRange(LoadPluginType(path));
			}
			return types.ToArray();
		}
		/// <summary>
		/// Unlike the assembly overload, a GUID found nowhere yields null instead of an exception.
		/// When several types share the GUID, the first in scan order wins.
		/// </summary>
		public static Type LoadPluginTypeDirectory(string dirPath, System.Guid guid)
		{
			Type[] types = LoadPluginTypeDirectory(dirPath);
			return Array.Find<Type>(types,
					delegate(Type x) { return x.GUID == guid; });
		}
		public static Type[] LoadPluginTypeDirectory()
		{
			return LoadPluginTypeDirectory(Application.StartupPath);
		}
		public static Type LoadPluginTypeDirectory(System.Guid guid)
		{
			Type[] types = LoadPluginTypeDirectory();
			return Array.Find<Type>(types,
					delegate(Type x) { return x.GUID == guid; });
		}

		/// <summary>
		/// With throwErr true, an exception from the constructor is rethrown unwrapped from
		/// TargetInvocationException, and a missing constructor or failed cast becomes
		/// AssemblyPluginLoaderException. With throwErr false, all three cases return null. A null
		/// type throws in both modes.
		/// </summary>
		static TPlugin CreatePluginInstanceCore(Type type, bool throwErr)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			ConstructorInfo ci = type.GetConstructor(Type.EmptyTypes);
			if (ci != null)
			{
				object plugin = null;
				try
				{
					plugin = ci.Invoke(new object[] { });
				}
				catch (TargetInvocationException err)
				{
					if (throwErr)
					{
						throw err.InnerException;
					}
				}
				// If construction failed silently, plugin is still null; casting null succeeds, so
				// null is returned here.
				try
				{
					return (TPlugin)plugin;
				}
				catch (InvalidCastException err)
				{
					if (throwErr)
					{
						throw new AssemblyPluginLoaderException("指定されたTypeへのキャストに失敗しました。"
							+ "type=" + type.ToString(), err);
					}
				}
			}
			else
			{
				if (throwErr)
				{
					throw new AssemblyPluginLoaderException("指定されたTypeのConstructorInfoを読み込めませんでした。\r\n"
						+ "type=" + type.ToString());
				}
			}
			return null;
		}
		public static TPlugin CreatePluginInstance(Type type)
		{
			return CreatePluginInstanceCore(type, true);
		}
		/// <summary>
		/// Best-effort batch: types that fail to construct are left out, so the result can be
		/// shorter than the input. A null element still throws, because the core method rejects
		/// null in every mode.
		/// </summary>
		public static TPlugin[] CreatePluginInstance(Type[] types)
		{
			if (types == null)
			{
				throw new ArgumentNullException("types");
			}
			List<TPlugin> pl = new List<TPlugin>();
			foreach (Type t in types)
			{
				TPlugin tp = CreatePluginInstanceCore(t, false);
				if (tp != null)
				{
					pl.Add(tp);
				}
			}
			return pl.ToArray();
		}
		public static TPlugin[] CreatePluginInstance(Assembly assembly)
		{
			return CreatePluginInstance(LoadPluginType(assembly));
		}
		/// <summary>
		/// Strict path: both the type lookup and the construction throw on failure.
		/// </summary>
		public static TPlugin CreatePluginInstance(Assembly assembly, System.Guid guid)
		{
			return CreatePluginInstanceCore(LoadPluginType(assembly, guid), true);
		}
		/// <summary>
		/// Returns an empty array when the file cannot be loaded as an assembly.
		/// </summary>
		public static TPlugin[] CreatePluginInstance(string dllPath)
		{
			if (string.IsNullOrEmpty(dllPath))
			{
				throw new ArgumentNullException("dllPath");
			}
			List<TPlugin> pl = new List<TPlugin>();

			Assembly assembly = LoadAssembly(dllPath, false);
			if (assembly != null)
			{
				pl.AddRange(CreatePluginInstance(assembly));
			}
			return pl.ToArray();
		}
		/// <summary>
		/// Rejects Guid.Empty before touching the file, then loads the assembly strictly.
		/// </summary>
		public static TPlugin CreatePluginInstance(string dllPath, System.Guid guid)
		{
			if (string.IsNullOrEmpty(dllPath))
			{
				throw new ArgumentNullException("dllPath");
			}
			if (guid == Guid.Empty)
			{
				throw new ArgumentNullException("guid");
			}
			return CreatePluginInstance(LoadAssembly(dllPath, true), guid);
		}
		public static TPlugin[] CreatePluginInstanceDirectory(string dirPath)
		{
			return CreatePluginInstance(LoadPluginTypeDirectory(dirPath));
		}
		/// <summary>
		/// Returns null when no scanned type has the GUID, but throws if the matching type cannot
		/// be constructed.
		/// </summary>
		public static TPlugin CreatePluginInstanceDirectory(string dirPath, System.Guid guid)
		{
			Type t = LoadPluginTypeDirectory(dirPath, guid);
			if (t == null)
			{
				return null;
			}
			return CreatePluginInstanceCore(t, true);
		}
		public static TPlugin[] CreatePluginInstanceDirectory()
		{
			return CreatePluginInstanceDirectory(Application.StartupPath);
		}
		public static TPlugin CreatePluginInstanceDirectory(System.Guid guid)
		{
			return CreatePluginInstanceDirectory(Application.StartupPath, guid);
		}
		
	}
}
