/*
 * Derives from the framework EventProvider so the event provider class can write its templated
 * payloads. ETW registration happens in the base constructor.
 */
using System;
using System.Diagnostics.Eventing;
using System.Runtime.InteropServices;
using System.Security;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.Eventing
{
    // Custom event provider that writes the templated events of the node worker adaptor.
    internal partial class EventProviderVersionTwo : EventProvider
    {
        internal EventProviderVersionTwo(Guid id)
            : base(id)
        {
        }
        /// <summary>
        /// Matches the 16-byte layout of a native ETW event data descriptor, so its size and field
        /// offsets must not change.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        private struct EventData
        {
            [FieldOffset(0)]
            internal UInt64 DataPointer;
            [FieldOffset(8)]
            internal UInt32 Size;
            [FieldOffset(12)]
            internal Int32 Reserved;
        }
    }
}
