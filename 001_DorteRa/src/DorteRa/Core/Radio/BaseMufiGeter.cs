/*
 * Base for Mufi-based program capture that adds a fixed station table and station selection on top
 * of the shared schedule lookup. EditRadioStation opens a MufiDialog preset to the current
 * argument and returns the chosen station ID. FreqToArg turns a frequency into the ID used as that
 * argument.
 */
using System;
using System.Windows.Forms;

namespace DorteRa.Core.Radio
{
	//Mufinを使った番組キャプチャ処理を受け持つクラスのベースクラス
	public abstract class BaseMufiGeter : BaseRadioProgramGeter
	{
		/// <summary>
		/// One row of the shared static table. FreqToArg matches on Freq and returns ID.
		/// </summary>
		public class MufiStation
		{
			public  int		Freq	{get; set;}
			public	string	Name	{get; set;}
			public	string	ID		{get; set;}	//注意 IDはURLから抽出して、Mufi番組表の放送局IDと合致させてください
		}
		
		//放送局
		private static MufiStation[] _stations =
		{
			new MufiStation{Freq = 558000, Name = "ラジオ関西", ID = "RADIO-KANSAI"},
			new MufiStation{Freq = 954000, Name = "TBSラジオ", ID = "TBS-RADIO"},
			new MufiStation{Freq = 1008000, Name = "ABCラジオ", ID = "ABC-RADIO"},
			new MufiStation{Freq = 1134000, Name = "文化放送", ID = "BUNCAHOUSOU"},
			new MufiStation{Freq = 1143000, Name = "KBS京都", ID = "KBSKYOTO"},
			new MufiStation{Freq = 1179000, Name = "MBSラジオ", ID = "MBS-RADIO"},
			new MufiStation{Freq = 1242000, Name = "ニッポン放送", ID = "NIPPONHOUSOU"},
			new MufiStation{Freq = 1314000, Name = "ラジオ大阪", ID = "RADIO-OSAKA"},
			new MufiStation{Freq = 1422000, Name = "ラジオ日本", ID = "RADIO-NIPPON"},
			new MufiStation{Freq = 76100000, Name = "Inter-FM", ID = "INTERFM"},
			new MufiStation{Freq = 76500000, Name = "FM-COCOLO", ID = "COCOLO"},
			new MufiStation{Freq = 78000000, Name = "BayFM", ID = "BAY-FM"},
			new MufiStation{Freq = 79500000, Name = "NACK5", ID = "NACK5"},
			new MufiStation{Freq = 80000000, Name = "TOKYO FM", ID = "TFM"},
			new MufiStation{Freq = 80200000, Name = "FM802", ID = "FM802"},
			new MufiStation{Freq = 81300000, Name = "J-WAVE", ID = "JWAVE"},
			new MufiStation{Freq = 84700000, Name = "FMヨコハマ", ID = "FMYOKOHAMA"},
			new MufiStation{Freq = 85100000, Name = "FM-OOSAKA", ID = "OOSAKA"},
			new MufiStation{Freq = 89400000, Name = "α-STATION", ID = "ALPHA"},
			new MufiStation{Freq = 89900000, Name = "Kiss-FM KOBE", ID = "Kiss-fm"}
		};
		
		public override string EditRadioStation(IWin32Window dialogOwner, string arg)
		{
			using(MufiDialog form = new MufiDialog(this))
			{
				form.SelectID = arg;
				// Any result but OK returns the incoming arg unchanged. The using block disposes
				// the form either way.
				if(form.ShowDialog(dialogOwner) == DialogResult.OK)
				{
					return form.SelectID;
				}
				else return arg;
			}
		}
		
		public string FreqToArg(int freq)
		{
			MufiStation station = Array.Find(_stations, x => x.Freq == freq);
			// Only an exact frequency matches, so an unlisted value yields null. If frequencies
			// repeated, Array.Find would return the first entry.
			if(station == null) return null;
			else return station.ID;
		}
	}
}
