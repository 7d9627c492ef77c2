/*
 * Finds and instantiates plugin classes of type TPlugin inside .NET assemblies, single files, or
 * every .exe and .dll directly inside a folder. The Load methods return candidate types: public,
 * concrete classes that have a public parameterless constructor and implement an interface whose
 * full name equals TPlugin's. The Create methods find types the same way and then call that
 * constructor. Directory calls walk the files, file calls load an assembly and hand it to the
 * assembly overloads, and the Guid overloads stop at the first type whose Type.GUID matches.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace DorteRa.Core
{
    /// <summary>
    /// プラグイン読み込みクラス
    /// </summary>
    public class PluginLoader<TPlugin>
        where TPlugin : class
    {
        #region Load系
        public static Type LoadPluginType(Assembly assembly, Guid guid)
        {
            Type[] types = LoadPluginType(assembly);
            // Array.Find returns null when no candidate type has that GUID; Type.GUID is the value
            // of the class's GuidAttribute when it has one.
            return Array.Find<Type>(types, delegate(Type x)
                {
                    return x.GUID == guid;
                });
        }

        public static Type[] LoadPluginType(Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");

            // Matching uses the interface's full name through GetInterface, so an interface of the
            // same name loaded from another assembly also counts. For such a type, the later
            // as-cast in the Create methods yields null.
            string pluginInterfaceFullName = typeof(TPlugin).FullName;

            List<Type> pluginTypes = new List<Type>();

            try
            {
                // If any type in the assembly fails to load, GetTypes throws
                // ReflectionTypeLoadException and the whole assembly yields an empty array,
                // including the types that did load.
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.IsClass && type.IsPublic && !type.IsAbstract && type.GetInterface(pluginInterfaceFullName) != null)
                    {
                        // An empty Type array asks for the public parameterless constructor; types
                        // without one are left out because the Create methods can only call that
                        // constructor.
                        ConstructorInfo ctorInfo = type.GetConstructor(new Type[0]);

                        if (ctorInfo != null)
                            pluginTypes.Add(type);
                    }
                }
            }
            catch (ReflectionTypeLoadException)
            {
                // 外部のクラスが見つからない場合
                return new Type[0];
            }

            return pluginTypes.ToArray();
        }

        public static Type LoadPluginType(string dllPath, Guid guid)
        {
            if (string.IsNullOrEmpty(dllPath))
                throw new ArgumentNullException("dllPath");

            try
            {
                // Only BadImageFormatException, raised for files that are not .NET assemblies, is
                // absorbed and turned into null; other load errors, such as a missing file,
                // propagate.
                Assembly assembly = Assembly.LoadFile(dllPath);
                if (assembly != null)
                    return LoadPluginType(assembly, guid);
            }
            catch (BadImageFormatException)
            {
                // 読み込めないDLLは無視
            }

            return null;
        }

        public static Type[] LoadPluginType(string dllPath)
        {
            if (string.IsNullOrEmpty(dllPath))
                throw new ArgumentNullException("dllPath");

            try
            {
                Assembly assembly = Assembly.LoadFile(dllPath);
                if (assembly != null)
                    return LoadPluginType(assembly);
            }
            catch (BadImageFormatException)
            {
                // 読み込めないDLLは無視
            }

            return new Type[0];
        }

        public static Type LoadPluginTypeDirectory(string dirPath, Guid guid)
        {
            if (string.IsNullOrEmpty(dirPath))
                throw new ArgumentNullException("dirPath");

            // .exe files are searched before .dll files, only in the top folder and not in
            // subfolders; the first file holding a matching type wins.
            foreach (string dllPath in Directory.GetFiles(dirPath, "*.exe"))
            {
                Type pluginType = LoadPluginType(dllPath, guid);
                if (pluginType != null)
                    return pluginType;
            }

            foreach (string dllPath in Directory.GetFiles(dirPath, "*.dll"))
            {
                Type pluginType = LoadPluginType(dllPath, guid);
                if (pluginType != null)
                    return pluginType;
            }

            return null;
        }

        public static Type[] LoadPluginTypeDirectory(string dirPath)
        {
            if (string.IsNullOrEmpty(dirPath))
                throw new ArgumentNullException("dirPath");

            List<Type> types = new List<Type>();
            // Results keep file order, with .exe files first and then .dll files.
            foreach (string dllPath in Directory.GetFiles(dirPath, "*.exe"))
                types.AddRange(LoadPluginType(dllPath));
            foreach (string dllPath in Directory.GetFiles(dirPath, "*.dll"))
                types.AddRange(LoadPluginType(dllPath));

            return types.ToArray();
        }

        public static Type LoadPluginTypeDirectory(Guid guid)
        {
            // The startup folder also holds the running executable, so plugin classes inside it
            // are found too.
            return LoadPluginTypeDirectory(System.Windows.Forms.Application.StartupPath, guid);
        }

        public static Type[] LoadPluginTypeDirectory()
        {
            return LoadPluginTypeDirectory(System.Windows.Forms.Application.StartupPath);
        }
        #endregion
        #region Crete系

        public static TPlugin CreatePluginInstance(Assembly assembly, Guid guid)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");

            Type type = LoadPluginType(assembly, guid);
            if (type != null)
            {
                ConstructorInfo ctorInfo = type.GetConstructor(new Type[0]);
                if (ctorInfo != null)
                {
                    try
                    {
                        // TargetInvocationException is unwrapped so the caller sees the
                        // constructor's own exception; unlike the array overload, a failing
                        // constructor here is not skipped.
                        return ctorInfo.Invoke(new object[0]) as TPlugin;
                    }
                    catch (TargetInvocationException err)
                    {
                        throw err.InnerException;
                    }
                }
            }
            return null;
        }

        public static TPlugin[] CreatePluginInstance(Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");

            List<TPlugin> plugins = new List<TPlugin>();

            Type[] plugintypes = LoadPluginType(assembly);
            foreach (Type type in plugintypes)
            {
                ConstructorInfo ctorInfo = type.GetConstructor(new Type[0]);
                if (ctorInfo != null)
                {
                    // A constructor that throws drops only its own type; the remaining types are
                    // still created.
                    try
                    {
                        TPlugin plugin = ctorInfo.Invoke(new object[0]) as TPlugin;
                        // Null here means the object could not be cast to TPlugin, so it is left
                        // out.
                        if (plugin != null)
                        {
                            plugins.Add(plugin);
                        }
                    }
                    catch (TargetInvocationException)
                    {
                        // 例外は無視
                    }
                }
            }

            return plugins.ToArray();
        }

        public static TPlugin CreatePluginInstance(string dllPath, Guid guid)
        {
            if (string.IsNullOrEmpty(dllPath))
                throw new ArgumentNullException("dllPath");

            try
            {
                Assembly assembly = Assembly.LoadFile(dllPath);
                if (assembly != null)
                    return CreatePluginInstance(assembly, guid);
            }
            catch (BadImageFormatException)
            {
                // 読み込めないDLLは無視
            }

            return null;
        }

        public static TPlugin[] CreatePluginInstance(string dllPath)
        {
            if (string.IsNullOrEmpty(dllPath))
                throw new ArgumentNullException("dllPath");

            List<TPlugin> plugins = new List<TPlugin>();

            try
            {
                // A file that is not a .NET assembly produces an empty array rather than an error.
                Assembly assembly = Assembly.LoadFile(dllPath);
                if (assembly != null)
                    plugins.AddRange(CreatePluginInstance(assembly));
            }
            catch (BadImageFormatException)
            {
                // 読み込めないDLLは無視
            }

            return plugins.ToArray();
        }

        public static TPlugin CreatePluginInstanceDirectory(string dirPath, Guid guid)
        {
            if (string.IsNullOrEmpty(dirPath))
                throw new ArgumentNullException("dirPath");

            // A matching plugin whose constructor throws ends the scan with that exception instead
            // of moving on to the next file.
            foreach (string dllPath in Directory.GetFiles(dirPath, "*.exe"))
            {
                TPlugin plugin = CreatePluginInstance(dllPath, guid);
                if (plugin != null)
                    return plugin;
            }

            foreach (string dllPath in Directory.GetFiles(dirPath, "*.dll"))
            {
                TPlugin plugin = CreatePluginInstance(dllPath, guid);
                if (plugin != null)
                    return plugin;
            }

            return null;
        }

        public static TPlugin[] CreatePluginInstanceDirectory(string dirPath)
        {
            if (string.IsNullOrEmpty(dirPath))
                throw new ArgumentNullException("dirPath");

            List<TPlugin> plugins = new List<TPlugin>();
            // Every plugin in every file is created in file order, .exe before .dll. Any load
            // error other than BadImageFormatException, or any non-constructor failure, ends the
            // whole call.
            foreach (string dllPath in Directory.GetFiles(dirPath, "*.exe"))
                plugins.AddRange(CreatePluginInstance(dllPath));
            foreach (string dllPath in Directory.GetFiles(dirPath, "*.dll"))
                plugins.AddRange(CreatePluginInstance(dllPath));

            return plugins.ToArray();
        }

        public static TPlugin CreatePluginInstanceDirectory(Guid guid)
        {
            // Uses the folder of the running executable.
            return CreatePluginInstanceDirectory(Application.StartupPath, guid);
        }

        public static TPlugin[] CreatePluginInstanceDirectory()
        {
            return CreatePluginInstanceDirectory(Application.StartupPath);
        }

        #endregion
    }
}
