/*
 * Finds plugin types and creates instances of them from an assembly, a single assembly file, or
 * every .exe and .dll directly in a directory. All routes funnel into LoadPluginType(Assembly,
 * Guid), which decides which types count as plugins. The path and directory overloads load each
 * file with Assembly.LoadFile and merge the results. The CreatePluginInstance family reuses the
 * same filtering and then calls each type's parameterless constructor. An empty Guid means no GUID
 * filter, and files that are not .NET images or assemblies whose types cannot all be loaded
 * contribute nothing instead of failing the call.
 */
namespace DorteRa.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;


    /// <summary>
    /// プラグインを読み込むためのクラス
    /// </summary>
    public class PluginLoader<TPlugin, TPluginAtt>
        where TPlugin : class
        where TPluginAtt : System.Attribute
    {
        /// <summary>
        /// プラグイン情報を抽出する
        /// </summary>
        /// <param name="assembly">アセンブリ</param>
        /// <param name="guid">GUID</param>
        /// <returns>TPlugin型</returns>
        public static Type[] LoadPluginType(Assembly assembly, Guid guid)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            // Matching uses GetInterface with this full name, so TPlugin is expected to be an
            // interface. If TPlugin is a class, no type matches. An interface with the same full
            // name from another assembly also matches.
            string fullName = typeof(TPlugin).FullName;

            List<Type> result = new List<Type>();
            // Guid.Empty turns the GUID check off; any other value keeps only types whose GUID
            // equals it.
            bool isCheckGUID = guid != Guid.Empty;

            try
            {
                // GetTypes throws ReflectionTypeLoadException when any type in the assembly fails
                // to load. The catch below then returns an empty array for the whole assembly,
                // including types that would have loaded.
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    // クラスかつパブリックであるかかつnewできるかどうかを調べる
                    if (type.IsClass && type.IsPublic && !type.IsAbstract)
                    {
                        // TPluginを継承しているかどうかを調べる
                        if (type.GetInterface(fullName) != null)
                        {
                            // GetConstructor with an empty type array finds only a public
                            // parameterless instance constructor. Types without one are skipped,
                            // because CreatePluginInstance needs it.
                            ConstructorInfo ci = type.GetConstructor(new Type[] { });
                            if (ci != null)
                            {
                                if (!isCheckGUID || type.GUID == guid)
                                {
                                    // 属性を取得
                                    object[] atts = type.GetCustomAttributes(typeof(TPluginAtt), false);
                                    // The TPluginAtt lookup does not search base classes, so the
                                    // attribute must be on the type itself.
                                    if (atts.Length >= 1)
                                    {
                                        // 属性を持つ場合のみ追加
                                        result.Add(type);
                                    }
                                }
                            }           
                        }
                    }
                }
            }
            catch (ReflectionTypeLoadException)
            {
                // アセンブリ内に読み込みに失敗した型がありそうな場合
                // 空の配列を返す
                return new Type[] { };
            }

            return result.ToArray();
        }

        /// <param name="assembly">アセンブリ</param>
        /// <exception cref="ArgumentNullException">assemblyがnullのとき</exception>
        public static Type[] LoadPluginType(Assembly assembly)
        {
            return LoadPluginType(assembly, Guid.Empty);
        }

        /// <summary>
        /// プラグイン情報を抽出する
        /// </summary>
        /// <param name="dllPath">アセンブリへのパス</param>
        /// <param name="guid">GUID</param>
        /// <returns>TPlugin型</returns>
        public static Type[] LoadPluginType(string dllPath, Guid guid)
        {
            if (string.IsNullOrEmpty(dllPath))
            {
                throw new ArgumentNullException("dllPath");
            }

            try
            {
                // アセンブリの読み込みに成功したら
                Assembly assembly = Assembly.LoadFile(dllPath);
                // Errors other than BadImageFormatException, such as a missing file, are not
                // caught here and reach the caller.
                if (assembly != null)
                {
                    // LoadPluginTypeする
                    return LoadPluginType(assembly, guid);
                }
            }
            catch (BadImageFormatException)
            {
            }

            // 失敗したら空のコレクションを返す
            return new Type[] { };
        }

        /// <param name="dllPath">アセンブリへのパス</param>
        public static Type[] LoadPluginType(string dllPath)
        {
            return LoadPluginType(dllPath, Guid.Empty);
        }

        /// <summary>
        /// プラグイン情報を抽出する
        /// </summary>
        /// <param name="dirPath">ディレクトリへのパス</param>
        /// <param name="guid">GUID</param>
        /// <returns>TPlugin型</returns>
        public static Type[] LoadPluginTypeDirectory(string dirPath, Guid guid)
        {
            // Directory.GetFiles throws if the directory does not exist, and that exception is not
            // caught.
            if (string.IsNullOrEmpty(dirPath))
            {
                throw new ArgumentNullException("dirPath");
            }

            // リストを作る
            List<Type> result = new List<Type>();

            // 拡張子EXE、DLLのファイルからアセンブリを読み込む
            foreach (string s in Directory.GetFiles(dirPath, "*.exe"))
            {
                // .exe files are scanned before .dll files, each list in the order
                // Directory.GetFiles returns it, and only the top directory is searched.
                result.AddRange(LoadPluginType(s, guid));
            }

            foreach (string s in Directory.GetFiles(dirPath, "*.dll"))
            {
                result.AddRange(LoadPluginType(s, guid));
            }

            return result.ToArray();
        }

        /// <param name="dirPath">ディレクトリへのパス</param>
        public static Type[] LoadPluginTypeDirectory(string dirPath)
        {
            return LoadPluginTypeDirectory(dirPath, Guid.Empty);
        }

        /// <summary>
        /// TPlugin型のインスタンスを作成する
        /// </summary>
        /// <param name="assembly">アセンブリ</param>
        /// <param name="guid">GUID</param>
        /// <returns>TPlugin型</returns>
        public static TPlugin[] CreatePluginInstance(Assembly assembly, Guid guid)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            List<TPlugin> instance = new List<TPlugin>();

            // プラグインを抽出する
            Type[] types = LoadPluginType(assembly, guid);
            // LoadPluginType has already required a public parameterless constructor, so ci is
            // expected to be non-null here.
            foreach (Type t in types)
            {
                ConstructorInfo ci = t.GetConstructor(new Type[] { });
                if (ci != null)
                {
                    // プラグインをインスタンス化する
                    try
                    {
                        // The as cast drops an instance that does not implement this TPlugin, for
                        // example one matched only by interface name from another assembly.
                        TPlugin plugin = ci.Invoke(new object[] { }) as TPlugin;
                        if (plugin != null)
                        {
                            // 新しいインスタンスを追加
                            instance.Add(plugin);
                        }
                    }
                    catch (TargetInvocationException te)
                    {
                        // A constructor failure is unwrapped and rethrown, which ends the whole
                        // call; instances already built in this loop are not returned.
                        throw te.InnerException;
                    }
                }
            }

            return instance.ToArray();
        }

        /// <summary>
        /// TPlugin型のインスタンスを作成する
        /// </summary>
        /// <param name="assembly">アセンブリ</param>
        /// <returns>TPlugin型</returns>
        public static TPlugin[] CreatePluginInstance(Assembly assembly)
        {
            return CreatePluginInstance(assembly, Guid.Empty);
        }

        /// <summary>
        /// TPlugin型のインスタンスを作成する
        /// </summary>
        /// <param name="dllPath">アセンブリへのパス</param>
        /// <param name="guid">GUID</param>
        /// <returns>TPlugin型</returns>
        public static TPlugin[] CreatePluginInstance(string dllPath, Guid guid)
        {
            // Same load-and-delegate pattern as LoadPluginType(string, Guid): a non-.NET file
            // gives an empty array, and other load errors propagate.
            if (string.IsNullOrEmpty(dllPath))
            {
                throw new ArgumentNullException("dllPath");
            }

            try
            {
                // アセンブリの読み込みに成功したら
                Assembly assembly = Assembly.LoadFile(dllPath);
                if (assembly != null)
                {
                    // CreatePluginInstanceする
                    return CreatePluginInstance(assembly, guid);
                }
            }
            catch (BadImageFormatException)
            {
            }

            // 失敗したら空のコレクションを返す
            return new TPlugin[] { };
        }

        /// <summary>
        /// TPlugin型のインスタンスを作成する
        /// </summary>
        /// <param name="dllPath">アセンブリへのパス</param>
        /// <returns>TPlugin型</returns>
        public static TPlugin[] CreatePluginInstance(string dllPath)
        {
            return CreatePluginInstance(dllPath, Guid.Empty);
        }

        /// <summary>
        /// TPlugin型のインスタンスを作成する
        /// </summary>
        /// <param name="dirPath">ディレクトリへのパス</param>
        /// <param name="guid">GUID</param>
        /// <returns>TPlugin型</returns>
        public static TPlugin[] CreatePluginInstanceDirectory(string dirPath, Guid guid)
        {
            if (string.IsNullOrEmpty(dirPath))
            {
                throw new ArgumentNullException("dirPath");
            }

            List<TPlugin> instance = new List<TPlugin>();

            // 拡張子EXE、DLLのファイルからアセンブリを読み込む
            foreach (string s in Directory.GetFiles(dirPath, "*.exe"))
            {
                // An exception from any one plugin constructor stops the scan of the remaining
                // files.
                instance.AddRange(CreatePluginInstance(s, guid));
            }

            foreach (string s in Directory.GetFiles(dirPath, "*.dll"))
            {
                instance.AddRange(CreatePluginInstance(s, guid));
            }

            return instance.ToArray();
        }

        /// <summary>
        /// TPlugin型のインスタンスを作成する
        /// </summary>
        /// <param name="dirPath">ディレクトリへのパス</param>
        /// <returns>TPlugin型</returns>
        public static TPlugin[] CreatePluginInstanceDirectory(string dirPath)
        {
            return CreatePluginInstanceDirectory(dirPath, Guid.Empty);
        }
    }
}
