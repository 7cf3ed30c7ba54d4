using System;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace VelneRen.Client
{
    ///<summary>
    /// Main class for the Velneren item used within the Smart Client.
    /// </summary>
    public class VelneRenViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// Initializes a new instance of the VelneRenViewItemPlugin class.
        /// </summary>
        public VelneRenViewItemPlugin() : base()
        {
        }
   
        public override void Init()
        {
        }

        public override void Close()
        {
        }

        public override Guid Id
        {
            get { return VelneRenDefinition.VelneRenViewItemPlugin; }
        }

        public override Image Icon
        {
            // Reuses the definition's image, which is null when the VelneRen.bmp resource is
            // missing.
            get { return VelneRenDefinition.TreeNodeImage; }
        }

        /// <summary>
        /// Matches the definition's Name, so the view item and the plugin appear under the same
        /// title.
        /// </summary>
        public override string Name => "Elnenix 360";

        ///<summary>
        /// This method is called by the environment and is expected to return
        /// an instance of a class implementing the ViewItemManager class.
        ///</summary>
        public override VideoOS.Platform.Client.ViewItemManager GenerateViewItemManager()
        {
            // A new manager is created for each view item placed in a view.
            return new VelneRenViewItemManager();
        }
    }
}
