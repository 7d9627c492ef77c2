namespace System.Runtime.CompilerServices
{
	/// <summary>拡張メソッド用の属性。</summary>
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public class ExtensionAttribute : Attribute
	{
		/// <summary>コンストラクタ。</summary>
		public ExtensionAttribute()
		{
		}
	}
}
