/*
 * Holds one reservation as a title, a start time and a duration, all changeable after
 * construction. The end time is not stored; it is Begin plus Time, and the constructor's length
 * argument becomes Time.
 */
using System;

namespace DorteRa.Core.Radio
{
	/// <summary>番組表に重ねて表示する予約を表すクラスです。</summary>
	public class RadioSchedule
	{
		/// <summary>予約の表題を取得または設定します。</summary>
		public string Title { get; set; }
		/// <summary>開始日時を取得または設定します。</summary>
		public DateTime Begin { get; set; }
		/// <summary>長さを取得または設定します。</summary>
		public TimeSpan Time { get; set; }

		/// <summary>RadioScheduleクラスの新しいインスタンスを初期化します。</summary>
		public RadioSchedule(string title, DateTime begin, TimeSpan length)
		{
			Title = title;
			Begin = begin;
			Time = length;
		}
	}
}
