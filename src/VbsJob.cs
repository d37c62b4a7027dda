using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem
{
    /// <summary>
    /// The job object handed to a DIAdem script. This is the class which implements all features
    /// to run the adaptor control with diadem.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsJob : IVbsJob
    {
        /// <summary>
        /// The job reference is shared, not copied, so provider and internal-property changes made
        /// through this object are seen by the adaptor that created it.
        /// </summary>
        private readonly JobRef _job;
        private readonly VbsArgumentCollection _argumentCollection;
        private string _errDescription;
        private int _errNumber;

        /// <summary>
        /// Gets the working environment.
        /// </summary>
        private IProcessingEnvironment WorkEnv { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jobData">Job</param>
        /// <param name="workEnv">The work env.</param>
        public VbsJob(JobRef jobData, IProcessingEnvironment workEnv)
        {
            WorkEnv = workEnv;
            _job = jobData;
            // The argument wrapper is built once here, so scripts reading Arguments repeatedly
            // work on the same collection instance.
            _argumentCollection = new VbsArgumentCollection(jobData.Arguments);
            _errNumber = 0;
            _errDescription = "";
        }

        /// <summary>
        /// Id of the current job
        /// </summary>
        public string Id
        {
            get
            {
                return _job.Id.Value;
            }
        }

        /// <summary>
        /// Gets file names of the data links.
        /// </summary>
        public IVbsDataLinksCollection DataLinks
        {
            get
            {
                // A fresh wrapper is built on each read; it reflects the job's current data links
                // but is a different object every time.
                return new VbsDataLinksCollection(_job.DataLinks);
            }
        }

        /// <summary>
        /// Gets the Parameters of the job ordered by their name in ascending order.
        /// </summary>
        public IVbsArgumentCollection Arguments
        {
            get
            {
                return _argumentCollection;
            }
        }

        /// <summary>
        /// The current data provider plugin name. 
        /// </summary>
        public string CurrDataProvider_PluginName
        {
            get
            {
                return _job.CurrDataProviderPluginName;
            }
            set
            {
                _job.CurrDataProviderPluginName = value;
            }
        }

        /// <summary>
        /// The current data provider parameters.
        /// </summary>
        public string CurrDataProvider_Parameters
        {
            get
            {
                return _job.CurrDataProviderParameters;
            }
            set
            {
                _job.CurrDataProviderParameters = value;
            }
        }

        /// <summary>
        /// Sets the job error
        /// </summary>
        /// <param name="number">The number.</param>
        /// <param name="description">The description.</param>
        public void SetError(int number, string description)
        {
            // A later error replaces an earlier one.
            _errNumber = number;
            _errDescription = description;
        }

        /// <summary>
        /// Determines whether this instance has errors.
        /// </summary>
        /// <returns>High if the Processing Event has an error, otherwise false.</returns>
        public bool HasErrors()
        {
            // Only the number decides this, so a description set with number 0 reports no error.
            return _errNumber != 0;
        }

        /// <summary>
        /// Gets the ScriptPath.
        /// </summary>
        public string ScriptPath
        {
            get
            {
                // Scripts append file names directly, so the path is returned with exactly one
                // trailing backslash whether or not the environment supplied one.
                if (!WorkEnv.JobPath.EndsWith("\\"))
                {
                    return WorkEnv.JobPath + "\\";
                }
                else
                {
                    return WorkEnv.JobPath;
                }
            }
        }

        /// <summary>
        /// Gets the temporary path.
        /// </summary>
        public string TempPath
        {
            get
            {
                // Same rule as ScriptPath: the result always ends with a backslash.
                if (!WorkEnv.TempPath.EndsWith("\\"))
                {
                    return WorkEnv.TempPath + "\\";
                }
                else
                {
                    return WorkEnv.TempPath;
                }
            }
        }

        /// <summary>
        /// Gets the Error Description.
        /// </summary>
        /// <returns>The error description.</returns>
        public string GetErrorDescription()
        {
            return _errDescription;
        }

        /// <summary>
        /// Gets or sets the job internal properties.
        /// </summary>
        /// <value>
        /// The job internal properties.
        /// </value>
        public Dictionary<string, string> JobInternalProperties
        {
            get
            {
                // The dictionary itself is handed out, so callers mutate the job's internal
                // properties in place.
                return _job.InternalProperties;
            }

            set
            {
                _job.InternalProperties = value;
            }
        }
    }
}
