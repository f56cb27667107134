/*
 * Links a chart id to a template id. Each setter stores a new value and raises a change
 * notification through DataContractBase only when the value differs and IsNotifying is on.
 */
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	public class TrendTemplateCharts : DataContractBase
	{
		private int _chartId;
		private int _templateId;

		[DataMember]
		public int ChartId
		{
			get { return _chartId; }
			set
			{
				if (_chartId != value)
				{
					_chartId = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => ChartId);
				}
			}
		}

		[DataMember]
		public int TemplateId
		{
			get { return _templateId; }
			set
			{
				if (_templateId != value)
				{
					_templateId = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => TemplateId);
				}
			}
		}
	}
}
