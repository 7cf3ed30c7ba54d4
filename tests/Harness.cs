/*
 * Builds a throwaway host for the view item and gives tests ways to drive and read it. The
 * constructor writes four frame files and a site file into a new temp folder. It loads that site
 * into the shared Configuration and makes the folder the process's current directory. Start then
 * sets the camera property, creates the control through the manager, shows it in a 400 by 300 form
 * and initialises it. Tests act through reflection on private fields and protected On methods,
 * pump window messages with WaitFor or Pump, and read results from the screen, the wrapper or the
 * frame counter. The site, current directory and counter are process-wide, so two harnesses alive
 * at once would overwrite each other's.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VelneRen.Client;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;
using Message = VideoOS.Platform.Messaging.Message;

namespace Tests
{
    /// <summary>
    /// Does the host's part for one view item: a temporary site with one camera whose recording has four
    /// frames of plain colours in two sequences, the current folder that the plug-in reads its dewarp mode
    /// from, and the control hosted in a shown Form.
    /// </summary>
    public sealed class Harness : IDisposable
    {
        public static readonly DateTime T0 = new DateTime(2026, 1, 1, 10, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Frames sit at 0, 1, 10 and 11 s. The 9 s gap between the second and third frames exceeds
        /// the 5 s sequence limit, so frames 0 and 1 form one sequence and frames 2 and 3 the
        /// other.
        /// </summary>
        public static readonly TimeSpan[] Offsets = { TimeSpan.Zero, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(11) };
        /// <summary>
        /// Red, green, blue and yellow, one per frame in order, so the screen colour tells which
        /// frame is shown.
        /// </summary>
        public static readonly Color[] Colours = { Color.FromArgb(200, 0, 0), Color.FromArgb(0, 200, 0), Color.FromArgb(0, 0, 200), Color.FromArgb(200, 200, 0) };
        /// <summary>
        /// The ids of the two plug-in configuration items that the constructor writes into
        /// site.xml.
        /// </summary>
        public const string ConfigId1 = "11111111-0000-0000-0000-000000000001", ConfigId2 = "11111111-0000-0000-0000-000000000002";

        /// <summary>
        /// A new Guid for each harness keeps each run's folder apart.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "velneren-" + Guid.NewGuid());
        public readonly string Recording;
        public readonly Item Camera;
        public readonly VelneRenViewItemManager Manager = new VelneRenViewItemManager();
        public VelneRenViewItemUserControl Control;
        public Form Form;

        public Harness(string dewarpMode = null)
        {
            Recording = Path.Combine(Folder, "cam");
            Directory.CreateDirectory(Recording);
            // The folder that the dewarp mode file goes into; it is created even when no mode is
            // given.
            Directory.CreateDirectory(Path.Combine(Folder, "MIPPlugins", "TelnoRix"));
            for (int i = 0; i < Offsets.Length; i++)
                using (Bitmap frame = new Bitmap(64, 64))
                {
                    using (Graphics g = Graphics.FromImage(frame))
                        g.Clear(Colours[i]);
                    // Each file is named with the pattern that the recording is parsed with. T0 is
                    // UTC, so each file reads back as T0 plus its offset.
                    frame.Save(Path.Combine(Recording, (T0 + Offsets[i]).ToString("yyyyMMdd'T'HHmmss.fff") + ".png"), ImageFormat.Png);
                }
            // Both configuration items carry the same kind and plug-in attributes.
            string plugin = "kind=\"51a6ca85-f6df-4daf-b5db-f4b5ce0e2e3b\" plugin=\"b14769ac-8c6c-407b-8ef1-099d3cfa42e3\"";
            File.WriteAllText(Path.Combine(Folder, "site.xml"), "<site><item kind=\"Camera\" id=\"22222222-0000-0000-0000-000000000001\" name=\"Cam A\" recording=\"cam\" />"
                + "<item " + plugin + " id=\"" + ConfigId1 + "\" name=\"Setup one\" /><item " + plugin + " id=\"" + ConfigId2 + "\" name=\"Setup two\" /></site>");
            Configuration.Instance.Load(Path.Combine(Folder, "site.xml"));
            Camera = Configuration.Instance.GetItemsOfKind(Kind.Camera)[0];
            if (dewarpMode != null)
                File.WriteAllText(Path.Combine(Folder, "MIPPlugins", "TelnoRix", "DewarpMode.txt"), dewarpMode);
            // Changes the directory for the whole process. Dispose moves it back out to the temp
            // folder before deleting, because Windows will not delete a process's current
            // directory.
            Environment.CurrentDirectory = Folder;
            Manager.PropertiesFile = Path.Combine(Folder, "viewitem.xml");
        }

        public Harness Start(Mode mode = Mode.ClientLive, bool withCamera = true)
        {
            // Without the camera, the FQID property is still unset when PropertiesLoaded runs.
            if (withCamera)
                Manager.SetProperty("FQID", Camera.FQID.ToXmlNode().OuterXml);
            Manager.PropertiesLoaded();
            Control = (VelneRenViewItemUserControl)Manager.GenerateViewItemUserControl();
            // The mode is set on the control before it is shown or initialised. Later changes go
            // through SetMode, which also posts the message.
            Control.WindowInformation.Mode = mode;
            Form = new Form { ClientSize = new Size(400, 300), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
            Control.Dock = DockStyle.Fill;
            Form.Controls.Add(Control);
            Form.Show();
            Control.Init();
            // Lets the first window messages and timers run before the test goes on.
            Pump(100);
            return this;
        }

        public void Close()
        {
            // Closes the control before its form is disposed. Clearing Control tells Dispose that
            // nothing is left to close.
            Control.Close();
            Form.Dispose();
            Control = null;
        }

        public void Dispose()
        {
            if (Control != null)
                Close();
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Folder, true);
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            // Polls every 10 ms, running pending window messages first so that handlers on the
            // test thread get to act. One last check after the deadline returns the final state.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (condition())
                    return true;
                Thread.Sleep(10);
            }
            return condition();
        }

        public static void Pump(int milliseconds)
        {
            // A condition that is never true turns WaitFor into a plain message pump for the given
            // time.
            WaitFor(() => false, milliseconds);
        }

        /// <summary>Frames that the host SDK has handed out and that are not yet disposed.</summary>
        public static int UndisposedFrames()
        {
            // Reads the stub's private static counter by its name, so renaming that field makes
            // this lookup fail.
            return (int)typeof(VideoOS.Platform.Data.BitmapPlane).GetField("_undisposed", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        public T Field<T>(string name)
        {
            // Reads a private field of the control by name; T must match the field's type or the
            // cast throws.
            return (T)typeof(VelneRenViewItemUserControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Control);
        }

        /// <summary>Clicks a toolbar or menu button, after a mouse move that shows the toolbar as a user's does.</summary>
        public void Click(string button)
        {
            if (!Field<Panel>("ToolBarBottom").Visible)
                Mouse("OnMouseMove", MouseButtons.None, _mouseX = 100 - _mouseX, 50);
            Field<Button>(button).PerformClick();
        }

        private int _mouseX;

        /// <summary>Raises a protected event method, as the window system does: OnMouseDown, OnMouseWheel, ...</summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            // The method is found on Control but invoked on the given control, so an override in
            // the control's own class is the one that runs.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
        }

        public void Mouse(string method, MouseButtons button, int x, int y, int delta = 0)
        {
            Raise(Control, method, new MouseEventArgs(button, 1, x, y, delta));
        }

        public unsafe float[] PTZ()
        {
            float pan = 0, tilt = 0, zoom = 0;
            // Asks the wrapper that the control holds, through the interface, for the current pan,
            // tilt and zoom.
            Field<GEISDKWrapperInterface.IGEISDKWrapper>("m_GEISDKWrapper").GetPTZ(&pan, &tilt, &zoom);
            return new[] { pan, tilt, zoom };
        }

        private unsafe delegate void GetInt(int* value);

        /// <summary>The SDK's wall angle, read through the wrapper that the control loaded.</summary>
        public unsafe int WallAngle()
        {
            int angle = 0;
            ((GetInt)Delegate.CreateDelegate(typeof(GetInt), Field<object>("m_GEISDKWrapper"), "GetWallAngle"))(&angle);
            return angle;
        }

        /// <summary>The colour on the screen at the middle of the view item.</summary>
        public Color ScreenColour()
        {
            // Takes the pixel from the screen, so the form must be shown and uncovered for the
            // colour to be the view item's.
            Point middle = Control.PointToScreen(new Point(Control.Width / 2, Control.Height / 2));
            using (Bitmap pixel = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(pixel))
                    g.CopyFromScreen(middle, Point.Empty, new Size(1, 1));
                Color c = pixel.GetPixel(0, 0);
                // The colour is rebuilt from R, G and B alone, so the ToArgb comparison in Shows
                // ignores alpha.
                return Color.FromArgb(c.R, c.G, c.B);
            }
        }

        public bool Shows(Color colour, int milliseconds = 5000)
        {
            // Gives false if the colour has not appeared within the time.
            return WaitFor(() => ScreenColour().ToArgb() == colour.ToArgb(), milliseconds);
        }

        public static void Post(string messageId, object data)
        {
            EnvironmentManager.Instance.PostMessage(new Message(messageId, data));
        }

        public void SetMode(Mode mode)
        {
            // Updates the mode the control reads before posting. The stub delivers the post at
            // once on this thread, so the handlers see the new mode.
            Control.WindowInformation.Mode = mode;
            Post(MessageId.System.ModeChangedIndication, mode);
        }

        /// <summary>Answers the next modal dialog of type T that the control opens.</summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            // Polls every 50 ms. A WinForms timer ticks on the UI thread even while a modal dialog
            // runs its own loop, so this must be called before the action that opens the dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    // Stopped before answering, so the answer runs only once.
                    timer.Stop();
                    answer(dialog);
                }
            };
            timer.Start();
        }
    }
}
