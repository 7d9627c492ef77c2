/*
 * Marks a class as a plugin with a required title and an optional description, author and version,
 * and offers static lookups that read these values from a Type. Each Get method goes through
 * GetPluginAttribute. The title falls back to the type name when the attribute is absent, while
 * the other fields come back as null.
 */
namespace DorteRa.Core
{
    using System;

    /// <summary>
    /// Applies only to classes; with AllowMultiple left at its default, a class carries at most
    /// one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : System.Attribute
    {
        /// <summary>
        /// プラグインのタイトルを表す名称
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// プラグインの説明形式
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// プラグインの作成者
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// プラグインのバージョン
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// タイトルを受け取る
        /// </summary>
        /// <param name="title">タイトル</param>
        public PluginAttribute(string title)
        { 
            // An empty title is rejected the same as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(title))
            {
                throw new ArgumentNullException("title");
            }

            this.Title = title;
        }

        /// <summary>
        /// プラグイン属性を取得する
        /// </summary>
        /// <param name="type">型</param>
        /// <returns>属性</returns>
        public static PluginAttribute GetPluginAttribute(Type type)
        {
            // 属性があるかどうかを調べる
            if (type != null)
            {
                // inherit is false, so an attribute placed only on a base class is not found. The
                // loop returns the first match; a null type or no match ends in null.
                object[] obj = type.GetCustomAttributes(typeof(PluginAttribute), false);
                foreach (PluginAttribute att in obj)
                {
                    return att;
                }
            }

            // 属性がないのでnullを返す
            return null;
        }

        /// <summary>
        /// プラグインのタイトルを取得する
        /// </summary>
        /// <param name="type">型</param>
        /// <returns>プラグインのタイトル</returns>
        public static string GetPluginTitle(Type type)
        {
            PluginAttribute pa = GetPluginAttribute(type);
            // Example: a type named FooPlugin without the attribute yields "FooPlugin"; with
            // [Plugin("Foo")] it yields "Foo".
            if (pa == null)
            {
                // PluginAttributeが存在しなかったら
                return string.Format("{0}", type.Name);
            }

            return pa.Title;
        }

        /// <summary>
        /// プラグインの説明を取得する
        /// </summary>
        /// <param name="type">型</param>
        /// <returns>プラグインの説明</returns>
        public static string GetPluginDescription(Type type)
        {
            PluginAttribute pa = GetPluginAttribute(type);
            // Unlike the title, the description, author and version have no fallback. Null here
            // means there is no attribute, while null from the property means the value was never
            // set.
            if (pa == null)
            {
                // PluginAttributeが存在しなかったら
                return null;
            }

            return pa.Description;
        }

        /// <summary>
        /// プラグインの作成者を取得する
        /// </summary>
        /// <param name="type">型</param>
        /// <returns>プラグインの作成者</returns>
        public static string GetPluginAuthor(Type type)
        {
            PluginAttribute pa = GetPluginAttribute(type);
            if (pa == null)
            {
                // PluginAttributeが存在しなかったら
                return null;
            }

            return pa.Author;
        }

        /// <summary>
        /// プラグインのバージョンを取得する
        /// </summary>
        /// <param name="type">型</param>
        /// <returns>プラグインのバージョン</returns>
        public static string GetPluginVersion(Type type)
        {
            PluginAttribute pa = GetPluginAttribute(type);
            if (pa == null)
            {
                // PluginAttributeが存在しなかったら
                return null;
            }

            return pa.Version;
        }
    }
}
