/*
 * Writes the node worker adaptor's job and adaptor lifecycle and log events to ETW through one
 * provider instance registered under a fixed provider GUID. The constructor builds fifteen event
 * descriptors once, and each public EventWrite method pairs one descriptor with the payload
 * template that matches its arguments, then hands both to the shared provider. Job events carry
 * correlation, environment, batch and job GUIDs, while adaptor events carry only the first three.
 * Every write method first asks the provider whether any session has enabled it and returns early
 * if not. Dispose releases the provider.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Diagnostics.Eventing;
using System.Diagnostics.CodeAnalysis;
namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.Eventing
{
    /// <summary>
    /// Holds an ETW registration through m_provider, so an owner should dispose it when tracing is
    /// no longer needed.
    /// </summary>
    public class NI_TDMServer_NodeWorkerAdaptorDIAdem_EventProvider : IDisposable
    {
        /// <summary>
        /// The base EventProvider constructor registers with ETW, so the provider is live as soon
        /// as this class is constructed. It is internal so other code in this assembly can reach
        /// it.
        /// </summary>
        internal EventProviderVersionTwo m_provider = new EventProviderVersionTwo(new Guid("{7314054f-f873-403b-bcc5-87f99e9e1708}"));
        /// <summary>
        /// The descriptors are fields because the template methods take them by ref. They are
        /// assigned only in the constructor.
        /// </summary>
        protected EventDescriptor JobStarted;
        protected EventDescriptor JobSuceeded;
        protected EventDescriptor JobError;
        protected EventDescriptor AdaptorInit;
        protected EventDescriptor AdaptorInitDone;
        protected EventDescriptor AdaptorDeinit;
        protected EventDescriptor AdaptorDeinitDone;
        protected EventDescriptor AdaptorError;
        protected EventDescriptor AdaptorDebugInfo;
        protected EventDescriptor AdaptorDebugError;
        protected EventDescriptor JobCustomInfo;
        protected EventDescriptor JobCustomWarning;
        protected EventDescriptor JobCustomError;
        protected EventDescriptor JobDebugInfo;
        protected EventDescriptor JobDebugError;
        /// <summary>
        /// Only the disposing path releases the provider. A call with false, as a finalizer would
        /// make, leaves it alone because other managed objects may already have been finalized.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_provider.Dispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Keeps a finalizer added by a derived class from running after explicit disposal.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// These task GUIDs are not referenced in this class; descriptors use the integer
        /// task numbers instead.
        /// </summary>
        private System.Guid RunJobTaskId = new Guid("{9f45fbe0-a788-496c-a15e-1f6399935527}");
        private System.Guid InitTaskId = new Guid("{eb8ff725-6516-4ea4-8ffa-3e771134c96e}");
        private System.Guid DeinitTaskId = new Guid("{64065a31-3a2c-48d1-a705-83de147e2754}");
        // Allocate Descriptors in EventID order...
        public NI_TDMServer_NodeWorkerAdaptorDIAdem_EventProvider()
        {
            // Event 1 at level 5, which is verbose in ETW terms, under task 1. Every job-scoped
            // descriptor uses task 1.
            JobStarted = new EventDescriptor(
              1,  // EventId
              0x00, // Version
              0x00, // Channel
              (byte)5, // Level
              0x00, // Opcode
              (int)1, // Task
              (long)0x0000000000080000 // Keywords
              );
            // Same level and task as JobStarted, but its keyword mask sets one extra high bit, so
            // a session can enable completions without starts.
            JobSuceeded = new EventDescriptor(
              2,  // EventId
              0x00, // Version
              0x00, // Channel
              (byte)5, // Level
              0x00, // Opcode
              (int)1, // Task
              (long)0x0020000000080000 // Keywords
              );
            // Level 2 (error). It shares channel 0x11 with the three JobCustom descriptors, while
            // JobStarted and JobSuceeded have channel 0.
            JobError = new EventDescriptor(
              3,  // EventId
              0x0,    // Version
              0x11,   // Channel
              (byte)2,   // Level
              0x0,    // Opcode
              (int)1,    // Task
              (long)0x4010000000080000); // Keywords
            // AdaptorInit and AdaptorInitDone differ only in event ID (4 and 5) under task 2, so a
            // consumer tells the start from the finish by ID.
            AdaptorInit = new EventDescriptor(
              4,  // EventId
              0x00, // Version
              0x00, // Channel
              (byte)5, // Level
              0x00, // Opcode
              (int)2, // Task
              (long)0x0000000000080000 // Keywords
              );
            AdaptorInitDone = new EventDescriptor(
              5,  // EventId
              0x00, // Version
              0x00, // Channel
              (byte)5, // Level
              0x00, // Opcode
              (int)2, // Task
              (long)0x0000000000080000 // Keywords
              );
            // The deinit pair mirrors the init pair under task 3, with IDs 6 and 7.
            AdaptorDeinit = new EventDescriptor(
              6,  // EventId
              0x00, // Version
              0x00, // Channel
              (byte)5, // Level
              0x00, // Opcode
              (int)3, // Task
              (long)0x0000000000080000 // Keywords
              );
            AdaptorDeinitDone = new EventDescriptor(
              7,  // EventId
              0x00, // Version
              0x00, // Channel
              (byte)5, // Level
              0x00, // Opcode
              (int)3, // Task
              (long)0x0000000000080000 // Keywords
              );
            // Level 1 (critical) on channel 0x10 under task 2. The keyword literal has its top bit
            // set and exceeds long.MaxValue, so unchecked is needed to reinterpret the same 64
            // bits as a negative long.
            AdaptorError = new EventDescriptor(
              8,  // EventId
              0x0,    // Version
              0x10,   // Channel
              (byte)1,   // Level
              0x0,    // Opcode
              (int)2,    // Task
              unchecked((long)0x8010000000080000)); // Keywords
            // Both adaptor debug descriptors use task 0 and zero keywords, and they differ only in
            // level (5 for info, 2 for error).
            AdaptorDebugInfo = new EventDescriptor(
              9,  // EventId
              0x00, // Version
              0x00, // Channel
              (byte)5, // Level
              0x00, // Opcode
              (int)0, // Task
              (long)0x0000000000000000 // Keywords
              );
            AdaptorDebugError = new EventDescriptor(
              10,  // EventId
              0x00, // Version
              0x00, // Channel
              (byte)2, // Level
              0x00, // Opcode
              (int)0, // Task
              (long)0x0000000000000000 // Keywords
              );
            // The three custom job descriptors differ only in ID and level (5, 3, 2 for info,
            // warning, error). Their keyword mask lacks the 0x80000 bit that the lifecycle events
            // carry.
            JobCustomInfo = new EventDescriptor(
              11,  // EventId
              0x00, // Version
              0x11, // Channel
              (byte)5, // Level
              0x00, // Opcode
              (int)1, // Task
              (long)0x4000000000000000 // Keywords
              );
            JobCustomWarning = new EventDescriptor(
              12,  // EventId
              0x00, // Version
              0x11, // Channel
              (byte)3, // Level
              0x00, // Opcode
              (int)1, // Task
              (long)0x4000000000000000 // Keywords
              );
            JobCustomError = new EventDescriptor(
              13,  // EventId
              0x00, // Version
              0x11, // Channel
              (byte)2, // Level
              0x00, // Opcode
              (int)1, // Task
              (long)0x4000000000000000 // Keywords
              );
            // Unlike the adaptor debug events, the job debug pair is tied to task 1, but it
            // likewise has zero keywords and no channel.
            JobDebugInfo = new EventDescriptor(
              14,  // EventId
              0x00, // Version
              0x00, // Channel
              (byte)5, // Level
              0x00, // Opcode
              (int)1, // Task
              (long)0x0000000000000000 // Keywords
              );
            JobDebugError = new EventDescriptor(
              15,  // EventId
              0x00, // Version
              0x00, // Channel
              (byte)2, // Level
              0x00, // Opcode
              (int)1, // Task
              (long)0x0000000000000000 // Keywords
              );
        }
        /// <summary>
        /// The payload order is correlation, environment, batch and job GUIDs followed by the
        /// message. This uses TemplateJobGeneral, whereas JobError takes the same argument types
        /// through TemplateJobStringMessage.
        /// </summary>
        public bool EventWriteJobStarted(System.Guid CorrelationGuid, System.Guid EnvID, System.Guid BatchID, System.Guid JobID, string Message)
        {
            // IsEnabled without arguments only checks that some session has enabled the provider.
            // When none has, the payload is never built and true is returned, so callers cannot
            // tell a skipped write from a written one.
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateJobGeneral(ref JobStarted, CorrelationGuid, EnvID, BatchID, JobID, Message);
        }
        /// <summary>
        /// The duration is a float rather than a string, which is why this event needs its own
        /// TemplateJobComplete payload.
        /// </summary>
        public bool EventWriteJobSuceeded(System.Guid CorrelationGuid, System.Guid EnvID, System.Guid BatchID, System.Guid JobID, float DurationInMs)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateJobComplete(ref JobSuceeded, CorrelationGuid, EnvID, BatchID, JobID, DurationInMs);
        }
        /// <summary>
        /// The string payload goes through TemplateJobStringMessage, the same template used by the
        /// five custom and debug job writers below.
        /// </summary>
        public bool EventWriteJobError(System.Guid CorrelationGuid, System.Guid EnvID, System.Guid BatchID, System.Guid JobID, string Message)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateJobStringMessage(ref JobError, CorrelationGuid, EnvID, BatchID, JobID, Message);
        }
        /// <summary>
        /// The four adaptor lifecycle writers share TemplateAdaptorGeneral with no message field.
        /// Only the descriptor passed by ref differs between them.
        /// </summary>
        public bool EventWriteAdaptorInit(
            System.Guid CorrelationGuid,
            System.Guid EnvID,
            System.Guid BatchID)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateAdaptorGeneral(ref AdaptorInit, CorrelationGuid, EnvID, BatchID);
        }
        public bool EventWriteAdaptorInitDone(
            System.Guid CorrelationGuid,
            System.Guid EnvID,
            System.Guid BatchID)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateAdaptorGeneral(ref AdaptorInitDone, CorrelationGuid, EnvID, BatchID);
        }
        public bool EventWriteAdaptorDeinit(
            System.Guid CorrelationGuid,
            System.Guid EnvID,
            System.Guid BatchID)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateAdaptorGeneral(ref AdaptorDeinit, CorrelationGuid, EnvID, BatchID);
        }
        public bool EventWriteAdaptorDeinitDone(
            System.Guid CorrelationGuid,
            System.Guid EnvID,
            System.Guid BatchID)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateAdaptorGeneral(ref AdaptorDeinitDone, CorrelationGuid, EnvID, BatchID);
        }
        /// <summary>
        /// AdaptorError and the two adaptor debug writers share TemplateAdaptorStringMessage.
        /// Severity comes solely from each descriptor's level.
        /// </summary>
        public bool EventWriteAdaptorError(System.Guid CorrelationGuid, System.Guid EnvID, System.Guid BatchID, string Message)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateAdaptorStringMessage(ref AdaptorError, CorrelationGuid, EnvID, BatchID, Message);
        }
        public bool EventWriteAdaptorDebugInfo(System.Guid CorrelationGuid, System.Guid EnvID, System.Guid BatchID, string Message)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateAdaptorStringMessage(ref AdaptorDebugInfo, CorrelationGuid, EnvID, BatchID, Message);
        }
        public bool EventWriteAdaptorDebugError(System.Guid CorrelationGuid, System.Guid EnvID, System.Guid BatchID, string Message)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateAdaptorStringMessage(ref AdaptorDebugError, CorrelationGuid, EnvID, BatchID, Message);
        }
        /// <summary>
        /// The custom job writers differ only in the descriptor they pass, so adding another
        /// severity means adding a descriptor in the constructor and a method like this one.
        /// </summary>
        public bool EventWriteJobCustomInfo(System.Guid CorrelationGuid, System.Guid EnvID, System.Guid BatchID, System.Guid JobID, string Message)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateJobStringMessage(ref JobCustomInfo, CorrelationGuid, EnvID, BatchID, JobID, Message);
        }
        public bool EventWriteJobCustomWarning(System.Guid CorrelationGuid, System.Guid EnvID, System.Guid BatchID, System.Guid JobID, string Message)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateJobStringMessage(ref JobCustomWarning, CorrelationGuid, EnvID, BatchID, JobID, Message);
        }
        public bool EventWriteJobCustomError(System.Guid CorrelationGuid, System.Guid EnvID, System.Guid BatchID, System.Guid JobID, string Message)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateJobStringMessage(ref JobCustomError, CorrelationGuid, EnvID, BatchID, JobID, Message);
        }
        /// <summary>
        /// The job debug writers use descriptors with zero keywords, so they are grouped by task 1
        /// rather than by any keyword bit.
        /// </summary>
        public bool EventWriteJobDebugInfo(System.Guid CorrelationGuid, System.Guid EnvID, System.Guid BatchID, System.Guid JobID, string Message)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateJobStringMessage(ref JobDebugInfo, CorrelationGuid, EnvID, BatchID, JobID, Message);
        }
        public bool EventWriteJobDebugError(System.Guid CorrelationGuid, System.Guid EnvID, System.Guid BatchID, System.Guid JobID, string Message)
        {
            if (!m_provider.IsEnabled())
            {
                return true;
            }
            return m_provider.TemplateJobStringMessage(ref JobDebugError, CorrelationGuid, EnvID, BatchID, JobID, Message);
        }
    }
}
