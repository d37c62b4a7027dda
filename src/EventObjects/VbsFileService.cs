using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Vbs version of a file service
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsFileService : IVbsFileService
    {
        private readonly VbsJob _vbsJob;
        private readonly NodeWorkerAdaptor _host;

        /// <summary>
        /// Initializes a new instance of the <see cref="VbsFileService"/> class.
        /// </summary>
        /// <param name="vbsJob">The Vbs job.</param>
        /// <param name="host">The host.</param>
        public VbsFileService(VbsJob vbsJob, NodeWorkerAdaptor host)
        {
            _vbsJob = vbsJob;
            _host = host;
        }

        /// <summary>
        /// Uploads a Result file to the default workspace.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="properties">The properties to label the uploaded file with, in serialised JSON format.</param>
        /// <param name="dataplugin">The data access plugin to use when working with the file, or blank to use .tdms.</param>
        /// <param name="disableDefaultProperties">If true, the default properties will be ignored.</param>
        /// <returns>
        /// Result id
        /// </returns>
        public string UploadResultFile(string path, string properties, string dataplugin, bool disableDefaultProperties)
        {
            // A null workspace means the job's current workspace; the job's internal properties
            // are always attached.
            return _host.UploadResultFile(path, properties, dataplugin, disableDefaultProperties, _vbsJob.JobInternalProperties, null);
        }

        /// <summary>
        /// Uploads a Result file to the specified workspace.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="properties">The properties to label the uploaded file with, in serialised JSON format.</param>
        /// <param name="dataplugin">The data access plugin to use when working with the file, or blank to use .tdms.</param>
        /// <param name="disableDefaultProperties">If true, the default properties will be ignored.</param>
        /// <param name="workspace">The destination workspace, or blank to use the current job's workspace.</param>
        /// <returns>
        /// Result id
        /// </returns>
        public string UploadResultFileToWorkspace(string path, string properties, string dataplugin, bool disableDefaultProperties, string workspace)
        {
            // The job's internal properties are attached just as for the default-workspace upload.
            return _host.UploadResultFile(path, properties, dataplugin, disableDefaultProperties, _vbsJob.JobInternalProperties, workspace);
        }
    }
}
