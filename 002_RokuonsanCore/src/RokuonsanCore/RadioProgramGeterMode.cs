namespace RokuonsanCore
{
/// <summary>
/// 番組情報の取得元
/// </summary>
public enum RadioProgramGeterMode : uint
{
	/// <summary>
	/// Underlying values are uint and should stay fixed if they are saved.
	/// </summary>
	Non = 0,
	NikkanSports = 1,
	Mufi = 2,
}
}
