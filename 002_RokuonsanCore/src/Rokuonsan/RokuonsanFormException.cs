/*
 * Carries an input error meant for the user; OptionDialog throws it during validation and catches
 * it itself, so it is reported rather than escaping FormClosing.
 */
using System;
using DorteRa.Core;

namespace Rokuonsan
{
	/// <summary>
	/// フォームの操作で発生する、呼び出し側で処理するべき例外
	/// </summary>
	public class RokuonsanFormException : CheckedException
	{
		public RokuonsanFormException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public RokuonsanFormException(Exception innerException)
			: base(innerException)
		{
		}

		public RokuonsanFormException(string message)
			: base(message)
		{
		}
	}
}
