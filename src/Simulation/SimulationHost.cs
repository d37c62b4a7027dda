using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;
using NationalInstruments.TDM.Processing.Utils;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.Simulation
{
    /// <summary>
    /// SimulationHost
    /// </summary>
    public class SimulationHost : INodeWorkerAdaptorHost
    {
        /// <summary>
        /// Prefixes are padded to the same width so log lines align in the output.
        /// </summary>
        private const string infoprefix = "INFO  :";
        private const string warnprefix = "WARN  :";
        private const string errorprefix = "ERROR :";
        private const string resultprefix = "RESULT:";
        /// <summary>
        /// May be null; logging then falls back to trace output.
        /// </summary>
        private object _diademToCmd;

        /// <summary>
        /// Constructor of the simulation host object.
        /// DIAdem Type is required, because Diadem will also provided as argument at the 
        /// adaptor functions.
        /// </summary>
        /// <param name="diademToCmd">The DIAdem to CMD.</param>
        public SimulationHost(object diademToCmd)
        {
            _diademToCmd = diademToCmd;
        }

        /// <summary>
        /// Gets the DIAdem type.
        /// </summary>
        /// <returns>The type of DIAdem application.</returns>
        protected object GetDIAdemToCMD()
        {
            return _diademToCmd;
        }

        /// <summary>
        /// Registers sub task runner
        /// </summary>
        /// <param name="subProcessId">The process id</param>
        /// <returns>true only if successful</returns>
        public bool RegisterSubProcess(Int32 subProcessId)
        {
            // Always reports success; no sub-process is tracked in simulation.
            return true;
        }

        /// <summary>
        /// Unregisters the sub task runner
        /// </summary>
        /// <param name="subProcessHandle">The subprocess handle</param>
        public void UnRegisterSubProcess(Int32 subProcessHandle)
        {
        }

        /// <summary>
        /// Logs the adaptor information.
        /// </summary>
        /// <param name="correlationGuid">The correlation unique identifier.</param>
        /// <param name="envGuid">The env unique identifier.</param>
        /// <param name="subCorrelationGuid">The sub correlation unique identifier.</param>
        /// <param name="message">The message.</param>
        public void LogAdaptorInfo(
            System.Guid correlationGuid,
            System.Guid envGuid,
            System.Guid subCorrelationGuid,
            string message)
        {
            SendToDIAdemorDbgView(infoprefix + message);
        }

        /// <summary>
        /// Logs the adaptor error.
        /// </summary>
        /// <param name="correlationGuid">The correlation unique identifier.</param>
        /// <param name="envGuid">The env unique identifier.</param>
        /// <param name="subCorrelationGuid">The sub correlation unique identifier.</param>
        /// <param name="message">The message.</param>
        public void LogAdaptorError(
            System.Guid correlationGuid,
            System.Guid envGuid,
            System.Guid subCorrelationGuid,
            string message)
        {
            SendToDIAdemorDbgView(errorprefix + message);
        }

        /// <summary>
        /// Logs the adaptor warning.
        /// </summary>
        /// <param name="correlationGuid">The correlation unique identifier.</param>
        /// <param name="envGuid">The env unique identifier.</param>
        /// <param name="subCorrelationGuid">The sub correlation unique identifier.</param>
        /// <param name="message">The message.</param>
        public void LogAdaptorWarning(
            System.Guid correlationGuid,
            System.Guid envGuid,
            System.Guid subCorrelationGuid,
            string message)
        {
            SendToDIAdemorDbgView(warnprefix + message);
        }

        /// <summary>
        /// Logs the adaptor result.
        /// </summary>
        /// <param name="correlationGuid">The correlation unique identifier.</param>
        /// <param name="envGuid">The env unique identifier.</param>
        /// <param name="subCorrelationGuid">The sub correlation unique identifier.</param>
        /// <param name="message">The message.</param>
        public void LogAdaptorResult(
            System.Guid correlationGuid,
            System.Guid envGuid,
            System.Guid subCorrelationGuid,
            string message)
        {
            SendToDIAdemorDbgView(resultprefix + message);
        }

        /// <summary>
        /// Uploads a result file.
        /// </summary>
        /// <param name="correlationGuid">The correlation unique identifier.</param>
        /// <param name="envGuid">The env unique identifier.</param>
        /// <param name="subCorrelationGuid">The sub correlation unique identifier.</param>
        /// <param name="path">The file path.</param>
        /// <param name="properties">The properties to label the uploaded file with, in serialised JSON format.</param>
        /// <param name="dataplugin">The data access plugin to use when working with the file, or blank to use .tdms.</param>
        /// <param name="workspace">The destination workspace, or blank to use the current job's workspace.</param>
        /// <param name="disableDefaultProperties">If true, the user defined properties are not checked against the default properties.</param>
        /// <param name="internalProperties">The internal properties.</param>
        /// <returns>
        /// id of uploaded file
        /// </returns>
        public string UploadResultFile(
            System.Guid correlationGuid,
            System.Guid envGuid,
            System.Guid subCorrelationGuid,
            string path,
            string properties,
            string dataplugin,
            bool disableDefaultProperties,
            Dictionary<String, String> internalProperties,
            string workspace)
        {
            // A missing file fails here just as it would on the server, so scripts see the same
            // error locally.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException($"The file \"{path}\" could not be found.");
            }

            // Deserialize the user defined properties
            if (!string.IsNullOrEmpty(properties))
            {
                // Malformed JSON, or non-string values, make deserialization throw before anything
                // is logged.
                Dictionary<string, string> userDefinedProperties = 
                    TdmJsonConverter.DeserializeObject<Dictionary<string, string>>(properties);

                // check for default properties
                if (!disableDefaultProperties)
                {
                    // Reserved keys are matched case-sensitively; any one present aborts the
                    // upload unless checking is disabled.
                    List<String> keysToCheck = new List<String> {
                        "niasTaskExecutionProcedureName",
                        "niasTaskExecutionProcedureId",
                        "niasTaskExecutionSubtaskId",
                        "niasTaskExecutionTaskName",
                        "niasTaskExecutionTaskId",
                        "niasTaskExecutionUserSID",
                        "niasTaskExecutionId" };

                    foreach (string userDefinedKey in userDefinedProperties.Keys)
                    {
                        if (keysToCheck.Contains(userDefinedKey))
                        {
                            // Reuses DuplicateKeyException to signal the reserved-key conflict to
                            // the script.
                            throw new DuplicateKeyException(userDefinedKey, $"Cannot use property \"{userDefinedKey}\" as it is reserved as a default property.");
                        }
                    }
                }
            }

            // Only the values passed in are logged; internal properties are never included in the
            // message.
            string message = $"UploadResultFile(path = \"{path}\", properties = \"{properties}\", "
                + $"dataplugin = \"{dataplugin}\", disableDefaultProperties = {disableDefaultProperties}, "
                + $"workspace = \"{workspace}\") not possible in simulation. Fake value returned in simulation.";
            SendToDIAdemorDbgView(message);

            // the id is unique for each uploaded file, the return value should be saved for further user, tags, aggregates...
            return "5e8c4e15ad41bf2c0897668d";
        }

        /// <summary>
        /// Creates or updates a tag
        /// </summary>
        /// <param name="path">The tag path</param>
        /// <param name="type">The tag type</param>
        /// <param name="keywords">The keywords to label the tag with, in serialised JSON format</param>
        /// <param name="properties">The properties to label the tag with, in serialised JSON format</param>
        /// <param name="collectAggregates">Indicates if aggregates should be recorded</param>
        /// <param name="workspace">The destination workspace, or blank to use the current job's workspace.</param>
        public void CreateOrUpdateTag(
            string path,
            int type,
            string keywords,
            string properties,
            bool collectAggregates,
            string workspace)
        {
            // Deserialize properties
            if (!string.IsNullOrEmpty(properties))
            {
               // The parse result is discarded; it runs only so malformed JSON fails here as it
               // would on the server.
               TdmJsonConverter.DeserializeObject<Dictionary<string, string>>(properties);
            }

            // Deserialize keywords
            if (!string.IsNullOrEmpty(keywords))
            {
                 // Keywords must be a JSON array of strings; anything else throws.
                 TdmJsonConverter.DeserializeObject<List<string>>(keywords);
            }

            string message = $"CreateOrUpdateTag(path = \"{path}\", type = {type}, keywords = \"{keywords}\", "
                + $"properties = \"{properties}\", collectAggregates = {collectAggregates}, workspace = \"{workspace}\") "
                + "not possible in simulation.";
            SendToDIAdemorDbgView(message);
        }

        /// <summary>
        /// Gets a tag
        /// </summary>
        /// <param name="path">The tag path</param>
        /// <param name="workspace">The source workspace, or blank to use the current job's workspace.</param>
        /// <returns>The serialised string representation of the value, quality, timestamp and aggregates</returns>
        public string GetTagValues(string path, string workspace)
        {
            string message = $"GetTagValues(path = \"{path}\") " +
                "not possible in simulation. Fake value returned in simulation.";
            SendToDIAdemorDbgView(message);

            // The path and workspace are inserted without JSON escaping, so quotes or backslashes
            // in them give invalid JSON. A null workspace yields an empty string value.
            return "{\"path\":\"" + path + "\",\"current\":{\"timestamp\":\"2018-11-27T11:58:55Z\"," +
                "\"value\":{\"type\":1,\"value\":\"47\"}},\"aggregates\":null,\"workspace\":\"" + workspace + "\"}"; // fake return value
        }

        /// <summary>
        /// Updates a tag with a timestamped value.
        /// </summary>
        /// <param name="path">The tag path</param>
        /// <param name="timestampedValue">The timestamped value</param>
        /// <param name="workspace">The destination workspace, or blank to use the current job's workspace.</param>
        public void UpdateTagTimestampedValue(string path, string timestampedValue, string workspace)
        {
            string message = $"UpdateTagTimestampedValue(path = \"{path}\", value = \"{timestampedValue}\", "
                + $"workspace = \"{workspace}\") not possible in simulation.";
            SendToDIAdemorDbgView(message);
        }

        /// <summary>
        /// Sends to diadem.
        /// </summary>
        /// <param name="message">The message to be send.</param>
        private void SendToDIAdemorDbgView(string message)
        {
            object diAdemToCmd = GetDIAdemToCMD();
            if (diAdemToCmd != null)
            {
                Type comType = diAdemToCmd.GetType();
                object[] args = { message };
                // Late-bound COM call, because the DIAdem object is typed only as object; a
                // missing LogfileWrite member throws here.
                comType.InvokeMember(
                    "LogfileWrite",
                    BindingFlags.InvokeMethod,
                    null,
                    diAdemToCmd,
                    args,
                    null);
            }
            else
            {
                // Without DIAdem, messages go to trace listeners, such as a debugger or a
                // debug-output viewer.
                System.Diagnostics.Trace.WriteLine(message);
            }
        }
    }
}
