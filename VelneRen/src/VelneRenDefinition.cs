using System.Collections.Generic;

using VelneRen.Client;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Client;
using VideoOS.Platform.Background;

namespace VelneRen
{
    /// <summary>
    /// Defines the VelneRen plugin for the Milestone XProtect Smart Client.
    /// </summary>
    public class VelneRenDefinition : PluginDefinition
    {
        private static System.Drawing.Image _treeNodeImage;
        private static System.Drawing.Image _topTreeNodeImage;

        internal static System.Guid VelneRenPluginId = new System.Guid("b14769ac-8c6c-407b-8ef1-099d3cfa42e3");
        internal static System.Guid VelneRenKind = new System.Guid("51a6ca85-f6df-4daf-b5db-f4b5ce0e2e3b");
        internal static System.Guid VelneRenViewItemPlugin = new System.Guid("db1e4266-c1cb-437c-be35-49cf2a6e0d82");
        internal static System.Guid VelneRenOptionsDialog = new System.Guid("ae55651d-b873-4d30-9e3e-be38cc4ab5ed");
        internal static System.Guid VelneRenBackgroundPlugin = new System.Guid("6d422af0-98a0-4063-b092-74aeef4c5cdb");
        
        /// <summary>
        /// Loads both tree images once per process; a missing resource leaves its image null
        /// instead of throwing, so Icon and TreeNodeImage may return null.
        /// </summary>
        static VelneRenDefinition()
        {
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string name = myAssembly.GetName().Name;

            // This resource name is fixed, while the next lookup uses the assembly name as its
            // prefix, so renaming the assembly affects only the second image.
            System.IO.Stream imageStream = myAssembly.GetManifestResourceStream("VelneRen.Resources.VelneRen.bmp");
            if (imageStream != null)
                _treeNodeImage = System.Drawing.Image.FromStream(imageStream); // Image used for each camera.

            // The resource name is built from the assembly's simple name, so the embedded resource
            // path must follow that name.
            imageStream = myAssembly.GetManifestResourceStream(name + ".Resources.Server.png");
            if (imageStream != null)
                _topTreeNodeImage = System.Drawing.Image.FromStream(imageStream); // Image used for group.
        }

        /// <summary>
        /// Shared with the view item plugin so each camera node shows the same image as this
        /// definition.
        /// </summary>
        internal static System.Drawing.Image TreeNodeImage
        {
            get { return _treeNodeImage; }
        }
        /// <summary>
        /// Called once when the environment has loaded and plugin should initialize.
        /// </summary>
        public override void Init()
        {
            // Registration happens here rather than in the constructor, so the lists stay empty
            // until the environment has loaded.
            _viewItemPlugin.Add(new VelneRenViewItemPlugin());
            _optionsDialogPlugins.Add(new VelneRenOptionsDialogPlugin());
        }

        /// <summary>
        /// Called once when the environment is unloaded.
        /// </summary>
        public override void Close()
        {
            // Empties every list that Init or the environment filled, so a later Init starts from
            // a clean state.
            _itemNodes.Clear();
            _viewItemPlugin.Clear();
            _optionsDialogPlugins.Clear();
            _backgroundPlugins.Clear();
        }
        
        /// <summary>
        /// Defines the messages that this plugin can receive and/or send.
        /// (optional)
        /// </summary>
        public override System.Collections.Generic.List<string> PluginDefinedMessageIds
        {
            get { return _messageIdStrings; }
        }

        /// <summary>
        /// Defines the sub class of the SecurityAction class that should
        /// be used to define the actions that are to be defined for this plugin.
        /// (optional)
        /// </summary>
        public override List<SecurityAction> SecurityActions
        {
            // The list is never filled here, so the plugin exposes no security actions.
            get { return _securityActions; }
            // Assignments are ignored, so the getter always returns the same empty list.
            set { }
        }

        #region Editable Section

