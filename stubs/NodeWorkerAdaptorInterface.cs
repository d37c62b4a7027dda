// Stand-in for the processing node's adaptor interface
// (NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface), which is not available here.
// Only the members the adaptor calls are present.
using System;
using System.Collections.Generic;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface
{
    /// <summary>
    /// Where the node keeps a job's files.
    /// </summary>
    public interface IProcessingEnvironment
    {
        string JobPath { get; }

        string TempPath { get; }
    }

    /// <summary>
    /// The processing node that hosts the adaptor: logging and the node's services.
    /// </summary>
    public interface INodeWorkerAdaptorHost
    {
        bool RegisterSubProcess(Int32 subProcessId);

        void UnRegisterSubProcess(Int32 subProcessHandle);

        void LogAdaptorInfo(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, string message);

        void LogAdaptorError(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, string message);

        void LogAdaptorWarning(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, string message);

        void LogAdaptorResult(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, string message);

        string UploadResultFile(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, string path, string properties,
            string dataplugin, bool disableDefaultProperties, Dictionary<String, String> internalProperties, string workspace);

        void CreateOrUpdateTag(string path, int type, string keywords, string properties, bool collectAggregates, string workspace);

        string GetTagValues(string path, string workspace);

        void UpdateTagTimestampedValue(string path, string timestampedValue, string workspace);
    }
}
