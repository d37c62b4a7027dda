/*
 * Builds the payloads for the provider's events. Each template puts its GUID fields into a stack
 * array and passes them to WriteIds, along with an optional last field. WriteIds fills one
 * EventData descriptor per field and calls WriteEvent. The descriptors point at stack memory or a
 * pinned string, so WriteEvent must finish before the template returns.
 */
using System;
using System.Diagnostics.Eventing;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.Eventing
{
    // The event templates: each field of an event gets one EventData descriptor.
    internal partial class EventProviderVersionTwo
    {
        internal unsafe bool TemplateJobGeneral(ref EventDescriptor eventDescriptor, Guid CorrelationGuid, Guid EnvID, Guid BatchID, Guid JobID, string Message)
        {
            Guid* ids = stackalloc Guid[] { CorrelationGuid, EnvID, BatchID, JobID };
            // Two of these templates carry identical fields: four GUIDs followed by the message
            // text.
            return WriteIdsAndString(ref eventDescriptor, ids, 4, Message);
        }

        internal unsafe bool TemplateJobComplete(ref EventDescriptor eventDescriptor, Guid CorrelationGuid, Guid EnvID, Guid BatchID, Guid JobID, float DurationInMs)
        {
            Guid* ids = stackalloc Guid[] { CorrelationGuid, EnvID, BatchID, JobID };
            // The address of the parameter is stable for the whole call, so the duration goes out
            // as a 4-byte float field after the four GUIDs.
            return WriteIds(ref eventDescriptor, ids, 4, &DurationInMs, sizeof(float));
        }

        internal unsafe bool TemplateJobStringMessage(ref EventDescriptor eventDescriptor, Guid CorrelationGuid, Guid EnvID, Guid BatchID, Guid JobID, string Message)
        {
            Guid* ids = stackalloc Guid[] { CorrelationGuid, EnvID, BatchID, JobID };
            return WriteIdsAndString(ref eventDescriptor, ids, 4, Message);
        }

        internal unsafe bool TemplateAdaptorGeneral(ref EventDescriptor eventDescriptor, Guid CorrelationGuid, Guid EnvID, Guid BatchID)
        {
            Guid* ids = stackalloc Guid[] { CorrelationGuid, EnvID, BatchID };
            // Passing a null last field with size 0 makes WriteIds send only the three GUID
            // descriptors.
            return WriteIds(ref eventDescriptor, ids, 3, null, 0);
        }

        internal unsafe bool TemplateAdaptorStringMessage(ref EventDescriptor eventDescriptor, Guid CorrelationGuid, Guid EnvID, Guid BatchID, string Message)
        {
            Guid* ids = stackalloc Guid[] { CorrelationGuid, EnvID, BatchID };
            return WriteIdsAndString(ref eventDescriptor, ids, 3, Message);
        }

        /// <summary>
        /// The string goes out as null-terminated UTF-16 after the ids.
        /// </summary>
        private unsafe bool WriteIdsAndString(ref EventDescriptor eventDescriptor, Guid* ids, int idCount, string message)
        {
            // Pinning keeps the string from moving while its address sits in a descriptor.
            fixed (char* text = message)
            {
                // The size includes the terminating character, so a message "ab" is sent as (2 +
                // 1) * 2 = 6 bytes.
                return WriteIds(ref eventDescriptor, ids, idCount, text, (uint)((message.Length + 1) * sizeof(char)));
            }
        }

        /// <summary>
        /// Writes the ids, then the last field when one is given.
        /// </summary>
        private unsafe bool WriteIds(ref EventDescriptor eventDescriptor, Guid* ids, int idCount, void* last, uint lastSize)
        {
            // One slot is always reserved for the last field, and it is still filled when last is
            // null. The count passed to WriteEvent then leaves it out.
            EventData* userData = stackalloc EventData[idCount + 1];
            for (int i = 0; i < idCount; i++)
            {
                // Each descriptor points at its GUID inside the caller's stack array, so the ids
                // must stay alive until WriteEvent returns.
                userData[i].DataPointer = (UInt64)(ids + i);
                userData[i].Size = (uint)sizeof(Guid);
            }

            userData[idCount].DataPointer = (UInt64)last;
            userData[idCount].Size = lastSize;
            // With a last field the count is idCount + 1, for example 5 for four GUIDs and a
            // message; without one it is idCount.
            return WriteEvent(ref eventDescriptor, last == null ? idCount : idCount + 1, (IntPtr)userData);
        }
    }
}
