using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Class exposing arguments to VBS automation code, one <see cref="VbsArgument"/> per item.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsArgumentCollection : VbsArgumentCollectionCore<IVbsArgument, VbsArgument>, IVbsArgumentCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VbsArgumentCollection"/> class.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        public VbsArgumentCollection(ArgumentCollection arguments)
            : base(arguments)
        {
        }
    }
}
