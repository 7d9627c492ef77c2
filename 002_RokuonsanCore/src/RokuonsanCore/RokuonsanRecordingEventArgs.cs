/*
 * Carries a recording's file path and its AudioTag, both fixed by the constructor and exposed
 * read-only.
 */
using System;

namespace RokuonsanCore
{
	public class RokuonsanRecordingEventArgs
	{
		private String _path;
		private AudioTag _tag;

		public String Path
		{
			get
			{
				return _path;
			}
		}

		public AudioTag Tag
		{
			get
			{
				return _tag;
			}
		}

		public RokuonsanRecordingEventArgs(String path, AudioTag tag)
		{
			_path = path;
			_tag = tag;
		}
	}
}
