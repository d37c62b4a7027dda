/*
 * Reads two boolean success flags from a batch argument collection on each property access. When a
 * flag is absent, it throws an exception instead of returning a default.
 */
using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class VbsStatus : IVbsStatus
    {
        private readonly IVbsArgumentCollection _vbsBatchArguments;
    
        public VbsStatus(IVbsArgumentCollection vbsBatchArguments)
        {
            _vbsBatchArguments = vbsBatchArguments;
        }

        /// <summary>
        /// Exists is checked first so that a missing key raises an exception naming the argument; a
        /// present value that is not a boxed bool makes the cast throw InvalidCastException.
        /// </summary>
        public bool On_Initialize_Success =>
            _vbsBatchArguments.Exists("On_Initialize_Success")
                ? (bool)_vbsBatchArguments["On_Initialize_Success"].Value
                : throw new Exception(string.Format("{0} is not present in the collection.", "On_Initialize_Success"));

        public bool On_Run_AnalysisProcedure_Success =>
            _vbsBatchArguments.Exists("On_Run_AnalysisProcedure_Success")
                ? (bool)_vbsBatchArguments["On_Run_AnalysisProcedure_Success"].Value
                : throw new Exception(string.Format("{0} is not present in the collection.", "On_Run_AnalysisProcedure_Success"));
    }
}
