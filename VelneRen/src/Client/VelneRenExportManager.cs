/*
 * Export manager created by VelneRenDefinition.GenerateExportManager; it keeps the export
 * parameters, reports an empty error message and full progress, and does nothing in any export
 * lifecycle callback.
 */
using VideoOS.Platform.Client;

namespace VelneRen.Client
{
    /// <summary>
    /// Handler to receive commands and content delivery from core.
    /// </summary>
    public class VelneRenExportManager : ExportManager
    {
        private ExportParameters _exportParameters;

        public VelneRenExportManager(ExportParameters exportParameters)
            : base(exportParameters)
        {
            _exportParameters = exportParameters;
        }

        public override string LastErrorMessage => "";

        /// <summary>
        /// Fixed at 100 whatever the export state, as this manager tracks no work.
        /// </summary>
        public override int Progress => 100;

        public override void ExportCancelled()
        {
        }

        public override void ExportComplete()
        {
        }

        public override void ExportFailed()
        {
        }

        public override void ExportStarting()
        {
        }
    }
}
