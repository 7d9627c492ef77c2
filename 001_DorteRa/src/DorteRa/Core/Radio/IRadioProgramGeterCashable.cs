/*
 * Declares a program getter whose cache can be cleared per date and searched by program ID or
 * keyword. SearchTarget flags choose which fields a keyword search covers.
 */
using System;

namespace DorteRa.Core.Radio
{
	public interface IRadioProgramGeterCashable : IRadioProgramGeter
	{
		void ClearCash(string arg, System.DateTime date);
		RadioProgram SearchCashID(string arg, string programID, int day);
		RadioProgram[] SearchCashKeyword(string arg, string keyword, SearchTarget target, System.DateTime day);
	}

	public enum SearchTarget
	{
		Non = 0,
		Title = 1,
		Personality = 2,
		Comment = 4,
		/// <summary>
		/// Full combines all three flags, value 7.
		/// </summary>
		Full = Title | Personality | Comment,
	}
}
