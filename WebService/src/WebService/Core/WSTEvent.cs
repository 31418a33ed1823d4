/*
 * Carries an event type and a Result that ProEvent handlers can set.
 */
using System;

namespace WebService.Core
{
	public class WSTEvent: EventArgs
	{
		public WSTEventType Type { get; internal set; }
		public bool Result { get; set; }

		public WSTEvent()
		{
		}
	}

	partial class WSTApp
	{
		public static event EventHandler<WSTEvent> ProEvent = null;
	}
}
