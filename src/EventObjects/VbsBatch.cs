/*
 * Exposes a batch to scripts as its id plus an argument collection built once from the batch's own
 * arguments.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Class wrapping batch item for VBS automation code
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsBatch : IVbsBatch
    {
        private readonly BatchRef _batch;

        private readonly VbsArgumentCollection _argumentCollection;

        public VbsBatch(BatchRef batchData)
        {
            _batch = batchData;
            // Built once here, so every read of Arguments returns this same wrapper over
            // batchData.Arguments.
            _argumentCollection = new VbsArgumentCollection(batchData.Arguments);
        }

        /// <summary>
        /// Unwraps the id's Value on each read.
        /// </summary>
        public string Id => _batch.Id.Value;

        public IVbsArgumentCollection Arguments => _argumentCollection;

    }
}
