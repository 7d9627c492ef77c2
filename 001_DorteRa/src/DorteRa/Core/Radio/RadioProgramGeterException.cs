/*
 * Exception raised by the radio program fetchers, with constructors passing a message, an inner
 * exception or both to CheckedException.
 */
using System;

namespace DorteRa.Core.Radio
{
	/// <summary>
	/// Radioライブラリが使用する例外の基底クラスです。
	/// </summary>
	public class RadioProgramGeterException : CheckedException
	{
		public RadioProgramGeterException()
		{
		}

		public RadioProgramGeterException(Exception err):base(err)
		{
		}
		public RadioProgramGeterException(string mess):base(mess)
		{
		}
		public RadioProgramGeterException(string mess, Exception err) : base(mess, err)
		{
		}
	}
}
