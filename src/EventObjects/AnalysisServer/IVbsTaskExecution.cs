using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer
{
    /// <summary>
    /// Vbs TaskExecution
    /// </summary>
    /// <remarks>
    /// Interface defining the and providing access to the Vbs TaskExecution API
    /// </remarks>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("TaskExecution<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsTaskExecution
    {
        #region Properties

        /// <summary>
        /// The id of the task execution
        /// </summary>
        [Description("The name of the id")]
        [return: Description("The name of the id")]
        String Id { get; }

        /// <summary>
        /// The VBS procedure info
        /// </summary>
        [Description("The VBS procedure info")]
        [return: Description("The VBS procedure info")]
        IVbsProcedureInfo Procedure { get; }

        /// <summary>
        /// The VBS TaskInfo 
        /// </summary>
        [Description("The VBS TaskInfo")]
        [return: Description("The VBS TaskInfo")]
        IVbsTaskInfo Task { get; }

        /// <summary>
        /// The VBS SubtaskInfo 
        /// </summary>
        [Description("The VBS SubtaskInfo")]
        [return: Description("The VBS SubtaskInfo")]
        IVbsSubtaskInfo SubTask { get; }

        /// <summary>
        /// The VBS User Info
        /// </summary>
        [Description("The VBS User Info")]
        [return: Description("The VBS User Info")]
        IVbsUserInfo User { get; }
        #endregion
    }
}
