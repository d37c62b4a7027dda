using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.MessageLibrary;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// File Service
    /// </summary>
    /// <remarks>
    /// Interface defining the and providing access to the Vbs FileService API
    /// </remarks>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("FileService<SystemLink>")]
    [ComVisible(true)]
    public interface IVbsFileService
    {
        #region Methods

        /// <summary>
        /// Uploads result file.
        /// </summary>
        [Description("Uploads result file.")]
        [return: Description("The DataFile service locator.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1025:ReplaceRepetitiveArgumentsWithParamsArray", Justification = "This needs to be supported by nodejs")]
        String UploadResultFile(
            [Description("@ResultFilepathArgumentName")] string path,
            [Description("@PropertiesArgumentName")]  string properties,
            [Description("@DataPluginArgumentName")] string dataplugin,
            [Description("@DisableDefaultPropertiesArgumentName")] bool disableDefaultProperties);

        /// <summary>
        /// Uploads result file to workspace.
        /// </summary>
        [Description("Uploads result file to workspace.")]
        [return: Description("The DataFile service locator.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1025:ReplaceRepetitiveArgumentsWithParamsArray", Justification = "This needs to be supported by nodejs")]
        String UploadResultFileToWorkspace(
            [Description("@ResultFilepathArgumentName")] string path,
            [Description("@PropertiesArgumentName")]  string properties,
            [Description("@DataPluginArgumentName")] string dataplugin,
            [Description("@DisableDefaultPropertiesArgumentName")] bool disableDefaultProperties,
            [Description("@WorkspaceArgumentName")] string workspace);

        #endregion
    }
}
