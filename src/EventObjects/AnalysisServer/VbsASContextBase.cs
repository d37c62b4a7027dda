/*
 * Adds the Analysis Server members shared by the run, initialize and finalize contexts on top of
 * the inherited VbsContext. It provides an error log that also reaches the job, the batch's
 * arguments exposed as dynamic arguments, and wrappers for tags, task execution and file service.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;
using System.Runtime.InteropServices;


namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer
{
    /// <summary>
    /// Class exposing context implementation to VBS automation code
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsASContextBase : VbsContext
    {
        public VbsASContextBase(BatchRef batchData, JobRef jobData, IProcessingEnvironment workEnv, NodeWorkerAdaptor host) :
            base(batchData, jobData, workEnv, host)
        { }

        public override void LogError(string message)
        {
            // The base log runs first, then the same message goes to VbsJob.SetError with code 1,
            // so a script's logged error reaches the job as well as the host log.
            base.LogError(message);
            VbsJob.SetError(1, message);
        }

        public IVbsArgumentCollection DynamicArguments
        {
            get
            {
                // This is the same collection object as Batch.Arguments, so entries added or
                // changed through either name are seen through both.
                return VbsBatch.Arguments;
            }
        }

        public IVbsTags Tags
        {
            // Each read builds a fresh wrapper over Host and nothing is cached; TaskExecution and
            // FileService below behave the same way.
            get { return new VbsTags(Host); }
        }

        public IVbsTaskExecution TaskExecution
        {
            get { return new VbsTaskExecution(VbsJob); }
        }

        public IVbsFileService FileService
        {
            get { return new VbsFileService(VbsJob, Host); }
        }
    }
}
