using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer
{
    /// <summary>
    /// Vbs UserInfo
    /// </summary>
    /// <remarks>
    /// Interface defining the and providing access to the Vbs UserInfo API
    /// </remarks>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("UserInfo<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsUserInfo
    {
        #region Properties

        /// <summary>
        /// The SID of the user
        /// </summary>
        [Description("The SID of the user")]
        [return: Description("The SID of the user")]
        String SID { get; }

        /// <summary>
        /// The name of the user
        /// </summary>
        [Description("The name of the user")]
        [return: Description("The name of the user")]
        String Name { get; }
        #endregion
    }
}
