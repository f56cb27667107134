/*
 * Maps one channel instance between its TagOneChannelInst collection form and a typed object.
 * Decode reads the definition index, builds one PQDifSeriesInstanceRecord per nested series
 * instance, then reads optional characteristic, trigger and frequency values; Encode writes them
 * back in the same order. Decode does not resolve the definition index into TagChannelDefn, so
 * that property stays null until assigned; ToString and ToStringVerbose read it as given.
 * GetTimeSeriesIndex searches the series instances, through their series definitions, for the time
 * series.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PQDif.Exceptions;
using PQDif.Physical;
using PQDif.Tag;

namespace PQDif.Logical;

public class PQDifChannelInstanceRecord : PQDifLogicalBase
{
	/// <summary>
	/// Index of the channel definition this instance refers to; only the number is stored here,
	/// while the matching definition object is held separately in _tagChannelDefn.
	/// </summary>
	private uint _tagChannelDefnIdx;

	/// <summary>
	/// Neither filled by Decode nor written by Encode; it is only read for display.
	/// </summary>
	private PQDifChannelDefinitionRecord _tagChannelDefn;

	/// <summary>
	/// Starts empty so Decode can append. Encode, ToStringVerbose and GetTimeSeriesIndex all
	/// iterate it, so it must not be set to null before those calls.
	/// </summary>
	private List<PQDifSeriesInstanceRecord> _tagSeriesInstances = new List<PQDifSeriesInstanceRecord>();

	private double? _tagCharactMagnitude;

	private double? _tagCharactFrequency;

	private uint? _tagChanTriggerModuleInfo;

	private string _tagChanTriggerModuleName;

	private string _tagCrossTriggerDeviceName;

	private uint? _tagCrossTriggerChanIdx;

	/// <summary>
	/// Nullable so that an absent trigger type stays distinct from every enum value through a
	/// decode and encode cycle.
	/// </summary>
	private PQDifTagOptions.AllOptions.TagChanTriggerTypeIDOption? _tagChanTriggerTypeID;

	private double? _tagChannelFrequency;

	public uint TagChannelDefnIdx
	{
		get
		{
			return _tagChannelDefnIdx;
		}
		set
		{
			_tagChannelDefnIdx = value;
		}
	}

	public PQDifChannelDefinitionRecord TagChannelDefn
	{
		get
		{
			return _tagChannelDefn;
		}
		set
		{
			_tagChannelDefn = value;
		}
	}

	public List<PQDifSeriesInstanceRecord> TagSeriesInstances
	{
		get
		{
			return _tagSeriesInstances;
		}
		set
		{
			_tagSeriesInstances = value;
		}
	}

	public double? TagCharactMagnitude
	{
		get
		{
			return _tagCharactMagnitude;
		}
		set
		{
			_tagCharactMagnitude = value;
		}
	}

	public double? TagCharactFrequency
	{
		get
		{
			return _tagCharactFrequency;
		}
		set
		{
			_tagCharactFrequency = value;
		}
	}

	public uint? TagChanTriggerModuleInfo
	{
		get
		{
			return _tagChanTriggerModuleInfo;
		}
		set
		{
			_tagChanTriggerModuleInfo = value;
		}
	}

	public string TagChanTriggerModuleName
	{
		get
		{
			return _tagChanTriggerModuleName;
		}
		set
		{
			_tagChanTriggerModuleName = value;
		}
	}

	public string TagCrossTriggerDeviceName
	{
		get
		{
			return _tagCrossTriggerDeviceName;
		}
		set
		{
			_tagCrossTriggerDeviceName = value;
		}
	}

	public uint? TagCrossTriggerChanIdx
	{
		get
		{
			return _tagCrossTriggerChanIdx;
		}
		set
		{
			_tagCrossTriggerChanIdx = value;
		}
	}

	public PQDifTagOptions.AllOptions.TagChanTriggerTypeIDOption? TagChanTriggerTypeID
	{
		get
		{
			return _tagChanTriggerTypeID;
		}
		set
		{
			_tagChanTriggerTypeID = value;
		}
	}

	public double? TagChannelFrequency
	{
		get
		{
			return _tagChannelFrequency;
		}
		set
		{
			_tagChannelFrequency = value;
		}
	}

	public PQDifChannelInstanceRecord()
	{
	}

	/// <summary>
	/// Decode uses this form to hand the source record and collection to the base.
	/// </summary>
	public PQDifChannelInstanceRecord(PQDifRecord record, PQDifCollectionElement collection)
		: base(record, collection)
	{
	}

	/// <summary>
	/// Unlike the channel definition decoder, there is no required flag. The series instances
	/// collection is always required, and every other tag, including the definition index, is read
	/// as optional.
	/// </summary>
	public static PQDifChannelInstanceRecord Decode(PQDifRecord record, PQDifCollectionElement collection)
	{
		try
		{
			if (!collection.ElementPQDifTag.Equals(PQDifTags.AllTags.TagOneChannelInst))
			{
				// ArgumentException is not among the caught types, so a wrong tag reaches the
				// caller as is rather than as a logical-record exception.
				throw new ArgumentException("Not a TagOneChannelInst record", "collection");
			}
			PQDifChannelInstanceRecord pQDifChannelInstanceRecord = new PQDifChannelInstanceRecord(record, collection);
			// Read as optional into a non-nullable uint, so an absent tag yields whatever
			// GetScalarValue returns for a missing non-nullable value rather than null.
			pQDifChannelInstanceRecord.TagChannelDefnIdx = collection.GetScalarValue<uint>(PQDifTags.AllTags.TagChannelDefnIdx, required: false);
			PQDifCollectionElement element = collection.GetElement<PQDifCollectionElement>(PQDifTags.AllTags.TagSeriesInstances, required: true);
			if (element != null)
			{
				foreach (PQDifElement element2 in element.Elements)
				{
					// Only TagOneSeriesInstance children are decoded; other tags in the collection
					// are skipped.
					if (element2.ElementPQDifTag.Equals(PQDifTags.AllTags.TagOneSeriesInstance))
					{
						PQDifSeriesInstanceRecord item = PQDifSeriesInstanceRecord.Decode(record, (PQDifCollectionElement)element2);
						pQDifChannelInstanceRecord.TagSeriesInstances.Add(item);
					}
				}
				// At least one series instance is needed, so a TagSeriesInstances collection
				// holding only other tags fails here. This exception is raised directly and does
				// not pass through the catch blocks below.
				if (pQDifChannelInstanceRecord.TagSeriesInstances.Count == 0)
				{
					throw new PQDifInvalidLogicalRecordException(record, element, PQDifTags.AllTags.TagOneSeriesInstance, "No elements found in parent container.");
				}
			}
			pQDifChannelInstanceRecord.TagCharactMagnitude = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagCharactMagnitude, required: false);
			pQDifChannelInstanceRecord.TagCharactFrequency = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagCharactFrequency, required: false);
			pQDifChannelInstanceRecord.TagChanTriggerModuleInfo = collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagChanTriggerModuleInfo, required: false);
			pQDifChannelInstanceRecord.TagChanTriggerModuleName = collection.GetStringValue(PQDifTags.AllTags.TagChanTriggerModuleName, required: false);
			pQDifChannelInstanceRecord.TagCrossTriggerDeviceName = collection.GetStringValue(PQDifTags.AllTags.TagCrossTriggerDeviceName, required: false);
			pQDifChannelInstanceRecord.TagCrossTriggerChanIdx = collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagCrossTriggerChanIdx, required: false);
			uint? scalarValue = collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagChanTriggerTypeID, required: false);
			// The raw unsigned value is cast to the trigger type enum only when present, so
			// absence stays null rather than becoming the enum's zero value. For example, a stored
			// 2 becomes the option with value 2.
			pQDifChannelInstanceRecord.TagChanTriggerTypeID = scalarValue.HasValue ? new PQDifTagOptions.AllOptions.TagChanTriggerTypeIDOption?((PQDifTagOptions.AllOptions.TagChanTriggerTypeIDOption)scalarValue.GetValueOrDefault()) : ((PQDifTagOptions.AllOptions.TagChanTriggerTypeIDOption?)null);
			pQDifChannelInstanceRecord.TagChannelFrequency = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagChannelFrequency, required: false);
			return pQDifChannelInstanceRecord;
		}
		catch (PQDifTagNotFoundException ex)
		{
			// Rewraps tag lookup failures, keeping the inner exception's tag and message but
			// pointing at this record and the channel instance collection.
			throw new PQDifInvalidLogicalRecordException(record, collection, ex.PQDifElementTag, ex.Message);
		}
		catch (PQDifInvalidTagValueException ex2)
		{
			throw new PQDifInvalidLogicalRecordException(record, collection, ex2.PQDifElementTag, ex2.Message);
		}
	}

	/// <summary>
	/// The TagSeriesInstances collection is written second, right after the definition index. It is
	/// always present, even when the list is empty, which Decode would then reject. The trigger
	/// type is turned back into a nullable uint so an absent value stays absent.
	/// </summary>
	public PQDifCollectionElement Encode()
	{
		List<PQDifElement> list = new List<PQDifElement>();
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagChannelDefnIdx, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagChannelDefnIdx);
		List<PQDifElement> seriesElements = new List<PQDifElement>();
		foreach (PQDifSeriesInstanceRecord item in TagSeriesInstances)
		{
			seriesElements.Add(item.Encode());
		}
		list.Add(new PQDifCollectionElement(PQDifTags.AllTags.TagSeriesInstances.Guid, seriesElements));
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagCharactMagnitude, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagCharactMagnitude);
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagCharactFrequency, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagCharactFrequency);
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagChanTriggerModuleInfo, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagChanTriggerModuleInfo);
		PQDifVectorElement.AddElement(list, PQDifTags.AllTags.TagChanTriggerModuleName, TagChanTriggerModuleName);
		PQDifVectorElement.AddElement(list, PQDifTags.AllTags.TagCrossTriggerDeviceName, TagCrossTriggerDeviceName);
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagCrossTriggerChanIdx, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagCrossTriggerChanIdx);
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagChanTriggerTypeID, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagChanTriggerTypeID.HasValue ? new uint?((uint)TagChanTriggerTypeID.GetValueOrDefault()) : ((uint?)null));
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagChannelFrequency, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagChannelFrequency);
		return new PQDifCollectionElement(PQDifTags.AllTags.TagOneChannelInst.Guid, list);
	}

	public override string ToStringVerbose(int level = 0)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagChannelDefnIdx         : {0}", TagChannelDefnIdx));
		// TagChannelDefn is formatted through its one-line ToString; when it is null, the line
		// shows an empty value.
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagChannelDefn            : {0}", TagChannelDefn));
		// Series instances are listed with a heading at PlusIndents[level + 1], and each is dumped
		// two levels deeper, so level + 2 must stay inside the base indent tables.
		stringBuilder.AppendLine(PlusIndents[level] + "TagSeriesInstances");
		for (int i = 0; i < TagSeriesInstances.Count; i++)
		{
			stringBuilder.AppendLine(string.Format(PlusIndents[level + 1] + "TagSeriesInstances[{0}]", i));
			stringBuilder.Append(TagSeriesInstances[i].ToStringVerbose(level + 2));
		}
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagCharactMagnitude       : {0}", TagCharactMagnitude));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagCharactFrequency       : {0}", TagCharactFrequency));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagChanTriggerModuleInfo  : {0}", TagChanTriggerModuleInfo));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagChanTriggerModuleName  : {0}", TagChanTriggerModuleName));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagCrossTriggerDeviceName : {0}", TagCrossTriggerDeviceName));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagCrossTriggerChanIdx    : {0}", TagCrossTriggerChanIdx));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagChanTriggerTypeID      : {0}", TagChanTriggerTypeID.HasValue ? TagChanTriggerTypeID.ToString() : ""));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagChannelFrequency       : {0}", TagChannelFrequency));
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returns the position of the first series instance, scanning in list order, whose series
	/// definition has the time value type. Returns -1 when none matches or the list is empty. Each
	/// series instance must have its TagOneSeriesDefn set, since the loop reads through it.
	/// </summary>
	public int GetTimeSeriesIndex()
	{
		for (int i = 0; i < TagSeriesInstances.Count; i++)
		{
			if (TagSeriesInstances[i].TagOneSeriesDefn.TagValueTypeID == PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_TIME)
			{
				return i;
			}
		}
		return -1;
	}

	public override string ToString()
	{
		// When a definition is attached, the summary reuses its text with the prefix swapped. For
		// example, "ChannelDefinitionRecord: Phase_A ... (VALUELOG data)" becomes
		// "ChannelInstanceRecord: Phase_A ... (VALUELOG data)". Replace swaps every occurrence, so
		// a channel name containing that word changes too.
		if (TagChannelDefn != null)
		{
			return TagChannelDefn.ToString().Replace("ChannelDefinitionRecord", "ChannelInstanceRecord");
		}
		// Without a definition, as after Decode alone, the base class's text is returned.
		return base.ToString();
	}
}
