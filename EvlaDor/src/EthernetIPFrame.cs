/*
 * Builds and parses EtherNet/IP encapsulation messages, which are a fixed 24-byte header followed
 * by a command-specific payload. Parse reads the header and picks a frame class from a static
 * table keyed by command code, falling back to a generic byte-array frame. It then lets that class
 * read no more than the payload length the header declares. Serialize goes the other way: it
 * writes the payload to a scratch stream first, so the header's Length is known before the header
 * is written. Subclasses supply the command code and the payload format; ListIdentityRequest keeps
 * its one value in the header's sender context instead of the payload.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace EvlaDor
{
    public class EncapsulationHeader
    {
        /// <summary>
        /// Sum of the wire fields: Command 2 + Length 2 + SessionHandle 4 + Status 4 + an 8-byte
        /// sender context + Options 4 = 24. Parse uses it to reject short buffers and to work out
        /// how many bytes remain for the payload.
        /// </summary>
        public const int Size = 24;

        public EncapsulationHeader()
        { }

        public ushort Command { get; set; }
        public ushort Length { get; set; }
        public uint SessionHandle { get; set; }
        public uint Status { get; set; }
        private byte[] senderContext;
        public byte[] SenderContext
        {
            get { return senderContext; }
            set
            {
                // Null and shorter contexts are accepted; Serialize zero-pads them to the full
                // context size, so the header stays 24 bytes on the wire.
                System.Diagnostics.Trace.Assert(value == null || value.Length <= EthernetIPConsts.EncapsulationHeaderContextSize, "SenderContext has a maximum size of 8 bytes!");
                senderContext = value;
            }
        }
        public uint Options { get; set; }

        /// <summary>
        /// Reads the fields in the same order Serialize writes them, using BitConverter in host
        /// byte order, so it moves 24 bytes into the stream when that much remains. The context is
        /// always allocated at full size, so a header built here starts with a full-size
        /// SenderContext.
        /// </summary>
        public EncapsulationHeader(System.IO.MemoryStream stream)
        {
            byte[] two = new byte[2];
            byte[] four = new byte[4];
            // Command
            stream.Read(two, 0, two.Length);
            Command = BitConverter.ToUInt16(two, 0);
            // Length
            stream.Read(two, 0, two.Length);
            Length = BitConverter.ToUInt16(two, 0);
            // SessionHandle
            stream.Read(four, 0, four.Length);
            SessionHandle = BitConverter.ToUInt32(four, 0);
            // Status
            stream.Read(four, 0, four.Length);
            Status = BitConverter.ToUInt32(four, 0);
            // SenderContext
            senderContext = new byte[EthernetIPConsts.EncapsulationHeaderContextSize];
            stream.Read(senderContext, 0, senderContext.Length);
            // Options
            stream.Read(four, 0, four.Length);
            Options = BitConverter.ToUInt32(four, 0);
        }

        public void Serialize(MemoryStream stream)
        {
            byte[] bytes;
            // Command
            bytes = BitConverter.GetBytes(Command);
            stream.Write(bytes, 0, bytes.Length);
            // Length
            bytes = BitConverter.GetBytes(Length);
            stream.Write(bytes, 0, bytes.Length);
            // SessionHandle
            bytes = BitConverter.GetBytes(SessionHandle);
            stream.Write(bytes, 0, bytes.Length);
            // Status
            bytes = BitConverter.GetBytes(Status);
            stream.Write(bytes, 0, bytes.Length);
            // SenderContext
            if (SenderContext != null && SenderContext.Length == EthernetIPConsts.EncapsulationHeaderContextSize)
            {
                stream.Write(SenderContext, 0, SenderContext.Length);
            }
            else
            {
                // A context of exactly full size is written as is; a shorter one is copied to the
                // front of a zeroed buffer, and a null or empty one gives all zeros. For example,
                // the 2-byte context F4 01 that ListIdentityRequest sets for 500 becomes F4 01
                // followed by six zeros.
                bytes = new byte[EthernetIPConsts.EncapsulationHeaderContextSize];
                if (SenderContext != null && SenderContext.Length > 0)
                {
                    SenderContext.CopyTo(bytes, 0);
                }
                stream.Write(bytes, 0, bytes.Length);
            }
            // Options
            bytes = BitConverter.GetBytes(Options);
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    public abstract class EthernetIPFrame
    {
        /// <summary>
        /// Maps command codes to frame classes for CreateInstanceFromCommand; it is static, so it
        /// is shared by every frame and filled by the static constructor and RegisterCommand.
        /// </summary>
        private static readonly Dictionary<ushort, Type>
            registeredCommands = new Dictionary<ushort, Type>();

        /// <summary>
        /// Only NOP and ListIdentityResponse are registered here, so a parsed command 99 becomes a
        /// ListIdentityResponse. Commands of the other classes in this file parse as
        /// EthernetIPGenericFrame unless RegisterCommand is called for them.
        /// </summary>
        static EthernetIPFrame()
        {
            RegisterCommand(NOP.EncapsulationCommand_, typeof(NOP));
            RegisterCommand(ListIdentityResponse.EncapsulationCommand_, typeof(ListIdentityResponse));
        }

        /// <summary>
        /// Rejects a null type and a second registration of the same code, so each code maps to
        /// exactly one class. The type itself is not checked: if it does not derive from
        /// EthernetIPFrame, CreateInstanceFromCommand returns null, and if it lacks the expected
        /// constructor, Activator throws.
        /// </summary>
        public static void RegisterCommand(ushort encapsulationCommand, Type frameType)
        {
            if (frameType == null) { throw new ArgumentNullException("frameType"); }
            if (registeredCommands.ContainsKey(encapsulationCommand))
            {
                throw new ArgumentException("Passed 'encapsulationCommand' already registered!");
            }
            registeredCommands.Add(encapsulationCommand, frameType);
        }

        /// <summary>
        /// Unknown codes fall back to EthernetIPGenericFrame, which keeps the raw payload. With a
        /// header, the args array selects the one-argument constructor, and the NonPublic flag lets
        /// Activator reach the protected header constructors of the frame classes here. With no
        /// header, args is null and the parameterless constructor runs.
        /// </summary>
        public static EthernetIPFrame CreateInstanceFromCommand(ushort encapsulationCommand,
            EncapsulationHeader header = null)
        {
            Type frameType;
            if (!registeredCommands.TryGetValue(encapsulationCommand, out frameType))
            {
                frameType = typeof(EthernetIPGenericFrame);
            }
            object[] args = header == null ? null : new object[] { header };
            return Activator.CreateInstance(frameType, System.Reflection.BindingFlags.CreateInstance |
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance, null, args, null) as EthernetIPFrame;
        }

        public EthernetIPFrame()
        {
            Header = new EncapsulationHeader();
        }

        protected EthernetIPFrame(EncapsulationHeader header)
        {
            // A null header is replaced, so Header is not null after either constructor.
            Header = header == null ? new EncapsulationHeader() : header;
        }

        public EncapsulationHeader Header { get; private set; }

        public abstract ushort EncapsulationCommand { get; }
        public abstract int SerializeData(Stream stream);
        public abstract void DeserializeData(Stream stream, int length);

        /// <summary>
        /// Example: a 30-byte buffer holds a 24-byte header and 6 payload bytes, so a header Length
        /// of 10 is rejected because 10 &gt; 30 - 24. Bytes after header plus Length are not
        /// examined, so trailing data is allowed.
        /// </summary>
        public static EthernetIPFrame Parse(byte[] data)
        {
            if (data == null) { throw new ArgumentNullException("data"); }
            if (data.Length < EncapsulationHeader.Size)
            {
                throw new ArgumentException("Size of data needs to be at least the size of " +
                    "the EtherNet/IP header! ...but is " + data.Length.ToString(), "data");
            }
            MemoryStream buffer = new MemoryStream(data);
            EncapsulationHeader header = new EncapsulationHeader(buffer);
            if (header.Length > data.Length - EncapsulationHeader.Size)
            {
                throw new ArgumentException(string.Format("EtherNet/IP header length exceeds " +
                    "available data! (length: {0}; available: {1})",
                    header.Length, data.Length - EncapsulationHeader.Size), "data");
            }
            EthernetIPFrame frame = CreateInstanceFromCommand(header.Command, header);
            long posBeforeDeserialize = buffer.Position;
            frame.DeserializeData(buffer, header.Length);
            long deserializBytes = buffer.Position - posBeforeDeserialize;
            // A frame class must not read past the declared length, or Parse throws. If it reads
            // less, the stream is moved past the rest; for example, RegisterSession reading 4 of 6
            // bytes leaves 2 to skip.
            if (deserializBytes > header.Length)
            {
                throw new Exception(string.Format("EthernetIPFrame read more bytes from datastream " +
                    "than allowed! (allowed: {0}; read: {1}; type {2})",
                    header.Length, deserializBytes, frame));
            }
            else if (deserializBytes < header.Length)
            {
                buffer.Seek(header.Length - deserializBytes, SeekOrigin.Current);
            }
            return frame;
        }

        public void Serialize(MemoryStream stream)
        {
            // Command is always overwritten from the subclass, so whatever was set on
            // Header.Command beforehand is lost, except for the generic frame, which echoes it.
            Header.Command = EncapsulationCommand;
            MemoryStream serialize = new MemoryStream();
            // SerializeData must run before Header.Serialize, for two reasons: the payload length
            // has to be known, and a subclass may change the header here, as ListIdentityRequest
            // does with the sender context.
            SerializeData(serialize);
            // The cast keeps only the low 16 bits, so a 70000-byte payload would record 4464.
            Header.Length = (ushort)serialize.Length;
            Header.Serialize(stream);
            if (serialize.Length > 0)
            {
                serialize.WriteTo(stream);
            }
        }
    }

    /// <summary>
    /// Carries any command without a registered class as raw bytes. EncapsulationCommand echoes
    /// Header.Command, so a parsed frame reserializes with its original code, while a new one uses
    /// whatever Command its header holds, 0 by default.
    /// </summary>
    public class EthernetIPGenericFrame : EthernetIPFrame
    {
        public EthernetIPGenericFrame()
        { }

        protected EthernetIPGenericFrame(EncapsulationHeader header)
            : base(header)
        { }

        public byte[] Data { get; set; }

        public override ushort EncapsulationCommand
        {
            get { return Header.Command; }
        }

        public override void DeserializeData(Stream stream, int length)
        {
            // Data is always replaced; a length of 0 gives an empty array, not null.
            Data = new byte[length];
            if (length > 0)
            {
                stream.Read(Data, 0, length);
            }
        }

        public override int SerializeData(Stream stream)
        {
            // Null and empty Data both produce no payload, and so a header Length of 0.
            if (Data != null && Data.Length > 0)
            {
                stream.Write(Data, 0, Data.Length);
                return Data.Length;
            }
            return 0;
        }
    }

    /// <summary>
    /// Command 0 with no payload. Any payload bytes in a parsed NOP are skipped by Parse, because
    /// DeserializeData reads nothing.
    /// </summary>
    public class NOP : EthernetIPFrame
    {
        public const ushort EncapsulationCommand_ = 0;

        public NOP()
        { }

        protected NOP(EncapsulationHeader header)
            : base(header)
        { }

        public override ushort EncapsulationCommand
        {
            get { return EncapsulationCommand_; }
        }

        public override int SerializeData(Stream stream)
        {
            return 0;
        }

        public override void DeserializeData(Stream stream, int length)
        { }
    }

    /// <summary>
    /// Sends an empty payload and carries MaxResponseDelayMs in the first two bytes of the header's
    /// sender context.
    /// </summary>
    public class ListIdentityRequest : EthernetIPFrame
    {
        public const ushort EncapsulationCommand_ = 99;

        public ListIdentityRequest()
        { }

        protected ListIdentityRequest(EncapsulationHeader header) : base(header)
        {
        }

        public override ushort EncapsulationCommand
        {
            get { return EncapsulationCommand_; }
        }

        public ushort MaxResponseDelayMs { get; set; }

        public override int SerializeData(Stream stream)
        {
            // This only reaches the wire because EthernetIPFrame.Serialize calls SerializeData
            // before writing the header. The 2 bytes are then zero-padded to the full context.
            Header.SenderContext = BitConverter.GetBytes(MaxResponseDelayMs);
            return 0;
        }

        public override void DeserializeData(Stream stream, int length)
        {
            // Needs at least two context bytes; a parsed header always has a full-size context.
            MaxResponseDelayMs = BitConverter.ToUInt16(Header.SenderContext, 0);
        }
    }

    public class ListIdentityResponse : EthernetIPFrame
    {
        public const ushort EncapsulationCommand_ = 99;

        /// <summary>
        /// A new response starts with an empty identity item, so SerializeData has something to
        /// write. The header constructor used by Parse leaves Identity null until DeserializeData
        /// sets it.
        /// </summary>
        public ListIdentityResponse()
        {
            Identity = new CipIdentityItem();
        }

        protected ListIdentityResponse(EncapsulationHeader header) : base(header)
        {
        }

        public override ushort EncapsulationCommand
        {
            get { return EncapsulationCommand_; }
        }

        public CipIdentityItem Identity { get; private set; }

        /// <summary>
        /// Reads a CPF item list and keeps the first CipIdentityItem, ignoring other item kinds.
        /// The length argument is not used here; Parse checks afterwards that the list did not read
        /// past it.
        /// </summary>
        public override void DeserializeData(Stream stream, int length)
        {
            CpfList itemList = new CpfList(stream);
            foreach (CpfItem item in itemList.Items)
            {
                CipIdentityItem cipIdentityItem = item as CipIdentityItem;
                if (cipIdentityItem != null)
                {
                    Identity = cipIdentityItem;
                    break;
                }
            }
            // A list with no identity item throws, so a response returned by Parse always has
            // Identity set.
            if (this.Identity == null) { throw new Exception("ListIdentityResponse does not contain a CIP Identity Item!"); }
        }

        public override int SerializeData(Stream stream)
        {
            return Identity.Serialize(stream);
        }
    }

    /// <summary>
    /// The payload is two 16-bit values, protocol version then option flags, for 4 bytes in total.
    /// A new frame defaults to version 1 and no flags.
    /// </summary>
    public class RegisterSession : EthernetIPFrame
    {
        public const ushort EncapsulationCommand_ = 0x0065;
        public const int MinSize = 4;

        public RegisterSession()
        {
            ProtocolVersion = 1;
            OptionFlags = 0;
        }

        protected RegisterSession(EncapsulationHeader header)
            : base(header)
        { }

        public override ushort EncapsulationCommand
        {
            get { return EncapsulationCommand_; }
        }

        public ushort ProtocolVersion { get; set; }
        public ushort OptionFlags { get; set; }

        public override int SerializeData(Stream stream)
        {
            stream.Write(BitConverter.GetBytes((UInt16)ProtocolVersion), 0, 2);
            stream.Write(BitConverter.GetBytes((UInt16)OptionFlags), 0, 2);
            return MinSize;
        }

        public override void DeserializeData(Stream stream, int length)
        {
            // Payloads shorter than 4 bytes throw; bytes beyond the first 4 are left for Parse to
            // skip.
            if (length < MinSize)
            {
                throw new Exception("Invalid length for RegisterSession command. " +
                    "At least " + MinSize + " bytes payload are required, but is " + length.ToString() + "!");
            }
            byte[] two = new byte[2];
            stream.Read(two, 0, two.Length);
            ProtocolVersion = BitConverter.ToUInt16(two, 0);
            stream.Read(two, 0, two.Length);
            OptionFlags = BitConverter.ToUInt16(two, 0);
        }
    }

    /// <summary>
    /// No payload in either direction, like NOP, but under its own command code.
    /// </summary>
    public class UnregisterSession : EthernetIPFrame
    {
        public const ushort EncapsulationCommand_ = 0x0066;

        public UnregisterSession()
        { }

        protected UnregisterSession(EncapsulationHeader header)
            : base(header)
        { }

        public override ushort EncapsulationCommand
        {
            get { return EncapsulationCommand_; }
        }

        public override int SerializeData(Stream stream)
        {
            return 0;
        }

        public override void DeserializeData(Stream stream, int length)
        { }
    }

    /// <summary>
    /// A common packet format list: a 16-bit item count followed by that many items, each read by
    /// CpfItem.Deserialize.
    /// </summary>
    public class CpfList
    {
        private List<CpfItem> items = new List<CpfItem>();

        public CpfList()
        {
        }

        public CpfList(Stream stream)
        {
            byte[] two = new byte[2];
            stream.Read(two, 0, two.Length);
            // The count is a ushort, so the list holds at most 65535 items, and a count of 0 gives
            // an empty list. On a seekable stream, running out of data before all counted items
            // are read throws before another item is attempted.
            for (ushort numberOfItems = BitConverter.ToUInt16(two, 0); numberOfItems > 0; numberOfItems--)
            {
                if (stream.CanSeek && stream.Position >= stream.Length)
                {
                    throw new Exception("CPF item count exceeds the available data!");
                }
                this.Items.Add(CpfItem.Deserialize(stream));
            }
        }

        public List<CpfItem> Items
        {
            get { return items; }
        }
    }
}
