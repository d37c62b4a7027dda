/*
 * Script context for the initialization event that declares only a forwarding constructor, so its
 * behavior comes entirely from VbsASContextBase and the IVbsContextASInit interface.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class VbsContextAsInit : VbsASContextBase, IVbsContextASInit
    {

        public VbsContextAsInit(BatchRef batchData, JobRef jobData, IProcessingEnvironment workEnv, NodeWorkerAdaptor host) : base(batchData, jobData, workEnv, host)
        {
        }
    }
}
