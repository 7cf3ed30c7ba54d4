// Stand-in for the host client's SDK: recorded and live pictures. A camera's recording is a folder of image
// files named by their UTC time, yyyyMMddTHHmmss.fff plus the image extension; frames more than 5 s apart lie in
// different sequences. Pictures are handed out as BGR24 planes in unmanaged memory.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace VideoOS.Platform.Data
{
    public enum BitmapFormat { BGR24 }

    public class PlaybackTimeInformationData
    {
        public FQID Item { get; set; }
        public DateTime CurrentTime { get; set; }
        public DateTime NextTime { get; set; }
        public DateTime PreviousTime { get; set; }
    }

    /// <summary>One picture as a BGR24 plane in unmanaged memory, freed by Dispose.</summary>
    public class BitmapPlane : IDisposable
    {
        private IntPtr _plane;
        private readonly int _width, _height, _stride;
        // Planes handed out and not yet disposed; the tests read it to find frames that leak.
        private static int _undisposed;

        internal BitmapPlane(string file)
        {
            using (Bitmap image = new Bitmap(file))
            using (Bitmap bgr = image.Clone(new Rectangle(0, 0, image.Width, image.Height), PixelFormat.Format24bppRgb))
            {
                System.Drawing.Imaging.BitmapData data = bgr.LockBits(new Rectangle(0, 0, bgr.Width, bgr.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                _width = data.Width;
                _height = data.Height;
                _stride = data.Stride;
                byte[] pixels = new byte[_stride * _height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                bgr.UnlockBits(data);
                _plane = Marshal.AllocHGlobal(pixels.Length);
                Marshal.Copy(pixels, 0, _plane, pixels.Length);
                Interlocked.Increment(ref _undisposed);
            }
        }

        public IntPtr GetPlanePointer(int plane) { return _plane; }
        public int GetPlaneWidth(int plane) { return _width; }
        public int GetPlaneHeight(int plane) { return _height; }
        public int GetPlaneStride(int plane) { return _stride; }

        public void Dispose()
        {
            IntPtr plane = Interlocked.Exchange(ref _plane, IntPtr.Zero);
            if (plane != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(plane);
                Interlocked.Decrement(ref _undisposed);
            }
        }
    }

    public class BitmapData : BitmapPlane
    {
        internal BitmapData(string file) : base(file) { }

        public DateTime DateTime { get; internal set; }
        public DateTime PreviousDateTime { get; set; }
        public DateTime NextDateTime { get; internal set; }
        public bool IsPreviousAvailable { get; internal set; }
    }

    /// <summary>The frames of a camera's recording, oldest first.</summary>
    internal class Recording
    {
        public readonly List<DateTime> Times = new List<DateTime>();
        public readonly List<string> Files = new List<string>();

        public Recording(Item camera)
        {
            foreach (string file in Directory.GetFiles(camera.RecordingFolder).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (DateTime.TryParseExact(Path.GetFileNameWithoutExtension(file), "yyyyMMdd'T'HHmmss.fff", CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime time))
                {
                    Times.Add(time);
                    Files.Add(file);
                }
            }
        }

        /// <summary>True when frame i begins a sequence: it is the first, or more than 5 s after the one before.</summary>
        public bool StartsSequence(int i)
        {
            return i == 0 || Times[i] - Times[i - 1] > TimeSpan.FromSeconds(5);
        }
    }

    public class BitmapVideoSource
    {
        private readonly Item _camera;
        private Recording _recording;
        private int _position = -1;
        private DateTime? _goTo;

        public BitmapVideoSource(Item camera)
        {
            _camera = camera;
        }

        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Does nothing in this stub, so pictures are never letterboxed; in the SDK it sets whether
        /// the aspect ratio is kept and the spare area filled black.
        /// </summary>
        public void SetKeepAspectRatio(bool keepAspectRatio, bool fillBlack) { }

        /// <summary>
        /// The width, height and format given here are ignored, and so are the Width and Height
        /// properties: each frame keeps its file's size. The SDK's source delivers pictures at the
        /// size asked for.
        /// </summary>
        public void Init(int width, int height, BitmapFormat format)
        {
            try
            {
                _recording = new Recording(_camera);
            }
            catch (Exception ex)
            {
                throw new CommunicationMIPException("The recording of " + _camera.Name + " can't be read", ex);
            }
        }

        public void Close()
        {
            _recording = null;
        }

        /// <summary>The next GetNext starts at the first frame at or after the time, GetPrevious at the last at or before.</summary>
        public void GoTo(DateTime time, string direction)
        {
            _goTo = time;
        }

        public object GetAtOrBefore(DateTime time)
        {
            return Frame(Recorded().Times.FindLastIndex(t => t <= time));
        }

        public object GetNext()
        {
            List<DateTime> times = Recorded().Times;
            return Frame(_goTo.HasValue ? times.FindIndex(t => t >= _goTo.Value) : _position + 1);
        }

        public BitmapData GetPrevious()
        {
            List<DateTime> times = Recorded().Times;
            return Frame(_goTo.HasValue ? times.FindLastIndex(t => t <= _goTo.Value) : _position - 1);
        }

        public BitmapData GetBegin()
        {
            return Frame(0);
        }

        public BitmapData GetEnd()
        {
            return Frame(Recorded().Times.Count - 1);
        }

        public BitmapData GetNextSequence()
        {
            Recording r = Recorded();
            int i = _position + 1;
            while (i < r.Times.Count && !r.StartsSequence(i))
                i++;
            return Frame(i);
        }

        public BitmapData GetPreviousSequence()
        {
            Recording r = Recorded();
            int i = Math.Max(_position, 0);
            while (i > 0 && !r.StartsSequence(i))
                i--;
            i--;
            while (i > 0 && !r.StartsSequence(i))
                i--;
            return Frame(i);
        }

        private Recording Recorded()
        {
            if (_recording == null)
                throw new CommunicationMIPException("The source of " + _camera.Name + " is not initialised", null);
            return _recording;
        }

        /// <summary>Frame i, which becomes the current position; null when there is none.</summary>
        private BitmapData Frame(int i)
        {
            Recording r = Recorded();
            _goTo = null;
            if (i < 0 || i >= r.Times.Count)
                return null;
            _position = i;
            return new BitmapData(r.Files[i])
            {
                DateTime = r.Times[i],
                IsPreviousAvailable = i > 0,
                PreviousDateTime = i > 0 ? r.Times[i - 1] : r.Times[i],
                NextDateTime = i + 1 < r.Times.Count ? r.Times[i + 1] : r.Times[i]
            };
        }
    }
}

namespace VideoOS.Platform.Live
{
    using VideoOS.Platform.Data;

    public class LiveSourceBitmapContent : BitmapPlane
    {
        internal LiveSourceBitmapContent(string file) : base(file) { }
    }

    public class LiveContentEventArgs : EventArgs
    {
        public LiveContentEventArgs(object liveContent) { LiveContent = liveContent; }
        public object LiveContent { get; }
    }

    /// <summary>Plays the camera's recorded frames round and round, one every 100 ms, on a thread of its own.</summary>
    public class BitmapLiveSource
    {
        private readonly Item _camera;
        private Thread _thread;
        private volatile bool _running;

        public BitmapLiveSource(Item camera, BitmapFormat format)
        {
            _camera = camera;
        }

        public event EventHandler LiveContentEvent;
        public int Width { get; set; }
        public int Height { get; set; }

        public void SetKeepAspectRatio(bool keepAspectRatio, bool fillBlack) { }

        public void Init() { }

        public bool LiveModeStart
        {
            get { return _running; }
            set
            {
                if (value && !_running)
                {
                    _running = true;
                    _thread = new Thread(Run) { IsBackground = true };
                    _thread.Start();
                }
                else if (!value && _running)
                {
                    _running = false;
                    if (Thread.CurrentThread != _thread)
                        _thread.Join();
                }
            }
        }

        public void Close()
        {
            LiveModeStart = false;
        }

        private void Run()
        {
            Recording recording = null;
            for (int i = 0; _running; i++)
            {
                try
                {
                    recording = recording ?? new Recording(_camera);
                    if (recording.Files.Count > 0)
                        LiveContentEvent?.Invoke(this, new LiveContentEventArgs(new LiveSourceBitmapContent(recording.Files[i % recording.Files.Count])));
                }
                catch (Exception ex)
                {
                    // The camera can't be reached: no pictures until it can.
                    Console.Error.WriteLine("BitmapLiveSource: " + ex.Message);
                    recording = null;
                }
                Thread.Sleep(100);
            }
        }
    }
}
