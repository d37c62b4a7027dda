/*
 * Wraps a MainFile so scripts can read and change its file name, while .NET callers can get the
 * wrapped object back through AsMainFile.
 */
using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsMainFile : IVbsMainFile
    {
        protected MainFile MainFile;

        public VbsMainFile()
        {
        }

        public VbsMainFile(MainFile mainfile)
        {
            MainFile = mainfile;
        }

        public string FileName
        {
            // Reads and writes go straight to the wrapped MainFile, so a change is visible to
            // every holder of that object.
            get { return MainFile.FileName; }
            set { MainFile.FileName = value; }
        }

        public MainFile AsMainFile()
        {
            return MainFile;
        }
    }
}
