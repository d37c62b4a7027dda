// Stand-in for the processing service's message library
// (NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects), which is not available here.
// Only the members the adaptor calls are present.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects
{
    /// <summary>
    /// Data type of an argument; scripts pass these numbers.
    /// </summary>
    public enum DataType
    {
        Double = 0,
        Integer = 1,
        Text = 2,
        Boolean = 3
    }

    /// <summary>
    /// A named, typed value.
    /// </summary>
    public class Argument
    {
        private object _value;

        public Argument(DataType type, object value)
        {
            Type = type;
            SetObject(value);
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public DataType Type { get; set; }

        public object GetObject()
        {
            return _value;
        }

        /// <summary>
        /// Stores the value converted to the argument's type.
        /// </summary>
        public void SetObject(object value)
        {
            _value = Convert(value, Type);
        }

        /// <summary>
        /// Changes the type and converts the held value to it.
        /// </summary>
        public void ChangeType(DataType type)
        {
            Type = type;
            _value = Convert(_value, type);
        }

        private static object Convert(object value, DataType type)
        {
            if (value == null)
            {
                return null;
            }

            switch (type)
            {
                case DataType.Double:
                    return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case DataType.Integer:
                    return System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case DataType.Boolean:
                    return System.Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                default:
                    return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// Arguments by name, ordered by their name in ascending order.
    /// </summary>
    public class ArgumentCollection
    {
        /// <summary>
        /// Null until EnsureAllocated() is called.
        /// </summary>
        public SortedDictionary<string, Argument> DataItems { get; private set; }

        public Argument this[string name]
        {
            get { return DataItems[name]; }
        }

        public bool ContainsKey(string name)
        {
            return DataItems != null && DataItems.ContainsKey(name);
        }

        public void EnsureAllocated()
        {
            if (DataItems == null)
            {
                DataItems = new SortedDictionary<string, Argument>();
            }
        }

        public void RemoveAll()
        {
            DataItems?.Clear();
        }

        public void Remove(string name)
        {
            DataItems?.Remove(name);
        }
    }

    /// <summary>
    /// The id of a batch or job.
    /// </summary>
    public class RefId
    {
        public string Value { get; set; }
    }

    /// <summary>
    /// The job's main script file.
    /// </summary>
    public class MainFile
    {
        public string FileName { get; set; }
    }

    /// <summary>
    /// A batch of jobs; scripts add their dynamic arguments to it.
    /// </summary>
    public class BatchRef
    {
        public RefId Id { get; set; }

        public ArgumentCollection Arguments { get; set; } = new ArgumentCollection();
    }

    /// <summary>
    /// A job sent by the processing service.
    /// </summary>
    public class JobRef
    {
        public RefId Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Null until EnsureInitializedArguments() creates it.
        /// </summary>
        public ArgumentCollection Arguments { get; set; }

        public List<string> DataLinks { get; set; }

        public string CurrDataProviderPluginName { get; set; }

        public string CurrDataProviderParameters { get; set; }

        public Dictionary<string, string> InternalProperties { get; set; }

        public MainFile MainFile { get; set; }

        public void EnsureInitializedArguments()
        {
            if (Arguments == null)
            {
                Arguments = new ArgumentCollection();
            }
        }
    }
}