        /// <summary>
        /// Defines the identity of this plugin.
        /// (required)
        /// </summary>
        public override System.Guid Id => VelneRenPluginId;

        /// <summary>
        /// If this plugin can relocate an item to become 'owned' by the client UI,
        /// it can be used to specify which item.
        /// (optional)
        /// </summary>
        public override System.Guid SharedNodeId => System.Guid.Empty;

        /// <summary>
        /// The name that appears in XProtect Ensemble.
        /// (required)
        /// </summary>
        public override string Name => "Elnenix 360";

        /// <summary>
        /// The manufacturer that appears in XProtect Ensemble.
        /// (required)
        /// </summary>
        public override string Manufacturer => "Elnenix Evvivia";

        /// <summary>
        /// The product version string.
        /// (required)
        /// </summary>
        public override string VersionString => "2.0.0";

        /// <summary>
        /// This image appears in XProtect Ensemble for each item 
        /// (normally at least one at the top level).
        /// (optional)
        /// </summary>
        public override System.Drawing.Image Icon 
        {
            // Comes from the Server.png resource and is null if that resource was not embedded.
            get { return _topTreeNodeImage; }
        }
        
        /// <summary>
        /// The items below the item that this plugin define.
        /// (optional)
        /// </summary>
        public override System.Collections.Generic.List<ItemNode> ItemNodes
        {
            get { return _itemNodes; }
        }

        /// <summary>
        /// Indicates if the UserControl defined should use full panel.
        /// (optional)
        /// </summary>
        public override bool UserControlFillEntirePanel => false;

        /// <summary>
        /// A set of plugins with feature to be used in the smart client 
        /// when displaying that type of items.
        /// (optional)
        /// </summary>
        public override System.Collections.Generic.List<ViewItemPlugin> ViewItemPlugins
        {
            get { return _viewItemPlugin; }
        }

        /// <summary>
        /// A set of plugins with feature to be used in the smart client 
        /// in the options dialog.
        /// (optional)
        /// </summary>
        public override System.Collections.Generic.List<OptionsDialogPlugin> OptionsDialogPlugins
        {
            get { return _optionsDialogPlugins; }
        }

        /// <summary>
        /// A set of plugins that lets you do some background processing in 
        /// the smart client when it is running.
        /// (optional)
        /// </summary>
        public override System.Collections.Generic.List<BackgroundPlugin> BackgroundPlugins
        {
            get { return _backgroundPlugins; }
        }

        /// <summary>
        /// The background list is never filled here, so it holds nothing; Close still clears it
        /// with the others.
        /// </summary>
        List<BackgroundPlugin> _backgroundPlugins = new List<BackgroundPlugin>();
        List<OptionsDialogPlugin> _optionsDialogPlugins = new List<OptionsDialogPlugin>();
        List<ViewItemPlugin> _viewItemPlugin = new List<ViewItemPlugin>();
        List<ItemNode> _itemNodes = new List<ItemNode>();
        /// <summary>
        /// Stays empty, so the plugin declares no message ids.
        /// </summary>
        List<string> _messageIdStrings = new List<string>();
        List<SecurityAction> _securityActions = new List<SecurityAction>();

        /// <summary>
        /// Called when the plugin has defined its UI features, to 
        /// create an instance that should be used when an export
        /// is activated.
        /// (optional)
        /// </summary>
        /// <param name="exportParameters">Export properties for user selected behaviour.</param>
        /// <returns>Instance that implements the ExportManager interface.</returns>
        public override ExportManager GenerateExportManager(ExportParameters exportParameters)
        {
            // A new manager is created for each export and keeps that export's parameters.
            return new VelneRenExportManager(exportParameters);
        }

        #endregion

        #region Custom pipeline dependency

        /// <summary>
        /// Opts the plugin into exports, which is why GenerateExportManager is needed even though
        /// the manager does no work.
        /// </summary>
        public override bool IncludeInExport => true;
        #endregion
    }
}
