using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer
{
    /// <summary>
    /// Vbs TaskInfo
    /// </summary>
    /// <remarks>
    /// Interface defining the and providing access to the Vbs TaskInfo API
    /// </remarks>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("TaskInfo<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsTaskInfo
    {
        #region Properties

        /// <summary>
        /// The name of the task
        /// </summary>
        [Description("The name of the task")]
        [return: Description("The name of the task")]
        String Name { get; }

        /// <summary>
        /// The id of the task
        /// </summary>
        [Description("The id of the task")]
        [return: Description("The id of the task")]
        String Id { get; }
        #endregion
    }
}
