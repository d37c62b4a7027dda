using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Status
    /// </summary>
    /// <remarks>
    /// Interface defining the and providing access to the Vbs Status API
    /// </remarks>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("Status<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsStatus
    {
        #region Properties

        /// <summary>
        /// Gets a value reporting whether the initialize of the DIAdemPlugin succeeded.
        /// </summary>
        [Description("Gets a value reporting whether the initialize of the DIAdemPlugin succeeded.")]
        [return: Description("A flag indicating whether the operation succeeded.")]
        Boolean On_Initialize_Success
        {
            // Scripts bind to this property by name at run time through IDispatch, so renaming it
            // breaks existing scripts without any compile error. It has no setter, so a script can
            // read the initialize result but cannot change it.
            get;
        }

        /// <summary>
        /// Gets a value reporting whether the execution of the analysis procedure succeeded.
        /// </summary>
        [Description("Gets a value reporting whether the execution of the analysis procedure succeeded.")]
        [return: Description("A flag indicating whether the operation succeeded.")]
        Boolean On_Run_AnalysisProcedure_Success
        {
            // Scripts also look this property up by name, so keep its name stable. It is
            // read-only, so the run result can only be set by the implementing class.
            get;
        }
        #endregion
    }
}
