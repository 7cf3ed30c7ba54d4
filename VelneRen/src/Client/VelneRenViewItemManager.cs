using System;
using System.Collections.Generic;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace VelneRen.Client
{
    /// <summary>
    /// Minimal wrapper to show a configuration item by its name in a combo box.
    /// </summary>
    internal class ComboBoxNode
    {
        /// <summary>
        /// The item's Name is used as the combo box text.
        /// </summary>
        internal Item Item { get; private set; }

        internal ComboBoxNode(Item item)
        {
            Item = item;
        }

        public override string ToString()
        {
            return Item.Name;
        }
    }

    /// <summary>
    /// View item manager for the panoramic view item. It keeps the selected configuration id
    /// and the selected camera as view item properties.
    /// </summary>
    public class VelneRenViewItemManager : ViewItemManager
    {
        #region Private fields

        private Guid _selectedConfigId;
        private string _selectedConfigName;

        // Configuration items for ALL stored instances for the plugin/kind of this manager
        private List<Item> _configItems;

        private Item _selectedCamera;
        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="VelneRenViewItemManager"/>
        /// </summary>
        public VelneRenViewItemManager()
            : base("VelneRenViewItemManager")
        {
            _selectedCamera = null;
        }


        public override void PropertiesLoaded()
        {
            string selectedGUIDString = GetProperty("SelectedGUID");

            _configItems = Configuration.Instance.GetItemConfigurations(VelneRenDefinition.VelneRenPluginId, null, VelneRenDefinition.VelneRenKind);

            // The id is restored only when the configuration list is present, so the setter below
            // can look up the name; without it SelectedConfigId keeps its default and the stored value stays
            // untouched.
            if (selectedGUIDString != null && _configItems != null)
            {
                // Throws FormatException if the stored string is not a valid Guid. Assigning
                // through the property also writes the value back and saves.
                SelectedConfigId = new Guid(selectedGUIDString);
            }
        }


        public override ViewItemUserControl GenerateViewItemUserControl()
        {
            return new VelneRenViewItemUserControl(this);
        }


        public override PropertiesUserControl GeneratePropertiesUserControl()
        {
            return new VelneRenPropertiesUserControl(this);
        }
        #endregion

        #region Public properties

        /// <summary>
        /// A list of all Configuration items for the ViewItemPlugin and ViewItemKind of this manager
        /// These configuration items are the basis for setting Guid and are to be used to associate
        /// to VideoOS.Platform.Configuration.GetItemConfiguration calls
        /// </summary>
        public List<Item> ConfigItems
        {
            get { return _configItems; }
        }

        /// <summary>
        /// ConfigItem to define instance configuration - set to one of ConfigItems
        /// </summary>
        public Guid SelectedConfigId
        {
            get { return _selectedConfigId; }
            set
            {
                _selectedConfigId = value;
                SetProperty("SelectedGUID", _selectedConfigId.ToString());
                // When the id matches no item, SelectedConfigName keeps its previous value instead of being
                // cleared.
                if (_configItems != null)
                {
                    foreach (Item it in _configItems)
                    {
                        if (it.FQID.ObjectId == _selectedConfigId)
                        {
                            // No break, so with duplicate ids the last match wins.
                            SelectedConfigName = it.Name;
                        }
                    }
                }
                // Every assignment saves at once, including the one made while properties are
                // being loaded.
                SaveProperties();
            }
        }

        public Item SelectedCamera
        {
            get { return _selectedCamera; }
            set
            {
                _selectedCamera = value;
                // Assigning null clears only the field; the stored FQIDs stay, so the old camera
                // returns after a reload.
                if (_selectedCamera != null)
                {
                    // The same FQID XML is stored under two keys; both are written on every change
                    // so they never differ.
                    SetProperty("SelectedFQID", _selectedCamera.FQID.ToXmlNode().OuterXml);
                    SetProperty("EmbeddedCameraFQID", _selectedCamera.FQID.ToXmlNode().OuterXml);
                    SaveProperties();
                }
            }
        }

        public string SelectedConfigName
        {
            get { return _selectedConfigName; }
            set { _selectedConfigName = value; }
        }

        #endregion

        /// <summary>
        /// Public entry point for saving, since SaveProperties is called only from inside this
        /// class.
        /// </summary>
        public void SaveAllProperties()
        {
            SaveProperties();
        }
    }
}
