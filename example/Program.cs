/*
 * Runs one job outside the processing node. Main takes the job folder, the script file and further
 * arguments from the command line, then hands them to a SimulationJob together with a ScriptHost.
 * The ScriptHost's Script object supplies the script's subs, and each sub gets a late-bound
 * context. Exit codes are 2 for bad usage, 1 when the job throws and 0 otherwise.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using Stubs;
using System;
using System.Collections.Generic;
using System.IO;

namespace Example
{
    /// <summary>
    /// The script's subs. They use their context late-bound, as a script does.
    /// </summary>
    public class Script
    {
        public void On_Initialize(dynamic context)
        {
            // Stores the start time as a text dynamic argument, which On_Run_AnalysisProcedure
            // later reads back by name.
            context.DynamicArguments.Add("StartedAt", DateTime.Now.ToString("s"), (int)DataType.Text, "When On_Initialize ran");
        }

        public void On_Run_AnalysisProcedure(dynamic context)
        {
            dynamic arguments = context.Procedure.Arguments;
            // Items are numbered from one in ascending name order, so the loop runs up to Count()
            // inclusive; with two arguments it reads items 1 and 2.
            for (int index = 1; index <= arguments.Count(); index++)
            {
                context.LogResult($"Argument {arguments[index].Name} = {arguments[index].Value}");
            }

            foreach (string dataLink in context.DataLinks.GetAsArray())
            {
                context.LogResult("Data link " + dataLink);
            }

            context.LogResult("Data provider " + context.CurrDataProvider.PluginName);
            context.LogResult("Started at " + context.DynamicArguments["StartedAt"].Value);
            context.Tags.CreateOrUpdateTag("example.runs", 1, "[\"example\"]", "{\"origin\":\"example\"}", false);

            string resultFile = context.TempFolder + "result.txt";
            // The result file goes into the context's temp folder before the file service uploads
            // it, and the text the upload returns is logged.
            File.WriteAllText(resultFile, "Analysed " + arguments.Count() + " arguments.");
            context.LogResult("Uploaded as " + context.FileService.UploadResultFile(resultFile, "{\"origin\":\"example\"}", "", false));
        }

        public void On_Finalize(dynamic context)
        {
            context.LogResult("On_Initialize_Success = " + context.Status.On_Initialize_Success);
            context.LogResult("On_Run_AnalysisProcedure_Success = " + context.Status.On_Run_AnalysisProcedure_Success);
        }
    }

    /// <summary>
    /// Does the script host application's part: runs one job's script through SimulationJob.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The job folder and the script file are required; every later argument is optional.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Example <job folder> <script file> [name=value]... [data link]...");
                return 2;
            }

            VbsArgumentCollection parameters = new VbsArgumentCollection(new ArgumentCollection());
            List<string> dataLinks = new List<string>();
            for (int index = 2; index < args.Length; index++)
            {
                int equals = args[index].IndexOf('=');
                // An equals sign at position 0, as in "=x", does not make a parameter, so that
                // argument becomes a data link; "a=b=c" gives name a and value "b=c".
                if (equals > 0)
                {
                    parameters.Add(args[index].Substring(0, equals), args[index].Substring(equals + 1), (int)DataType.Text, "");
                }
                else
                {
                    dataLinks.Add(args[index]);
                }
            }

            ScriptHost scriptHost = new ScriptHost { Script = new Script() };
            BatchRef batch = new BatchRef { Id = new RefId { Value = Guid.NewGuid().ToString() } };
            JobRef job = new JobRef
            {
                Id = new RefId { Value = Guid.NewGuid().ToString() },
                MainFile = new MainFile { FileName = args[1] }
            };
            // The job id makes the temp folder unique per run.
            string tempFolder = Path.Combine(Path.GetTempPath(), "example-" + job.Id.Value);
            Directory.CreateDirectory(tempFolder);

            var host = new NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.Simulation.SimulationHost(scriptHost);
            // The event name is the script file name without extension, the job folder is made
            // absolute, and the using block disposes the job on both returns.
            using (SimulationJob simulationJob = new SimulationJob(host, Path.GetFileNameWithoutExtension(args[1]), Path.GetFullPath(args[0]), batch, job))
            {
                Console.WriteLine("Event: " + simulationJob.GetEventName());
                try
                {
                    simulationJob.RunASProcessingEvent(tempFolder, scriptHost, parameters, "ExamplePlugin", "", dataLinks);
                }
                catch (Exception e)
                {
                    // Only the message is printed, and the run ends with exit code 1.
                    Console.WriteLine("Job failed: " + e.Message);
                    return 1;
                }
            }

            Console.WriteLine("Job succeeded.");
            return 0;
        }
    }
}
