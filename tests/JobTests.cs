/*
 * Runs whole jobs through a JobRun whose Script stub records which script functions were called,
 * with which contexts. Execute returns null on success and otherwise the exception that failed the
 * job. The extern alias binds Events to the product's EventProvider, whose static Written list
 * records each event's id and raw fields. The event tests clear that shared list before running a
 * job.
 */
extern alias product;

using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;
using AS = NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects.AnalysisServer;
using Events = product::System.Diagnostics.Eventing.EventProvider;

namespace Tests
{
    public class JobTests
    {
        [Fact]
        public void RunsTheScriptsThreeFunctionsWithTheirContexts()
        {
            JobRun run = new JobRun();
            string seen = null;
            bool[] status = null;
            run.Script.Run = context =>
            {
                seen = $"{context.Procedure.Arguments["limit"].Value} {string.Join(",", context.DataLinks.GetAsArray())} "
                    + $"{context.CurrDataProvider.PluginName} {context.CurrDataProvider.Parameters}";
                context.LogResult("done");
            };
            // Finalize reads the status flags set by the two earlier functions, showing what it
            // sees of their outcome.
            run.Script.Finalize = context => status = new bool[] { context.Status.On_Initialize_Success, context.Status.On_Run_AnalysisProcedure_Success };

            Assert.Null(run.Execute());

            Assert.Equal(new[] { "On_Initialize", "On_Run_AnalysisProcedure", "On_Finalize" }, run.Script.Calls);
            Assert.IsType<AS.VbsContextAsInit>(run.Script.Contexts[0]);
            Assert.IsType<AS.VbsContextAs>(run.Script.Contexts[1]);
            Assert.IsType<AS.VbsContextAsDeinit>(run.Script.Contexts[2]);
            Assert.Equal("5 link1,link2 plugin parameters", seen);
            Assert.Equal(new[] { true, true }, status);
            Assert.Contains("RESULT:done", run.Log);
            Assert.Contains($"INFO  :Job \"{run.Batch.Id.Value}/job\" succeeded", run.Log);
        }

        [Fact]
        public void RaisedErrorFailsTheJobAndFinalizeSeesIt()
        {
            JobRun run = new JobRun();
            bool[] status = null;
            run.Script.Run = context =>
            {
                context.LogError("no input");
                // The raised error, not the earlier logged one, becomes the job's failure message.
                // Finalize still runs and sees initialize succeeded and the run failed.
                context.RaiseError(5, "bad data");
            };
            run.Script.Finalize = context => status = new bool[] { context.Status.On_Initialize_Success, context.Status.On_Run_AnalysisProcedure_Success };

            Assert.Equal("bad data", run.Execute().Message);
            Assert.Contains("ERROR :bad data", run.Log);
            Assert.Equal(new[] { true, false }, status);
        }

        [Fact]
        public void LoggedErrorInInitializeSkipsTheRun()
        {
            JobRun run = new JobRun();
            bool[] status = null;
            // A logged error in On_Initialize is enough to fail it. On_Run_AnalysisProcedure is
            // skipped, On_Finalize still runs with both flags false, and the logged text becomes
            // the failure message.
            run.Script.Initialize = context => context.LogError("no input");
            run.Script.Finalize = context => status = new bool[] { context.Status.On_Initialize_Success, context.Status.On_Run_AnalysisProcedure_Success };

            Assert.Equal("no input", run.Execute().Message);
            Assert.Equal(new[] { "On_Initialize", "On_Finalize" }, run.Script.Calls);
            Assert.Equal(new[] { false, false }, status);
        }

        [Fact]
        public void ExceptionOrErrorInFinalizeFailsTheJob()
        {
            JobRun run = new JobRun();
            // An exception thrown from On_Finalize fails the job with its message and is also
            // logged as an error line.
            run.Script.Finalize = context => { throw new InvalidOperationException("crashed"); };

            Assert.Equal("crashed", run.Execute().Message);
            Assert.Contains("ERROR :crashed", run.Log);
        }

        [Fact]
        public void FunctionThatDoesNotReturnInTimeFails()
        {
            JobRun run = new JobRun();
            // The timeout is in milliseconds and applies to each function. A 1000 ms sleep against
            // 100 ms fails with a message naming the function.
            run.SimulationJob.Timeout = 100;
            run.Script.Run = context => Thread.Sleep(1000);

            Assert.Equal("On_Run_AnalysisProcedure did not finish within 100 ms.", run.Execute().Message);
        }

        [Fact]
        public void MissingScriptFileFailsBeforeAnyFunction()
        {
            JobRun run = new JobRun();
            // The main file is checked before the script is loaded, so no function is ever called.
            run.Job.MainFile.FileName = "missing.vbs";

            Assert.Contains("missing.vbs\" could not be found", run.Execute().Message);
            Assert.Empty(run.Script.Calls);
        }

        [Fact]
        public void EventNameAndTargetFile()
        {
            JobRun run = new JobRun();

            // The simulation job's event name is the bare job name, while the adaptor's form
            // prefixes the batch id and a slash.
            Assert.Equal("job", run.SimulationJob.GetEventName());
            Assert.Equal(run.Batch.Id.Value + "/job", NodeWorkerAdaptor.GetEventName(run.Batch, run.Job));
            Assert.Equal(System.IO.Path.Combine(run.JobFolder, "main.vbs"), run.SimulationJob.GetTargetFile(run.Job));
            // Without a main file there is no target file, and null is returned rather than an
            // error.
            run.Job.MainFile = null;
            Assert.Null(run.SimulationJob.GetTargetFile(run.Job));
        }

        [Fact]
        public void JobRunWritesItsEvents()
        {
            JobRun run = new JobRun();
            Events.Written.Clear();

            Assert.Null(run.Execute());

            // A successful job writes event ids 4, 5, 1, 2, 6 and 7 in that order. Index 2 holds
            // id 1 and index 3 holds id 2.
            Assert.Equal(new[] { 4, 5, 1, 2, 6, 7 }, Events.Written.Select(e => e.EventId));
            var started = Events.Written[2].Fields;
            // The fields follow the four-GUID templates: correlation, environment, batch and job
            // GUIDs, then the event name as null-terminated UTF-16.
            Assert.Equal(new[] { run.SimulationJob.CorrGuid, run.SimulationJob.EnvGuid, new Guid(run.Batch.Id.Value), new Guid(run.Job.Id.Value) },
                started.Take(4).Select(field => new Guid(field)));
            Assert.Equal(run.Batch.Id.Value + "/job\0", Encoding.Unicode.GetString(started[4]));
            // The fifth field of id 2 is the duration as a 4-byte float, checked only to lie
            // between 0 and 10000 ms.
            Assert.InRange(BitConverter.ToSingle(Events.Written[3].Fields[4], 0), 0f, 10000f);
        }

        [Fact]
        public void FailedJobWritesJobError()
        {
            JobRun run = new JobRun();
            run.Script.Run = context => context.RaiseError(1, "bad");
            Events.Written.Clear();

            run.Execute();

            // A failed job writes exactly one id-3 event carrying the null-terminated message, and
            // never the id-2 event written by a successful run.
            var error = Events.Written.Single(e => e.EventId == 3);
            Assert.Equal("bad\0", Encoding.Unicode.GetString(error.Fields[4]));
            Assert.DoesNotContain(Events.Written, e => e.EventId == 2);
        }
    }
}
