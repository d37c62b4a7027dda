/*
 * Finalize-stage script context that adds one member to the shared Analysis Server members: a
 * Status object reporting, from flags in the batch arguments, whether the earlier initialize and
 * run stages succeeded.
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
    public class VbsContextAsDeinit : VbsASContextBase, IVbsContextASDeinit
    {
        /// <summary>
        /// Created on the first read of Status and then reused for the rest of this context's life.
        /// </summary>
        private VbsStatus _vbsStatus;

        public VbsContextAsDeinit(BatchRef batchData, JobRef jobData, IProcessingEnvironment workEnv, NodeWorkerAdaptor host) :
            base(batchData, jobData, workEnv, host)
        { }

        public IVbsStatus Status
        {
            get
            {
                if (_vbsStatus == null)
                {
                    // Wraps the batch argument collection by reference, so flags added to the
                    // batch after this point are still seen.
                    _vbsStatus = new VbsStatus(VbsBatch.Arguments);
                }

                return _vbsStatus;
            }
        }
    }
}
