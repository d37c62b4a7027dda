/*
 * Declares the IDispatch interfaces through which scripts see the context, procedure, batch,
 * argument, data link and main file objects, with each Description text naming its interface for
 * script users. Because these interfaces are late-bound, scripts call members by name, and
 * DispId(-4) on GetEnumerator is the standard enumerator id that lets For Each walk a collection.
 * The context interfaces redeclare the IVbsContext members with new because a COM dispatch
 * interface does not expose members inherited from a .NET base interface, so each one must list
 * the full set it offers.
 */
using System;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorInterface;


// Need to have specific namespace in order to have correct TypeLibrary generated.
namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem
{
    #region DIAdem Interface IVbsContextVnV
    // Interface: IVbsContextVnV
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("ContextVnV<Data Preprocessor>")]
    public interface IVbsContextVnV
    {
        EventObjects.IVbsArgumentCollection Arguments { get; }
        EventObjects.IVbsTags Tags { get; }
        /// <summary>
        /// IsDataValid is read-only to scripts; validity changes only through the two Mark methods
        /// below, and only marking as invalid takes a reason.
        /// </summary>
        bool IsDataValid { get; }
        void MarkDataAsValid();
        void MarkDataAsInvalid(string reason);
        void LogError(string message);
    }
    #endregion

    #region DIAdem Interface IVbsJob
    // Interface: IVbsJob
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("Procedure<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsJob
    {
        /// <summary>
        /// Procedure parameters
        /// </summary>
        EventObjects.IVbsArgumentCollection Arguments { get; }

        /// <summary>
        /// Procedure file location
        /// </summary>
        string ScriptPath { get; }

    }
    #endregion

    #region DIAdem Interface IVbsContext
    // Interface: IVbsContext
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("Context<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsContext
    {
        /// <summary>
        /// The members that every script context offers.
        /// </summary>
        EventObjects.IVbsDataLinksCollection DataLinks { get; }
        /// <summary>
        /// VbsContextInternal implements Procedure by returning its VbsJob wrapper.
        /// </summary>
        IVbsJob Procedure { get; }
        EventObjects.IVbsCurrDataProvider CurrDataProvider { get; }
        /// <summary>
        /// A path string that VbsContextInternal reads from the job's TempPath.
        /// </summary>
        string TempFolder { get; }
        /// <summary>
        /// LogError, LogWarning and LogResult each take only a message, while RaiseError also takes
        /// a numeric error code.
        /// </summary>
        void LogError(string message);
        void LogWarning(string message);
        void LogResult(string message);
        void RaiseError(int errNumber, string message);
    }
    #endregion

    #region DIAdem Interface IVbsContextDF
    // Interface: IVbsContextDF
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("ContextDF<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsContextDF
    {
    }
    #endregion
}

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    #region DIAdem Interface IVbsArgument
    // Interface: IVbsArgument
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("Argument<SystemLink>")]
    [ComVisible(true)]
    public interface IVbsArgument
    {
        /// <summary>
        /// Name is read-only, while value, type and description can be changed by scripts; Type is
        /// an int that VbsArgumentCollectionCore casts to DataType.
        /// </summary>
        string Name { get; }
        object Value { get; set; }
        int Type { get; set; }
        string Description { get; set; }
    }
    #endregion

    #region DIAdem Interface IVbsArgumentCollection
    // Interface: IVbsArgumentCollection
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("Arguments<SystemLink>")]
    [ComVisible(true)]
    public interface IVbsArgumentCollection
    {
        /// <summary>
        /// Enumerates wrapped arguments, so For Each yields argument objects rather than name
        /// strings.
        /// </summary>
        [DispId(-4)]
        System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// Count is a method here, while IVbsDataLinksCollection declares it as a property.
        /// </summary>
        int Count();
        bool Exists(string name);
        /// <summary>
        /// Takes a 1-based number or a name; VbsArgumentCollectionCore throws when neither matches.
        /// </summary>
        IVbsArgument this[object nameOrIndex] { get; }
        /// <summary>
        /// GetOrCreate leaves an existing argument untouched, while Add also overwrites its type
        /// and description.
        /// </summary>
        IVbsArgument GetOrCreate(string name, int Type, object defValue);
        IVbsArgument Add(string name, object value, int Type, string Description);
    }
    #endregion

    #region DIAdem Interface IVbsArgumentCollectionFullFeatured
    // Interface: IVbsArgumentCollectionFullFeatured
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("ArgumentsFullFeatured<SystemLink>")]
    [ComVisible(true)]
    public interface IVbsArgumentCollectionFullFeatured
    {
        /// <summary>
        /// The same members as IVbsArgumentCollection plus RemoveAll and Remove, and its items are
        /// IVbsArgumentFullFeatured.
        /// </summary>
        [DispId(-4)]
        System.Collections.IEnumerator GetEnumerator();
        int Count();
        bool Exists(string name);
        /// <summary>
        /// In VbsArgumentCollectionCore, both removals pass through to the underlying
        /// ArgumentCollection.
        /// </summary>
        void RemoveAll();
        void Remove(string name);
        IVbsArgumentFullFeatured Add(string name, object value, int Type, string Description);
        IVbsArgumentFullFeatured GetOrCreate(string name, int Type, object defValue);
        IVbsArgumentFullFeatured this[object nameOrIndex] { get; }
    }
    #endregion

    #region DIAdem Interface IVbsArgumentFullFeatured
    // Interface: IVbsArgumentFullFeatured
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("ArgumentFullFeatured<SystemLink>")]
    [ComVisible(true)]
    public interface IVbsArgumentFullFeatured
    {
        /// <summary>
        /// The member shape matches IVbsArgument; only the dispatch interface and its Description
        /// differ.
        /// </summary>
        string Name { get; }
        object Value { get; set; }
        int Type { get; set; }
        string Description { get; set; }
    }
    #endregion

    #region DIAdem Interface IVbsContextAS
    // Interface: IVbsContextAS
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("ContextRun<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsContextAS : IVbsContext
    {
        /// <summary>
        /// Repeats everything from IVbsContext, plus the four Analysis Server members that
        /// VbsASContextBase supplies.
        /// </summary>
        new void LogResult(string message);
        new IVbsDataLinksCollection DataLinks { get; }
        new IVbsJob Procedure { get; }
        new IVbsCurrDataProvider CurrDataProvider { get; }
        new string TempFolder { get; }
        new void LogError(string message);
        new void LogWarning(string message);
        new void RaiseError(int errNumber, string message);
        /// <summary>
        /// Returns the batch's argument collection, not the procedure's.
        /// </summary>
        new IVbsArgumentCollection DynamicArguments { get; }
        new IVbsTags Tags { get; }
        /// <summary>
        /// VbsASContextBase rebuilds TaskExecution, Tags and FileService on every read.
        /// </summary>
        new EventObjects.AnalysisServer.IVbsTaskExecution TaskExecution { get; }
        new IVbsFileService FileService { get; }
    }
    #endregion

    #region DIAdem Interface IVbsContextASDeinit
    // Interface: IVbsContextASDeinit
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("ContextFinalize<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsContextASDeinit : IVbsContext
    {
        new IVbsDataLinksCollection DataLinks { get; }
        new IVbsJob Procedure { get; }
        new IVbsCurrDataProvider CurrDataProvider { get; }
        new string TempFolder { get; }
        new void LogError(string message);
        new void LogWarning(string message);
        new void RaiseError(int errNumber, string message);
        new IVbsArgumentCollection DynamicArguments { get; }
        new void LogResult(string message);
        /// <summary>
        /// Status is the one member the finalize context adds; its flags come from the batch
        /// arguments.
        /// </summary>
        new IVbsStatus Status { get; }
        new IVbsTags Tags { get; }
        new EventObjects.AnalysisServer.IVbsTaskExecution TaskExecution { get; }
        new IVbsFileService FileService { get; }
    }
    #endregion

    #region DIAdem Interface IVbsContextASInit
    // Interface: IVbsContextASInit
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("ContextInitialize<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsContextASInit : IVbsContext
    {
        /// <summary>
        /// The same set as IVbsContextAS; VbsContextAsInit adds nothing beyond the shared base.
        /// </summary>
        new IVbsDataLinksCollection DataLinks { get; }
        new IVbsJob Procedure { get; }
        new IVbsCurrDataProvider CurrDataProvider { get; }
        new string TempFolder { get; }
        new void LogError(string message);
        new void LogWarning(string message);
        new void RaiseError(int errNumber, string message);
        new IVbsArgumentCollection DynamicArguments { get; }
        new IVbsTags Tags { get; }
        new EventObjects.AnalysisServer.IVbsTaskExecution TaskExecution { get; }
        new IVbsFileService FileService { get; }

    }
    #endregion

    #region DIAdem Interface IVbsCurrDataProvider
    // Interface: IVbsCurrDataProvider
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("CurrDataProvider<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsCurrDataProvider
    {
        /// <summary>
        /// A read-only view; the writeable variant below adds setters for the same two strings.
        /// </summary>
        string Parameters { get; }
        string PluginName { get; }
    }
    #endregion

    #region DIAdem Interface IVbsCurrDataProviderWriteable
    // Interface: IVbsCurrDataProviderWriteable
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("CurrDataProviderWriteable<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsCurrDataProviderWriteable
    {
        /// <summary>
        /// The same two properties as IVbsCurrDataProvider, here with setters.
        /// </summary>
        string Parameters { get; set; }
        string PluginName { get; set; }
    }
    #endregion

    #region DIAdem Interface IVbsDataLinksCollection
    // Interface: IVbsDataLinksCollection
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("DataLinks<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsDataLinksCollection
    {
        /// <summary>
        /// Enumerates the link strings themselves.
        /// </summary>
        [DispId(-4)]
        System.Collections.IEnumerator GetEnumerator();
        int Count { get; }
        /// <summary>
        /// Takes a 1-based position; VbsDataLinksCollection throws for anything outside 1 to Count.
        /// </summary>
        string Item(int index);
        /// <summary>
        /// Returns a copy of the links as a string array, or null when the wrapped list is null.
        /// </summary>
        string[] GetAsArray();
    }
    #endregion

    #region DIAdem Interface IVbsBatch
    // Interface: IVbsBatch
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("Batch<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsBatch
    {
        /// <summary>
        /// The batch's id value as a string.
        /// </summary>
        string Id { get; }
        /// <summary>
        /// VbsBatch returns the same wrapper object on every read.
        /// </summary>
        IVbsArgumentCollection Arguments { get; }
    }
    #endregion

    #region DIAdem Interface IVbsInitDeinitBatchContext
    // Interface: IVbsInitDeinitBatchContext
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("ContextBatch<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsInitDeinitBatchContext
    {
        /// <summary>
        /// Batch is settable, and VbsInitDeinitBatchContext leaves it null until it is assigned.
        /// </summary>
        IVbsBatch Batch { get; set; }
        void LogError(string message);
        /// <summary>
        /// LogInfo appears only on this batch context; the procedure contexts offer LogResult
        /// instead.
        /// </summary>
        void LogInfo(string message);
        void LogWarning(string message);
    }
    #endregion

    #region DIAdem Interface IVbsMainFile
    // Interface: IVbsMainFile
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.ComponentModel.Description("MainFile<Analysis Automation>")]
    [ComVisible(true)]
    public interface IVbsMainFile
    {
        /// <summary>
        /// VbsMainFile reads and writes this value through to the wrapped MainFile.
        /// </summary>
        string FileName { get; set; }
    }
    #endregion
}
