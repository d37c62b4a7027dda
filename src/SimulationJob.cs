using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;
using System;
using System.Collections.Generic;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem
{
    /// <summary>
    /// SimulationJob which mock a complete Processing process
    /// </summary>
    public class SimulationJob : IProcessingEnvironment, IDisposable
    {
        // The NodeWorkerAdaptor object
        private NodeWorkerAdaptor nodeWorkerAdaptor;

        /// <summary>
        /// Gets or sets the timeout value for event waits, in milliseconds.
        /// </summary>
        public Int32 Timeout { get; set; }

        /// <summary>
        /// These three ids stay empty until InitForJob assigns fresh values; each job run gets its
        /// own correlation ids.
        /// </summary>
        public Guid CorrGuid = Guid.Empty;
        
        public Guid EnvGuid = Guid.Empty;

        public Guid SubCorrGuid = Guid.Empty;

        /// <summary>
        /// The host may have to register itself.
        /// </summary>
        public INodeWorkerAdaptorHost Host;

        /// <summary>
        /// The batch ref we received form the service
        /// </summary>
        public BatchRef Batch;

        /// <summary>
        /// The job ref we received from the service
        /// </summary>
        public JobRef Job;

        // Whether the resources have already been released
        private bool _disposed;

        // Internal protection for the job path
        private string _jobPath = "";

        /// <summary>
        /// Internal protection of the temporary path
        /// </summary>
        public string _tempPath = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="SimulationJob"/> class.
        /// </summary>
        /// <param name="host">INodeWorkerAdaptorHost object</param>
        public SimulationJob(INodeWorkerAdaptorHost host)
        {
            // The host must be registered before any adaptor call, since adaptor logging and
            // uploads are routed through it.
            Host = host;
            nodeWorkerAdaptor = new NodeWorkerAdaptor();
            nodeWorkerAdaptor.RegisterHost(Host);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimulationJob"/> class.
        /// </summary>
        /// <param name="host">INodeWorkerAdaptorHost object</param>
        /// <param name="name">The name.</param>
        /// <param name="jobPath">The job path.</param>
        /// <param name="batchRef">The batch configuration.</param>
        /// <param name="jobRef">The job configuration.</param>
        public SimulationJob(INodeWorkerAdaptorHost host, string name, string jobPath, BatchRef batchRef, JobRef jobRef)
            : this(host)
        {
            InitForJob(name, jobPath, batchRef, jobRef);
        }

        /// <summary>
        /// Initializes the job.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="jobPath">The job path.</param>
        /// <param name="batchRef">The batch configuration.</param>
        /// <param name="jobRef">The job configuration.</param>
        public void InitForJob(string name, string jobPath, BatchRef batchRef, JobRef jobRef)
        {
            // Job must be non-null; its name and arguments are set in place on the passed
            // reference.
            _jobPath = jobPath;
            Batch = batchRef;
            Job = jobRef;
            CorrGuid = Guid.NewGuid();
            EnvGuid = Guid.NewGuid();
            SubCorrGuid = Guid.NewGuid();

            Job.Name = name;
            // Ensures the argument list exists before scripts or the adaptor read it.
            Job.EnsureInitializedArguments();

            // 10000 ms => 10 s
            Timeout = 10000;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; 
        /// <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path frees the adaptor; the flag makes repeated Dispose
            // calls a no-op.
            if (disposing && !_disposed)
            {
                FreeResources();

                _disposed = true;
            }
        }

        /// <summary>
        /// Destructor-interface: Perform tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Free all resources
        /// </summary>
        private void FreeResources()
        {
            if (nodeWorkerAdaptor != null)
            {
                nodeWorkerAdaptor.FreeResources();
            }

            // Cleared so any later use fails fast instead of reusing a freed adaptor.
            nodeWorkerAdaptor = null;
        }

        /// <summary>
        /// Sets the diadem executable.
        /// </summary>
        /// <param name="diademToCmd">The diadem type</param>
        public void SetDiademCmd(object diademToCmd)
        {
            // Valid only before Dispose, because the adaptor reference is cleared there.
            nodeWorkerAdaptor.SetDIAdemCMD(diademToCmd);
        }

        /// <summary>
        /// Runs all steps of the special procession. The simulation is equal to the job control environment.
        /// </summary>
        /// <param name="tempPath">The temp path.</param>
        /// <param name="runBatchInit">true to run  batch initialization.</param>
        /// <param name="runBatchDeinit">true to run  batch deinitialization.</param>
        public void RunProcessingEvent(string tempPath, bool runBatchInit, bool runBatchDeinit)
        {
            // Set the temp path
            _tempPath = tempPath;

            // Just mock the initialize batch
            if (runBatchInit)
            {
                // The same three ids are passed to every step so batch init, job and deinit trace
                // as one correlated run.
                nodeWorkerAdaptor.InitBatch(CorrGuid, EnvGuid, SubCorrGuid, Batch, Timeout);
            }

            // The new job should done here and we must controll if something goes wrong
            nodeWorkerAdaptor.RunJob(CorrGuid, EnvGuid, SubCorrGuid, Batch, Job, this, Timeout);

            // Just mock the deinitialize batch
            if (runBatchDeinit)
            {
                // Deinit runs only if RunJob returned; an exception from RunJob skips it.
                nodeWorkerAdaptor.DeinitBatch(CorrGuid, EnvGuid, SubCorrGuid, Batch, Timeout);
            }
        }

        /// <summary>
        /// Runs all steps of the special procession. The simulation is equal to the job control environment.
        /// </summary>
        /// <param name="tempPath">The temp path.</param>
        /// <param name="diAdemToCmd">The DIAdem application.</param>
        /// <param name="parameters">The job parameters.</param>
        /// <param name="currDataProviderPluginName">The name of the current DATA provider PLUGIN</param>
        /// <param name="currDataProviderParameters">The parameters of the current DATA provider</param>
        /// <param name="dataLinks">The data links.</param>
        public void RunASProcessingEvent(string tempPath, object diAdemToCmd, VbsArgumentCollection parameters, string currDataProviderPluginName, string currDataProviderParameters, List<string> dataLinks)
        {
            // The new job should done here and we must controll if something goes wrong
            Job.DataLinks = dataLinks;
            // The collection's internal list is assigned directly, so later changes through
            // parameters alter the job's arguments.
            Job.Arguments = parameters._arguments;
            Job.CurrDataProviderPluginName = currDataProviderPluginName;
            Job.CurrDataProviderParameters = currDataProviderParameters;

            // The DIAdem object must be set before the run, because the simulation always performs
            // init, job and deinit in one call.
            SetDiademCmd(diAdemToCmd);

            RunProcessingEvent(tempPath, true, true);
        }

        /// <summary>
        /// Creates a VariableExterns object.
        /// </summary>
        /// <param name="tempPath">The temp path.</param>
        /// <returns>VariableExterns object</returns>
        public VbsContextInternal CreateVbsContextObject(string tempPath)
        {
            // The temp path is set first because the context object may read TempPath from this
            // environment.
            _tempPath = tempPath;
            return nodeWorkerAdaptor.CreateVbsContextObject(Batch, Job, this);
        }

        /// <summary>
        /// Gets the automatic name of an event.
        /// </summary>
        /// <returns>Event name</returns>
        public string GetEventName()
        {
            // No batch is supplied; the name is derived from the job alone.
            return NodeWorkerAdaptor.GetEventName(null, Job);
        }

        /// <summary>
        /// Path of the execution script, does not end with '\' if not root.
        /// </summary>
        public string JobPath
        {
            get
            {
                return _jobPath;
            }
        }

        /// <summary>
        /// Temporary path at the node.
        /// </summary>
        public string TempPath
        {
            get
            {
                return _tempPath;
            }
        }

        /// <summary>
        /// Gets the Target File
        /// </summary>
        /// <param name="jobData">The job Ref</param>
        /// <returns>Full path to the target file if one is specified</returns>
        public string GetTargetFile(JobRef jobData)
        {
            // A separate adaptor is created and registered so this works even without the instance
            // field, for example after Dispose.
            NodeWorkerAdaptor nodeWorkerAdaptor = new NodeWorkerAdaptor();
            nodeWorkerAdaptor.RegisterHost(Host);
            return nodeWorkerAdaptor.GetTargetFile(jobData, this);
        }
    }
}
