/*
 * Exception type for failures while accessing the board service; every constructor passes its
 * message and inner exception straight to CheckedException.
 */
using System;

namespace DorteRa.Core.BBS
{
	/// <summary>
	/// 2ch関係で発生する例外を表すクラスです。
	/// </summary>
	public class BBSException : CheckedException
	{
		public BBSException()
			: base() { }

		public BBSException(Exception err)
			: base(err) { }
		
		public BBSException(string mess)
			: base(mess) { }

		public BBSException(string mess, Exception err)
			: base(mess, err) { }
	}
}
