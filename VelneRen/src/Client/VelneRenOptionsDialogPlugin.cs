using System;
using VideoOS.Platform.Client;

namespace VelneRen.Client
{
    /// <summary>
    /// Plugin to support custom options.
    /// </summary>
    public class VelneRenOptionsDialogPlugin : OptionsDialogPlugin
    {
        /// <summary>
        /// Initialize the plugin
        /// </summary>
        public override void Init()
        {
        }

        /// <summary>
        /// Close the plugin - only called when Smart Client shuts down.
        /// </summary>
        public override void Close()
        {
        }

        /// <summary>
        /// The user control that should be placed on the options dialog.
        /// </summary>
        /// <returns></returns>
        public override OptionsDialogUserControl GenerateUserControl()
        {
            return new VelneRenOptionsDialogUserControl();
        }

        /// <summary>
        /// The unique id for this plugin.
        /// </summary>
        public override Guid Id => VelneRenDefinition.VelneRenOptionsDialog;

        /// <summary>
        /// The name of this plugin as shown in the list on the options dialog.
        /// </summary>
        public override string Name => "VelneRen Options";

        /// <summary>
        /// Called by the environment that some options has been changed and they should be saved.
        /// </summary>
        /// <returns>true if settings are saved, false otherwise</returns>
        public override bool SaveChanges()
        {
            // Passing true asks the base class to persist the properties; the result is not
            // checked, so the method always reports success.
            base.SaveProperties(true);
            // Because this is always true, GetLastSaveError is never needed and returns an empty
            // string.
            return true;
        }

        /// <summary>
        /// Provide error description if SaveChanges fails.
        /// </summary>
        public override string GetLastSaveError() { return ""; }
    }
}
