using System;
using System.IO;
using System.IO.Compression;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;

namespace Osprey.Common.Framework.Wcf
{
	/// <summary>
	/// Message encoding that GZip-compresses the messages written by an inner encoder (text by default).
	/// Its policy assertion is the one GZipMessageEncodingBindingElementImporter reads back.
	/// </summary>
	public class GZipMessageEncodingBindingElement : MessageEncodingBindingElement, IPolicyExportExtension
	{
		public GZipMessageEncodingBindingElement() : this(new TextMessageEncodingBindingElement())
		{
		}

		public GZipMessageEncodingBindingElement(MessageEncodingBindingElement innerMessageEncodingBindingElement)
		{
			InnerMessageEncodingBindingElement = innerMessageEncodingBindingElement;
		}

		public MessageEncodingBindingElement InnerMessageEncodingBindingElement { get; set; }

		public override MessageVersion MessageVersion
		{
			get => InnerMessageEncodingBindingElement.MessageVersion;
			set => InnerMessageEncodingBindingElement.MessageVersion = value;
		}

		public override MessageEncoderFactory CreateMessageEncoderFactory()
		{
			return new GZipMessageEncoderFactory(InnerMessageEncodingBindingElement.CreateMessageEncoderFactory());
		}

		public override BindingElement Clone()
		{
			return new GZipMessageEncodingBindingElement((MessageEncodingBindingElement)InnerMessageEncodingBindingElement.Clone());
		}

		public override T GetProperty<T>(BindingContext context)
		{
			if (typeof(T) == typeof(XmlDictionaryReaderQuotas))
				return InnerMessageEncodingBindingElement.GetProperty<T>(context);
			return base.GetProperty<T>(context);
		}

		public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));
			// The transport finds the message encoding element through the binding parameters;
			// without this it would use its default encoder and send uncompressed messages.
			context.BindingParameters.Add(this);
			return context.BuildInnerChannelFactory<TChannel>();
		}

		public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));
			context.BindingParameters.Add(this);
			return context.BuildInnerChannelListener<TChannel>();
		}

		public override bool CanBuildChannelListener<TChannel>(BindingContext context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));
			context.BindingParameters.Add(this);
			return context.CanBuildInnerChannelListener<TChannel>();
		}

		void IPolicyExportExtension.ExportPolicy(MetadataExporter exporter, PolicyConversionContext policyContext)
		{
			if (policyContext == null) throw new ArgumentNullException(nameof(policyContext));
			var document = new XmlDocument();
			// Element name and namespace must match what GZipMessageEncodingBindingElementImporter
			// looks for, or imported bindings lose the compression.
			policyContext.GetBindingAssertions().Add(document.CreateElement("gzip", "GZipEncoding", "http://schemas.microsoft.com/ws/06/2004/mspolicy/netgzip1"));
		}

		private class GZipMessageEncoderFactory : MessageEncoderFactory
		{
			private readonly MessageEncoder _encoder;

			public GZipMessageEncoderFactory(MessageEncoderFactory innerFactory)
			{
				_encoder = new GZipMessageEncoder(innerFactory.Encoder);
			}

			public override MessageEncoder Encoder => _encoder;

			public override MessageVersion MessageVersion => _encoder.MessageVersion;
		}

		private class GZipMessageEncoder : MessageEncoder
		{
			private const string GZipContentType = "application/x-gzip";
			private readonly MessageEncoder _innerEncoder;

			public GZipMessageEncoder(MessageEncoder innerEncoder)
			{
				_innerEncoder = innerEncoder ?? throw new ArgumentNullException(nameof(innerEncoder));
			}

			public override string ContentType => GZipContentType;

			public override string MediaType => GZipContentType;

			public override MessageVersion MessageVersion => _innerEncoder.MessageVersion;

			/// <summary>
			/// Prefix match, so a content type carrying parameters after the media type still
			/// matches.
			/// </summary>
			public override bool IsContentTypeSupported(string contentType) =>
				contentType != null && contentType.StartsWith(GZipContentType, StringComparison.OrdinalIgnoreCase);

			public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
			{
				byte[] decompressed;
				using (var input = new GZipStream(new MemoryStream(buffer.Array, buffer.Offset, buffer.Count), CompressionMode.Decompress))
				using (var output = new MemoryStream())
				{
					input.CopyTo(output);
					decompressed = output.ToArray();
				}
				// The incoming buffer goes back to the pool here; buffer.Array must not be touched
				// after this.
				bufferManager.ReturnBuffer(buffer.Array);

				// TakeBuffer may hand back a larger array, so the segment is bounded by
				// decompressed.Length.
				var managed = bufferManager.TakeBuffer(decompressed.Length);
				Array.Copy(decompressed, managed, decompressed.Length);
				// The inner encoder is given its own content type, since the incoming one names
				// gzip.
				var message = _innerEncoder.ReadMessage(new ArraySegment<byte>(managed, 0, decompressed.Length), bufferManager, _innerEncoder.ContentType);
				message.Properties.Encoder = this;
				return message;
			}

			public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
			{
				// leaveOpen: the stream stays owned by the caller.
				var message = _innerEncoder.ReadMessage(new GZipStream(stream, CompressionMode.Decompress, true), maxSizeOfHeaders, _innerEncoder.ContentType);
				message.Properties.Encoder = this;
				return message;
			}

			public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
			{
				// Written at offset 0; messageOffset is applied to the compressed buffer instead.
				var inner = _innerEncoder.WriteMessage(message, maxMessageSize, bufferManager, 0);
				byte[] compressed;
				using (var output = new MemoryStream())
				{
					// The GZipStream must be disposed before ToArray so its final block and footer
					// reach output.
					using (var gzip = new GZipStream(output, CompressionMode.Compress, true))
						gzip.Write(inner.Array, inner.Offset, inner.Count);
					compressed = output.ToArray();
				}
				bufferManager.ReturnBuffer(inner.Array);

				// Reserve messageOffset bytes in front for the caller: offset 8 and 100 compressed
				// bytes take at least 108, data at 8-107.
				var result = bufferManager.TakeBuffer(compressed.Length + messageOffset);
				Array.Copy(compressed, 0, result, messageOffset, compressed.Length);
				return new ArraySegment<byte>(result, messageOffset, compressed.Length);
			}

			public override void WriteMessage(Message message, Stream stream)
			{
				// Disposing writes the gzip footer; leaveOpen keeps the caller's stream usable.
				using (var gzip = new GZipStream(stream, CompressionMode.Compress, true))
					_innerEncoder.WriteMessage(message, gzip);
				stream.Flush();
			}
		}
	}
}
