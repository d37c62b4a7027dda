/*
 * Abstract base that turns the batch and job messages into VbsBatch and VbsJob wrappers once at
 * construction and routes script log calls to the NodeWorkerAdaptor host. Derived contexts supply
 * error state through HasErrors and GetErrorDescription and may override the three log methods.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Class exposing context implementation to VBS automation code
    /// </summary>
    [ComVisible(true)]
    public abstract class VbsContextInternal
    {
        public abstract bool HasErrors();
        public abstract string GetErrorDescription();

        public NodeWorkerAdaptor Host { get; protected set; }

        public VbsJob VbsJob { get; private set; }

        public VbsBatch VbsBatch { get; private set; }

        public VbsContextInternal(BatchRef batchData, JobRef jobData, IProcessingEnvironment workEnv, NodeWorkerAdaptor host)
        {
            // Both wrappers are built here and kept for the context's lifetime, so Procedure and
            // Batch return the same objects on every read.
            VbsBatch = new VbsBatch(batchData);
            VbsJob = new VbsJob(jobData, workEnv);
            Host = host;
        }

        public IVbsJob Procedure
        {
            get
            {
                return VbsJob;
            }
        }

        public IVbsBatch Batch
        {
            get
            {
                return VbsBatch;
            }
        }

        public string TempFolder
        {
            get
            {
                // Reads the job's temp path; no folder is created here.
                return VbsJob.TempPath;
            }
        }

        public virtual void LogError(string message)
        {
            Host.LogVbsEventError(message);
        }

        public virtual void LogWarning(string message)
        {
            Host.LogVbsEventWarning(message);
        }

        public virtual void LogResult(string message)
        {
            Host.LogVbsEventResult(message);
        }
    }
}
