/*
 * Batch-level init and deinit context for scripts. It carries a settable Batch and forwards error,
 * info and warning messages to the host's VBS event log.
 */
using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;

// ReSharper disable once CheckNamespace
namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsInitDeinitBatchContext : IVbsInitDeinitBatchContext
    {
        public NodeWorkerAdaptor Host { get; protected set; }

        public VbsInitDeinitBatchContext(NodeWorkerAdaptor host)
        {
            Host = host;
        }

        /// <summary>
        /// Not set by the constructor, so it stays null until the caller assigns a batch.
        /// </summary>
        public IVbsBatch Batch { get; set; }

        public void LogError(string message)
        {
            // Each log method passes straight through to Host and keeps no state of its own.
            Host.LogVbsEventError(message);
        }

        public void LogInfo(string message)
        {
            Host.LogVbsEventInfo(message);
        }

        public void LogWarning(string message)
        {
            Host.LogVbsEventWarning(message);
        }
    }
}
