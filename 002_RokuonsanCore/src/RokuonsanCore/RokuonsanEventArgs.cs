/*
 * Carries one event's type and an untyped payload, both set once by the constructor and exposed
 * read-only, so handlers must cast Data themselves.
 */
using System;

namespace RokuonsanCore
{
	public class RokuonsanEventArgs : EventArgs
	{
		private RokuonsanEventType _eventType;
		private object _data;

		public RokuonsanEventType EventType
		{
			get
			{
				return _eventType;
			}
		}

		public Object Data
		{
			get
			{
				return _data;
			}
		}

		public RokuonsanEventArgs(RokuonsanEventType eventType, Object data)
		{
			_eventType = eventType;
			_data = data;
		}
	}
}
