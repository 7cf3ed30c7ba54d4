/*
 * Builds the picker for one view item's configuration: a read-only drop-down filled from the
 * manager's ConfigItems, with the item whose ObjectId equals SelectedConfigId pre-selected, and
 * every later choice writes its ObjectId back to the manager.
 */
using System;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace VelneRen.Client
{
    /// <summary>
    /// Properties of one view item: lists the manager's configuration items and stores the one
    /// chosen as the manager's SelectedConfigId.
    /// </summary>
    public class VelneRenPropertiesUserControl : PropertiesUserControl
    {
        private VelneRenViewItemManager _viewItemManager;
        private ComboBox comboBoxID;

        public VelneRenPropertiesUserControl(VelneRenViewItemManager viewItemManager)
        {
            _viewItemManager = viewItemManager;

            Label labelID = new Label();
            labelID.Text = "Configuration:";
            labelID.Location = new System.Drawing.Point(8, 11);
            labelID.AutoSize = true;

            comboBoxID = new ComboBox();
            comboBoxID.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxID.Location = new System.Drawing.Point(100, 8);
            comboBoxID.Width = 200;

            // With no ConfigItems the list stays empty and nothing is selected.
            if (_viewItemManager.ConfigItems != null)
            {
                foreach (Item item in _viewItemManager.ConfigItems)
                {
                    comboBoxID.Items.Add(new ComboBoxNode(item));
                    // If several items match, the last match stays selected; with no match the box
                    // starts with no selection.
                    if (item.FQID.ObjectId == _viewItemManager.SelectedConfigId)
                        comboBoxID.SelectedIndex = comboBoxID.Items.Count - 1;
                }
            }
            // Subscribed only after filling, so setting the pre-selection does not write back to
            // the manager.
            comboBoxID.SelectedIndexChanged += new EventHandler(OnIdSelect);

            this.Controls.Add(labelID);
            this.Controls.Add(comboBoxID);
            this.Size = new System.Drawing.Size(320, 40);
        }

        private void OnIdSelect(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is chosen, and the as-cast turns any other object
            // into null, so only a real node changes the id.
            ComboBoxNode node = comboBoxID.SelectedItem as ComboBoxNode;
            if (node != null)
                _viewItemManager.SelectedConfigId = node.Item.FQID.ObjectId;
        }
    }
}
