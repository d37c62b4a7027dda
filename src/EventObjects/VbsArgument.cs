using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Class wrapping an argument for VBS automation code
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsArgument : VbsArgumentCore, IVbsArgument
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VbsArgument"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="argument">The argument.</param>
        public VbsArgument(string name, Argument argument)
            : base(name, argument)
        {
        }
    }
}
