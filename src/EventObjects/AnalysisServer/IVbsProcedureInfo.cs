using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer
{
    /// <summary>
    /// Vbs ProcedureInfo
    /// </summary>
    /// <remarks>
    /// Interface defining the and providing access to the Vbs ProcedureInfo API
    /// </remarks>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("ProcedureInfo<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsProcedureInfo
    {
        #region Properties

        /// <summary>
        /// The name of the procedure
        /// </summary>
        [Description("The name of the procedure")]
        [return: Description("The name of the procedure")]
        String Name { get; }

        /// <summary>
        /// The id of the procedure
        /// </summary>
        [Description("The name of the procedure")]
        [return: Description("The name of the procedure")]
        String Id { get; }
        #endregion
    }
}
