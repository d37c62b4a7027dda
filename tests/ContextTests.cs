/*
 * Tests the context objects a job hands to its script. The tests build contexts from a JobRun and
 * check arguments, data links, tags, file uploads, task-execution properties, status flags, log
 * prefixes, error state and the VnV validity rules. run.Capture wraps calls whose host output is
 * afterwards read from run.Log. Many contexts are held as dynamic, so their members are resolved
 * at run time on the concrete context type.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;
using AS = NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer;

namespace Tests
{
    public class ContextTests
    {
        [Fact]
        public void CreatedContextHandsOnTheJob()
        {
            JobRun run = new JobRun();
            run.Job.DataLinks = new List<string> { "link1", "link2" };
            run.Job.CurrDataProviderPluginName = "plugin";
            run.Job.CurrDataProviderParameters = "parameters";
            // The argument is added through a VbsArgumentCollection over the job's own Arguments,
            // so the context created afterwards can read it by name.
            new VbsArgumentCollection(run.Job.Arguments).Add("limit", "5", (int)DataType.Text, "");

            dynamic context = run.Context();

            Assert.IsType<AS.VbsContextAs>(context);
            Assert.Equal("5", context.Procedure.Arguments["limit"].Value);
            // Both ScriptPath and TempFolder are the job folder with a trailing backslash
            // appended.
            Assert.Equal(run.JobFolder + "\\", context.Procedure.ScriptPath);
            Assert.Equal(run.JobFolder + "\\", context.TempFolder);
            Assert.Equal(new[] { "link1", "link2" }, context.DataLinks.GetAsArray());
            Assert.Equal("plugin", context.CurrDataProvider.PluginName);
            Assert.Equal("parameters", context.CurrDataProvider.Parameters);
        }

        [Fact]
        public void DataLinksAreCountedFromOne()
        {
            IVbsDataLinksCollection dataLinks = new VbsDataLinksCollection(new List<string> { "link1", "link2" });

            // Item is counted from one: for two links only 1 and 2 are valid. Index 0 and index 3
            // throw exactly Exception, because Assert.Throws does not accept subtypes.
            Assert.Equal("link1", dataLinks.Item(1));
            Assert.Equal("link2", dataLinks.Item(2));
            Assert.Throws<Exception>(() => dataLinks.Item(0));
            Assert.Throws<Exception>(() => dataLinks.Item(3));
            Assert.Equal(new[] { "link1", "link2" }, dataLinks.GetAsArray());
        }

        [Fact]
        public void MalformedTagJsonFails()
        {
            IVbsTags tags = new JobRun().Context().Tags;

            // The first call fails on unparsable text in the fourth argument. The second is
            // well-formed JSON but has an object where the first call passed an array, and it must
            // fail too. ThrowsAny accepts any JsonException subtype.
            Assert.ThrowsAny<JsonException>(() => tags.CreateOrUpdateTag("tag", 1, "[]", "{not json", false));
            Assert.ThrowsAny<JsonException>(() => tags.CreateOrUpdateTag("tag", 1, "{\"a\":\"b\"}", "{}", false));
        }

        [Fact]
        public void TagValuesAnswerForPathAndWorkspace()
        {
            JobRun run = new JobRun();
            dynamic tags = run.Context().Tags;
            string values = null, fromWorkspace = null;

            run.Capture(() =>
            {
                values = tags.GetTagValues("tag");
                fromWorkspace = tags.GetTagValuesFromWorkspace("tag", "ws");
            });

            // Both calls return JSON that echoes the path and the workspace. When no workspace is
            // given, the workspace is the empty string.
            Assert.Equal("tag", (string)JObject.Parse(values)["path"]);
            Assert.Equal("", (string)JObject.Parse(values)["workspace"]);
            Assert.Equal("ws", (string)JObject.Parse(fromWorkspace)["workspace"]);
            // Each call is also written to the host log with its arguments quoted.
            Assert.Contains("GetTagValues(path = \"tag\")", run.Log);
        }

        [Fact]
        public void UploadNeedsTheFileAndKeepsReservedProperties()
        {
            JobRun run = new JobRun();
            dynamic files = run.Context().FileService;
            string file = Path.Combine(run.JobFolder, "main.vbs");
            string reserved = "{\"niasTaskExecutionId\":\"1\"}";

            // A missing file is reported before the properties are looked at.
            Assert.Throws<FileNotFoundException>(() => files.UploadResultFile(file + ".missing", "", "", false));
            // A properties JSON that contains a reserved niasTaskExecution key is refused unless
            // default properties are disabled. With them disabled (next line), the upload goes
            // through and returns null.
            Assert.Throws<DuplicateKeyException>(() => files.UploadResultFile(file, reserved, "", false));
            Assert.Null(run.Capture(() => files.UploadResultFile(file, reserved, "", true)));
            Assert.Null(run.Capture(() => files.UploadResultFileToWorkspace(file, "{\"a\":\"b\"}", "tdms", false, "ws")));
            // The logged call shows the flag as a VB-style True or False. It also shows the
            // workspace, which is empty unless given.
            Assert.Contains("disableDefaultProperties = True, workspace = \"\")", run.Log);
            Assert.Contains("dataplugin = \"tdms\", disableDefaultProperties = False, workspace = \"ws\")", run.Log);
        }

        [Fact]
        public void TaskExecutionReadsTheJobsInternalProperties()
        {
            JobRun run = new JobRun();
            // The six internal-property keys feed Id, Procedure.Name and Id, Task.Name and Id, and
            // SubTask.Id.
            run.Job.InternalProperties = new Dictionary<string, string>
            {
                { "niasTaskExecutionId", "execution" },
                { "niasTaskExecutionProcedureName", "procedure" },
                { "niasTaskExecutionProcedureId", "procedureId" },
                { "niasTaskExecutionTaskName", "task" },
                { "niasTaskExecutionTaskId", "taskId" },
                { "niasTaskExecutionSubtaskId", "subtaskId" }
            };
            dynamic taskExecution = run.Context().TaskExecution;

            Assert.Equal("execution procedure procedureId task taskId subtaskId",
                string.Join(" ", taskExecution.Id, taskExecution.Procedure.Name, taskExecution.Procedure.Id,
                    taskExecution.Task.Name, taskExecution.Task.Id, taskExecution.SubTask.Id));
            // The properties are cleared after the TaskExecution object was obtained, yet it then
            // reads null. So it looks the values up on the job at each access, and a missing key
            // gives null rather than an error.
            run.Job.InternalProperties.Clear();
            Assert.Null(taskExecution.Procedure.Name);
            Assert.Null(taskExecution.SubTask.Id);
        }

        /// <summary>
        /// The cases are: a stored plain name, which gives an empty SID with the name kept; a
        /// well-known SID, which resolves to its built-in account name; a SID that maps to no
        /// account, which leaves Name null; and no stored value, which gives null for both.
        /// </summary>
        [Theory]
        [InlineData("admin", "", "admin")]
        [InlineData("S-1-5-32-544", "S-1-5-32-544", "BUILTIN\\Administrators")]
        [InlineData("S-1-5-21-1-2-3-4000", "S-1-5-21-1-2-3-4000", null)]
        [InlineData(null, null, null)]
        public void TaskExecutionUser(string stored, string sid, string name)
        {
            JobRun run = new JobRun();
            run.Job.InternalProperties = new Dictionary<string, string>();
            if (stored != null)
            {
                run.Job.InternalProperties["niasTaskExecutionUserSID"] = stored;
            }

            dynamic user = run.Context().TaskExecution.User;

            Assert.Equal(sid, user.SID);
            Assert.Equal(name, user.Name);
        }

        [Fact]
        public void AbsentStatusFlagThrows()
        {
            // The argument collection is empty, so the status has no flag to read, and the getter
            // throws instead of defaulting to false.
            IVbsStatus status = new AS.VbsStatus(new VbsArgumentCollection(new ArgumentCollection()));

            Assert.Throws<Exception>(() => status.On_Initialize_Success);
        }

        [Fact]
        public void LogLinesCarryTheirPrefixes()
        {
            JobRun run = new JobRun();
            dynamic context = run.Context();

            run.Capture(() =>
            {
                context.LogError("e");
                context.LogWarning("w");
                context.LogResult("r");
            });

            // Every prefix is padded to six characters before the colon, for example "WARN" plus
            // two spaces. Every line ends in a newline, hence the trailing empty element in the
            // join.
            Assert.Equal(string.Join(Environment.NewLine, "ERROR :e", "WARN  :w", "RESULT:r", ""), run.Log);
        }

        [Fact]
        public void WithoutScriptHostObjectLogLinesGoToTrace()
        {
            StringWriter trace = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(trace);
            // The listener is removed in finally so that trace output from other tests does not
            // reach it.
            Trace.Listeners.Add(listener);
            try
            {
                new JobRun(withScriptHost: false).Context().LogWarning("w");
                // Flushing before reading makes sure the warning has reached the StringWriter.
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            Assert.Contains("WARN  :w", trace.ToString());
        }

        [Fact]
        public void LaterErrorReplacesEarlierAndRaiseErrorStoresItBeforeThrowing()
        {
            JobRun run = new JobRun();
            VbsContext context = run.Context();

            run.Capture(() => context.LogError("a"));
            // RaiseError stores "b" over the earlier logged "a" before throwing COMException, so
            // the stored error is the latest one.
            Assert.Throws<COMException>(() => context.RaiseError(-1, "b"));

            Assert.True(context.HasErrors());
            Assert.Equal("b", context.GetErrorDescription());
        }

        [Fact]
        public void VnVMarksDataInvalidOnTheBatch()
        {
            JobRun run = new JobRun();
            // The VnV context is built directly from the run's batch, job and simulation job, plus
            // an adaptor that writes to the run's host.
            VbsContextVnV context = new VbsContextVnV(run.Batch, run.Job, run.SimulationJob, Adaptor(run));

            Assert.True(context.IsDataValid);
            // Marking data invalid sets ProcessingStatus to VNVINVALID and VNVMESSAGE to the
            // reason on the batch's arguments. The error description then ends with "Details: "
            // followed by the reason.
            context.MarkDataAsInvalid("out of range");

            Assert.False(context.IsDataValid);
            Assert.Equal("VNVINVALID", context.VbsBatch.Arguments["ProcessingStatus"].Value);
            Assert.Equal("out of range", context.VbsBatch.Arguments["VNVMESSAGE"].Value);
            Assert.EndsWith("Details: out of range", context.GetErrorDescription());
        }

        [Fact]
        public void VnVLoggedErrorMakesDataInvalid()
        {
            JobRun run = new JobRun();
            VbsContextVnV context = new VbsContextVnV(run.Batch, run.Job, run.SimulationJob, Adaptor(run));

            // In the VnV context, logging an error both writes the line and clears IsDataValid.
            run.Capture(() => context.LogError("broken"));

            Assert.False(context.IsDataValid);
            Assert.Contains("ERROR :broken", run.Log);
        }

        [Fact]
        public void BatchContextLogsReachTheHost()
        {
            JobRun run = new JobRun();
            VbsInitDeinitBatchContext context = new VbsInitDeinitBatchContext(Adaptor(run));

            run.Capture(() =>
            {
                context.LogInfo("i");
                context.LogWarning("w");
                context.LogError("e");
            });

            // The batch context holds only the adaptor, so its log lines reach run.Log through the
            // host registered on that adaptor.
            Assert.Equal(string.Join(Environment.NewLine, "INFO  :i", "WARN  :w", "ERROR :e", ""), run.Log);
        }

        /// <summary>
        /// The adaptor is registered with the simulation job's host, so contexts built on it log
        /// into the same run.
        /// </summary>
        private static NodeWorkerAdaptor Adaptor(JobRun run)
        {
            NodeWorkerAdaptor adaptor = new NodeWorkerAdaptor();
            adaptor.RegisterHost(run.SimulationJob.Host);
            return adaptor;
        }
    }
}
