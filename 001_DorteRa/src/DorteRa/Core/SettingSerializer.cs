/*
 * Saves and loads settings objects as XML files, and can compile a serializer assembly for given
 * types ahead of time. Save writes to a temporary file next to the target and replaces the target
 * only after serialization succeeds, wrapping I/O, XML and serializer errors in
 * SettingSerializerException. Load does not report those errors: any such failure, or a null
 * result, gives a freshly constructed T, so callers get defaults when no file exists yet. The
 * CreateXmlSerializers overloads narrow down to the path overload, which rebuilds the serializer
 * DLL when the running executable is newer than it.
 */
namespace DorteRa.Core
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Serialization;
    using Microsoft.CSharp;

    /// <summary>
    /// 設定をシリアライズするためのクラス
    /// </summary>
    public class SettingSerializer
    {
        /// <summary>
        /// 設定の保存
        /// </summary>
        /// <typeparam name="T">保存する型</typeparam>
        /// <param name="path">パス</param>
        /// <param name="t">クラスオブジェクト</param>
        public static void Save<T>(string path, T t)
            where T : class, new()
        {
            if (t == null)
            {
                // 空を渡されたら終了
                throw new ArgumentNullException("t");
            }

            // 一時ファイル生成
            string tmp = path + "_";
            // Writing goes to the path plus an underscore, for example settings.xml_, so a failed
            // write leaves the existing file untouched.
            try
            {
                // t.GetType() rather than typeof(T), so a derived instance is written with its own
                // members, under T's root element so that Load can read it back as T.
                XmlSerializer xs;
                if (t.GetType() == typeof(T))
                {
                    xs = new XmlSerializer(typeof(T));
                }
                else
                {
                    // ImportTypeMapping supplies T's element name and namespace, including any
                    // XmlRoot attribute on T.
                    XmlTypeMapping root = new XmlReflectionImporter().ImportTypeMapping(typeof(T));
                    xs = new XmlSerializer(t.GetType(), new XmlRootAttribute(root.ElementName) { Namespace = root.Namespace });
                }
                using (FileStream fs = new FileStream(tmp, System.IO.FileMode.Create))
                {
                    xs.Serialize(fs, t);
                }
            }
            catch (IOException ie)
            {
                // IOExceptionを受け取ったら一時ファイルを削除して
                // Exceptionを投げなおす
                if (File.Exists(tmp))
                {
                    File.Delete(tmp);
                }

                // Each failure path first deletes the partial temporary file if it exists, then
                // wraps the exception, so callers only need to catch SettingSerializerException.
                throw new SettingSerializerException("保存に失敗しました｡", ie);
            }
            catch (XmlException xe)
            {
                // XmlExceptionを受け取ったら一時ファイルを削除して
                // Exceptionを投げなおす
                if (File.Exists(tmp))
                {
                    File.Delete(tmp);
                }

                throw new SettingSerializerException("保存に失敗しました｡", xe);
            }
            catch (InvalidOperationException ioe)
            {
                // InvalidOperationExceptionを受け取ったら一時ファイルを削除して
                // Exceptionを投げなおす
                if (File.Exists(tmp))
                {
                    File.Delete(tmp);
                }

                throw new SettingSerializerException("保存に失敗しました｡", ioe);
            }

            // 元ファイル削除
            if (File.Exists(path))
            {
                // The delete and the move happen outside the try, so exceptions from these two
                // steps are not wrapped.
                File.Delete(path);
            }

            // 本ファイル生成
            File.Move(tmp, path);
        }

        /// <summary>
        /// 設定の読み込み
        /// </summary>
        /// <typeparam name="T">読み込む型</typeparam>
        /// <param name="path">パス</param>
        /// <returns>クラスオブジェクト</returns>
        public static T Load<T>(string path)
            where T : class, new()
        {
            T ret = default(T);

            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(T));
                XmlDocument doc = new XmlDocument();
                // A null XmlResolver stops the document from fetching external DTDs or entities;
                // PreserveWhitespace keeps whitespace in string values as written.
                doc.XmlResolver = null;
                doc.PreserveWhitespace = true;
                doc.Load(path);
                // Deserializing from an XmlNodeReader over the loaded document lets these
                // XmlDocument settings apply, instead of XmlSerializer reading the file directly.
                using (XmlNodeReader xnr = new XmlNodeReader(doc.DocumentElement))
                {
                    ret = xs.Deserialize(xnr) as T;
                }
            }
            catch (IOException)
            {
                // 読み込みに失敗しても継続
            }
            catch (XmlException)
            {
                // 読み込みに失敗しても継続
            }
            catch (InvalidOperationException)
            {
                // 読み込みに失敗しても継続
            }

            // A missing file (FileNotFoundException is an IOException), malformed XML or a root
            // that does not match T all arrive here with ret still null, and the caller gets new
            // T(). Exceptions outside the three caught types, such as UnauthorizedAccessException,
            // propagate.
            if (ret != null)
            {
                return ret;
            }

            // 失敗したらコンストラクタで作った新しい奴
            return new T();
        }

        /// <summary>
        /// シリアライザを事前にコンパイルします
        /// </summary>
        /// <param name="type">シリアライザ対象クラス</param>
        public static void CreateXmlSerializers(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            CreateXmlSerializers(new Type[] { type });
        }

        /// <summary>
        /// シリアライザを事前にコンパイルします
        /// </summary>
        /// <param name="types">シリアライザ対象クラス</param>
        public static void CreateXmlSerializers(Type[] types)
        {
            // Only the first element is checked for null, and its assembly decides where the
            // serializer DLL goes.
            if (types == null || types.Length == 0 || types[0] == null)
            {
                throw new ArgumentNullException("types");
            }

            CreateXmlSerializers(Assembly.GetAssembly(types[0]), types);
        }

        /// <summary>
        /// シリアライザを事前にコンパイルします
        /// </summary>
        /// <param name="assembly">シリアライザ対象クラスが含まれるアセンブリ</param>
        /// <param name="type">シリアライザ対象クラス</param>
        public static void CreateXmlSerializers(Assembly assembly, Type type)
        {
            CreateXmlSerializers(assembly, new Type[] { type });
        }

        /// <summary>
        /// シリアライザを事前にコンパイルします
        /// </summary>
        /// <param name="path">シリアライザ対象クラスが含まれるアセンブリ</param>
        /// <param name="type">シリアライザ対象クラス</param>
        public static void CreateXmlSerializers(string path, Type type)
        {
            CreateXmlSerializers(path, new Type[] { type });
        }

        /// <summary>
        /// シリアライザを事前にコンパイルします
        /// </summary>
        /// <param name="assembly">シリアライザ対象クラスが含まれるアセンブリ</param>
        /// <param name="types">シリアライザ対象クラス</param>
        /// <exception cref="ArgumentNullException">assemblyがnullのとき</exception>
        /// <exception cref="SettingSerializerException">古いSerializerの削除に失敗したとき</exception>
        /// <exception cref="SettingSerializerException">Serializerの作成に失敗したとき</exception>
        public static void CreateXmlSerializers(Assembly assembly, Type[] types)
        {
            if (types == null)
            {
                throw new ArgumentNullException("types");
            }

            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            // Example: for an assembly whose simple name is App, the output is
            // App.XmlSerializers.dll in the startup folder, the name XmlSerializer looks for when
            // it uses pre-generated serializers.
            string path = System.Windows.Forms.Application.StartupPath + "\\" + assembly.GetName().Name + ".XmlSerializers.dll";
            CreateXmlSerializers(path, types);
        }

        /// <summary>
        /// シリアライザを事前にコンパイルします
        /// </summary>
        /// <param name="path">シリアライザ対象クラスが含まれるアセンブリ</param>
        /// <param name="types">シリアライザ対象クラス</param>
        /// <exception cref="ArgumentNullException">pathがnullのとき</exception>
        /// <exception cref="SettingSerializerException">古いSerializerの削除に失敗したとき</exception>
        /// <exception cref="SettingSerializerException">Serializerの作成に失敗したとき</exception>
        public static void CreateXmlSerializers(string path, Type[] types)
        {
            if (types == null)
            {
                throw new ArgumentNullException("types");
            }

            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("assembly");
            }

            // An existing DLL is kept unless the executable's last write time is newer; deleting
            // it makes the next check compile a fresh one.
            if (File.Exists(path))
            {
                try
                {
                    // 本体アセンブリが更新されていたら消して作り直す
                    if (File.GetLastWriteTime(System.Windows.Forms.Application.ExecutablePath) > File.GetLastWriteTime(path))
                    {
                        File.Delete(path);
                    }
                }
                catch (IOException ex)
                {
                    throw new SettingSerializerException("古いSerializerの削除に失敗しました。", ex);
                }
            }

            // Reached when no DLL existed or when the stale one was just deleted.
            if (!File.Exists(path))
            {
                try
                {
                    List<XmlMapping> manager = new List<XmlMapping>();
                    foreach (Type t in types)
                    {
                        // XmlReflectionImporter builds the XML mapping for each type that
                        // GenerateSerializer compiles code for.
                        manager.Add((new XmlReflectionImporter()).ImportTypeMapping(t));
                    }

                    CompilerParameters p = new CompilerParameters();

                    // パラメータにコンパイラオプション設定
                    p.GenerateInMemory = false;
                    p.IncludeDebugInformation = false;
                    // The generated assembly is written to disk at path rather than kept in
                    // memory; temporary compiler files go to the current directory and are not
                    // kept.
                    p.OutputAssembly = path;
                    p.TempFiles = new System.CodeDom.Compiler.TempFileCollection(System.Environment.CurrentDirectory, false);

                    // 参照アセンブリをコンパイラに登録しておく
                    p.ReferencedAssemblies.AddRange(
                        new string[]
                        {
                        });

                    // コンパイル
                    XmlSerializer.GenerateSerializer(types, manager.ToArray(), p);
                }
                catch (InvalidOperationException ex)
                {
                    // Generation failures arrive as InvalidOperationException and are wrapped like
                    // the delete failure above.
                    throw new SettingSerializerException("Serializerの作成に失敗しました。", ex);
                }
            }
        }
    }
}
