using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Tags
    /// </summary>
    /// <remarks>
    /// Interface defining the and providing access to the Vbs Tag API
    /// </remarks>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("Tags<SystemLink>")]
    [ComVisible(true)]
    public interface IVbsTags
    {
        #region Methods
        /// <summary>
        /// Create Or Update a Tag by path
        /// </summary>
        [Description("Create Or Update a Tag by path")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1025:ReplaceRepetitiveArgumentsWithParamsArray", Justification = "This needs to be supported by nodejs")]
        void CreateOrUpdateTag(
            [Description("@TagPathArgumentName")]  string path, 
            [Description("@TagTypeArgumentName")]  int type, 
            [Description("@TagKeywordsArgumentName")]  string keywords,
            [Description("@TagPropertiesArgumentName")]  string properties,
            [Description("@TagCollectAggregatesArgumentName")]  bool collectAggregates);

        /// <summary>
        /// Create Or Update a Tag by path to workspace
        /// </summary>
        [Description("Create Or Update a Tag by path to workspace")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1025:ReplaceRepetitiveArgumentsWithParamsArray", Justification = "This needs to be supported by nodejs")]
        void CreateOrUpdateTagToWorkspace(
            [Description("@TagPathArgumentName")] string path,
            [Description("@TagTypeArgumentName")] int type,
            [Description("@TagKeywordsArgumentName")] string keywords,
            [Description("@TagPropertiesArgumentName")] string properties,
            [Description("@TagCollectAggregatesArgumentName")] bool collectAggregates,
            [Description("@WorkspaceArgumentName")] string workspace);

        /// <summary>
        /// Get tag values by path
        /// </summary>
        [Description("Get tag values by path")]
        [return: Description("tag in json")]
        String GetTagValues(
            [Description("@TagPathArgumentValue")]  string path);

        /// <summary>
        /// Get tag values by path from workspace
        /// </summary>
        [Description("Get tag values by path from workspace")]
        [return: Description("tag in json")]
        String GetTagValuesFromWorkspace(
            [Description("@TagPathArgumentValue")] string path,
            [Description("@WorkspaceArgumentName")] string workspace);

        /// <summary>
        /// Updates the tag timestamped value by path.
        /// </summary>
        [Description("Updates the tag timestamped value by path.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1025:ReplaceRepetitiveArgumentsWithParamsArray", Justification = "This needs to be supported by nodejs")]
        void UpdateTagTimestampedValue(
            [Description("@TagPathArgumentValue")]  string path, 
            [Description("@TimestampedValueArgumentName")]  string timestampedValue);

        /// <summary>
        /// Updates the tag timestamped value in the specified workspace by path.
        /// </summary>
        [Description("Updates the tag timestamped value in the specified workspace by path.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1025:ReplaceRepetitiveArgumentsWithParamsArray", Justification = "This needs to be supported by nodejs")]
        void UpdateTagTimestampedValueInWorkspace(
            [Description("@TagPathArgumentValue")] string path,
            [Description("@TimestampedValueArgumentName")] string timestampedValue,
            [Description("@WorkspaceArgumentName")] string workspace);

        #endregion
    }
}
