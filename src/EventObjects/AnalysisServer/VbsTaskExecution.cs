/*
 * Gives scripts read-only details about the current task execution, such as its id, procedure,
 * task, subtask and user, all drawn from string entries in the job's internal properties.
 * VbsTaskExecution hands out a new info object on each property read, and every info object reads
 * the job again on each access, so values reflect the properties at the time of the call. A
 * missing property map or key yields null, except that the user's SID and name treat the value
 * "admin" in their own way.
 */
using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer
{
    /// <summary>
    /// TaskExecution object
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsTaskExecution : IVbsTaskExecution
    {
        /// <summary>
        /// Shared by reference with the info objects created below; none of them copies the
        /// properties.
        /// </summary>
        protected VbsJob VbsJob;

        public VbsTaskExecution(VbsJob vbsJob)
        {
            VbsJob = vbsJob;
        }

        public string Id
        {
            get
            {
                // Null when the job has no internal properties; unlike GetInternalProperty, this
                // does not check that the key exists before indexing.
                return VbsJob.JobInternalProperties?["niasTaskExecutionId"];
            }
        }

        /// <summary>
        /// TaskExecution Procedure
        /// </summary>
        public IVbsProcedureInfo Procedure
        {
            get
            {
                // A new VbsProcedureInfo is created on every read, so two reads do not return the
                // same instance.
                return new VbsProcedureInfo(VbsJob);
            }
        }

        /// <summary>
        /// TaskExecution Task
        /// </summary>
        public IVbsTaskInfo Task
        {
            get { return new VbsTaskInfo(VbsJob); }
        }

        /// <summary>
        /// TaskExecution SubTask
        /// </summary>
        public IVbsSubtaskInfo SubTask
        {
            get { return new VbsSubtaskInfo(VbsJob); }
        }

        /// <summary>
        /// TaskExecution User
        /// </summary>
        public IVbsUserInfo User
        {
            get { return new VbsUserInfo(VbsJob); }
        }
    }

    /// <summary>
    /// TaskExecution User
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsUserInfo : IVbsUserInfo
    {
        protected VbsJob VbsJob;

        public VbsUserInfo(VbsJob vbsJob)
        {
            VbsJob = vbsJob;
        }

        /// <summary>
        /// Security Identification (SID) of the User
        /// </summary>
        public string SID
        {
            get
            {
                // Both the map and the key must exist; otherwise the result is null, which differs
                // from the empty string returned for "admin".
                if (VbsJob.JobInternalProperties != null && VbsJob.JobInternalProperties.ContainsKey("niasTaskExecutionUserSID"))
                {
                    // An "admin" entry is reported as an empty SID while Name returns the word
                    // itself, so an empty SID together with a non-null Name marks this case.
                    if (VbsJob.JobInternalProperties["niasTaskExecutionUserSID"] == "admin")
                        return string.Empty;
                    return VbsJob.JobInternalProperties["niasTaskExecutionUserSID"];
                }
                return null;
            }
        }

        /// <summary>
        /// Account name of the User
        /// </summary>
        public string Name
        {
            get
            {
                if (VbsJob.JobInternalProperties != null && VbsJob.JobInternalProperties.ContainsKey("niasTaskExecutionUserSID"))
                {
                    // For "admin", the stored value is returned as the name with no account
                    // lookup.
                    if (VbsJob.JobInternalProperties["niasTaskExecutionUserSID"] == "admin")
                        return VbsJob.JobInternalProperties["niasTaskExecutionUserSID"];

                    string userName;
                    // Any other value is resolved as a SID to an account name; if that lookup
                    // reports failure, control falls through to return null.
                    if (NationalInstruments.TDM.Processing.Utils.Utils.SecurityUtils.LookupAcocuntFromSid(VbsJob.JobInternalProperties["niasTaskExecutionUserSID"], out userName))
                        return userName;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Base of the TaskExecution infos
    /// </summary>
    [ComVisible(true)]
    public abstract class VbsTaskExecutionInfo
    {
        protected VbsJob VbsJob;

        /// <summary>
        /// Reads the details from the job's internal properties on each access.
        /// </summary>
        protected VbsTaskExecutionInfo(VbsJob vbsJob)
        {
            VbsJob = vbsJob;
        }

        /// <summary>
        /// Returns null both when the job has no internal properties, because the null-conditional
        /// skips the call, and when the key is absent, because TryGetValue then sets value to null.
        /// Example: with no "niasTaskExecutionTaskId" entry, VbsTaskInfo.Id returns null instead of
        /// throwing.
        /// </summary>
        protected string GetInternalProperty(string key)
        {
            string value = null;
            VbsJob.JobInternalProperties?.TryGetValue(key, out value);
            return value;
        }
    }

    /// <summary>
    /// TaskExecution Procedure
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsProcedureInfo : VbsTaskExecutionInfo, IVbsProcedureInfo
    {
        public VbsProcedureInfo(VbsJob vbsJob) : base(vbsJob)
        {
        }

        /// <summary>
        /// Name of the Procedure
        /// </summary>
        public string Name
        {
            get { return GetInternalProperty("niasTaskExecutionProcedureName"); }
        }

        /// <summary>
        /// Id of the Procedure
        /// </summary>
        public string Id
        {
            get { return GetInternalProperty("niasTaskExecutionProcedureId"); }
        }
    }

    /// <summary>
    /// TaskExecution Task
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsTaskInfo : VbsTaskExecutionInfo, IVbsTaskInfo
    {
        public VbsTaskInfo(VbsJob vbsJob) : base(vbsJob)
        {
        }

        /// <summary>
        /// Name of the Task
        /// </summary>
        public string Name
        {
            get { return GetInternalProperty("niasTaskExecutionTaskName"); }
        }

        /// <summary>
        /// Id of the Task
        /// </summary>
        public string Id
        {
            get { return GetInternalProperty("niasTaskExecutionTaskId"); }
        }
    }

    /// <summary>
    /// TaskExecution SubTask
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsSubtaskInfo : VbsTaskExecutionInfo, IVbsSubtaskInfo
    {
        public VbsSubtaskInfo(VbsJob vbsJob) : base(vbsJob)
        {
        }

        /// <summary>
        /// Id of the SubTask
        /// </summary>
        public string Id
        {
            get { return GetInternalProperty("niasTaskExecutionSubtaskId"); }
        }
    }
}
