/*
 * Stores a settings object of type T as XML, by default in a file named after T in the startup
 * folder. Save writes to a sibling file whose name ends in an underscore and then replaces the
 * target, so a failed write leaves the previous file in place. Load returns a new T when the file
 * cannot be opened because of an I/O error or cannot be deserialized.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace MyApplication
{
    /// <summary>
    /// 設定を操作するクラス
    /// Tの実体クラスがTypeで取得出来、空のconstractorを持つことを要求する。
    /// また、プロパティにget, setが両方ある場合のみXmlに保存する
    /// </summary>
    /// <typeparam name="T">Tの実体クラスがTypeで取得出来、空のconstractorを持つ必要がある</typeparam>
    public class MySetting<T> where T : class,new()
    {
        public static readonly string SettingsDirectory = System.Windows.Forms.Application.StartupPath;
        /// <summary>
        /// Example: for a type named AppConfig the path is the startup folder followed by
        /// \AppConfig.xml.
        /// </summary>
        public static readonly string SettingsFilePath = SettingsDirectory + @"\" + typeof(T).Name + ".xml";
        /// <summary>
        /// 設定を保存
        /// </summary>
        public static void Save(T t)
        {
            Save(t, SettingsFilePath);
        }

        /// <summary>
        /// 設定を保存
        /// </summary>
        public static void Save(T t, string path)
        {
            if(t == null) throw new ArgumentNullException("t");

            string tempPath = path + "_";
            try
            {
                // Serializes by the runtime type of t, so members added by a subclass are also
                // written.
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(t.GetType());
                
                using(FileStream fs = new FileStream(tempPath, FileMode.Create))
                {
                    serializer.Serialize(fs, t);
                }
            }
            catch(IOException err)
            {
                // A partly written temp file is removed before the rethrow. Exceptions other than
                // IOException propagate unchanged.
                if(File.Exists(tempPath)) File.Delete(tempPath);
                throw new MySettingException("保存に失敗しました｡", err);
            }
            // The old file is deleted first because File.Move does not overwrite an existing
            // target.
            if(File.Exists(path))
                File.Delete(path);
            File.Move(tempPath, path);
        }

        /// <summary>
        /// 設定の読込
        /// </summary>
        public static T Load()
        {
            return Load(SettingsFilePath);
        }

        /// <summary>
        /// 設定の読込
        /// </summary>
        public static T Load(string path)
        {
            // Stays null when a caught exception occurs or the result is not a T, which leads to
            // the new T below.
            T t = default(T);
            try
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));

                using(FileStream fs = new FileStream(path, FileMode.Open))
                {
                    t = serializer.Deserialize(fs) as T;
                }
            }
            catch(IOException)
            {
            }
            catch(InvalidOperationException)
            {
            }
            if(t != null) return t;
            return new T();
        }
    }
}
