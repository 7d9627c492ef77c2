/*
 * Finds the program airing at a given time by searching the subclass-supplied lists for that day
 * and then the previous day.
 */
using System;
using System.Windows.Forms;

namespace DorteRa.Core.Radio
{
	//放送局ごとの番組キャプチャ処理を受け持つクラスのベースクラス
	public abstract class BaseRadioProgramGeter : IRadioProgramGeter
	{
		public RadioProgram GetProgram(string arg, DateTime date)
		{
			//指定日の番組表で見つからなければ前日の番組表を調べる
			
			RadioProgram[] programs = GetPrograms(arg, date);
			foreach(RadioProgram program in programs)
			{
				// Begin is inclusive and End exclusive, so a time equal to one program's End
				// selects the next program.
				if(date >= program.Begin && date < program.End)
				{
					return program;
				}
			}
			
			programs = GetPrograms(arg, date.AddDays(-1));
			foreach(RadioProgram program in programs)
			{
				if(date >= program.Begin && date < program.End)
				{
					return program;
				}
			}
			
			// Reached when neither day's list covers the time.
			return null;
		}
		
		public abstract RadioProgram[] GetPrograms(string arg, DateTime date);
		
		public abstract string EditRadioStation(IWin32Window dialogOwner, string arg);
	}
}
