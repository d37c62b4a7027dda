/*
 * Reads the On_Initialize_Success and On_Run_AnalysisProcedure_Success flags out of the batch
 * argument collection on each property read and keeps no copies of their values.
 */
using System.Runtime.InteropServices;
using System;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer
{
    /// <summary>
    /// Deinitialize context status class
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsStatus : IVbsStatus
    {
        private readonly IVbsArgumentCollection _vbsBatchArguments;

        public VbsStatus(IVbsArgumentCollection vbsBatchArguments)
        {
            _vbsBatchArguments = vbsBatchArguments;
        }

        public bool On_Initialize_Success
        {
            get
            {
                // A missing flag throws rather than defaulting to false, and the cast also fails
                // if the stored Value is not a boxed bool.
                if (_vbsBatchArguments.Exists("On_Initialize_Success"))
                {
                    return (bool)_vbsBatchArguments["On_Initialize_Success"].Value;
                }
                else
                {
                    throw new Exception(string.Format("{0} is not present in the collection.", "On_Initialize_Success"));
                }
            }
        }

        public bool On_Run_AnalysisProcedure_Success
        {
            get
            {
                // Same lookup as above: a present bool entry gives its value, and an absent one
                // throws an exception naming the key.
                if (_vbsBatchArguments.Exists("On_Run_AnalysisProcedure_Success"))
                {
                    return (bool)_vbsBatchArguments["On_Run_AnalysisProcedure_Success"].Value;
                }
                else
                {
                    throw new Exception(string.Format("{0} is not present in the collection.", "On_Run_AnalysisProcedure_Success"));
                }
            }
        }
    }
}
