/*
 * Exception types that can wrap an inner exception, joining a given message and the inner
 * exception's message with a line break. MySettingException derives from CheckedException and
 * passes its text to it.
 */
using System;

namespace MyApplication
{
	public class CheckedException : System.ApplicationException
	{
		public CheckedException()
		{
		}
		/// <summary>
		/// With a null inner exception the base gets an empty message, and then the null check
		/// throws ArgumentNullException.
		/// </summary>
		public CheckedException(Exception err) : base(err != null ? err.Message : "", err)
		{
			if(err == null) throw new ArgumentNullException("err");
		}
		public CheckedException(string mess) : base(mess)
		{
		}
		public CheckedException(string mess, Exception err) : base(mess + "\r\n" + err.Message, err)
		{
		}
	}
	public class MySettingException : CheckedException
	{
		public MySettingException()
		{
		}
		public MySettingException(string mess) : base(mess)
		{
		}
		public MySettingException(string mess, Exception err) : base(mess + "\r\n" + err.Message, err)
		{
		}
	}
}
