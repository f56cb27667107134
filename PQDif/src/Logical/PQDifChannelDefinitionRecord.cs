/*
 * Maps a channel definition between its tagged collection form and a typed object. Decode reads
 * each tag of a TagOneChannelDefn collection into properties and builds one
 * PQDifSeriesDefinitionRecord per nested series definition. Encode writes the same properties back
 * in a fixed order and nests the encoded series under a TagSeriesDefns collection. Missing-tag and
 * bad-value exceptions from the collection readers are rewrapped, so callers see one
 * logical-record exception tied to this record and collection. ToStringVerbose gives an indented
 * dump and ToString gives a one-line summary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PQDif.Exceptions;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;

namespace PQDif.Logical;

public class PQDifChannelDefinitionRecord : PQDifLogicalBase
{
	private string _tagChannelName;

	private PQDifTagOptions.AllOptions.TagPhaseIDOption _tagPhaseID;

	private string _tagOtherChannelIdentifier;

	private string _tagGroupName;

	/// <summary>
	/// Defaults to the value-log quantity type, so a record built with the parameterless
	/// constructor encodes that type unless the property is set; Decode overwrites it.
	/// </summary>
	private PQDifGuid _tagQuantityTypeID = PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_VALUELOG;

	private PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption _tagQuantityMeasuredID;

	private uint? _tagPhysicalChannel;

	private string _tagQuantityName;

	private uint? _tagPrimarySeriesIdx;

	/// <summary>
	/// Starts as an empty list so Decode can append decoded series definitions directly; Encode and
	/// ToStringVerbose both iterate it, so it must not be set to null before they run.
	/// </summary>
	private List<PQDifSeriesDefinitionRecord> _tagOneSeriesDefn = new List<PQDifSeriesDefinitionRecord>();

	public string TagChannelName
	{
		get
		{
			return _tagChannelName;
		}
		set
		{
			_tagChannelName = value;
		}
	}

	public PQDifTagOptions.AllOptions.TagPhaseIDOption TagPhaseID
	{
		get
		{
			return _tagPhaseID;
		}
		set
		{
			_tagPhaseID = value;
		}
	}

	public string TagOtherChannelIdentifier
	{
		get
		{
			return _tagOtherChannelIdentifier;
		}
		set
		{
			_tagOtherChannelIdentifier = value;
		}
	}

	public string TagGroupName
	{
		get
		{
			return _tagGroupName;
		}
		set
		{
			_tagGroupName = value;
		}
	}

	public PQDifGuid TagQuantityTypeID
	{
		get
		{
			return _tagQuantityTypeID;
		}
		set
		{
			_tagQuantityTypeID = value;
		}
	}

	public PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption TagQuantityMeasuredID
	{
		get
		{
			return _tagQuantityMeasuredID;
		}
		set
		{
			_tagQuantityMeasuredID = value;
		}
	}

	public uint? TagPhysicalChannel
	{
		get
		{
			return _tagPhysicalChannel;
		}
		set
		{
			_tagPhysicalChannel = value;
		}
	}

	public string TagQuantityName
	{
		get
		{
			return _tagQuantityName;
		}
		set
		{
			_tagQuantityName = value;
		}
	}

	public uint? TagPrimarySeriesIdx
	{
		get
		{
			return _tagPrimarySeriesIdx;
		}
		set
		{
			_tagPrimarySeriesIdx = value;
		}
	}

	public List<PQDifSeriesDefinitionRecord> TagOneSeriesDefn
	{
		get
		{
			return _tagOneSeriesDefn;
		}
		set
		{
			_tagOneSeriesDefn = value;
		}
	}

	/// <summary>
	/// Used when building a record from scratch for Encode; no source record or collection is
	/// passed to the base.
	/// </summary>
	public PQDifChannelDefinitionRecord()
	{
	}

	/// <summary>
	/// Decode uses this form to hand the source record and collection to the base.
	/// </summary>
	public PQDifChannelDefinitionRecord(PQDifRecord record, PQDifCollectionElement collection)
		: base(record, collection)
	{
	}

	/// <summary>
	/// The required flag governs only TagQuantityTypeID and the TagSeriesDefns collection. The
	/// phase and measured-quantity IDs are always read as required, and the string,
	/// physical-channel and primary-series tags are always optional. Nested series definitions are
	/// always decoded with required set to true.
	/// </summary>
	public static PQDifChannelDefinitionRecord Decode(PQDifRecord record, PQDifCollectionElement collection, bool required = true)
	{
		try
		{
			// ArgumentException is not one of the caught types, so a wrong tag reaches the caller
			// as is rather than as a logical-record exception.
			if (!collection.ElementPQDifTag.Equals(PQDifTags.AllTags.TagOneChannelDefn))
			{
				throw new ArgumentException("Not a TagOneChannelDefn record", "collection");
			}
			PQDifChannelDefinitionRecord pQDifChannelDefinitionRecord = new PQDifChannelDefinitionRecord(record, collection);
			pQDifChannelDefinitionRecord.TagChannelName = collection.GetStringValue(PQDifTags.AllTags.TagChannelName, required: false);
			pQDifChannelDefinitionRecord.TagPhaseID = (PQDifTagOptions.AllOptions.TagPhaseIDOption)collection.GetScalarValue<uint>(PQDifTags.AllTags.TagPhaseID, true, 0u);
			pQDifChannelDefinitionRecord.TagOtherChannelIdentifier = collection.GetStringValue(PQDifTags.AllTags.TagOtherChannelIdentifier, required: false);
			pQDifChannelDefinitionRecord.TagGroupName = collection.GetStringValue(PQDifTags.AllTags.TagGroupName, required: false);
			// The raw Guid is mapped through PQDifTagOptions.GetGuid to a PQDifGuid; when the tag
			// is optional and absent, default(Guid) is what gets mapped.
			pQDifChannelDefinitionRecord.TagQuantityTypeID = PQDifTagOptions.GetGuid(collection.GetScalarValue<Guid>(PQDifTags.AllTags.TagQuantityTypeID, required, default(Guid)));
			pQDifChannelDefinitionRecord.TagQuantityMeasuredID = (PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption)collection.GetScalarValue<uint>(PQDifTags.AllTags.TagQuantityMeasuredID, true, 0u);
			pQDifChannelDefinitionRecord.TagPhysicalChannel = collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagPhysicalChannel, required: false);
			pQDifChannelDefinitionRecord.TagQuantityName = collection.GetStringValue(PQDifTags.AllTags.TagQuantityName, required: false);
			pQDifChannelDefinitionRecord.TagPrimarySeriesIdx = collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagPrimarySeriesIdx, required: false);
			// With required false this may return null, in which case the series list stays empty
			// and no error is raised.
			PQDifCollectionElement element = collection.GetElement<PQDifCollectionElement>(PQDifTags.AllTags.TagSeriesDefns, required);
			if (element != null)
			{
				foreach (PQDifElement element2 in element.Elements)
				{
					// Children with other tags are skipped rather than rejected.
					if (element2.ElementPQDifTag.Equals(PQDifTags.AllTags.TagOneSeriesDefn))
					{
						PQDifSeriesDefinitionRecord item = PQDifSeriesDefinitionRecord.Decode(record, (PQDifCollectionElement)element2, true);
						pQDifChannelDefinitionRecord.TagOneSeriesDefn.Add(item);
					}
				}
				// A present TagSeriesDefns collection must hold at least one TagOneSeriesDefn. For
				// example, a collection whose only children have other tags ends with Count 0 and
				// is rejected here. A record encoded with an empty TagOneSeriesDefn list therefore
				// will not decode again.
				if (pQDifChannelDefinitionRecord.TagOneSeriesDefn.Count == 0)
				{
					throw new PQDifInvalidLogicalRecordException(record, element, PQDifTags.AllTags.TagOneSeriesDefn, "No elements found in parent container.");
				}
			}
			return pQDifChannelDefinitionRecord;
		}
		catch (PQDifTagNotFoundException ex)
		{
			// Rewraps the lookup failure with this record and collection while keeping the failing
			// tag and message from the inner exception.
			throw new PQDifInvalidLogicalRecordException(record, collection, ex.PQDifElementTag, ex.Message);
		}
		catch (PQDifInvalidTagValueException ex2)
		{
			throw new PQDifInvalidLogicalRecordException(record, collection, ex2.PQDifElementTag, ex2.Message);
		}
	}

	/// <summary>
	/// Scalars are written with explicit physical types: unsigned 4-byte integers for the enum IDs,
	/// physical channel and series index, and GUID for the quantity type. Strings are written as
	/// vector elements. The TagSeriesDefns collection is appended last, even when TagOneSeriesDefn
	/// is empty.
	/// </summary>
	public PQDifCollectionElement Encode()
	{
		List<PQDifElement> list = new List<PQDifElement>();
		PQDifVectorElement.AddElement(list, PQDifTags.AllTags.TagChannelName, TagChannelName);
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagPhaseID, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, (uint)TagPhaseID);
		PQDifVectorElement.AddElement(list, PQDifTags.AllTags.TagOtherChannelIdentifier, TagOtherChannelIdentifier);
		PQDifVectorElement.AddElement(list, PQDifTags.AllTags.TagGroupName, TagGroupName);
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagQuantityTypeID, PQDifPhysicalType.ID_PHYS_TYPE_GUID, TagQuantityTypeID);
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagQuantityMeasuredID, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, (uint)TagQuantityMeasuredID);
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagPhysicalChannel, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagPhysicalChannel);
		PQDifVectorElement.AddElement(list, PQDifTags.AllTags.TagQuantityName, TagQuantityName);
		PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagPrimarySeriesIdx, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagPrimarySeriesIdx);
		List<PQDifElement> seriesElements = new List<PQDifElement>();
		foreach (PQDifSeriesDefinitionRecord item in TagOneSeriesDefn)
		{
			seriesElements.Add(item.Encode());
		}
		list.Add(new PQDifCollectionElement(PQDifTags.AllTags.TagSeriesDefns.Guid, seriesElements));
		return new PQDifCollectionElement(PQDifTags.AllTags.TagOneChannelDefn.Guid, list);
	}

	/// <summary>
	/// Each scalar is one labelled line at MinusIndents[level]. Each series definition gets a
	/// heading at PlusIndents[level + 1] and its own dump two levels deeper, so level + 2 must stay
	/// inside the base indent tables.
	/// </summary>
	public override string ToStringVerbose(int level = 0)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagChannelName            : {0}", TagChannelName));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagPhaseID                : {0}", TagPhaseID));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagOtherChannelIdentifier : {0}", TagOtherChannelIdentifier));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagGroupName              : {0}", TagGroupName));
		// A null quantity type prints as an empty value instead of throwing on Name.
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagQuantityTypeID         : {0}", (TagQuantityTypeID != null) ? TagQuantityTypeID.Name : ""));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagQuantityMeasuredID     : {0}", TagQuantityMeasuredID));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagPhysicalChannel        : {0}", TagPhysicalChannel));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagQuantityName           : {0}", TagQuantityName));
		stringBuilder.AppendLine(string.Format(MinusIndents[level] + "TagPrimarySeriesIdx       : {0}", TagPrimarySeriesIdx));
		stringBuilder.AppendLine(PlusIndents[level] + "TagOneSeriesDefn");
		for (int i = 0; i < TagOneSeriesDefn.Count; i++)
		{
			stringBuilder.AppendLine(string.Format(PlusIndents[level + 1] + "TagOneSeriesDefn[{0}]", i));
			stringBuilder.Append(TagOneSeriesDefn[i].ToStringVerbose(level + 2));
		}
		return stringBuilder.ToString();
	}

	public override string ToString()
	{
		// Spaces in the channel name become underscores. The ID_QM_ prefix is stripped from the
		// measured-quantity enum name, which is then lower-cased, and ID_QT_ is stripped from the
		// quantity type name. For example, name "Phase A" with a type named ID_QT_VALUELOG gives
		// "ChannelDefinitionRecord: Phase_A ... (VALUELOG data)". A null name becomes empty, and a
		// null type uses PQDifGuid.Empty's name.
		return string.Format("ChannelDefinitionRecord: {0} {1} ({2} data)", (TagChannelName ?? "").Replace(" ", "_"), TagQuantityMeasuredID.ToString().Replace("ID_QM_", "").ToLower(), (TagQuantityTypeID ?? PQDifGuid.Empty).Name.Replace("ID_QT_", ""));
	}
}
