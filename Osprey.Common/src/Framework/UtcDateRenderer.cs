/*
 * An NLog layout renderer registered as utc_date, writing each event's timestamp in UTC as
 * year-month-day hours:minutes:seconds with milliseconds.
 */
using System.Globalization;
using System.Text;
using NLog;
using NLog.LayoutRenderers;


namespace Osprey.Common.Framework
{
	[LayoutRenderer("utc_date")]
	public class UtcDateRenderer : LayoutRenderer
	{
		public UtcDateRenderer()
		{
			Culture = CultureInfo.InvariantCulture;
		}

		public CultureInfo Culture { get; set; }

		protected override void Append(StringBuilder builder, LogEventInfo logEvent)
		{
			builder.Append(logEvent.TimeStamp.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss.fff"));
		}
	}
}
