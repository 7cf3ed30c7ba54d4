/*
 * Drives the view item user control through a Harness host to check camera choice and the
 * properties it saves, live and playback drawing in both dewarp modes, recovery from a missing
 * recording, mode switching and shutdown, the mount, view-type and PTZ menus, mouse-driven toolbar
 * and menu timing, theme colours, click forwarding and resize layout. Most asserts look at the
 * picture through Shows with a frame colour, and at private members read by name through Field, so
 * renaming those members breaks these tests. Playback time, playback commands and theme changes
 * reach the control as messages posted through the environment, and the tests listen for the
 * control's own Goto and camera-selected messages the same way.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VelneRen.Client;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.UI;
using Xunit;

namespace Tests
{
    public class ViewItemTests
    {
        [Fact]
        public void CameraIsPickedClearedAndRestoredOnTheNextStart()
        {
            using (Harness host = new Harness())
            {
                // Starting without a camera leaves the control empty, so the picker answer set up
                // next is what supplies the camera once the select button is clicked.
                host.Start(withCamera: false);
                Harness.Answer<ItemPickerForm>(picker =>
                {
                    picker.Controls.OfType<ListBox>().Single().SelectedIndex = 0;
                    picker.DialogResult = DialogResult.OK;
                });
                host.Click("buttonSelectCamera");
                // All three properties must hold the same FQID XML, so the camera is stored under
                // every key checked here.
                string fqid = host.Camera.FQID.ToXmlNode().OuterXml;
                Assert.Equal(new[] { fqid, fqid, fqid }, new[] { "FQID", "SelectedFQID", "EmbeddedCameraFQID" }.Select(host.Manager.GetProperty));
                Assert.Equal("Cam A", host.Field<Label>("labelCameraName").Text);
                // Either of the first two frame colours counts, so the check does not depend on
                // which frame the reopened session has reached.
                Assert.True(host.Shows(Harness.Colours[0]) || host.Shows(Harness.Colours[1]), "the session reopens with the camera");
                host.Close();

                // The next start reads the saved properties back.
                VelneRenViewItemManager manager = new VelneRenViewItemManager { PropertiesFile = host.Manager.PropertiesFile };
                // A fresh manager reading the same file reproduces what a later start would load;
                // only FQID is then copied into the second harness.
                manager.LoadProperties();
                Harness next = new Harness();
                next.Manager.SetProperty("FQID", manager.GetProperty("FQID"));
                // next is created outside the using and is disposed through the value Start
                // returns, which the other tests use as the harness itself.
                using (next.Start(withCamera: false))
                {
                    Assert.Equal("Cam A", next.Field<Label>("labelCameraName").Text);
                    Assert.Equal("Cam A", next.Manager.SelectedCamera.Name);

                    Harness.Answer<ItemPickerForm>(picker =>
                    {
                        // Confirming the picker with no selection (index -1) clears the camera:
                        // FQID becomes an empty string and SelectedCamera null.
                        picker.Controls.OfType<ListBox>().Single().SelectedIndex = -1;
                        picker.DialogResult = DialogResult.OK;
                    });
                    next.Click("buttonSelectCamera");
                    Assert.Equal("", next.Manager.GetProperty("FQID"));
                    Assert.Null(next.Manager.SelectedCamera);
                }
            }
        }

        /// <summary>
        /// Judging by the wait on m_bitmapData below, "1" runs the CPU path that keeps the drawn
        /// frame and null runs the GPU path that releases it.
        /// </summary>
        [Theory]
        [InlineData("1")]
        [InlineData(null)]
        public void LiveFramesAreDrawnInCpuAndGpuMode(string dewarpMode)
        {
            using (Harness host = new Harness(dewarpMode).Start())
            {
                Assert.True(host.Shows(Harness.Colours[0], 10000));
                // Seeing Colours[0] and later Colours[2] shows that frames advance rather than one
                // image being repeated; both waits allow up to 10000 ms.
                Assert.True(host.Shows(Harness.Colours[2], 10000), "the live picture moves");
            }
        }

        [Theory]
        [InlineData("1")]
        [InlineData(null)]
        public void PlaybackFollowsTheHostsTimeAndTheStepCommands(string dewarpMode)
        {
            using (Harness host = new Harness(dewarpMode).Start(Mode.ClientPlayback))
            {
                var posted = new List<PlaybackCommandData>();
                // The receiver collects every PlaybackCommand the control posts; the lock guards
                // the list because the test clears and reads it while the handler adds to it.
                object receiver = EnvironmentManager.Instance.RegisterReceiver((m, d, s) => { lock (posted) posted.Add((PlaybackCommandData)m.Data); return null; },
                    new MessageIdFilter("SmartClient.PlaybackCommand"));
                try
                {
                    // Back from live as the client's Playback button does it: the mode, then the time, while the
                    // new session opens. The pause lets that session draw its black image over the last live frame.
                    host.SetMode(Mode.ClientLive);
                    // m_Mode reads 1 once live is active and 2 once playback is, as every mode
                    // wait in these tests expects.
                    Assert.True(Harness.WaitFor(() => host.Field<int>("m_Mode") == 1));
                    host.SetMode(Mode.ClientPlayback);
                    Harness.Post("SmartClient.PlaybackCurrentTimeIndication", Harness.T0 + TimeSpan.FromMilliseconds(1500));
                    Assert.True(Harness.WaitFor(() => host.Field<int>("m_Mode") == 2));
                    Harness.Pump(200);
                    Assert.True(host.Shows(Harness.Colours[1]));

                    // No frame lies within 1 s of 5 s: black, and the frame that this request fetches is disposed. The GPU
                    // path releases the 1 s frame once drawn, the CPU path keeps it.
                    Assert.True(Harness.WaitFor(() => dewarpMode == "1" || host.Field<object>("m_bitmapData") == null));
                    // The count taken before the 5 s request is the baseline, and it must return
                    // to this value once the frame fetched for that request is disposed.
                    int undisposed = Harness.UndisposedFrames();
                    Harness.Post("SmartClient.PlaybackCurrentTimeIndication", Harness.T0 + TimeSpan.FromSeconds(5));
                    Assert.True(host.Shows(Color.Black));
                    Assert.True(Harness.WaitFor(() => Harness.UndisposedFrames() == undisposed, 2000), "the fetched frame is disposed");

                    Harness.Post("SmartClient.PlaybackIndication", new PlaybackCommandData { Command = "PlayForward" });
                    Harness.Post("SmartClient.PlaybackCurrentTimeIndication", Harness.T0 + TimeSpan.FromMilliseconds(9500));
                    Assert.True(host.Shows(Harness.Colours[2]));
                    Harness.Post("SmartClient.PlaybackIndication", new PlaybackCommandData { Command = "PlayReverse" });
                    Harness.Post("SmartClient.PlaybackCurrentTimeIndication", Harness.T0 + TimeSpan.FromMilliseconds(500));
                    Assert.True(host.Shows(Harness.Colours[0]));
                    Harness.Post("SmartClient.PlaybackIndication", new PlaybackCommandData { Command = "PlayStop" });

                    // Each step pairs a command with the frame index it must land on, traced from
                    // the previous step: End goes to 3, PreviousSequence from 3 to 0, NextSequence
                    // from 0 to 2, Previous from 2 to 1, Begin to 0, and Next from 0 to 1. For
                    // each, the control must show Colours[i] and also post a Goto to T0 +
                    // Offsets[i].
                    foreach (var step in new[] { ("End", 3), ("PreviousSequence", 0), ("NextSequence", 2), ("Previous", 1), ("Begin", 0), ("Next", 1) })
                    {
                        // Clearing before each command keeps a Goto left over from an earlier step
                        // from passing this step's check.
                        lock (posted) posted.Clear();
                        Harness.Post("SmartClient.PlaybackIndication", new PlaybackCommandData { Command = step.Item1 });
                        Assert.True(host.Shows(Harness.Colours[step.Item2]), step.Item1);
                        Assert.True(Harness.WaitFor(() => { lock (posted) return posted.Any(p => p.Command == "Goto" && p.DateTime == Harness.T0 + Harness.Offsets[step.Item2]); }), step.Item1);
                    }

                    // Only the selected item follows the step commands.
                    host.Control.Selected = false;
                    Harness.Post("SmartClient.PlaybackIndication", new PlaybackCommandData { Command = "End" });
                    // With the item deselected, End must not bring up Colours[3] within 1 s.
                    Assert.False(host.Shows(Harness.Colours[3], 1000));
                }
                finally
                {
                    // Unregistering in finally means a failed assert does not leave the receiver
                    // listening during later tests.
                    EnvironmentManager.Instance.UnRegisterReceiver(receiver);
                }
            }
        }

        [Fact]
        public void MissingRecordingShowsTheErrorUntilItIsBack()
        {
            using (Harness host = new Harness())
            {
                // Renaming the recording folder before Start makes playback open against a missing
                // recording; moving it back is expected to hide the error within 8 s with no
                // restart.
                Directory.Move(host.Recording, host.Recording + ".away");
                host.Start(Mode.ClientPlayback);
                Label error = host.Field<Label>("labelErrorMessage");
                Assert.True(Harness.WaitFor(() => error.Visible));
                Assert.Equal("Connection lost to server ...", error.Text);

                Directory.Move(host.Recording + ".away", host.Recording);
                Assert.True(Harness.WaitFor(() => !error.Visible, 8000));
            }
        }

        [Fact]
        public void ModeChangesSwitchSessionsAndCloseStopsEverything()
        {
            using (Harness host = new Harness().Start())
            {
                Assert.True(Harness.WaitFor(() => host.Field<int>("m_Mode") == 1));
                host.SetMode(Mode.ClientPlayback);
                Assert.True(Harness.WaitFor(() => host.Field<int>("m_Mode") == 2));
                host.SetMode(Mode.ClientLive);
                Assert.True(Harness.WaitFor(() => host.Field<int>("m_Mode") == 1));

                VelneRenViewItemUserControl control = host.Control;
                host.Control.Close();
                // After Close, each worker thread field and the wrapper must be null, and a mode
                // change afterwards must leave _RequestQueue empty.
                foreach (string thread in new[] { "_mainThread", "_fetchThread", "_imageDisplayThread", "m_GEISDKWrapper" })
                    Assert.Null(host.Field<object>(thread));
                host.SetMode(Mode.ClientPlayback);
                Assert.Empty(host.Field<System.Collections.Queue>("_RequestQueue"));
                host.Form.Dispose();
                host.Control = null;
            }
        }

        [Fact]
        public void CameraMountMenuSetsTheWallAngle()
        {
            using (Harness host = new Harness())
            {
                // An unknown MountType such as "Sideways" is expected to fall back to Auto on
                // start, giving a wall angle of 1000 and storing "Auto".
                host.Manager.SetProperty("MountType", "Sideways");
                host.Start();
                Assert.Equal(1000, host.WallAngle());
                Assert.Equal("Auto", host.Manager.GetProperty("MountType"));

                host.Click("buttonOptions");
                host.Click("buttonSetCameraAngle");
                Assert.True(host.Field<Panel>("panelCameraMount").Visible);
                // Each mount maps to a wall angle: Ceiling 90, Wall 0, Table -90 and Auto 1000.
                // Button and check-mark names are built from the mount name, with Auto spelled
                // MountAuto rather than AutoMount.
                foreach (var mount in new[] { ("Ceiling", 90), ("Wall", 0), ("Table", -90), ("Auto", 1000) })
                {
                    host.Click("buttonSelect" + (mount.Item1 == "Auto" ? "MountAuto" : mount.Item1 + "Mount"));
                    Assert.Equal(mount.Item2, host.WallAngle());
                    Assert.Equal(mount.Item1, host.Manager.GetProperty("MountType"));
                    Assert.True(host.Field<PictureBox>(mount.Item1 == "Auto" ? "pictureboxSetMountAutoCheck" : "pictureboxSet" + mount.Item1 + "MountCheck").Visible);
                }
                // The loop ends on Auto, so the hidden Ceiling mark shows that choosing one mount
                // clears the other marks.
                Assert.False(host.Field<PictureBox>("pictureboxSetCeilingMountCheck").Visible);
            }
        }

        [Fact]
        public void ViewTypeMenuSetsTheViewType()
        {
            using (Harness host = new Harness())
            {
                host.Start();
                // VCam is the view type expected on a fresh start with no saved choice.
                Assert.Equal("VCam", host.Manager.GetProperty("ViewType"));
                host.Click("buttonOptions");
                host.Click("buttonSetViewType");
                foreach (string type in new[] { "Panorama", "PanoramaWide", "PanoramaNarrow", "Fisheye", "VCam" })
                {
                    host.Click("buttonSetView" + type);
                    Assert.Equal(type, host.Manager.GetProperty("ViewType"));
                    Assert.True(host.Field<PictureBox>("pictureboxSetView" + type + "Check").Visible);
                }
                // After the loop ends on VCam, the Fisheye mark is hidden, and the last choice
                // reaches the properties file without any explicit save.
                Assert.False(host.Field<PictureBox>("pictureboxSetViewFisheyeCheck").Visible);
                Assert.Contains("VCam", File.ReadAllText(host.Manager.PropertiesFile));
            }
        }

        [Fact]
        public void PtzIsSavedResetAndRestored()
        {
            // German culture uses a comma as decimal separator, so "12.5" must still be read and
            // written back with a point; finally sets the invariant culture afterwards.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                using (Harness host = new Harness())
                {
                    host.Manager.SetProperty("Pan", "12.5");
                    host.Manager.SetProperty("Tilt", "-20");
                    host.Manager.SetProperty("Zoom", "60");
                    host.Start();
                    // Pan, tilt and zoom are applied from the saved properties when the session
                    // opens, hence the wait rather than a direct check.
                    Assert.True(Harness.WaitFor(() => host.PTZ().SequenceEqual(new[] { 12.5f, -20f, 60f })), "restored when the session opens");

                    // One wheel notch of -120 takes zoom from 60 to 70, as the saved values show,
                    // while pan and tilt stay as restored.
                    host.Mouse("OnMouseWheel", MouseButtons.None, 10, 10, -120);
                    host.Click("buttonOptions");
                    host.Click("buttonSavePTZ");
                    Assert.Equal(new[] { "12.5", "-20", "70" }, new[] { "Pan", "Tilt", "Zoom" }.Select(host.Manager.GetProperty));

                    host.Manager.SetProperty("MountType", "Wall");
                    // With MountType Wall, reset gives pan 90, tilt 90 and zoom 180, and these are
                    // written to the properties right away.
                    host.Click("buttonResetPTZ");
                    Assert.Equal(new[] { 90f, 90f, 180f }, host.PTZ());
                    Assert.Equal(new[] { "90", "90", "180" }, new[] { "Pan", "Tilt", "Zoom" }.Select(host.Manager.GetProperty));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            }
        }

        [Fact]
        public void MouseTurnsTheViewAndShowsTheToolbarAndMenusForAWhile()
        {
            using (Harness host = new Harness().Start())
            {
                float[] before = host.PTZ();
                // A left drag of 40 px right and 20 px down must change both pan and tilt.
                host.Mouse("OnMouseDown", MouseButtons.Left, 100, 100);
                host.Mouse("OnMouseMove", MouseButtons.Left, 140, 120);
                host.Mouse("OnMouseUp", MouseButtons.Left, 140, 120);
                float[] after = host.PTZ();
                Assert.NotEqual(before[0], after[0]);
                Assert.NotEqual(before[1], after[1]);

                // The drag moved more than 20 px: the toolbar shows, then hides after 3 s.
                Panel toolbar = host.Field<Panel>("ToolBarBottom");
                Assert.True(toolbar.Visible);
                Assert.True(Harness.WaitFor(() => !toolbar.Visible, 4500));

                // A mouse resting on it keeps it; leaving it hides it 3 s later.
                host.Mouse("OnMouseMove", MouseButtons.None, 10, 10);
                Harness.Raise(toolbar, "OnMouseEnter", EventArgs.Empty);
                Harness.Raise(toolbar, "OnMouseHover", EventArgs.Empty);
                // Pumping 3.5 s, past the 3 s hide delay, shows that a hovering mouse holds the
                // toolbar open.
                Harness.Pump(3500);
                Assert.True(toolbar.Visible);
                Harness.Raise(toolbar, "OnMouseLeave", EventArgs.Empty);
                Assert.True(Harness.WaitFor(() => !toolbar.Visible, 4500));

                // The options button toggles its menu, which also hides 2 s after it opened.
                Panel options = host.Field<Panel>("panelOptions");
                host.Mouse("OnMouseMove", MouseButtons.None, 100, 100);
                host.Click("buttonOptions");
                Assert.True(options.Visible);
                host.Click("buttonOptions");
                Assert.False(options.Visible);
                // The third click reopens the menu and leaves it open, so it must close by itself
                // within 3 s.
                host.Click("buttonOptions");
                Assert.True(Harness.WaitFor(() => !options.Visible, 3000));
            }
        }

        [Fact]
        public void AboutShowsTheSdkVersion()
        {
            using (Harness host = new Harness().Start())
            {
                string text = null;
                // Answer gathers every label of the About dialog into one string and closes it,
                // and the version check runs on that text.
                Harness.Answer<VelneRenAboutPluginDialog>(dialog =>
                {
                    text = string.Join(" ", dialog.Controls.OfType<Label>().Select(l => l.Text));
                    dialog.Close();
                });
                host.Click("buttonAboutVelneRenPlugin");
                Assert.Contains("SDK version 0.9.1b", text);
            }
        }

        [Fact]
        public void ThemeFollowsTheClient()
        {
            // ThemeType is shared client state, so it is set to Light before Start and put back to
            // Dark in finally for the tests that follow.
            ClientControl.Instance.Theme.ThemeType = ThemeType.Light;
            try
            {
                using (Harness host = new Harness().Start())
                {
                    GradientPanel toolbar = host.Field<GradientPanel>("ToolBarBottom");
                    Assert.Equal(Color.FromArgb(255, 255, 255), toolbar.PageStartColor);
                    Assert.Equal(Color.Black, host.Field<Label>("labelCameraName").ForeColor);

                    ClientControl.Instance.Theme.ThemeType = ThemeType.Dark;
                    // Posting ThemeChangedIndication tells the control of the change, after which
                    // the toolbar's start colour must be the dark one.
                    Harness.Post(MessageId.SmartClient.ThemeChangedIndication, null);
                    Assert.Equal(Color.FromArgb(48, 57, 64), toolbar.PageStartColor);
                }
            }
            finally
            {
                ClientControl.Instance.Theme.ThemeType = ThemeType.Dark;
            }
        }

        [Fact]
        public void ClicksReachTheHostAndPrintToo()
        {
            using (Harness host = new Harness().Start())
            {
                var events = new List<string>();
                FQID selected = null;
                object receiver = EnvironmentManager.Instance.RegisterReceiver((m, d, s) => { selected = (FQID)m.Data; return null; },
                    new MessageIdFilter(MessageId.SmartClient.SelectedCameraChangedIndication));
                host.Control.ClickEvent += (s, e) => events.Add("click");
                host.Control.DoubleClickEvent += (s, e) => events.Add("double");
                host.Control.RightClickEvent += (s, e) => events.Add("right");
                // A left click, a double click and a right click must each raise their own event
                // once, in that order, and the camera's FQID must be announced through
                // SelectedCameraChangedIndication.
                host.Mouse("OnMouseClick", MouseButtons.Left, 5, 5);
                host.Mouse("OnMouseDoubleClick", MouseButtons.Left, 5, 5);
                host.Mouse("OnMouseClick", MouseButtons.Right, 5, 5);
                EnvironmentManager.Instance.UnRegisterReceiver(receiver);
                Assert.Equal(new[] { "click", "double", "right" }, events);
                Assert.Equal(host.Camera.FQID.ObjectId, selected.ObjectId);

                // Console output is redirected only around Print and restored right after, so the
                // captured text holds only what Print writes.
                TextWriter console = Console.Out;
                StringWriter printed = new StringWriter();
                Console.SetOut(printed);
                host.Control.Print();
                Console.SetOut(console);
                Assert.Contains("Name of this item", printed.ToString());
            }
        }

        [Fact]
        public void ResizeRightAlignsTheToolbarAndRoundsTheDisplaySize()
        {
            using (Harness host = new Harness().Start())
            {
                // A client size of 803 x 605 gives an image display of 800 x 600, while the
                // toolbar buttons stay right-aligned to the full 803 px width.
                host.Form.ClientSize = new Size(803, 605);
                Harness.Pump(100);
                Button about = host.Field<Button>("buttonAboutVelneRenPlugin");
                Assert.Equal(803, about.Right);
                Assert.Equal(about.Left, host.Field<Button>("buttonOptions").Right);
                // The options panel must sit directly on top of the toolbar.
                Assert.Equal(host.Field<Panel>("ToolBarBottom").Top, host.Field<Panel>("panelOptions").Bottom);
                Assert.Equal(new[] { 800, 600 }, new[] { host.Field<int>("m_nImageDisplayWidth"), host.Field<int>("m_nImageDisplayHeight") });
                Assert.True(host.Field<Label>("labelElnenixEvviviaBranding").Visible);

                // At 200 px wide the branding label must be hidden.
                host.Form.ClientSize = new Size(200, 605);
                Harness.Pump(100);
                Assert.False(host.Field<Label>("labelElnenixEvviviaBranding").Visible);
            }
        }
    }
}
