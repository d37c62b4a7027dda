using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Class VbsArgumentCore which hold all data
    /// </summary>
    [ComVisible(true)]
    public class VbsArgumentCore
    {
        /// <summary>
        /// Parameters
        /// </summary>
        protected Argument _argument;

        /// <summary>
        /// Initializes a new instance of the <see cref="VbsArgumentCore"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="argument">The argument.</param>
        public VbsArgumentCore(string name, Argument argument)
        {
            Name = name;
            // Reads and writes go straight to the wrapped argument, so changes are visible to the
            // job holding it.
            _argument = argument;
        }

        /// <summary>
        /// Gets the Parameter name.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value
        {
            get
            {
                return _argument.GetObject();
            }

            set
            {
                _argument.SetObject(value);
            }
        }

        /// <summary>
        /// Gets or sets the data type of a argument.
        /// </summary>
        public int Type
        {
            get
            {
                // Exposed as int because scripting clients cannot use the enum type.
                return (int)_argument.Type;
            }

            set
            {
                // The int is cast to DataType unchecked, so values outside the enum reach
                // ChangeType as they are.
                _argument.ChangeType((DataType)value);
            }
        }

        /// <summary>
        /// Gets or sets the argument description.
        /// </summary>
        public string Description
        {
            get
            {
                return _argument.Description;
            }

            set
            {
                _argument.Description = value;
            }
        }
    }
}
