// Plain stand-in for the script host application, the object the adaptor receives as
// diademToCmd. The host's script language does not run here: whoever starts it supplies the
// script's subs as an object with one method per sub, set as Script.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Stubs
{
    public class ScriptHost
    {
        /// <summary>
        /// The script's subs, one public method per sub.
        /// </summary>
        public object Script { get; set; }

        /// <summary>
        /// Writes a line to the host's log, here standard output.
        /// </summary>
        public void LogfileWrite(string message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Calls the sub functionName of the script, passing it the context.
        /// </summary>
        public void ScriptStart(string scriptFile, string functionName, object context)
        {
            if (!File.Exists(scriptFile))
            {
                throw new FileNotFoundException($"The script file \"{scriptFile}\" could not be found.", scriptFile);
            }

            try
            {
                Script.GetType().InvokeMember(functionName, BindingFlags.InvokeMethod, null, Script, new object[] { context });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
