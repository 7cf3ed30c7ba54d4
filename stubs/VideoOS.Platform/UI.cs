// Stand-in for the host client's SDK: the dialog that lets the user pick one of the site's items.
using System;
using System.Windows.Forms;

namespace VideoOS.Platform.UI
{
    /// <summary>Lists the site's items of KindFilter. OK returns the chosen item, or null when none is chosen.</summary>
    public class ItemPickerForm : Form
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill };

        public Guid KindFilter { get; set; }
        public Item SelectedItem { get; set; }
        public bool AutoAccept { get; set; }

        public ItemPickerForm()
        {
            Text = "Select an item";
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(_list);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            _list.DoubleClick += (s, e) =>
            {
                if (AutoAccept && _list.SelectedItem != null)
                {
                    DialogResult = DialogResult.OK;
                }
            };
            FormClosing += (s, e) =>
            {
                if (DialogResult == DialogResult.OK)
                    SelectedItem = _list.SelectedItem as Item;
            };
        }

        public void Init()
        {
            _list.Items.Clear();
            foreach (Item item in Configuration.Instance.GetItemsOfKind(KindFilter))
            {
                _list.Items.Add(item);
                if (SelectedItem != null && item.FQID.ObjectId == SelectedItem.FQID.ObjectId)
                    _list.SelectedItem = item;
            }
        }
    }
}
