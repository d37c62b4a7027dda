using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// VbsTagService which provides tag services to a vbs script
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsTags : IVbsTags
    {
        /// <summary>
        /// Every tag call is forwarded to this adaptor; the methods without a workspace pass null,
        /// meaning the job's current workspace.
        /// </summary>
        private readonly NodeWorkerAdaptor _host;

        /// <summary>
        /// Constructor of the VbsTags object
        /// </summary>
        /// <param name="host">The host</param>
        public VbsTags(NodeWorkerAdaptor host)
        {
            _host = host;
        }

        /// <summary>
        /// Creates or updates a tag
        /// </summary>
        /// <param name="path">The tag path</param>
        /// <param name="type">The tag type</param>
        /// <param name="keywords">The keywords to label the tag with, in serialised JSON format</param>
        /// <param name="properties">The properties to label the tag with, in serialised JSON format</param>
        /// <param name="collectAggregates">Indicates if aggregates should be recorded</param>
        public void CreateOrUpdateTag(string path, int type, string keywords, string properties, bool collectAggregates)
        {
            // Null workspace selects the current job's workspace.
            _host.CreateOrUpdateTag(path, type, keywords, properties, collectAggregates, null);
        }

        /// <summary>
        /// Creates or updates a tag in the specified workspace
        /// </summary>
        /// <param name="path">The tag path</param>
        /// <param name="type">The tag type</param>
        /// <param name="keywords">The keywords to label the tag with, in serialised JSON format.</param>
        /// <param name="properties">The properties to label the tag with, in serialised JSON format</param>
        /// <param name="collectAggregates">Indicates if aggregates should be recorded</param>
        /// <param name="workspace">The destination workspace.</param>
        public void CreateOrUpdateTagToWorkspace(string path, int type, string keywords, string properties, bool collectAggregates, string workspace)
        {
            _host.CreateOrUpdateTag(path, type, keywords, properties, collectAggregates, workspace);
        }

        /// <summary>
        /// Gets the tag values
        /// </summary>
        /// <param name="path">The tag path</param>
        /// <returns>The serialised string representation of the value, quality, timestamp and aggregates</returns>
        public string GetTagValues(string path)
        {
            // Null workspace reads from the current job's workspace.
            return _host.GetTagValues(path, null);
        }

        /// <summary>
        /// Gets the tag values from a specified workspace.
        /// </summary>
        /// <param name="path">The tag path</param>
        /// <param name="workspace">The source workspace.</param>
        /// <returns>The serialised string representation of the value, quality, timestamp and aggregates</returns>
        public string GetTagValuesFromWorkspace(string path, string workspace)
        {
            return _host.GetTagValues(path, workspace);
        }

        /// <summary>
        /// Updates a tag with a timestamped value.
        /// </summary>
        /// <param name="path">The path of the tag to be updated.</param>
        /// <param name="timestampedValue">The timestamped value.</param>
        public void UpdateTagTimestampedValue(string path, string timestampedValue)
        {
            // Null workspace updates in the current job's workspace.
            _host.UpdateTagTimestampedValue(path, timestampedValue, null);
        }

        /// <summary>
        /// Updates a tag with a timestamped value in a specified workspace.
        /// </summary>
        /// <param name="path">The path of the tag to be updated.</param>
        /// <param name="timestampedValue">The timestamped value.</param>
        /// <param name="workspace">The destination workspace.</param>
        public void UpdateTagTimestampedValueInWorkspace(string path, string timestampedValue, string workspace)
        {
            _host.UpdateTagTimestampedValue(path, timestampedValue, workspace);
        }
    }
}
