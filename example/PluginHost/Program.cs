// The example host: it does the client's part for the plug-in and no more. It loads every plug-in definition
// from MIPPlugins/*/, shows one view item of the first view-item plug-in, and gives the client's controls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;
using Message = VideoOS.Platform.Messaging.Message;

namespace PluginHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The first argument names the site file, else site/site.xml beside the executable; it
            // is made absolute before the current folder changes, so a relative argument still
            // resolves against the folder the host was started from.
            string siteFile = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site", "site.xml"));
            // The plug-in reads MIPPlugins\TelnoRix\DewarpMode.txt relative to the current folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Loaded before any plug-in definition is constructed or initialised, so the
            // configuration is already in place for them.
            Configuration.Instance.Load(siteFile);

            List<PluginDefinition> definitions = new List<PluginDefinition>();
            // Each subfolder of MIPPlugins holds one plug-in; GetDirectories throws if MIPPlugins
            // does not exist.
            foreach (string folder in Directory.GetDirectories(Path.Combine(Environment.CurrentDirectory, "MIPPlugins")))
            {
                // A plug-in's own dependencies lie beside it.
                AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
                {
                    // One handler is added per folder and each lambda captures its own folder, as
                    // a foreach variable is fresh on every pass; the runtime asks the handlers in
                    // order of registration and takes the first non-null result, so a name found
                    // in two folders comes from the folder registered first.
                    string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                    // Null means this folder cannot supply the assembly, leaving it to later
                    // handlers or the normal load failure.
                    return File.Exists(file) ? Assembly.LoadFrom(file) : null;
                };
                foreach (string dll in Directory.GetFiles(folder, "*.dll"))
                {
                    Type[] types;
                    // A DLL that cannot be loaded or whose types cannot all be listed, such as a
                    // native library, is skipped rather than ending the host.
                    try { types = Assembly.LoadFrom(dll).GetTypes(); }
                    catch (Exception) { continue; }
                    // Every concrete PluginDefinition subclass is created with its parameterless
                    // constructor; this call is outside the try, so a throw here ends startup.
                    definitions.AddRange(types.Where(t => t.IsSubclassOf(typeof(PluginDefinition)) && !t.IsAbstract)
                        .Select(t => (PluginDefinition)Activator.CreateInstance(t)));
                }
            }
            // All definitions are initialised before the form is built, because the form asks them
            // for view item, options and export plug-ins.
            foreach (PluginDefinition definition in definitions)
                definition.Init();

            Application.EnableVisualStyles();
            // The site folder is passed so the view item and options property files are kept
            // beside the site file.
            Application.Run(new HostForm(definitions, Path.GetDirectoryName(siteFile)));
        }
    }

    /// <summary>
    /// Main window: a button bar on top, the one view item filling the middle, a status line at the
    /// bottom; the buttons post mode, playback and theme messages, and a 100 ms timer moves the
    /// playback clock while playing.
    /// </summary>
    public class HostForm : Form
    {
        private readonly List<PluginDefinition> _definitions;
        private readonly string _siteFolder;
        private readonly ViewItemManager _manager;
        private readonly ViewItemUserControl _viewItem;
        private readonly Label _clock = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        private readonly Label _status = new Label { Dock = DockStyle.Bottom, Height = 20 };
        /// <summary>
        /// This is the Windows Forms timer, so Tick runs on the UI thread like the button handlers
        /// that also change _time.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 100 };
        /// <summary>
        /// Playback clock in UTC; it starts at the host's start time until playback mode or a Goto
        /// moves it.
        /// </summary>
        private DateTime _time = DateTime.UtcNow;
        /// <summary>
        /// 1 while playing forward, -1 while playing in reverse, 0 when stopped; each tick moves
        /// the clock by 100 ms times this.
        /// </summary>
        private int _direction;

        public HostForm(List<PluginDefinition> definitions, string siteFolder)
        {
            _definitions = definitions;
            _siteFolder = siteFolder;
            Text = "Plug-in host";
            ClientSize = new Size(900, 640);

            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            // Adds one button per call; the bar lays controls out left to right, so the order of
            // the calls below is the order on screen.
            Action<string, Action> add = (text, action) =>
            {
                Button button = new Button { Text = text, AutoSize = true };
                button.Click += (s, e) => action();
                bar.Controls.Add(button);
            };
            add("Live", () => SetMode(Mode.ClientLive));
            add("Playback", () => SetMode(Mode.ClientPlayback));
            add("Setup", () => SetMode(Mode.ClientSetup));
            foreach (string command in new[] { "Begin", "PreviousSequence", "Previous", "PlayReverse", "PlayStop", "PlayForward", "Next", "NextSequence", "End" })
                add(command, () => PlaybackCommand(command));
            bar.Controls.Add(_clock);
            add("Light", () => SetTheme(ThemeType.Light));
            add("Dark", () => SetTheme(ThemeType.Dark));
            add("Options", ShowOptions);
            add("Properties", ShowProperties);
            add("Export", Export);
            add("Print", () => _viewItem.Print());

            // Only the first view-item plug-in, taken from the first definition that has any, is
            // shown; First throws if no definition offers one.
            ViewItemPlugin plugin = definitions.SelectMany(d => d.ViewItemPlugins).First();
            _manager = plugin.GenerateViewItemManager();
            // The file must be named before LoadProperties, which does nothing when the name is
            // null or the file is missing; PropertiesLoaded then runs before the control is
            // generated.
            _manager.PropertiesFile = Path.Combine(siteFolder, "viewitem.properties.xml");
            _manager.LoadProperties();
            _manager.PropertiesLoaded();
            _viewItem = _manager.GenerateViewItemUserControl();
            _viewItem.Dock = DockStyle.Fill;
            _viewItem.ClickEvent += (s, e) => _status.Text = "View item clicked";
            _viewItem.DoubleClickEvent += (s, e) => _status.Text = "View item double-clicked";
            // Docking goes from the last added control to the first, so the status line takes the
            // bottom and the bar the top before the view item fills the rest.
            Controls.Add(_viewItem);
            Controls.Add(bar);
            Controls.Add(_status);

            // Of the SmartClient.PlaybackCommand messages, only Goto is acted on; BeginInvoke
            // queues the clock change onto the form's UI thread, where the buttons and timer also
            // change _time.
            EnvironmentManager.Instance.RegisterReceiver((message, destination, sender) =>
            {
                PlaybackCommandData data = message.Data as PlaybackCommandData;
                if (data != null && data.Command == "Goto")
                    BeginInvoke(new Action(() => { _time = data.DateTime; ShowClock(); }));
                return null;
            }, new MessageIdFilter("SmartClient.PlaybackCommand"));
            _timer.Tick += (s, e) => Tick();
            // The view item is initialised only once the form is shown and its window exists, and
            // only then does the clock start ticking.
            Shown += (s, e) => { _viewItem.Init(); _timer.Start(); };
            FormClosing += (s, e) =>
            {
                // The timer stops first so no tick posts a time to a closing view item; the view
                // item closes before the definitions that created it.
                _timer.Stop();
                _viewItem.Close();
                foreach (PluginDefinition definition in _definitions)
                    definition.Close();
            };
            // Shows the start time before the first tick.
            ShowClock();
        }

        private void SetMode(Mode mode)
        {
            // A mode change always stops playing, so returning to playback starts with the clock
            // still.
            _direction = 0;
            _viewItem.WindowInformation.Mode = mode;
            EnvironmentManager.Instance.PostMessage(new Message(MessageId.System.ModeChangedIndication, mode));
            if (mode == Mode.ClientPlayback)
            {
                // The clock starts at the selected camera's first recorded frame.
                Item camera = Configuration.Instance.GetItem(new FQID(_manager.GetProperty("FQID") ?? ""));
                // Recording file names are fixed-width timestamps in the pattern below, so the
                // first name in ordinal order is the earliest; an unknown camera or missing folder
                // leaves the clock where it was.
                string first = camera != null && Directory.Exists(camera.RecordingFolder)
                    ? Directory.GetFiles(camera.RecordingFolder).Select(Path.GetFileNameWithoutExtension).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault() : null;
                if (first != null)
                    _time = DateTime.SpecifyKind(DateTime.ParseExact(first, "yyyyMMdd'T'HHmmss.fff", null), DateTimeKind.Utc);
                // Posted even when no recording was found, so the view item always gets a time on
                // entering playback.
                PostTime();
            }
            _status.Text = "Mode: " + mode;
        }

        private void PlaybackCommand(string command)
        {
            // Only PlayForward and PlayReverse start the clock; every other command, the step and
            // jump ones included, stops it and is only passed on as a PlaybackIndication.
            _direction = command == "PlayForward" ? 1 : command == "PlayReverse" ? -1 : 0;
            EnvironmentManager.Instance.PostMessage(new Message("SmartClient.PlaybackIndication", new PlaybackCommandData { Command = command }));
        }

        private void Tick()
        {
            if (_direction != 0 && _viewItem.WindowInformation.Mode == Mode.ClientPlayback)
            {
                // Each 100 ms tick moves the clock 100 ms, so playback runs at real speed in
                // either direction.
                _time = _time.AddMilliseconds(100 * _direction);
                PostTime();
            }
        }

        private void PostTime()
        {
            ShowClock();
            EnvironmentManager.Instance.PostMessage(new Message("SmartClient.PlaybackCurrentTimeIndication", _time));
        }

        private void ShowClock()
        {
            // HH is the 24-hour clock and f gives tenths of a second, matching the 100 ms step.
            _clock.Text = _time.ToString("yyyy-MM-dd HH:mm:ss.f") + " UTC";
        }

        private void SetTheme(ThemeType theme)
        {
            // Set on the shared client instance before the indication is posted, so any receiver
            // that reads the theme sees the new type.
            ClientControl.Instance.Theme.ThemeType = theme;
            EnvironmentManager.Instance.PostMessage(new Message(MessageId.SmartClient.ThemeChangedIndication));
        }

        /// <summary>
        /// Shows content in a modal dialog whose one button returns OK; only that button runs
        /// onAccept, whose text becomes the status, while closing with the window's close box
        /// returns Cancel and saves nothing. Disposing the dialog disposes the content too.
        /// </summary>
        private void ShowInDialog(string title, Control content, string accept, Func<string> onAccept)
        {
            using (Form dialog = new Form { Text = title, ClientSize = new Size(360, 120), StartPosition = FormStartPosition.CenterParent })
            {
                Button button = new Button { Text = accept, Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                content.Dock = DockStyle.Fill;
                dialog.Controls.Add(content);
                dialog.Controls.Add(button);
                if (dialog.ShowDialog(this) == DialogResult.OK && onAccept != null)
                    _status.Text = onAccept();
            }
        }

        private void ShowOptions()
        {
            // Only the first options plug-in is used; with none, the button does nothing.
            OptionsDialogPlugin options = _definitions.SelectMany(d => d.OptionsDialogPlugins).FirstOrDefault();
            if (options == null)
                return;
            // Named before the control is created, so a save writes the file beside the site file.
            options.PropertiesFile = Path.Combine(_siteFolder, "options.properties.xml");
            ShowInDialog(options.Name, options.GenerateUserControl(), "Save",
                () => options.SaveChanges() ? "Options saved" : "Options not saved: " + options.GetLastSaveError());
        }

        private void ShowProperties()
        {
            ShowInDialog("Properties", _manager.GeneratePropertiesUserControl(), "Close", null);
        }

        private void Export()
        {
            // Uses the first definition marked for export, given empty export parameters.
            PluginDefinition definition = _definitions.FirstOrDefault(d => d.IncludeInExport);
            ExportManager export = definition?.GenerateExportManager(new ExportParameters());
            if (export == null)
                return;
            // The whole export runs in one step and ends with exactly one call: failed when there
            // is an error message, complete at 100 percent progress or more, cancelled otherwise.
            // A null message also counts as an error, since only the empty string means none.
            export.ExportStarting();
            if (export.LastErrorMessage != "")
                export.ExportFailed();
            else if (export.Progress >= 100)
                export.ExportComplete();
            else
                export.ExportCancelled();
            _status.Text = "Export: progress " + export.Progress + "%" + (export.LastErrorMessage != "" ? ", error " + export.LastErrorMessage : ", no error");
        }
    }
}
