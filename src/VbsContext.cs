using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem
{
   /// <summary>
   /// Provides access to a job and the adaptors for a script running in the DIAdem node.<br/>
   /// The context variables are valid only for the duration of the DiadVbsNodeWorker.OnExecute() method where they are used. Do not store them anywhere for later use.
   /// </summary>
   [ComVisible(true)]
   [ClassInterface(ClassInterfaceType.AutoDispatch)]
   public class VbsContext : VbsContextInternal, IVbsContext, IVbsContextDF
   {
      /// <summary>
      /// Constructor for the VBScript context to support the script calls for
      ///   the TDM Processing Node in DIAdem.
      /// </summary>
      /// <param name="batchData">The node batch being processed.</param>
      /// <param name="jobData">The currently executing job.</param>
      /// <param name="workEnv">The current processing environment.</param>
      /// <param name="host">The worker adaptor that hosts this context.</param>
      public VbsContext(MessageLibrary.MessageObjects.BatchRef batchData, MessageLibrary.MessageObjects.JobRef jobData,
                        NodeWorkerAdaptorInterface.IProcessingEnvironment workEnv, NodeWorkerAdaptor host)
         :base(batchData, jobData, workEnv, host)
      {
      }

      /// <summary>
      ///   Returns whether the currently running VBScript function is in error
      /// </summary>
      /// <returns>error state</returns>
      public override bool HasErrors()
      {
        // Error state lives on the job, not on this context, so it persists after the context is
        // discarded.
        return VbsJob.HasErrors();
      }

      /// <summary>
      ///   Returns the currently running VBScript function's error description
      ///   stored in the job object
      /// </summary>
      /// <returns>error string</returns>
      public override string GetErrorDescription()
      {
        return VbsJob.GetErrorDescription();
      }

      /// <summary>
      /// DataLinks for the TdmDataWriter adapter
      /// </summary>
      public IVbsDataLinksCollection DataLinks
      {
         get
         {
            // The collection gets its own list copy, so the script cannot add to or remove from
            // the job's links through it; each read builds a new copy.
            List<string> dataLinksCopy = new List<string>(VbsJob.DataLinks.GetAsArray());
            return new VbsDataLinksCollection(dataLinksCopy);
         }
      }

      /// <summary>
      /// Wrapper to VbsJob's CurrDataProvider
      /// </summary>
      public IVbsCurrDataProvider CurrDataProvider
      {
         get
         {
            // A new wrapper is built on every read, but all of them act on the same job.
            return new VbsCurrDataProvider(VbsJob);
         }
      }

      /// <summary>
      /// Explicit EventHandling of Errors in VBScript Processing Node
      /// </summary>
      /// <param name="errorNumber"> Error number</param>
      /// <param name="message"> Error description string</param>
      public void RaiseError(int errorNumber, string message)
      {
         VbsJob.SetError(errorNumber, message);
         // The error is stored on the job before throwing, so HasErrors and GetErrorDescription
         // report it even after the script catches the COM exception.
         throw new COMException(message);
      }
   }
}
