using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer
{
    /// <summary>
    /// Vbs SubtaskInfo
    /// </summary>
    /// <remarks>
    /// Interface defining the and providing access to the Vbs SubtaskInfo API
    /// </remarks>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("SubTaskInfo<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsSubtaskInfo
    {
        #region Properties

        /// <summary>
        /// The id of the sub task
        /// </summary>
        [Description("The id of the sub task")]
        [return: Description("The id of the sub task")]
        String Id { get; }
        #endregion
    }
}
