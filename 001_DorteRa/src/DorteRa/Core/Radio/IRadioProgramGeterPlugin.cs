using System;

namespace DorteRa.Core.Radio
{
	/// <summary>プラグインとして読み込まれる番組情報取得子</summary>
	public interface IRadioProgramGeterPlugin : IRadioProgramGeter
	{
		/// <summary>表示名を取得します。</summary>
		string Title { get; }
		/// <summary>説明を取得します。</summary>
		string Description { get; }
		/// <summary>プラグインを識別するGuidを取得します。</summary>
		Guid Guid { get; }
	}
}
