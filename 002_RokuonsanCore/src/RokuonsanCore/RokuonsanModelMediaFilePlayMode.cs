/*
 * Pairs a file extension with the play mode to use for it. The extension must be non-empty when
 * changed, while the play mode accepts any value.
 */
using System;

namespace RokuonsanCore
{
	public class RokuonsanModelMediaFilePlayMode
	{
		private string _extension;
		private RokuonsanPlayMode _playMode;

		public string Extension
		{
			get
			{
				return _extension;
			}
			set
			{
				// An unchanged value is skipped before the check, so assigning null to a new
				// instance does not throw.
				if(_extension != value)
				{
					if (String.IsNullOrEmpty(value))
					{
						throw new ArgumentNullException("Extension");
					}
					_extension = value;
				}
			}
		}

		public RokuonsanPlayMode PlayMode
		{
			get
			{
				return _playMode;
			}
			set
			{
				_playMode = value;
			}
		}

		public RokuonsanModelMediaFilePlayMode(){}
		public RokuonsanModelMediaFilePlayMode(string extension, RokuonsanPlayMode playMode)
		{
			Extension = extension;
			PlayMode = playMode;
		}
	}

}
