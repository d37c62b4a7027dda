/*
 * Script context for the deinitialization event that adds a Status object, which exposes success
 * flags read from the batch arguments.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class VbsContextAsDeinit : VbsASContextBase, IVbsContextASDeinit
    {
        private VbsStatus _vbsStatus;

        public VbsContextAsDeinit(BatchRef batchData, JobRef jobData, IProcessingEnvironment workEnv, NodeWorkerAdaptor host)
            : base(batchData, jobData, workEnv, host)
        {
        }

        /// <summary>
        /// Status is created on the first read and reused afterwards, so every later read returns
        /// the same VbsStatus over the same argument collection.
        /// </summary>
        public IVbsStatus Status => _vbsStatus ?? (_vbsStatus = new VbsStatus(VbsBatch.Arguments));
    }
}
