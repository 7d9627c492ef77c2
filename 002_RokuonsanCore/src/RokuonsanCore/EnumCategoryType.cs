/*
 * Four enum values, numbered 0 to 3 by declaration order.
 */
using System;

namespace RokuonsanCore
{
    /// <summary>
    /// プロファイル設定のプロパティが属する機能の種類です。
    /// </summary>
    public enum EnumCategoryType
    {
        Video,
        Tuner,
        TVInput,
        AudioInput,
    }
}
