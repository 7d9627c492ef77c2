namespace RokuonsanCore
{
#region TUNERSETTINGS

/// <summary>
/// チューナーの種類
/// </summary>
public enum TunerType : uint
{
	//実行されることはない(デフォルト新規作成用)
	Default = 0,

	//ダミー
	DummyTuner = 1,

	//RADIO SHARK
	radioSHARK1,
	radioSHARK2,
	LRT_FMAM100U,
	RadioMate,
	RDPC_101,
}
#endregion
}
