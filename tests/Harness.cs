using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using Stubs;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// The host's log is read from standard output, and events from one shared list.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A script whose subs record each call and its context, then do what the test sets.
    /// </summary>
    public class Script
    {
        public Action<dynamic> Initialize = context => { };
        public Action<dynamic> Run = context => { };
        public Action<dynamic> Finalize = context => { };
        public readonly List<string> Calls = new List<string>();
        public readonly List<object> Contexts = new List<object>();

        public void On_Initialize(object context) => Call("On_Initialize", context, Initialize);

        public void On_Run_AnalysisProcedure(object context) => Call("On_Run_AnalysisProcedure", context, Run);

        public void On_Finalize(object context) => Call("On_Finalize", context, Finalize);

        private void Call(string name, object context, Action<dynamic> action)
        {
            Calls.Add(name);
            Contexts.Add(context);
            action(context);
        }
    }

    /// <summary>
    /// A job as the script host application runs it: a SimulationJob with Simulation.SimulationHost
    /// on the script host stand-in, which holds the test's script.
    /// </summary>
    public class JobRun
    {
        public readonly Script Script = new Script();
        public readonly ScriptHost ScriptHost;
        public readonly BatchRef Batch = new BatchRef { Id = new RefId { Value = Guid.NewGuid().ToString() } };
        public readonly JobRef Job = new JobRef
        {
            Id = new RefId { Value = Guid.NewGuid().ToString() },
            MainFile = new MainFile { FileName = "main.vbs" }
        };
        public readonly SimulationJob SimulationJob;
        public readonly string JobFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        public string Log = "";

        public JobRun(bool withScriptHost = true)
        {
            File.WriteAllText(Path.Combine(JobFolder, "main.vbs"), "");
            ScriptHost = new ScriptHost { Script = Script };
            SimulationJob = new SimulationJob(
                new NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.Simulation.SimulationHost(withScriptHost ? ScriptHost : null),
                "job", JobFolder, Batch, Job);
        }

        /// <summary>
        /// Runs the job with the argument limit=5, two data links and a data provider; returns
        /// what it threw.
        /// </summary>
        public Exception Execute()
        {
            VbsArgumentCollection arguments = new VbsArgumentCollection(new ArgumentCollection());
            arguments.Add("limit", "5", (int)DataType.Text, "");
            return Capture(() => SimulationJob.RunASProcessingEvent(JobFolder, ScriptHost, arguments, "plugin", "parameters",
                new List<string> { "link1", "link2" }));
        }

        /// <summary>
        /// The analysis context, as the program creates it.
        /// </summary>
        public dynamic Context()
        {
            return SimulationJob.CreateVbsContextObject(JobFolder);
        }

        /// <summary>
        /// Runs the action with the host's log lines added to Log; returns what it threw.
        /// </summary>
        public Exception Capture(Action action)
        {
            TextWriter output = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
                return null;
            }
            catch (Exception e)
            {
                return e;
            }
            finally
            {
                Console.SetOut(output);
                Log += log.ToString();
            }
        }
    }
}
