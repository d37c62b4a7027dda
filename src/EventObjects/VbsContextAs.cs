/*
 * Script context for the main analysis-server event that adds no members of its own; it pairs the
 * shared base behavior with the IVbsContextAS interface and passes every constructor argument
 * straight to the base.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class VbsContextAs : VbsASContextBase, IVbsContextAS
    {
        public VbsContextAs(BatchRef batchData, JobRef jobData, IProcessingEnvironment workEnv, NodeWorkerAdaptor host) 
            : base(batchData, jobData, workEnv, host)
        {
        }
    }
}
