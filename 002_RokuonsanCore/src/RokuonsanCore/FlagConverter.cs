/*
 * Keeps EnumConverter's text conversion for the given type, which already handles comma-separated
 * flag values, and only turns off the standard-value list.
 */
using System;
using System.ComponentModel;

namespace RokuonsanCore
{
    /// <summary>
    /// フラグ列挙体を「FM, AM」のようなカンマ区切りの文字列と相互に変換します。
    /// </summary>
    public class FlagConverter : EnumConverter
    {
        public FlagConverter(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// フラグの組み合わせは一覧から選べないので、標準値の一覧は提供しません。
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
