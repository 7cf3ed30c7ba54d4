// Stand-in for the host client's SDK (namespace VideoOS.Platform): only the members that the plug-in and the
// example host call. The site is one XML file that the host names; see the README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using VideoOS.Platform.Messaging;

namespace VideoOS.Platform
{
    public enum Mode { ClientLive, ClientPlayback, ClientSetup }

    public static class Kind
    {
        public static readonly Guid Camera = new Guid("5135ba21-f1dc-4321-806a-6ce2017343c0");
    }

    public class CommunicationMIPException : Exception
    {
        public CommunicationMIPException(string message, Exception inner) : base(message, inner) { }
    }

    public class FQID
    {
        public Guid ObjectId { get; set; }
        public Guid Kind { get; set; }

        public FQID() { }

        /// <summary>Reads the text that ToXmlNode wrote; text that holds no FQID gives an empty one.</summary>
        public FQID(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                ObjectId = new Guid(doc.SelectSingleNode("/FQID/ObjectId").InnerText);
                Kind = new Guid(doc.SelectSingleNode("/FQID/Kind").InnerText);
            }
            catch (Exception)
            {
                ObjectId = Guid.Empty;
                Kind = Guid.Empty;
            }
        }

        public XmlNode ToXmlNode()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<FQID><ObjectId>" + ObjectId + "</ObjectId><Kind>" + Kind + "</Kind></FQID>");
            return doc.DocumentElement;
        }
    }

    public class Item
    {
        public FQID FQID { get; set; }
        public string Name { get; set; }
        /// <summary>The plug-in that a configuration item belongs to.</summary>
        public Guid PluginId { get; set; }
        /// <summary>A camera's recording: a folder of frames named by their UTC time.</summary>
        public string RecordingFolder { get; set; }

        public override string ToString() { return Name; }
    }

    public class Configuration
    {
        public static Configuration Instance { get; } = new Configuration();

        private List<Item> _items = new List<Item>();

        /// <summary>
        /// Reads the site: &lt;site&gt; with &lt;item kind="Camera" id="..." name="..." recording="folder"/&gt; and
        /// &lt;item kind="guid" plugin="guid" id="..." name="..."/&gt;. A recording folder is relative to the site file.
        /// </summary>
        public void Load(string siteFile)
        {
            siteFile = Path.GetFullPath(siteFile);
            XmlDocument doc = new XmlDocument();
            doc.Load(siteFile);
            List<Item> items = new List<Item>();
            foreach (XmlElement e in doc.SelectNodes("/site/item"))
            {
                string kind = e.GetAttribute("kind");
                string plugin = e.GetAttribute("plugin");
                string recording = e.GetAttribute("recording");
                items.Add(new Item
                {
                    FQID = new FQID { ObjectId = new Guid(e.GetAttribute("id")), Kind = kind == "Camera" ? Platform.Kind.Camera : new Guid(kind) },
                    Name = e.GetAttribute("name"),
                    PluginId = plugin == "" ? Guid.Empty : new Guid(plugin),
                    RecordingFolder = recording == "" ? null : Path.Combine(Path.GetDirectoryName(siteFile), recording)
                });
            }
            _items = items;
        }

        public Item GetItem(FQID fqid)
        {
            return _items.FirstOrDefault(i => i.FQID.ObjectId == fqid.ObjectId);
        }

        public List<Item> GetItemConfigurations(Guid pluginId, Item parent, Guid kind)
        {
            return _items.Where(i => i.PluginId == pluginId && i.FQID.Kind == kind).ToList();
        }

        public List<Item> GetItemsOfKind(Guid kind)
        {
            return _items.Where(i => i.FQID.Kind == kind).ToList();
        }
    }

    public class EnvironmentManager
    {
        public static EnvironmentManager Instance { get; } = new EnvironmentManager();

        private class Receiver
        {
            public MessageReceiver Handler;
            public MessageIdFilter Filter;
        }

        private readonly List<Receiver> _receivers = new List<Receiver>();

        public object RegisterReceiver(MessageReceiver handler, MessageIdFilter filter)
        {
            Receiver receiver = new Receiver { Handler = handler, Filter = filter };
            lock (_receivers)
                _receivers.Add(receiver);
            return receiver;
        }

        public void UnRegisterReceiver(object receiver)
        {
            lock (_receivers)
                _receivers.Remove(receiver as Receiver);
        }

        public void PostMessage(Message message)
        {
            PostMessage(message, null, null);
        }

        /// <summary>Delivers the message, on the caller's thread, to each receiver whose filter matches its id.</summary>
        public void PostMessage(Message message, FQID destination, FQID sender)
        {
            // This stub runs the handlers before PostMessage returns. The SDK's PostMessage queues
            // the message and returns at once.
            Receiver[] receivers;
            lock (_receivers)
                receivers = _receivers.Where(r => r.Filter.MessageId == message.MessageId).ToArray();
            foreach (Receiver r in receivers)
                r.Handler(message, destination, sender);
        }

        public void ExceptionHandler(string where, Exception ex)
        {
            Console.Error.WriteLine(where + ": " + ex);
        }

        public void ExceptionDialog(string where, Exception ex)
        {
            // This stub only writes to the error stream; the SDK shows the error to the user in a
            // dialog.
            Console.Error.WriteLine(where + ": " + ex);
        }
    }

    public class SecurityAction
    {
    }

    public abstract class PluginDefinition
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public virtual string Manufacturer => "";
        public virtual string VersionString => "";
        public virtual System.Drawing.Image Icon => null;
        public virtual Guid SharedNodeId => Guid.Empty;
        public virtual bool UserControlFillEntirePanel => false;
        public virtual bool IncludeInExport => false;
        public virtual List<string> PluginDefinedMessageIds => new List<string>();
        public virtual List<SecurityAction> SecurityActions { get; set; }
        public virtual List<Admin.ItemNode> ItemNodes => new List<Admin.ItemNode>();
        public virtual List<Client.ViewItemPlugin> ViewItemPlugins => new List<Client.ViewItemPlugin>();
        public virtual List<Client.OptionsDialogPlugin> OptionsDialogPlugins => new List<Client.OptionsDialogPlugin>();
        public virtual List<Background.BackgroundPlugin> BackgroundPlugins => new List<Background.BackgroundPlugin>();
        public abstract void Init();
        public abstract void Close();
        public virtual Client.ExportManager GenerateExportManager(Client.ExportParameters exportParameters) { return null; }
    }
}

namespace VideoOS.Platform.Admin
{
    public class ItemNode
    {
    }
}

namespace VideoOS.Platform.Background
{
    public abstract class BackgroundPlugin
    {
    }
}
