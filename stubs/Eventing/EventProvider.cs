// Stand-in for the operating system's event tracing (System.Diagnostics.Eventing), which Mono
// does not have. It is compiled into the product assembly when not building on Windows. It
// reports a listening session and keeps each written event, with the bytes of each field, in
// Written.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace System.Diagnostics.Eventing
{
    public struct EventDescriptor
    {
        public EventDescriptor(int id, byte version, byte channel, byte level, byte opcode, int task, long keywords)
        {
            EventId = id;
        }

        public int EventId { get; }
    }

    /// <summary>
    /// An event as it was written: its id and the bytes of each field.
    /// </summary>
    public class WrittenEvent
    {
        public int EventId;
        public List<byte[]> Fields = new List<byte[]>();
    }

    public class EventProvider : IDisposable
    {
        /// <summary>
        /// Every event written by any provider, oldest first.
        /// </summary>
        public static readonly List<WrittenEvent> Written = new List<WrittenEvent>();

        public EventProvider(Guid providerGuid)
        {
        }

        public bool IsEnabled()
        {
            return true;
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Reads dataCount 16-byte data descriptors (pointer, size, reserved) from data.
        /// </summary>
        protected bool WriteEvent(ref EventDescriptor eventDescriptor, int dataCount, IntPtr data)
        {
            WrittenEvent written = new WrittenEvent { EventId = eventDescriptor.EventId };
            for (int i = 0; i < dataCount; i++)
            {
                byte[] field = new byte[Marshal.ReadInt32(data, i * 16 + 8)];
                Marshal.Copy(new IntPtr(Marshal.ReadInt64(data, i * 16)), field, 0, field.Length);
                written.Fields.Add(field);
            }

            lock (Written)
            {
                Written.Add(written);
            }

            return true;
        }
    }
}
