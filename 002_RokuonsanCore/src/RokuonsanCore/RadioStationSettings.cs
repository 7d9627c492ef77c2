/*
 * Holds the radio station list as an array. A new instance starts with a snapshot of the entries
 * in RadioView.MyRadioStation, so stations added to or removed from that collection later do not
 * change this array.
 */
using System.Collections.Generic;

using DorteRa.Core.Radio;

namespace RokuonsanCore
{
/// <summary>
/// ラジオ局の設定情報
/// </summary>
public class RadioStationSettings
{
	private RadioStation[] _stations;
	
	public RadioStation[] Stations
	{
		get
		{
			return _stations;
		}
		set
		{
			_stations = value;
		}
	}

	public RadioStationSettings()
	{
		List<RadioStation> l = null;

		l = new List<RadioStation>();

		foreach (RadioStation s in RadioView.MyRadioStation)
		{
			l.Add(s);
		}

		this.Stations = l.ToArray();
	}
}
}
