/*
 * Run-stage script context that adds no members of its own and only binds the shared Analysis
 * Server members to the IVbsContextAS dispatch interface for script callers.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer
{
    /// <summary>
    /// Class exposing context implementation to VBS automation code
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsContextAs : VbsASContextBase, IVbsContextAS
    {
        /// <summary>
        /// Passes batch, job, environment and host straight to the base.
        /// </summary>
        public VbsContextAs(BatchRef batchData, JobRef jobData, IProcessingEnvironment workEnv, NodeWorkerAdaptor host) :
            base(batchData, jobData, workEnv, host)
        { }
    }
}
