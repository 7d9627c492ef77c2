/*
 * A marker attribute with no data, allowed only on properties; only its presence carries meaning.
 */
using System;

namespace RokuonsanCore
{
    /// <summary>
    /// 設定画面で編集させないプロパティを示します。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReadonlyAttribute : Attribute
    {
        public ReadonlyAttribute()
        {
        }
    }
}
