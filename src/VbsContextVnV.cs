using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem
{
   /// <summary>
   ///   Provides access to the extended properties (job arguments and
   ///   tags adapter) for the Validate sub script.
   /// </summary>
   [ComVisible(true)]
   [ClassInterface(ClassInterfaceType.AutoDispatch)]
   public class VbsContextVnV : VbsContextInternal, IVbsContextVnV
   {
     public VbsContextVnV(MessageLibrary.MessageObjects.BatchRef batchData, MessageLibrary.MessageObjects.JobRef jobData,
                         NodeWorkerAdaptorInterface.IProcessingEnvironment workEnv, NodeWorkerAdaptor host)
        : base(batchData, jobData, workEnv, host)
     {
     }

      /// <summary>
      ///   Returns whether the currently running VBScript function is in error
      /// </summary>
      /// <returns>error state</returns>
      public override bool HasErrors()
      {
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
      /// Returns the Arguments object of the job instance in VBScript
      /// </summary>
      public IVbsArgumentCollection Arguments
      {
         get
         {
            return VbsJob.Arguments;
         }
      }

      /// <summary>
      /// Returns the Tags object of the job instance in VBScript
      /// </summary>
      public IVbsTags Tags
      {
         get 
         {
            // A new tags adapter is built on every read from the host.
            return new VbsTags(Host);
         }
      }

      /// <summary>
      /// Logs Errors both on normal queue and error queue
      /// Updates ErrorOccurred and ErrorDescription of Job instance
      /// </summary>
      /// <param name="message"> String message which is error description</param>
      public override void LogError(string message)
      {
         base.LogError(message);
         // LogError also puts the job in error, so a logged error makes IsDataValid false.
         VbsJob.SetError(1, message);
      }

      /// <summary>
      /// Wrapper for checking whether the currently running VBScript 
      /// functions has error/not
      /// </summary>
      /// <returns>Error Status of the job</returns>
      public bool IsDataValid
      {
         get
         {
            // Validity is just the absence of a job error, so any earlier error also counts as
            // invalid data.
            return !HasErrors();
         }
      }

      /// <summary>
      /// Helper function to mark the data as valid on.
      /// </summary>
      public void MarkDataAsValid()
      {
        // Nothing is cleared here, so an error already set on the job still marks the data
        // invalid.
        return;
      }

      /// <summary>
      /// Helper function to mark the data as invalid on.
      /// </summary>
      /// <param name="message">Error Description string</param>
      public void MarkDataAsInvalid(string message)
      {
        // The same status value is passed both as the creation default and assigned afterwards, so
        // an existing argument is overwritten too.
        VbsBatch.Arguments.GetOrCreate("ProcessingStatus", 2, "VNVINVALID").Value  = "VNVINVALID";
        // The message is stored on the batch, so it outlives this job and is visible to later
        // steps.
        VbsBatch.Arguments.GetOrCreate("VNVMESSAGE", 2, message).Value = message;
        
        // The fixed error number 4711 tells this outcome apart from the number 1 that LogError
        // sets.
        VbsJob.SetError(4711, "VnV script evaluates invalid data. " +
          "\n\tDetails: " + message);
      }
   }
}
