using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Class exposing the job's current data provider to VBS automation code
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsCurrDataProvider : IVbsCurrDataProvider
    {
        private readonly VbsJob _vbsJob;

        /// <summary>
        /// Initializes a new instance of the <see cref="VbsCurrDataProvider"/> class.
        /// </summary>
        /// <param name="vbsJob">The Vbs job.</param>
        public VbsCurrDataProvider(VbsJob vbsJob)
        {
            _vbsJob = vbsJob;
        }

        /// <summary>
        /// The current data provider parameters.
        /// </summary>
        public string Parameters
        {
            get
            {
                return _vbsJob.CurrDataProvider_Parameters;
            }
        }

        /// <summary>
        /// The current data provider plugin name.
        /// </summary>
        public string PluginName
        {
            get
            {
                return _vbsJob.CurrDataProvider_PluginName;
            }
        }
    }
}
