using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.Eventing;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem
{
    /// <summary>
    /// The adaptor between the processing node and the script host application: it runs a job's
    /// script and reports to the node's host and the event provider.
    /// </summary>
    public class NodeWorkerAdaptor
    {
        private readonly NI_TDMServer_NodeWorkerAdaptorDIAdem_EventProvider _eventProvider = new NI_TDMServer_NodeWorkerAdaptorDIAdem_EventProvider();
        private INodeWorkerAdaptorHost _host;
        private object _diademToCmd;

        // The ids of the current batch or job step, used by the logging and service calls.
        private Guid _correlationGuid;
        private Guid _envGuid;
        private Guid _subCorrelationGuid;
        private BatchRef _batch;
        private JobRef _job;

        /// <summary>
        /// Registers the host that receives the log lines and serves results and tags.
        /// </summary>
        /// <param name="host">The host.</param>
        public void RegisterHost(INodeWorkerAdaptorHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Sets the script host application object that runs the scripts.
        /// </summary>
        /// <param name="diademToCmd">The script host application.</param>
        public void SetDIAdemCMD(object diademToCmd)
        {
            _diademToCmd = diademToCmd;
        }

        /// <summary>
        /// Disposes the event provider and lets the script host application go.
        /// </summary>
        public void FreeResources()
        {
            _eventProvider.Dispose();
            _diademToCmd = null;
        }

        /// <summary>
        /// Initializes the batch.
        /// </summary>
        public void InitBatch(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, BatchRef batch, Int32 timeout)
        {
            KeepStep(correlationGuid, envGuid, subCorrelationGuid, batch, null);
            _eventProvider.EventWriteAdaptorInit(correlationGuid, envGuid, ToGuid(batch?.Id));
            _eventProvider.EventWriteAdaptorInitDone(correlationGuid, envGuid, ToGuid(batch?.Id));
        }

        /// <summary>
        /// Deinitializes the batch.
        /// </summary>
        public void DeinitBatch(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, BatchRef batch, Int32 timeout)
        {
            KeepStep(correlationGuid, envGuid, subCorrelationGuid, batch, null);
            _eventProvider.EventWriteAdaptorDeinit(correlationGuid, envGuid, ToGuid(batch?.Id));
            _eventProvider.EventWriteAdaptorDeinitDone(correlationGuid, envGuid, ToGuid(batch?.Id));
        }

        /// <summary>
        /// Runs the job's script: On_Initialize, On_Run_AnalysisProcedure when that succeeded, and
        /// On_Finalize, each with a new context.
        /// </summary>
        /// <exception cref="Exception">Carries the error when one of the functions failed.</exception>
        public void RunJob(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, BatchRef batch, JobRef job,
                           IProcessingEnvironment workEnv, Int32 timeout)
        {
            KeepStep(correlationGuid, envGuid, subCorrelationGuid, batch, job);
            Stopwatch duration = Stopwatch.StartNew();
            Guid batchId = ToGuid(batch?.Id);
            Guid jobId = ToGuid(job.Id);
            _eventProvider.EventWriteJobStarted(correlationGuid, envGuid, batchId, jobId, GetEventName(batch, job));

            string scriptFile = GetTargetFile(job, workEnv);
            string error = RunScriptFunction(scriptFile, "On_Initialize",
                new EventObjects.AnalysisServer.VbsContextAsInit(batch, job, workEnv, this), timeout);
            bool initializeSucceeded = error == null;
            bool runSucceeded = false;
            if (initializeSucceeded)
            {
                error = RunScriptFunction(scriptFile, "On_Run_AnalysisProcedure",
                    new EventObjects.AnalysisServer.VbsContextAs(batch, job, workEnv, this), timeout);
                runSucceeded = error == null;
            }

            // On_Finalize reads both outcomes through its Status.
            VbsArgumentCollection batchArguments = new VbsArgumentCollection(batch.Arguments);
            batchArguments.GetOrCreate("On_Initialize_Success", (int)DataType.Boolean, initializeSucceeded).Value = initializeSucceeded;
            batchArguments.GetOrCreate("On_Run_AnalysisProcedure_Success", (int)DataType.Boolean, runSucceeded).Value = runSucceeded;
            string finalizeError = RunScriptFunction(scriptFile, "On_Finalize",
                new EventObjects.AnalysisServer.VbsContextAsDeinit(batch, job, workEnv, this), timeout);
            error = error ?? finalizeError;

            if (error == null)
            {
                _eventProvider.EventWriteJobSuceeded(correlationGuid, envGuid, batchId, jobId, (float)duration.Elapsed.TotalMilliseconds);
                _host.LogAdaptorInfo(correlationGuid, envGuid, subCorrelationGuid,
                    $"Job \"{GetEventName(batch, job)}\" succeeded in {duration.ElapsedMilliseconds} ms.");
                return;
            }

            _host.LogAdaptorError(correlationGuid, envGuid, subCorrelationGuid, error);
            _eventProvider.EventWriteJobError(correlationGuid, envGuid, batchId, jobId, error);
            throw new Exception(error);
        }

        /// <summary>
        /// Creates the context object of the analysis procedure.
        /// </summary>
        public VbsContextInternal CreateVbsContextObject(BatchRef batch, JobRef job, IProcessingEnvironment workEnv)
        {
            return new EventObjects.AnalysisServer.VbsContextAs(batch, job, workEnv, this);
        }

        /// <summary>
        /// Gets the name of an event: the job's name, after the batch id when a batch is given.
        /// </summary>
        public static string GetEventName(BatchRef batch, JobRef job)
        {
            return batch == null ? job.Name : batch.Id.Value + "/" + job.Name;
        }

        /// <summary>
        /// Gets the job's main file in the job path, or null when the job has none.
        /// </summary>
        public string GetTargetFile(JobRef job, IProcessingEnvironment workEnv)
        {
            if (job.MainFile == null)
            {
                return null;
            }

            return Path.Combine(workEnv.JobPath, job.MainFile.FileName);
        }

        public void LogVbsEventInfo(string message)
        {
            _host.LogAdaptorInfo(_correlationGuid, _envGuid, _subCorrelationGuid, message);
            _eventProvider.EventWriteJobCustomInfo(_correlationGuid, _envGuid, ToGuid(_batch?.Id), ToGuid(_job?.Id), message);
        }

        public void LogVbsEventWarning(string message)
        {
            _host.LogAdaptorWarning(_correlationGuid, _envGuid, _subCorrelationGuid, message);
            _eventProvider.EventWriteJobCustomWarning(_correlationGuid, _envGuid, ToGuid(_batch?.Id), ToGuid(_job?.Id), message);
        }

        public void LogVbsEventError(string message)
        {
            _host.LogAdaptorError(_correlationGuid, _envGuid, _subCorrelationGuid, message);
            _eventProvider.EventWriteJobCustomError(_correlationGuid, _envGuid, ToGuid(_batch?.Id), ToGuid(_job?.Id), message);
        }

        public void LogVbsEventResult(string message)
        {
            _host.LogAdaptorResult(_correlationGuid, _envGuid, _subCorrelationGuid, message);
            _eventProvider.EventWriteJobCustomInfo(_correlationGuid, _envGuid, ToGuid(_batch?.Id), ToGuid(_job?.Id), message);
        }

        public string UploadResultFile(string path, string properties, string dataplugin, bool disableDefaultProperties,
                                       Dictionary<string, string> internalProperties, string workspace)
        {
            return _host.UploadResultFile(_correlationGuid, _envGuid, _subCorrelationGuid, path, properties, dataplugin,
                disableDefaultProperties, internalProperties, workspace);
        }

        public void CreateOrUpdateTag(string path, int type, string keywords, string properties, bool collectAggregates, string workspace)
        {
            _host.CreateOrUpdateTag(path, type, keywords, properties, collectAggregates, workspace);
        }

        public string GetTagValues(string path, string workspace)
        {
            return _host.GetTagValues(path, workspace);
        }

        public void UpdateTagTimestampedValue(string path, string timestampedValue, string workspace)
        {
            _host.UpdateTagTimestampedValue(path, timestampedValue, workspace);
        }

        private void KeepStep(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, BatchRef batch, JobRef job)
        {
            _correlationGuid = correlationGuid;
            _envGuid = envGuid;
            _subCorrelationGuid = subCorrelationGuid;
            _batch = batch;
            _job = job;
        }

        /// <summary>
        /// Calls a function of the script in the script host application, late-bound.
        /// </summary>
        /// <returns>null when the call returned within the timeout and the context has no errors,
        /// otherwise the error.</returns>
        private string RunScriptFunction(string scriptFile, string functionName, VbsContextInternal context, Int32 timeout)
        {
            Exception exception = null;
            Thread script = new Thread(() =>
            {
                try
                {
                    _diademToCmd.GetType().InvokeMember("ScriptStart", BindingFlags.InvokeMethod, null, _diademToCmd,
                        new object[] { scriptFile, functionName, context });
                }
                catch (TargetInvocationException e)
                {
                    exception = e.InnerException;
                }
                catch (Exception e)
                {
                    exception = e;
                }
            });
            // The thread of a script that does not return must not keep the process alive.
            script.IsBackground = true;
            script.Start();
            if (!script.Join(timeout))
            {
                return $"{functionName} did not finish within {timeout} ms.";
            }

            if (!context.HasErrors() && exception == null)
            {
                return null;
            }

            string description = context.HasErrors() ? context.GetErrorDescription() : null;
            return string.IsNullOrEmpty(description) ? exception?.Message ?? description : description;
        }

        /// <summary>
        /// An id's Value as a Guid; Guid.Empty when it is not one.
        /// </summary>
        private static Guid ToGuid(RefId id)
        {
            Guid guid;
            return Guid.TryParse(id?.Value, out guid) ? guid : Guid.Empty;
        }
    }
}
