/*
 * Initialize-stage script context that adds no members; it takes everything from VbsASContextBase
 * and exposes it to COM through the IVbsContextASInit dispatch interface.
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
    public class VbsContextAsInit : VbsASContextBase, IVbsContextASInit
    {
        /// <summary>
        /// Hands all four inputs unchanged to the shared base constructor.
        /// </summary>
        public VbsContextAsInit(BatchRef batchData, JobRef jobData, IProcessingEnvironment workEnv, NodeWorkerAdaptor host) :
            base(batchData, jobData, workEnv, host)
        { }
    }
}
