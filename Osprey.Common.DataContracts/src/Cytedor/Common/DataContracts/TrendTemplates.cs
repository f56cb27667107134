/*
 * Holds a trend template's id and name; setters raise a change notification only on a real change
 * while IsNotifying is on.
 */
using Osprey.Common.DataContracts.Framework;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[System.Serializable]
	[DataContract]
	public class TrendTemplates : DataContractBase
	{
		private int _templateId;
		private string _templateName;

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

		[DataMember]
		public string TemplateName
		{
			get { return _templateName; }
			set
			{
				// String inequality compares text, so assigning equal text in a new string
				// instance is not treated as a change.
				if (_templateName != value)
				{
					_templateName = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => TemplateName);
				}
			}
		}
	}
}
