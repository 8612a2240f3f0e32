/*
 * Defines the shared wire format for meter messages: one ID byte, one sequence byte, then any
 * parameters. Serializing reads the virtual MessageId, SequenceNumber and Parameters properties,
 * and parsing writes all three back through the same MessageContent property. Subclasses that
 * override a getter with a fixed or computed value keep reporting that value after parsing. This
 * is why responses are parsed into a base CprMeterResponse first.
 */
using System;
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public abstract class CprMeterMessage : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        /// <summary>
        /// The full content of the message. Includes the Messaged ID, the Sequence Number and the Parameters.
        /// </summary>
        public byte[] MessageContent
        {
            get => new ByteArrayBuilder()
                .Append((byte) MessageId)
                .Append(SequenceNumber)
                .Append(Parameters)
                .ToByteArray();
            protected set
            {
                // Input needs at least two bytes, or the indexing throws. Any extra bytes become
                // Parameters; for example, a five-byte array yields three parameter bytes, and
                // exactly two bytes yields an empty array.
                MessageId = (CprMeterMessageId) value[0];
                SequenceNumber = value[1];
                Parameters = value.Length > 2
                    ? value.Skip(2).ToArray()
                    : Array.Empty<byte>();
            }
        }

        public virtual CprMeterMessageId MessageId { get; protected set; }

        /// <summary>
        /// The internal setter lets library code assign sequence numbers while callers outside the
        /// assembly can only read them.
        /// </summary>
        public virtual byte SequenceNumber { get; internal set;  }

        /// <summary>
        /// The parameters of the command.
        /// </summary>
        public virtual byte[] Parameters { get; protected set; } = Array.Empty<byte>();

        public void FromByteArray(byte[] byteArray) => MessageContent = byteArray;

        public byte[] ToByteArray() => MessageContent;
        
        public override string ToString() => Parameters.Any() ? $"{MessageId} | {SequenceNumber} | {Parameters.ToDebugString()}" : $"{MessageId} | {SequenceNumber}";
    }
}
