/*
 * Shared COM-visible base for the analysis-server script contexts. It adds error logging that also
 * records the message on the script job. It also exposes batch arguments, tags, task execution and
 * file services, each built from the inherited batch, job and host.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;
using System.Runtime.InteropServices;


namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class VbsASContextBase : VbsContext
    {
        public VbsASContextBase(BatchRef batchData, JobRef jobData, IProcessingEnvironment workEnv, NodeWorkerAdaptor host)
            : base(batchData, jobData, workEnv, host)
        {
        }

        public override void LogError(string message)
        {
            base.LogError(message);

            // After the base logging, the same message is stored on the job through SetError with
            // code 1.
            VbsJob.SetError(1, message);
        }
        public IVbsArgumentCollection DynamicArguments => VbsBatch.Arguments;

        /// <summary>
        /// Tags, TaskExecution and FileService each construct a new wrapper on every read, and
        /// nothing is cached.
        /// </summary>
        public IVbsTags Tags => new VbsTags(Host);

        public AnalysisServer.IVbsTaskExecution TaskExecution => new AnalysisServer.VbsTaskExecution(VbsJob);

        public IVbsFileService FileService => new VbsFileService(VbsJob, Host);
    }
}
