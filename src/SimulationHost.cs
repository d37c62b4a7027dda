/*
 * Partial host implementation for the node worker adaptor that sends logging to a late-bound
 * object supplied by a subclass, or to the .NET trace listeners when that object is null. Each log
 * level prepends a fixed tag and passes the text to one private sender, and the correlation and
 * environment GUIDs are ignored. Subprocess registration always succeeds and unregistering does
 * nothing. Result upload and tag operations are left abstract for subclasses.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem
{
    public abstract class SimulationHost : INodeWorkerAdaptorHost
    {
        /// <summary>
        /// All four prefixes are seven characters wide, so log lines stay aligned; for example, the
        /// warning "disk low" is written as "WARN  :disk low".
        /// </summary>
        private const string infoprefix = "INFO  :";
        private const string warnprefix = "WARN  :";
        private const string errorprefix = "ERROR :";
        private const string resultprefix = "RESULT:";
        protected abstract object GetDIAdemToCMD();

        public bool RegisterSubProcess(int subProcessId)
        {
            return true;
        }

        public void UnRegisterSubProcess(int subProcessHandle)
        {
        }

        public void LogAdaptorInfo(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, string message)
        {
            SendToDIAdemorDbgView(infoprefix + message);
        }

        public void LogAdaptorError(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, string message)
        {
            SendToDIAdemorDbgView(errorprefix + message);
        }

        public void LogAdaptorWarning(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, string message)
        {
            SendToDIAdemorDbgView(warnprefix + message);
        }

        public void LogAdaptorResult(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, string message)
        {
            SendToDIAdemorDbgView(resultprefix + message);
        }

        public abstract string UploadResultFile(Guid correlationGuid, Guid envGuid, Guid subCorrelationGuid, string path, string properties,
            string dataplugin, bool disableDefaultProperties, Dictionary<string, string> internalProperties, string workspace);

        public abstract void CreateOrUpdateTag(string path, int type, string keywords, string properties, bool collectAggregates, string workspace);

        public abstract string GetTagValues(string path, string workspace);

        public abstract void UpdateTagTimestampedValue(string path, string timestampedValue, string workspace);
        private void SendToDIAdemorDbgView(string message)
        {
            // The target is fetched again for every message, so a subclass can switch between the
            // logging object and tracing at any time; the object must expose a public LogfileWrite
            // method taking one argument, or InvokeMember throws.
            object diAdemToCmd = GetDIAdemToCMD();
            if (diAdemToCmd != null)
            {
                diAdemToCmd.GetType().InvokeMember("LogfileWrite", System.Reflection.BindingFlags.InvokeMethod, null, diAdemToCmd, new object[] { message });
            }
            else
                System.Diagnostics.Trace.WriteLine(message);
        }
    }
}
