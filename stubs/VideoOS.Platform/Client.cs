// Stand-in for the host client's SDK: the plug-in base classes of the client side, and what the host sets on them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace VideoOS.Platform.Client
{
    public enum ThemeType { Light, Dark }

    public class Theme
    {
        public ThemeType ThemeType { get; set; } = ThemeType.Dark;
    }

    public class ClientControl
    {
        public static ClientControl Instance { get; } = new ClientControl();
        public Theme Theme { get; } = new Theme();
    }

    public class WindowInformation
    {
        public Mode Mode { get; set; } = Mode.ClientLive;
    }

    /// <summary>Named properties kept as text, as the view item and the options plug-ins store them.</summary>
    public class PropertyStore
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

        /// <summary>The file that SaveProperties writes and LoadProperties reads; the host names it.</summary>
        public string PropertiesFile { get; set; }

        public event EventHandler PropertyChangedEvent;

        public string GetProperty(string key)
        {
            lock (_properties)
                return _properties.TryGetValue(key, out string value) ? value : null;
        }

        public void SetProperty(string key, string value)
        {
            lock (_properties)
                _properties[key] = value;
            PropertyChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        protected void SaveProperties()
        {
            if (PropertiesFile == null)
                return;
            lock (_properties)
                new XElement("properties", _properties.Select(p => new XElement("property", new XAttribute("key", p.Key), new XAttribute("value", p.Value))))
                    .Save(PropertiesFile);
        }

        public void LoadProperties()
        {
            if (PropertiesFile == null || !System.IO.File.Exists(PropertiesFile))
                return;
            foreach (XElement p in XElement.Load(PropertiesFile).Elements("property"))
                lock (_properties)
                    _properties[(string)p.Attribute("key")] = (string)p.Attribute("value");
        }
    }

    public abstract class ViewItemManager : PropertyStore
    {
        public FQID FQID { get; } = new FQID { ObjectId = Guid.NewGuid() };
        protected ViewItemManager(string name) { }

        public virtual void PropertiesLoaded() { }
        public abstract ViewItemUserControl GenerateViewItemUserControl();
        public virtual PropertiesUserControl GeneratePropertiesUserControl() { return null; }
    }

    public abstract class ViewItemPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public virtual Image Icon => null;
        public abstract void Init();
        public abstract void Close();
        public abstract ViewItemManager GenerateViewItemManager();
    }

    public abstract class OptionsDialogPlugin : PropertyStore
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();
        public abstract OptionsDialogUserControl GenerateUserControl();
        public abstract bool SaveChanges();
        public abstract string GetLastSaveError();

        protected void SaveProperties(bool global)
        {
            // The global flag is ignored in this stub and every save goes to PropertiesFile; in
            // the client it chooses between storing the options for all users and for the current
            // user only.
            SaveProperties();
        }
    }

    public class ExportParameters
    {
    }

    public abstract class ExportManager
    {
        protected ExportManager(ExportParameters exportParameters) { }
        public abstract string LastErrorMessage { get; }
        public abstract int Progress { get; }
        public abstract void ExportStarting();
        public abstract void ExportComplete();
        public abstract void ExportFailed();
        public abstract void ExportCancelled();
    }

    public class PropertiesUserControl : UserControl
    {
    }

    public class OptionsDialogUserControl : UserControl
    {
    }

    public class ViewItemUserControl : UserControl
    {
        public event EventHandler ClickEvent;
        public event EventHandler DoubleClickEvent;

        public WindowInformation WindowInformation { get; } = new WindowInformation();
        public virtual bool Selected { get; set; }
        public bool Maximized { get; set; }
        public virtual bool Maximizable => false;
        public virtual bool Selectable => false;
        public virtual bool ShowToolbar => true;

        public virtual void Init() { }
        public virtual void Close() { }
        public virtual void Print() { }

        public void Print(string title, string information)
        {
            // This stub only writes the text to the console, whereas in the client it becomes part
            // of the view item's printout.
            Console.WriteLine("Print: " + title + ": " + information);
        }

        protected void FireClickEvent()
        {
            ClickEvent?.Invoke(this, EventArgs.Empty);
        }

        protected void FireDoubleClickEvent()
        {
            DoubleClickEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
