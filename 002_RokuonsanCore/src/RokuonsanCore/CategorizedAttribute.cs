/*
 * Marks a property with a feature type and a visibility flag on top of the standard category name.
 * The category string goes to the base CategoryAttribute, and the two extra values are fixed by
 * the constructor and exposed read-only.
 */
using System;
using System.ComponentModel;

namespace RokuonsanCore
{
    /// <summary>
    /// カテゴリ名に加えて、プロパティが属する機能の種類を指定します。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CategorizedAttribute : CategoryAttribute
    {
        private EnumCategoryType _categoryType;
        private bool _browsable;

        /// <summary>
        /// プロパティが属する機能の種類を取得します。
        /// </summary>
        public EnumCategoryType CategoryType
        {
            get { return _categoryType; }
        }

        /// <summary>
        /// プロパティを表示するかどうかを取得します。
        /// </summary>
        public bool Browsable
        {
            get { return _browsable; }
        }

        public CategorizedAttribute(string category, EnumCategoryType categoryType, bool browsable)
            : base(category)
        {
            _categoryType = categoryType;
            _browsable = browsable;
        }
    }
}
