using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Data;
using VideoOS.Platform.Live;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.UI;

using Message = VideoOS.Platform.Messaging.Message;

namespace VelneRen.Client
{
    public partial class VelneRenViewItemUserControl : ViewItemUserControl
    {
        #region private static member variables

        /// <summary>
        /// The three statics form one path: folder starts with a backslash, so plain concatenation
        /// joins it onto the Personal folder, giving &lt;Personal&gt;\TelnoRix\Log.txt.
        /// </summary>
        private static string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        private static string folder = "\\TelnoRix\\Log.txt";
        private static string _debugLogPath = path + folder;

        #endregion

        #region private non-static member variables

        [DllImport("kernel32.dll", EntryPoint = "CopyMemory")]
        public static extern void CopyMemory(IntPtr dest, IntPtr src, uint count);

        /// <summary>
        /// Guards the handoff of _bitmapVideoSourceNext: OpenPlaybackSession on the main thread
        /// creates it, and the fetch thread moves it into _bitmapVideoSource. Both sides take this
        /// lock, so the fetch thread never adopts a half-built source.
        /// </summary>
        private readonly object _bitmapVideoSourceNextLock = new object();

        //required contract variables
        private GEISDKWrapperInterface.IGEISDKWrapper m_GEISDKWrapper = null;
        /// <summary>
        /// Set on a left press and cleared on a left release; while it is set, each mouse move is
        /// passed to the wrapper as a drag and marks _newPTZ so the CPU path renders again.
        /// </summary>
        private bool m_bLeftMouseDown;
        /// <summary>
        /// Position at which the toolbar was last shown or hidden; it moves only after the cursor
        /// has travelled more than 20 pixels from it.
        /// </summary>
        private Point m_PreviousMousePos;

        /// <summary>
        /// Holds the persisted view item properties this control reads and writes (FQID, ViewType,
        /// MountType, Pan, Tilt, Zoom) and the SelectedCamera item.
        /// </summary>
        private VelneRenViewItemManager _viewItemManager;
        private Item _selectedItem;
        /// <summary>
        /// Playback source owned by the fetch thread. _bitmapVideoSourceNext below is a source
        /// waiting for Init: either a new one from OpenPlaybackSession, or the current one put back
        /// after an error so that it is initialised again on a later pass.
        /// </summary>
        private BitmapVideoSource _bitmapVideoSource;
        private BitmapVideoSource _bitmapVideoSourceNext;
        /// <summary>
        /// Live source created by OpenLiveSession and closed by CloseLiveSession; its
        /// LiveContentEvent fills m_bitmapContent.
        /// </summary>
        private BitmapLiveSource _bitmapLiveSource;
        /// <summary>
        /// Makes the fetch thread fetch and store a frame even when the requested time equals the
        /// shown time. ShowBitmap2 clears it once a frame has been stored.
        /// </summary>
        private volatile bool _redisplay = false;
        /// <summary>
        /// Handshake flag between threads: ClosePlaybackSession sets it and then waits; the fetch
        /// thread closes both video sources, drops pending work and sets it back to false, which
        /// lets ClosePlaybackSession continue.
        /// </summary>
        private volatile bool _stopPlayback = false;
        /// <summary>
        /// While true, live frames that arrive are disposed at once instead of being kept, so
        /// nothing is held after CloseLiveSession has begun.
        /// </summary>
        private volatile bool _stopLive = false;
        /// <summary>
        /// Ends the current display thread's loop. The open methods reset it to false before they
        /// start a new display thread, because the close methods leave it true.
        /// </summary>
        private volatile bool _stopImageDisplayThread = false;
        /// <summary>
        /// One of "Stop", "Forward" or "Reverse". The fetch loop compares it to choose the GoTo
        /// direction and the retrieval call; PlaybackCommandHandler sets it, and every mode switch
        /// resets it to "Stop".
        /// </summary>
        private string _playbackDirection = "Stop";
        /// <summary>
        /// Tokens returned by RegisterReceiver for the four message receivers;
        /// RemoveApplicationEventListeners needs them to unregister and then sets them to null.
        /// </summary>
        private object _playbackTimeReceiver;
        private object _playbackCommandReceiver;
        private object _modeChangedReceiver;
        private object _themeChangedReceiver;
        /// <summary>
        /// Guards m_bitmapContent, m_bitmapData, _newImage and m_bDisplayBlackImage. The live event
        /// and the fetch thread replace frames while the display thread reads them; the display
        /// thread holds this lock for the whole DisplayImage call, so a frame cannot be disposed
        /// while the wrapper is still reading it.
        /// </summary>
        private readonly object _MemberImageLock = new object();
        /// <summary>
        /// The display thread sets this to null as it exits; both close methods spin until it is
        /// null before they free frames.
        /// </summary>
        private Thread _imageDisplayThread = null;
        /// <summary>
        /// Navigation requested by the client's playback buttons. The fetch loop runs it once and
        /// then resets it to None; if several commands arrive before the loop gets to them, only
        /// the last one is run.
        /// </summary>
        private MyPlayCommand _nextCommand = MyPlayCommand.None;
        /// <summary>
        /// Newest playback frame. In GPU mode the display thread disposes it after one upload; in
        /// CPU mode it is kept, so PTZ changes can render the same frame again.
        /// </summary>
        private BitmapData m_bitmapData = null;
        private Bitmap _blackImage = new Bitmap(1, 1);
        /// <summary>
        /// Newest live frame, handled the same way as m_bitmapData.
        /// </summary>
        private LiveSourceBitmapContent m_bitmapContent = null;
        /// <summary>
        /// Size of the CPU render target. OnResize rounds it down to multiples of 8; until the
        /// first resize it is 640x480, and DisplayImage returns at once if either value is zero or
        /// negative.
        /// </summary>
        private int m_nImageDisplayWidth = 640;
        private int m_nImageDisplayHeight = 480;
        /// <summary>
        /// Counts frames rendered on the CPU path.
        /// </summary>
        private int m_nFPSFrameCount = 0;
        private DateTime m_tLastTime = DateTime.MinValue;
        private readonly Mutex mMutex = new Mutex();
        private bool _newImage = false;
        private bool _newPTZ = false;
        /// <summary>
        /// Set by the fetch thread when no frame lies within 1 s of the requested time. The display
        /// loop then draws the black image instead of the held frame; ShowBitmap2 clears it when a
        /// real frame is stored.
        /// </summary>
        private bool m_bDisplayBlackImage = false;  // Do not display black image
        /// <summary>
        /// This numbering differs from the request queue, where 0 means live, 1 playback and 2
        /// close; ModeHandler and Close enqueue the queue codes, and the open methods set this
        /// field.
        /// </summary>
        private int m_Mode = 0;    // 0=stop, 1=live, 2=play
        /// <summary>
        /// Non-generic queue of boxed int request codes, guarded by _QueueLock. It is created in
        /// Init, so ModeHandler and Close depend on Init having run first.
        /// </summary>
        private Queue _RequestQueue;
        private readonly object _QueueLock = new object();
        /// <summary>
        /// MainThread sets this to null when it ends; Close spins on it.
        /// </summary>
        private Thread _mainThread;
        /// <summary>
        /// Set only by a close request; it ends the fetch loop and any display loop.
        /// </summary>
        private bool _stop = false;
        private Thread _fetchThread;
        /// <summary>
        /// Time of the frame last stored for display. The fetch loop skips a fetch when the
        /// requested time equals this, unless _redisplay is set.
        /// </summary>
        private DateTime _currentShownTime = DateTime.MinValue;
        /// <summary>
        /// DateTime.MinValue means no fetch is pending. Playback time messages, OnResize and
        /// OpenPlaybackSession set it; the fetch loop takes the value and resets it to MinValue
        /// before fetching.
        /// </summary>
        private DateTime _nextToFetchTime = DateTime.MinValue;
        /// <summary>
        /// Previous, current and next times of the last shown playback frame. The fetch loop and
        /// ShowBitmap use it to post the same information again, without storing a frame, when a
        /// requested time falls strictly between previous and next.
        /// </summary>
        private PlaybackTimeInformationData _currentTimeInformation = null;
        /// <summary>
        /// ShowBitmap sets it and ShowBitmap2 clears it; while it is true the fetch loop starts
        /// neither commands nor time fetches.
        /// </summary>
        private bool _requestInProgress = false;
        private IntPtr m_pImgWithoutPadding = IntPtr.Zero;
        /// <summary>
        /// SDK_SW dewarps on the CPU into a buffer that is drawn with GDI+; SDK_HW gives the raw
        /// frame to the wrapper's GPU path, which renders into the window passed to Attach.
        /// </summary>
        private enum DewarpMode
        {
            SDK_SW = 0, // SDK and CPU
            SDK_HW = 1  // SDK and GPU
        }
        /// <summary>
        /// The constructor calls ReadDewarpMode, which overwrites this before anything uses it.
        /// </summary>
        private DewarpMode m_DewarpMode = DewarpMode.SDK_HW;    // default

        /// <summary>
        /// Internal form of the client's playback command strings; PlaybackCommandHandler maps the
        /// strings and the fetch loop maps each value to one BitmapVideoSource call.
        /// </summary>
        private enum MyPlayCommand
        {
            None = 0,
            Start = 1,
            End = 2,
            NextSequence = 3,
            PrevSequence = 4,
            NextFrame = 5,
            PrevFrame = 6
        }

        #endregion

        #region constructors, init & close

        /// <summary>
        /// Order matters: ReadDewarpMode must run first, because the mode decides whether the
        /// wrapper is attached. Reading this.Handle in Attach creates the window handle before
        /// InitializeComponent runs. If neither wrapper DLL can be loaded, the exception leaves the
        /// constructor and no control is created.
        /// </summary>
        public VelneRenViewItemUserControl(VelneRenViewItemManager viewItemManager)
        {
            _viewItemManager = viewItemManager;
            ReadDewarpMode();

            switch (m_DewarpMode)
            {
                case DewarpMode.SDK_SW:
                    {
                        // load only the sdk
                        LoadSDKAssembly();
                        break;
                    }
                case DewarpMode.SDK_HW:
                    {
                        // Load the SDK
                        LoadSDKAssembly();

                        // attach to the EvviviaSDK as early as possible
                        // send contractual handle so SDK uses as parent window
                        m_GEISDKWrapper.Attach((int)this.Handle);
                        break;
                    }
            }

            // InitializeComponent wires the designer's handlers, including the mouse handlers that
            // call the wrapper, so they exist only after the wrapper has been loaded.
            InitializeComponent();

            m_PreviousMousePos = new Point(0, 0);
            // InitializeComponent does not subscribe the wheel event, so it is added here; each
            // wheel step becomes a zoom call in DewarperMouseWheel.
            this.MouseWheel += new MouseEventHandler(this.DewarperMouseWheel);
        }

        /// <summary>
        /// Load the SDK assembly depending on whether Client is x86 or x64
        /// </summary>
        private void LoadSDKAssembly()
        {
            // Stays true unless loading, creating or casting the 32-bit wrapper throws; any
            // exception there sends control to the 64-bit path below.
            bool x32Loaded = true;
            try
            {
                // The "32bit" folder beside this assembly is appended to the process PATH, so the
                // native libraries the wrapper depends on can be found when it loads. The change
                // affects the whole process and is appended again on every call.
                string assemblyHWPath32bit = System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(
                    System.Reflection.Assembly.GetExecutingAssembly().Location), "32bit");
                Environment.SetEnvironmentVariable("PATH",
                    Environment.GetEnvironmentVariable("PATH") + ";" + assemblyHWPath32bit);

                // LoadFile loads from this exact path. Failure here or in CreateInstance (for
                // example when the DLL's bitness does not match the process) is what triggers the
                // fallback.
                Assembly m_Assemblyx32 = Assembly.LoadFile(System.IO.Path.Combine(
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "GEISDKWrapper32.dll"
                ));

                this.m_GEISDKWrapper = (GEISDKWrapperInterface.IGEISDKWrapper)
                    m_Assemblyx32.CreateInstance("GEISDKWrapper32.GEISDKWrapperClass");
            }
            catch (Exception)
            {
                x32Loaded = false;
            }

            // The fallback is not inside a try, so a failure here passes up to the constructor.
            if (!x32Loaded)
            {
                // The "64bit" folder is appended after the "32bit" one, which stays on PATH.
                string assemblyHWPath64bit = System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(
                    System.Reflection.Assembly.GetExecutingAssembly().Location), "64bit");
                Environment.SetEnvironmentVariable("PATH",
                    Environment.GetEnvironmentVariable("PATH") + ";" + assemblyHWPath64bit);

                // Loads DrasaVik.dll from beside this assembly and creates its
                // DrasaVik.GEISDKWrapperClass as the wrapper.
                Assembly m_Assemblyx64 = Assembly.LoadFile(System.IO.Path.Combine(
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DrasaVik.dll"
                ));

                this.m_GEISDKWrapper = (GEISDKWrapperInterface.IGEISDKWrapper)
                    m_Assemblyx64.CreateInstance("DrasaVik.GEISDKWrapperClass");
            }
        }

        /// <summary>
        /// Serialises all session changes on one thread, so opening and closing never overlap. It
        /// loops until a close request and then frees the wrapper and the receivers.
        /// </summary>
        private void MainThread()
        {
            try
            {
                // Holds the request for this pass; -1 means nothing to do.
                int newMode = -1;
                while (true)
                {
                    // actually, we get only the last request in a short time
                    newMode = -1;
                    // Draining the whole queue keeps only the last request. Example: queue [0, 1]
                    // gives newMode 1, and the live request is never acted on.
                    lock (_QueueLock)
                    {
                        while (_RequestQueue.Count > 0)
                            newMode = (int)_RequestQueue.Dequeue();
                    }

                    // Each case first closes whichever session m_Mode shows is open (1 live, 2
                    // playback), then opens the new one. A -1 from ModeHandler for setup mode, or
                    // an empty queue, matches no case.
                    switch (newMode)
                    {
                        case 0:
                            // live mode
                            if (m_Mode == 1)
                                CloseLiveSession();
                            if (m_Mode == 2)
                                ClosePlaybackSession();
                            // A new session always starts paused; play commands from the client
                            // set the direction again.
                            _playbackDirection = "Stop";
                            OpenLiveSession();
                            break;

                        case 1:
                            // playback mode
                            if (m_Mode == 1)
                                CloseLiveSession();
                            if (m_Mode == 2)
                                ClosePlaybackSession();
                            _playbackDirection = "Stop";
                            OpenPlaybackSession();
                            break;
                    }

                    // Close request: close the open session, set _stop so the fetch and display
                    // loops end, wait for the fetch thread, then free the wrapper and unregister
                    // the receivers.
                    if (newMode == 2)
                    {
                        // close mode
                        if (m_Mode == 1)
                            CloseLiveSession();
                        if (m_Mode == 2)
                            ClosePlaybackSession();
                        _playbackDirection = "Stop";
                        _stop = true;
                        // The fetch thread sets _fetchThread to null after its cleanup, so the
                        // wrapper is freed only after playback has stopped using frames.
                        while (_fetchThread != null)
                            Thread.Sleep(1);

                        // After this the wrapper field is null; SetWallAngle, SetCameraViewType
                        // and the About button check for null before they use it.
                        m_GEISDKWrapper.FreeInterface();
                        m_GEISDKWrapper = null;

                        RemoveApplicationEventListeners();
                        break;
                    }

                    // Polls the queue about every millisecond.
                    Thread.Sleep(1);
                }
            }
            catch (Exception ex)
            {
                // An exception is reported through the platform handler; _mainThread is still set
                // to null below, so Close does not wait forever.
                EnvironmentManager.Instance.ExceptionHandler("VelneRen.MainThread", ex);
            }

            _mainThread = null;
        }

        /// <summary>
        /// One display thread runs per open session. It polls m_Mode and passes the newest frame of
        /// that mode to DisplayImage, then sleeps 1 ms.
        /// </summary>
        private void ImageDisplayThread()
        {
            IntPtr pointer = IntPtr.Zero;
            int w = 0, h = 0, stride = 0;

            // The black frame is drawn once before the loop, so the window is cleared when a
            // session starts.
            DisplayBlackImage();
            DateTime tBlackImageStartTime = DateTime.Now;
            bool bBlackImage = false;

            try
            {
                // Applies the saved Pan, Tilt and Zoom properties to the wrapper each time a
                // session starts. A malformed saved value makes float.Parse throw, which the catch
                // below reports, and the thread then ends.
                RestorePTZ();   // restore settings of previous instance of this live mode
                // _stop ends all threads at close; _stopImageDisplayThread ends only this
                // session's thread.
                while (!_stop && !_stopImageDisplayThread)
                {
                    if (m_Mode == 1)
                    {
                        if (!_stopLive)
                        {
                            // Holding the lock stops the live event from disposing m_bitmapContent
                            // while the wrapper reads its plane.
                            lock (_MemberImageLock)
                            {
                                if (m_bitmapContent != null)
                                {
                                    // Only plane 0 is read; the BGR24 format requested in
                                    // OpenLiveSession gives one plane, with width, height and row
                                    // stride in bytes.
                                    pointer = m_bitmapContent.GetPlanePointer(0);
                                    w = m_bitmapContent.GetPlaneWidth(0);
                                    h = m_bitmapContent.GetPlaneHeight(0);
                                    stride = m_bitmapContent.GetPlaneStride(0);
                                    if (pointer != IntPtr.Zero)
                                    {
                                        DisplayImage(pointer, w, h, stride, false);

                                        // In GPU mode each frame is uploaded once, then disposed
                                        // and cleared, so the loop idles until the next frame
                                        // arrives. In CPU mode the frame is kept and DisplayImage
                                        // renders only when _newImage or _newPTZ is set.
                                        if (m_DewarpMode == DewarpMode.SDK_HW)
                                        {
                                            m_bitmapContent.Dispose();
                                            m_bitmapContent = null;
                                        }
                                    }

                                    if (bBlackImage)
                                        DisplayBlackImage();
                                }
                            }
                        }
                    }
                    else if (m_Mode == 2)
                    {
                        if (!_stopPlayback)
                        {
                            lock (_MemberImageLock)
                            {
                                if (m_bitmapData != null)
                                {
                                    // Set by the fetch thread when no frame lies near the
                                    // requested time; the held frame is left in place but not
                                    // drawn.
                                    if (m_bDisplayBlackImage)
                                        DisplayBlackImage();
                                    else
                                    {
                                        // Same plane-0 read as the live branch.
                                        pointer = m_bitmapData.GetPlanePointer(0);
                                        w = m_bitmapData.GetPlaneWidth(0);
                                        h = m_bitmapData.GetPlaneHeight(0);
                                        stride = m_bitmapData.GetPlaneStride(0);
                                        if (pointer != IntPtr.Zero)
                                        {
                                            DisplayImage(pointer, w, h, stride, false);

                                            // GPU mode again consumes the frame after one upload.
                                            if (m_DewarpMode == DewarpMode.SDK_HW)
                                            {
                                                m_bitmapData.Dispose();
                                                m_bitmapData = null;
                                            }
                                        }
                                    }
                                }
                                else if (m_bDisplayBlackImage)
                                    DisplayBlackImage();
                            }
                        }
                    }

                    // Polls about once per millisecond.
                    Thread.Sleep(1);
                }
            }
            catch (Exception ex)
            {
                // Reports the exception; the thread still clears _imageDisplayThread, so the close
                // methods can stop waiting.
                EnvironmentManager.Instance.ExceptionHandler("VelneRen.ImageDisplayThread", ex);
            }

            _imageDisplayThread = null;
        }

        /// <summary>
        /// Builds a 1x1, 3-byte zero buffer (one black BGR pixel, stride 3) and passes it with
        /// bForce set, so the CPU path renders it even when no new image or PTZ change is pending.
        /// </summary>
        private void DisplayBlackImage()
        {
            int planeWidth = 1;
            int planeHeight = 1;
            int stride = 3;

            int bufferSize = stride * planeHeight;
            unsafe
            {
                byte[] tempBuffer = new byte[bufferSize];
                for (int item = 0; item < bufferSize; item++)
                {
                    tempBuffer[item] = 0;
                }
                // fixed pins the array only for the length of DisplayImage; the pointer must not
                // be kept after the call returns.
                fixed (byte* bufferRef = tempBuffer)
                {
                    IntPtr pointer = new IntPtr(bufferRef);
                    DisplayImage(pointer, planeWidth, planeHeight, stride, true);
                }
            }
        }

        /// <summary>
        /// Produces the on-screen image. In CPU mode it dewarps the source into a buffer the size
        /// of the display and draws it at the top left; in GPU mode it gives the source frame to
        /// the wrapper, which draws it itself.
        /// </summary>
        private unsafe void DisplayImage(IntPtr pImage, int w, int h, int stride, bool bForce)
        {
            Bitmap bmp = null;

            // The sizes are read once, so an OnResize on the UI thread cannot change them partway
            // through the allocation, render and copy.
            int newDisplayWidth = m_nImageDisplayWidth;
            int newDisplayHeight = m_nImageDisplayHeight;
            if ((newDisplayWidth <= 0) || (newDisplayHeight <= 0))
            {
                // failed to get window size
                return;
            }

            // The mode was fixed in the constructor, so every call takes the same branch.
            switch (m_DewarpMode)
            {
                case DewarpMode.SDK_SW:
                    // Use SDK and CPU software dewarping to dewarp the 360 image
                    if (bForce || this._newImage || this._newPTZ)
                    {
                        // Convert the image pointer to an unsigned byte pointer
                        byte* pSrc = (byte*)pImage;

                        // Create a image destination buffer, assume a bitdepth of 24bpp, and allocate 
                        IntPtr pDst = Marshal.AllocHGlobal(newDisplayWidth * newDisplayHeight * 3);
                        
                        // Convert the image destination buffer to an unsigned byte pointer
                        byte* pDest = (byte*)pDst;
                        int pDestStride = newDisplayWidth * 3;
                        
                        // Arguments are passed as the wrapper expects: the source pointer, its
                        // byte size stride*h, width, stride and height, then the destination
                        // pointer, width, stride and height; the trailing zeros are passed
                        // unchanged.
                        m_GEISDKWrapper.RenderFrame2(
                            pSrc, (UInt32)(stride * h), (UInt32)w, (UInt32)stride, (UInt32)h, 0, 
                            pDest, (UInt32)newDisplayWidth, (UInt32)pDestStride, (UInt32)newDisplayHeight, 0);

                        // The bitmap gets a copy of pDst: Mono's GDI+ reads a 24bpp bitmap made
                        // over a native buffer as 32bpp and draws it garbled.
                        bmp = new Bitmap(newDisplayWidth, newDisplayHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        // One block copy matches the bitmap's row layout only when width*3 is a
                        // multiple of 4, the GDI+ stride alignment. OnResize keeps the width a
                        // multiple of 8, so this holds: width 637 becomes 632, and 632 * 3 = 1896
                        // = 4 * 474.
                        System.Drawing.Imaging.BitmapData bits = bmp.LockBits(new Rectangle(0, 0, newDisplayWidth, newDisplayHeight),
                            System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        Buffer.MemoryCopy(pDest, (byte*)bits.Scan0, pDestStride * newDisplayHeight, pDestStride * newDisplayHeight);
                        bmp.UnlockBits(bits);
                        
                        if ((m_nImageDisplayWidth != 0) && (m_nImageDisplayHeight != 0) && (bmp != null))
                        {
                            // CreateGraphics needs a created window; before that the frame is
                            // rendered but not drawn.
                            if (this.Created)
                            {
                                using (Graphics g = this.CreateGraphics())
                                {
                                    g.DrawImage(bmp, new Point(0, 0));
                                }
                            }
                            // The flags are cleared only after a draw that was not forced, so a pending
                            // change is kept while the control has no size, and a frame stored while
                            // the black image is drawn is still drawn.
                            if (!bForce)
                            {
                                _newImage = false;
                                _newPTZ = false;
                            }

                            // Incremented once for each frame this branch finishes.
                            m_nFPSFrameCount++;
                        }
                        // The bitmap holds its own copy of the pixels, so it can be disposed at
                        // once; the native buffer is freed separately below.
                        if (bmp != null)
                        {
                            bmp.Dispose();
                            bmp = null;
                        }

                        // The destination buffer is allocated on every render, so it must be freed
                        // on every render.
                        try
                        {
                            // make sure to free up memory otherwise leak
                            Marshal.FreeHGlobal(pDst);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                    break;

                // In GPU mode the display size and the change flags are not used; every call
                // uploads the frame. The format value, write flag and zero handle are passed
                // unchanged, and the wrapper draws in its own Paint.
                case DewarpMode.SDK_HW:
                    // The SDK uses the GPU to dewarp the 360 images
                    byte* ptr = (byte*)pImage;
                    bool bWrite = true;
                    ulong handle = 0;
                    uint format = 4;
                    m_GEISDKWrapper.GpuSetTexture(ptr, null, null, (uint)(stride * h), (uint)w, (uint)stride, (uint)h, format, bWrite, handle);
                    break;
            }
        }



        /// <summary>
        /// Subscribes to the manager's property event and to four platform messages. The receiver
        /// tokens are kept so RemoveApplicationEventListeners, run by the main thread at close, can
        /// undo each subscription.
        /// </summary>
        private void SetUpApplicationEventListeners()
        {
            this._viewItemManager.PropertyChangedEvent += new EventHandler(this.ViewItemManagerPropertyChangedEvent);

            // Playback time indications only record the requested time; the fetch thread does the
            // work.
            _playbackTimeReceiver = EnvironmentManager.Instance.RegisterReceiver(
                    new MessageReceiver(PlaybackTimeChangedHandler),
                    new MessageIdFilter("SmartClient.PlaybackCurrentTimeIndication"));

            // Playback button indications become commands or direction changes for the fetch
            // thread.
            _playbackCommandReceiver =  EnvironmentManager.Instance.RegisterReceiver(
                    new MessageReceiver(this.PlaybackCommandHandler),
                    new MessageIdFilter("SmartClient.PlaybackIndication"));

            // Client mode changes go through ModeHandler into the request queue.
            _modeChangedReceiver = EnvironmentManager.Instance.RegisterReceiver(
                    new MessageReceiver(this.ApplicationModeChangedMessage),
                    new MessageIdFilter(MessageId.System.ModeChangedIndication));

            // Theme changes recolour the controls.
            _themeChangedReceiver = EnvironmentManager.Instance.RegisterReceiver(
                    new MessageReceiver(this.ThemeChangedIndicationHandler),
                    new MessageIdFilter(MessageId.SmartClient.ThemeChangedIndication));
        }
        /// <summary>
        /// Removes what SetUpApplicationEventListeners added. Removing with a new delegate works
        /// because C# delegates compare equal when they have the same target and method.
        /// </summary>
        private void RemoveApplicationEventListeners()
        {
            this._viewItemManager.PropertyChangedEvent -= new EventHandler(this.ViewItemManagerPropertyChangedEvent);

            EnvironmentManager.Instance.UnRegisterReceiver(_playbackTimeReceiver);
            _playbackTimeReceiver = null;

            EnvironmentManager.Instance.UnRegisterReceiver(_playbackCommandReceiver);
            _playbackCommandReceiver = null;

            EnvironmentManager.Instance.UnRegisterReceiver(_modeChangedReceiver);
            _modeChangedReceiver = null;

            EnvironmentManager.Instance.UnRegisterReceiver(_themeChangedReceiver);
            _themeChangedReceiver = null;
        }
        /// <summary>
        /// Order matters: receivers first, then the camera restored from properties, then view and
        /// mount settings applied to the wrapper and saved. The fetch thread starts next; the queue
        /// must exist before the main thread starts and before ModeHandler enqueues the current
        /// mode.
        /// </summary>
        public override void Init()
        {
            SetUpApplicationEventListeners();

            // get camera FQID from the properties
            string strCameraFQID = this._viewItemManager.GetProperty("FQID");
            // The FQID property holds the XML text that Select_Camera_Click stores; new FQID
            // parses it back.
            if (strCameraFQID != null)
            {
                _selectedItem = Configuration.Instance.GetItem(new FQID(strCameraFQID));

                if (_selectedItem != null)
                {
                    this._viewItemManager.SelectedCamera = _selectedItem;
                    this.labelCameraName.Text = _selectedItem.Name;
                }
                // Right-aligns the camera name to the left of the camera, options and about
                // buttons. Example: width 800, three 24-pixel buttons and a 100-pixel label give
                // Left = 800 - 72 - 100 = 628.
                int positionLabelText = base.Size.Width - this.buttonAboutVelneRenPlugin.Width - this.buttonOptions.Width - this.buttonSelectCamera.Width - this.labelCameraName.Width;
                this.labelCameraName.Left = positionLabelText;
            }

            // Shows the branding label only if it fits; OnResize repeats this check.
            SetVisibilityForPluginLabel();
            // Applies the stored view type and mount type to the wrapper. Both write defaults back
            // into the properties when none are stored, and SaveAllProperties persists them.
            SetCameraViewType();
            SetWallAngle();
            _viewItemManager.SaveAllProperties();

            // start threads
            _fetchThread = new Thread(BitmapFetchThread);
            // The fetch thread does not use the request queue, so it can start before the queue
            // exists.
            _fetchThread.Start();

            _RequestQueue = new Queue();
            _mainThread = new Thread(MainThread);
            _mainThread.Start();

            // Check if we are already in playback mode
            ModeHandler(WindowInformation.Mode);

            if (_viewItemManager.SelectedCamera != null)
                ViewItemManagerPropertyChangedEvent(null, null);

            // Sets the colours and button images for the current theme.
            SetTheme();

            // hide tool bar initially
            this.ToolBarBottom.Visible = true;
            // Init ends with the toolbar hidden; mouse movement over the view brings it back
            // through ShowVelneRenToolBar.
            this.ToolBarBottom.Visible = false;
            labelFPSAverage.Visible = false;
            labelDewarpMethod.Visible = false;
        }

        /// <summary>
        /// Blocks the calling thread until MainThread has closed the session, stopped the fetch
        /// thread, freed the wrapper and set _mainThread to null. Work on the other threads must
        /// therefore not wait on the UI thread.
        /// </summary>
        public override void Close()
        {
            int newMode = 2;    // close mode
            lock (_QueueLock)
            {
                // Code 2 is the close request in the queue's numbering.
                _RequestQueue.Enqueue(newMode);
            }

            // wait until main thread is stopped before return
            while (_mainThread != null)
                Thread.Sleep(1);
        }

        /// <summary>
        /// Only records the time; the fetch loop converts it to UTC if it is Local and fetches the
        /// frame. A value equal to the shown time is ignored unless _redisplay is set.
        /// </summary>
        private object PlaybackTimeChangedHandler(Message message, FQID dest, FQID sender)
        {
            DateTime newTime = (DateTime)message.Data;
            this._nextToFetchTime = newTime;

            return null;
        }

        /// <summary>
        /// Acts only while this view item is selected. Navigation strings become a pending
        /// _nextCommand, play strings set the direction, and unknown commands are ignored.
        /// </summary>
        private object PlaybackCommandHandler(Message message, FQID dest, FQID sender)
        {
            if (this.Selected)
            {
                PlaybackCommandData data = message.Data as PlaybackCommandData;
                if (data != null)
                {
                    switch (data.Command)
                    {
                        case "Begin":
                            _nextCommand = MyPlayCommand.Start;
                            break;
                        case "End":
                            _nextCommand = MyPlayCommand.End;
                            break;
                        case "Previous":
                            _nextCommand = MyPlayCommand.PrevFrame;
                            break;
                        case "Next":
                            _nextCommand = MyPlayCommand.NextFrame;
                            break;
                        case "PreviousSequence":
                            _nextCommand = MyPlayCommand.PrevSequence;
                            break;
                        case "NextSequence":
                            _nextCommand = MyPlayCommand.NextSequence;
                            break;
                        // "PlayForward" and "Play" are treated the same.
                        case "PlayForward":
                        case "Play":
                            // Setting _redisplay forces the next time fetch even if the time has
                            // not changed, so the frame is fetched again with the new direction.
                            _redisplay = true;
                            _playbackDirection = "Forward";
                            break;
                        case "PlayReverse":
                            _redisplay = true;
                            _playbackDirection = "Reverse";
                            break;
                        case "PlayStop":
                            _redisplay = true;
                            _playbackDirection = "Stop";
                            break;
                        default:
                            break;
                    }
                }
            }

            return null;
        }

        private object ApplicationModeChangedMessage(VideoOS.Platform.Messaging.Message message, VideoOS.Platform.FQID destination, VideoOS.Platform.FQID sender)
        {
            // message.Data carries the new Mode, which is turned into a queue request.
            ModeHandler((Mode)message.Data);
            return null;
        }

        /// <summary>
        /// Receives a message if the theme has changed and calls the SetTheme method.
        /// </summary>
        private object ThemeChangedIndicationHandler(VideoOS.Platform.Messaging.Message message, VideoOS.Platform.FQID destination, VideoOS.Platform.FQID source)
        {
            Selected = Selected;
            // Recolours all themed controls for the new theme.
            SetTheme();
            return null;
        }

        /// <summary>
        /// Turns a client mode into a queue code: live 0, playback 1. Setup and any other mode
        /// enqueue -1, which the main thread ignores but which, if it is drained last, also hides a
        /// request that came before it.
        /// </summary>
        private void ModeHandler(VideoOS.Platform.Mode newMode)
        {
            int nMode = -1;
            switch (newMode)
            {
                case Mode.ClientLive:
                    nMode = 0; // live mode
                    break;
                case Mode.ClientPlayback:
                    nMode = 1; // playback mode
                    break;
                case Mode.ClientSetup:
                    break;
            }

            // Enqueue job for main thread
            lock (_QueueLock)
            {
                _RequestQueue.Enqueue(nMode);
            }
        }

        private void WriteToLog(string str)
        {
            mMutex.WaitOne();
            string line = str + Environment.NewLine;
            File.AppendAllText(_debugLogPath, line);
            mMutex.ReleaseMutex();
        }

        /// opens all the nessecary properties when opening the playback session, such as data/view sources, timers ect.
        private void OpenPlaybackSession()
        {
            // Without a selected camera nothing opens and m_Mode stays 0, so neither the display
            // thread nor the fetch commands run.
            if (this._viewItemManager.SelectedCamera != null)
            {
                // The item is looked up again in configuration by FQID rather than the held
                // instance being used.
                _selectedItem = Configuration.Instance.GetItem(this._viewItemManager.SelectedCamera.FQID);

                if (_selectedItem != null)
                {
                    this.labelName.Text = _selectedItem.Name;

                    lock (_bitmapVideoSourceNextLock)   // may change _bitmapVideoSourceNext
                    {
                        // The new source goes into the pending slot; the fetch thread later calls
                        // Init on it and makes it current.
                        _bitmapVideoSourceNext = new BitmapVideoSource(_selectedItem);
                        _bitmapVideoSourceNext.Width = 0;       // do not need image from server, save bandwidth
                        _bitmapVideoSourceNext.Height = 0;
                        // Both arguments are passed unchanged to the platform source.
                        _bitmapVideoSourceNext.SetKeepAspectRatio(true, true);
                    }

                    // With no playback time received yet, fetching starts at the current UTC time,
                    // so a first frame is requested.
                    if (_nextToFetchTime == DateTime.MinValue)
                        _nextToFetchTime = System.DateTime.UtcNow;

                    // Clearing _requestInProgress lets the fetch loop start at once; _redisplay
                    // forces the first frame even if its time equals _currentShownTime from an
                    // earlier session.
                    _stopPlayback = false;
                    _requestInProgress = false;
                    _redisplay = true;
                    // m_Mode is set before the display thread starts, so its first pass takes the
                    // playback branch.
                    m_Mode = 2;
                    _stopImageDisplayThread = false;
                    _imageDisplayThread = new Thread(ImageDisplayThread);
                    _imageDisplayThread.Start();
                }
            }
        }

        /// <summary>
        /// Steps in order: mark the mode closed, stop and wait for the display thread, wait for the
        /// fetch thread to close its sources and clear _stopPlayback, then dispose the held frame
        /// under the lock.
        /// </summary>
        private void ClosePlaybackSession()
        {
            m_Mode = 0;
            _stopImageDisplayThread = true;
            _stopPlayback = true;
            while (_imageDisplayThread != null)
                Thread.Sleep(1);

            // This wait depends on the fetch loop running. While that loop is in its 3-second
            // error sleep, closing can take up to that long.
            while (_stopPlayback)
                Thread.Sleep(1);

            // free other resources
            lock (_MemberImageLock)
            {
                // free other resources
                if (m_bitmapData != null)
                {
                    m_bitmapData.Dispose();
                    m_bitmapData = null;
                }
            }
        }

        /// opens all the nessecary properties when opening the live session, such as data/view sources, timers ect.
        private void OpenLiveSession()
        {
            // Without a selected camera no live session opens and m_Mode stays 0.
            if (this._viewItemManager.SelectedCamera != null)
            {
                _selectedItem = Configuration.Instance.GetItem(this._viewItemManager.SelectedCamera.FQID);

                if (_selectedItem != null)
                {
                    // BGR24 gives the single-plane 24-bit layout that DisplayImage reads from
                    // plane 0.
                    _bitmapLiveSource = new BitmapLiveSource(_selectedItem, BitmapFormat.BGR24);
                    // CloseLiveSession already disposed any earlier content; the session starts
                    // with no frame.
                    m_bitmapContent = null;
                    // The handler is attached before Init and LiveModeStart, so the first frames
                    // delivered reach it.
                    _bitmapLiveSource.LiveContentEvent += new EventHandler(BitmapLiveSourceLiveContentEvent);
                    _bitmapLiveSource.Width = 0;            // do not need image from server, save bandwidth
                    _bitmapLiveSource.Height = 0;

                    _bitmapLiveSource.SetKeepAspectRatio(true, true);

                    // Init prepares the source and LiveModeStart set to true starts frame
                    // delivery.
                    _bitmapLiveSource.Init();
                    _bitmapLiveSource.LiveModeStart = true;

                    // _stopLive is cleared before m_Mode is set, so new frames are kept from the
                    // start.
                    _stopLive = false;
                    m_Mode = 1;
                    _stopImageDisplayThread = false;
                    _imageDisplayThread = new Thread(ImageDisplayThread);
                    _imageDisplayThread.Start();
                }
            }
        }

        /// <summary>
        /// _stopLive is set first, so frames that arrive during shutdown are disposed rather than
        /// stored. After the display thread has gone, the handler is removed, delivery stopped, the
        /// source closed and the held frame disposed.
        /// </summary>
        private void CloseLiveSession()
        {
            _stopLive = true;
            _stopImageDisplayThread = true;
            m_Mode = 0;

            // wait for a moment to give Live threads time to close down
            while (_imageDisplayThread != null)
                Thread.Sleep(1);

            if (_bitmapLiveSource != null)
            {
                // A new delegate removes the earlier one because delegates with the same target
                // and method compare equal.
                _bitmapLiveSource.LiveContentEvent -= new EventHandler(BitmapLiveSourceLiveContentEvent);
                _bitmapLiveSource.LiveModeStart = false;
                _bitmapLiveSource.Close();
                _bitmapLiveSource = null;

                // Taken because a frame event already in progress may still be storing content.
                lock (_MemberImageLock)
                {
                    if (m_bitmapContent != null)
                    {
                        // free other resources
                        m_bitmapContent.Dispose();
                        m_bitmapContent = null;
                    }
                }
            }
        }

        #endregion

        #region background thread

        /// this is the main fetch thread for playback and starts itself when a playback session is opened
        private void BitmapFetchThread()
        {
            // Serves playback for the whole life of the view item. Each pass checks the close
            // handshake, adopts a pending source, runs any navigation command, then fetches the
            // frame at the requested time. On an error the source is set aside for another Init
            // after a 3-second pause.
            bool error = false;

            try
            {
                while (!_stop)
                {
                    try
                    {
                        // Other half of the ClosePlaybackSession handshake: close both sources,
                        // drop pending work, then clear the flag so the closing thread can
                        // continue.
                        if (_stopPlayback)
                        {
                            if (_bitmapVideoSource != null)
                            {
                                _bitmapVideoSource.Close();
                                _bitmapVideoSource = null;
                            }

                            if (_bitmapVideoSourceNext != null)
                            {
                                _bitmapVideoSourceNext.Close();
                                _bitmapVideoSourceNext = null;
                            }
                            // Dropping the command and the time keeps a later session from acting
                            // on requests meant for this one.
                            _nextCommand = MyPlayCommand.None;
                            _nextToFetchTime = DateTime.MinValue;

                            _stopPlayback = false;
                        }

                        // BitmapVideoSource used is Initiated in following steps (Other realtime sample does connected at once
                        // 1. OpenPlaybackSession. Log in to server and prepares (no call to server)
                        // 2. Call Init(). This will close connection and re-connect.
                        if (_bitmapVideoSourceNext != null)
                        {
                            // The lock keeps OpenPlaybackSession from replacing the pending source
                            // in the middle of the swap.
                            lock (_bitmapVideoSourceNextLock)   // may change _bitmapVideoSourceNext
                            {
                                if (_bitmapVideoSource != null)
                                    _bitmapVideoSource.Close();
                                _bitmapVideoSource = _bitmapVideoSourceNext;
                                _bitmapVideoSourceNext = null;
                            }
                            
                            // need to initialise the bitmapVideoSource and set the right format. Without this we use default format = JPEG.
                            _bitmapVideoSource.Init(0, 0, BitmapFormat.BGR24);

                            // An empty text hides the error label once the source is connected.
                            ShowError("");
                            error = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Example trace: Init throws, the label shows the message, the source goes
                        // back to the pending slot, and pending work is dropped. The loop then
                        // sleeps 3 s and tries Init again on the next pass.
                        if (ex is CommunicationMIPException)
                            ShowError("Connection lost to server ...");

                        else
                        {
                            ShowError(ex.Message);
                        }

                        error = true;
                        // The source is kept rather than closed, so the next pass calls Init on it
                        // again.
                        _bitmapVideoSourceNext = _bitmapVideoSource;
                        _bitmapVideoSource = null;
                        _nextCommand = MyPlayCommand.None;
                        _nextToFetchTime = DateTime.MinValue;
                    }

                    // With an error the pass ends after a 3-second sleep; commands and fetches
                    // wait until a source has been initialised again.
                    if (error)
                        Thread.Sleep(3000);
                    else
                    {
                        // Use command from Playback buttons in client
                        if (_nextCommand != MyPlayCommand.None && _bitmapVideoSource != null && !_requestInProgress)
                        {
                            try
                            {
                                BitmapData newBitmapData = null;
                                switch (_nextCommand)
                                {
                                    case MyPlayCommand.Start:
                                        newBitmapData = _bitmapVideoSource.GetBegin();
                                        break;
                                    case MyPlayCommand.End:
                                        newBitmapData = _bitmapVideoSource.GetEnd();
                                        break;
                                    case MyPlayCommand.PrevSequence:
                                        newBitmapData = _bitmapVideoSource.GetPreviousSequence();
                                        break;
                                    case MyPlayCommand.NextSequence:
                                        newBitmapData = _bitmapVideoSource.GetNextSequence();
                                        break;
                                    case MyPlayCommand.PrevFrame:
                                        newBitmapData = _bitmapVideoSource.GetPrevious();
                                        break;
                                    case MyPlayCommand.NextFrame:
                                        newBitmapData = _bitmapVideoSource.GetNext() as BitmapData;
                                        break;
                                }
                                // A returned frame is shown and a "Goto" with its time is posted,
                                // so the client moves its playback time to the frame.
                                if (newBitmapData != null)
                                {
                                    ShowBitmap(newBitmapData);
                                    EnvironmentManager.Instance.PostMessage(new Message("SmartClient.PlaybackCommand",
                                        new PlaybackCommandData() { Command = "Goto", DateTime = newBitmapData.DateTime }));
                                }
                            }
                            catch (Exception ex)
                            {
                                // continue skips the reset below, so the command stays pending. If
                                // the next Init succeeds it runs again; if that Init fails, the
                                // outer catch clears it.
                                if (ex is CommunicationMIPException)
                                    ShowError("Connection lost to server ...");
                                else
                                {
                                    ShowError(ex.Message);
                                }

                                error = true;
                                _bitmapVideoSourceNext = _bitmapVideoSource;
                                _bitmapVideoSource = null;
                                continue;
                            }

                            // Reached only after the command has run, whether or not it returned a
                            // frame.
                            _nextCommand = MyPlayCommand.None;
                        }

                        // A time fetch runs when a time is pending and it differs from the shown
                        // time, or when _redisplay forces it.
                        if (_nextToFetchTime != DateTime.MinValue)
                        {
                            if (_nextToFetchTime != _currentShownTime || _redisplay)
                            {
                                if (_bitmapVideoSource != null && !_requestInProgress)
                                {
                                    // Copied first because message handlers can overwrite
                                    // _nextToFetchTime at any moment.
                                    DateTime fetchAt = _nextToFetchTime;
                                    
                                    if (fetchAt.Kind != DateTimeKind.Local)
                                    {
                                        fetchAt.ToLocalTime();
                                    }
                                    // Local times are converted to UTC; Utc and Unspecified values
                                    // are used as they are.
                                    DateTime utcFetchAt = (fetchAt.Kind == DateTimeKind.Local) ? fetchAt.ToUniversalTime() : fetchAt;

                                    //bitmapVideoSource.GoTo + bitmapVideoSource.GetNext() construction can take a bit longer time
                                    //It could happen that we are looping several times with the same bitmap as a result of this.

                                    //Evaluate timing information
                                    bool timeIsWithinCurrentTimeInformation = false;
                                    if (_currentTimeInformation != null)
                                    {
                                        if (_playbackDirection == "Forward" && _currentTimeInformation.NextTime > utcFetchAt && _currentTimeInformation.PreviousTime < utcFetchAt)
                                            timeIsWithinCurrentTimeInformation = true;
                                        if (_playbackDirection == "Reverse" && _currentTimeInformation.PreviousTime < utcFetchAt && _currentTimeInformation.NextTime > utcFetchAt)
                                            timeIsWithinCurrentTimeInformation = true;
                                    }
                                    // The time is taken before fetching, so a newer time that
                                    // arrives during the fetch is kept for the next pass.
                                    _nextToFetchTime = DateTime.MinValue;

                                    // Posts the held timing information again instead of fetching,
                                    // unless a redisplay is forced.
                                    if (!_redisplay && timeIsWithinCurrentTimeInformation)
                                    {
                                        //We already have current timeInformation - just resend
                                        EnvironmentManager.Instance.PostMessage(new Message("SmartClient.PlaybackDeviceInformation", _currentTimeInformation), null, _viewItemManager.FQID);
                                    }
                                    else
                                    {
                                        try
                                        {
                                            BitmapData bitmapData = null;
                                            switch (_playbackDirection)
                                            {
                                                // Paused: seek in reverse and take the frame at or
                                                // before the time. With no earlier frame, a previous
                                                // time 10 ms before the frame is set, so the posted
                                                // range is not empty.
                                                case "Stop":
                                                    _bitmapVideoSource.GoTo(utcFetchAt, "Reverse");
                                                    bitmapData = _bitmapVideoSource.GetAtOrBefore(utcFetchAt) as BitmapData;
                                                    if (bitmapData != null && !bitmapData.IsPreviousAvailable)
                                                    {
                                                        bitmapData.PreviousDateTime = bitmapData.DateTime - TimeSpan.FromMilliseconds(10);
                                                    }
                                                    break;
                                                // Forward: seek and take the next frame. Example
                                                // with no earlier frame: request 12.000 s and frame
                                                // 12.030 s give previous 11.990 s; a frame at 11.980
                                                // s fails the test, so previous becomes 11.980 s.
                                                case "Forward":
                                                    _bitmapVideoSource.GoTo(utcFetchAt, _playbackDirection);
                                                    bitmapData = _bitmapVideoSource.GetNext() as BitmapData;
                                                    if (bitmapData != null && !bitmapData.IsPreviousAvailable)
                                                    {
                                                        if (utcFetchAt - TimeSpan.FromMilliseconds(10) < bitmapData.DateTime)
                                                        {
                                                            bitmapData.PreviousDateTime = utcFetchAt - TimeSpan.FromMilliseconds(10);
                                                        }
                                                        else
                                                        {
                                                            bitmapData.PreviousDateTime = bitmapData.DateTime;
                                                        }
                                                    }
                                                    break;
                                                // Reverse: seek backward and take the previous
                                                // frame, with the same 10 ms previous-time default
                                                // as in Stop.
                                                case "Reverse":
                                                    _bitmapVideoSource.GoTo(utcFetchAt, _playbackDirection);
                                                    bitmapData = _bitmapVideoSource.GetPrevious();
                                                    if (bitmapData != null && !bitmapData.IsPreviousAvailable)
                                                    {
                                                        bitmapData.PreviousDateTime = bitmapData.DateTime - TimeSpan.FromMilliseconds(10);
                                                    }
                                                    break;
                                            }

                                            if (bitmapData != null)
                                            {
                                                this.labelErrorMessage.Visible = false;
                                                // A frame more than 1 s away from the requested time
                                                // is treated as no video there. Example: a request
                                                // at 12.0 s that returns a frame at 10.5 s shows
                                                // black, and the frame is disposed.
                                                if ((utcFetchAt - TimeSpan.FromSeconds(1) > bitmapData.DateTime) || (utcFetchAt + TimeSpan.FromSeconds(1) < bitmapData.DateTime))
                                                {
                                                    bitmapData.Dispose();
                                                    m_bDisplayBlackImage = true;
                                                }
                                                else
                                                {
                                                    ShowBitmap(bitmapData);
                                                }
                                            }
                                            else
                                            {
                                                // No frame at all is treated like a frame too far
                                                // away: black is shown.
                                                m_bDisplayBlackImage = true;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            if (ex is CommunicationMIPException)
                                                ShowError("Connection lost to server ...");
                                            else
                                            {
                                                ShowError(ex.Message);
                                            }

                                            // The source is closed and then placed in the pending
                                            // slot, so the next pass calls Init on it after the
                                            // 3-second pause.
                                            error = true;
                                            if (_bitmapVideoSource != null)
                                                _bitmapVideoSource.Close();
                                            _bitmapVideoSourceNext = _bitmapVideoSource;
                                            _bitmapVideoSource = null;
                                        }
                                    }
                                }
                            }
                        }

                        // Wait for a while here..
                        Thread.Sleep(1);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception escaping the loop is reported, and the cleanup below still runs.
                EnvironmentManager.Instance.ExceptionHandler("VelneRen.PlaybackThread", ex);
            }

            // Cleanup after the loop: mark no mode, dispose the held frame, close both sources and
            // reset the request state. Clearing _fetchThread then lets the main thread go on
            // closing.
            m_Mode = 0;

            // free resources
            lock (_MemberImageLock)
            {
                if (m_bitmapData != null)
                {
                    m_bitmapData.Dispose();
                    m_bitmapData = null;
                }
            }

            if (_bitmapVideoSource != null)
            {
                _bitmapVideoSource.Close();
                _bitmapVideoSource = null;
            }

            if (_bitmapVideoSourceNext != null)
            {
                _bitmapVideoSourceNext.Close();
                _bitmapVideoSourceNext = null;
            }

            WriteToFile("resourcesdeallocated:" + DateTime.UtcNow.ToString());
            _nextCommand = MyPlayCommand.None;
            _nextToFetchTime = DateTime.MinValue;
            // Cleared so that a ClosePlaybackSession waiting on it is released.
            _stopPlayback = false;

            // The main thread's close path spins until this is null.
            _fetchThread = null;
        }

        #endregion

        #region Cross-thread management

        //cross threading methods -----------------
        delegate void ShowErrorDelegate(String errorText);
        /// <summary>
        /// Shows the text on the error label, or hides the label for an empty text. Called from the
        /// fetch thread, so it posts itself to the UI thread without waiting, since Close blocks
        /// that thread until the fetch thread has ended.
        /// </summary>
        private void ShowError(String errorText)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ShowErrorDelegate(ShowError), new object[] { errorText });
                return;
            }
            this.labelErrorMessage.Text = errorText;
            this.labelErrorMessage.Visible = errorText != "";
        }

        delegate void ShowBitmapDelegate(BitmapData bitmapData);
        /// <summary>
        /// Unless a redisplay is forced, a frame whose time lies strictly inside the last timing
        /// range is not stored: the old information is posted again and the frame disposed.
        /// Otherwise the range is rebuilt from this frame and ShowBitmap2 stores it.
        /// </summary>
        private void ShowBitmap(BitmapData bitmapData)
        {
            if (!this._redisplay && _currentTimeInformation != null && _currentTimeInformation.PreviousTime < bitmapData.DateTime && _currentTimeInformation.NextTime > bitmapData.DateTime)
            {
                EnvironmentManager.Instance.PostMessage(new Message("SmartClient.PlaybackDeviceInformation", _currentTimeInformation), null, _viewItemManager.FQID);
                bitmapData.Dispose();
                bitmapData = null;
                return;
            }

            // Item comes from _selectedItem, which the open methods set before any fetch can
            // happen.
            _currentTimeInformation = new PlaybackTimeInformationData()
            {
                Item = this._selectedItem.FQID,
                CurrentTime = bitmapData.DateTime,
                NextTime = bitmapData.NextDateTime,
                PreviousTime = bitmapData.PreviousDateTime
            };
            // Set before ShowBitmap2, which clears it at the end.
            _requestInProgress = true;
            ShowBitmap2(bitmapData);
        }

        /// <summary>
        /// Stores the frame for the display thread when its time differs from the one shown or a
        /// redisplay is forced; otherwise it disposes it. The timing information is posted either
        /// way, and _currentShownTime changes only when a frame was stored.
        /// </summary>
        private void ShowBitmap2(BitmapData bitmapData)
        {
            if (bitmapData.DateTime != _currentShownTime || _redisplay)
            {
                // The forced redisplay is used up by this frame.
                _redisplay = false;
                lock (_MemberImageLock)
                {
                    // The replaced frame is disposed here because the display thread never took
                    // it, or in GPU mode has already cleared it.
                    if (m_bitmapData != null)
                        m_bitmapData.Dispose();
                    
                    m_bitmapData = bitmapData;
                    // A real frame ends any black display and marks the image as new for the CPU
                    // path.
                    m_bDisplayBlackImage = false;
                    _newImage = true;
                }
            }
            else // skip frame
            {
                bitmapData.Dispose();
                bitmapData = null;
            }

            // Posted with the view item manager's FQID as the third argument, whether the frame
            // was stored or skipped.
            EnvironmentManager.Instance.PostMessage(new Message("SmartClient.PlaybackDeviceInformation", _currentTimeInformation), null, _viewItemManager.FQID);
            if (bitmapData != null)
                _currentShownTime = bitmapData.DateTime;
            _requestInProgress = false;
        }

        #endregion

        #region Image state changed events

        /// <summary>
        /// Runs on the thread that delivers live frames. It keeps only the newest frame: an earlier
        /// one that was not yet displayed is disposed, so frames are dropped when display is slower
        /// than delivery.
        /// </summary>
        void BitmapLiveSourceLiveContentEvent(object sender, EventArgs e)
        {
            try
            {
                LiveContentEventArgs le = e as LiveContentEventArgs;
                if (le != null)
                {
                    if (le.LiveContent != null)
                    {
                        LiveSourceBitmapContent lbc = le.LiveContent as LiveSourceBitmapContent;
                        if (lbc != null)
                        {
                            // During shutdown frames are disposed at once, so nothing is held
                            // after CloseLiveSession has freed content.
                            if (_stopLive)
                            {
                                // free resources
                                lbc.Dispose();
                                lbc = null;
                            }
                            else
                            {
                                // Same lock as the display thread, which may be reading the old
                                // frame.
                                lock (_MemberImageLock)
                                {
                                    if (m_bitmapContent != null)
                                        m_bitmapContent.Dispose();
                                    m_bitmapContent = lbc;
                                    _newImage = true;
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Errors here are shown to the user in a dialog instead of ending delivery.
                EnvironmentManager.Instance.ExceptionDialog("BitmapLiveSourceLiveContentEvent", ex);
            }
        }


        #endregion

        #region Event handling

        void OnScrollChange(object sender, ScrollEventArgs e)
        {
            if (_playbackDirection == "Stop")
            {
                _nextToFetchTime = _currentShownTime;
                _redisplay = true;
            }
        }

        /// <summary>
        /// When paused, the shown frame is fetched again, so the view redraws at the new size. The
        /// method then re-lays out the toolbar controls and the pop-up panels and sets the render
        /// size.
        /// </summary>
        void OnResize(object sender, EventArgs e)
        {
            if (_playbackDirection == "Stop")
            {
                _nextToFetchTime = _currentShownTime;
                _redisplay = true;
            }

            int height = base.Size.Height;
            int width = base.Size.Width;

            // Set top-left corner of items
            this.panelOptions.Top = height - this.panelOptions.Height - this.ToolBarBottom.Height;
            this.panelOptions.Left = width - this.buttonAboutVelneRenPlugin.Width - this.panelOptions.Width;

            this.panelCameraMount.Top = height - this.panelCameraMount.Height - this.ToolBarBottom.Height;
            // The mount panel and the view type panel take the same place left of the options
            // panel; the click handlers hide one when they show the other.
            this.panelCameraMount.Left = width - this.buttonAboutVelneRenPlugin.Width - this.panelCameraMount.Width - this.panelOptions.Width;

            this.panelViewType.Top = height - this.panelViewType.Height - this.ToolBarBottom.Height;
            this.panelViewType.Left = width - this.buttonAboutVelneRenPlugin.Width - this.panelOptions.Width - this.panelViewType.Width;

            // Buttons are laid out from the right edge: about, then options, then camera to its
            // left.
            this.buttonAboutVelneRenPlugin.Left = width - this.buttonAboutVelneRenPlugin.Width;         // Logo

            this.buttonOptions.Left = width - this.buttonAboutVelneRenPlugin.Width - this.buttonOptions.Width; // cog wheel
            this.buttonSelectCamera.Left = width - this.buttonAboutVelneRenPlugin.Width 
                                                - this.buttonOptions.Width - this.buttonSelectCamera.Width; // camera icon

            // Same right alignment of the camera name as in Init and Select_Camera_Click.
            int positionLabelText = base.Size.Width - this.buttonAboutVelneRenPlugin.Width - this.buttonOptions.Width - this.buttonSelectCamera.Width - this.labelCameraName.Width;
            this.labelCameraName.Left = positionLabelText;

            // Rounds both sizes down to a multiple of 8, for example 803x605 to 800x600;
            // DisplayImage's block copy depends on the width rule.
            while ((width % 8) != 0)
            {
                width--;
            }
            while ((height % 8) != 0)
            {
                height--;
            }

            m_nImageDisplayWidth = width;
            m_nImageDisplayHeight = height;

            // The width has changed, so the branding label's fit is checked again.
            SetVisibilityForPluginLabel();
        }

        #endregion

        #region Event handling outwards IViewItemContentControl (mouse clicks)

        public override void Print()
        {
            // Prints fixed placeholder text through the base class.
            Print("Name of this item", "Some extra information");
        }

        /// <summary>
        /// A left click raises the view item click and, when a camera is set, tells the client that
        /// the selected camera changed; a right click raises RightClickEvent with the mouse
        /// arguments.
        /// </summary>
        void ViewItemUserControlMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                FireClickEvent();

                if (this._viewItemManager.SelectedCamera != null)
                    EnvironmentManager.Instance.PostMessage(new VideoOS.Platform.Messaging.Message(MessageId.SmartClient.SelectedCameraChangedIndication, this._viewItemManager.SelectedCamera.FQID));
            }
            else if (e.Button == MouseButtons.Right)
            {
                FireRightClickEvent(e);
            }
        }

        void ViewItemUserControlMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only left double clicks are passed on.
                FireDoubleClickEvent();
            }
        }

        // Supporting right click
        public event EventHandler RightClickEvent;
        /// <summary>
        /// Raised with this control as sender; with no subscribers nothing happens.
        /// </summary>
        protected virtual void FireRightClickEvent(EventArgs e)
        {
            if (RightClickEvent != null)
                RightClickEvent(this, e);
        }

        void ViewItemManagerPropertyChangedEvent(object sender, EventArgs e)
        {
        }

        void OnClick(object sender, EventArgs e)
        {
            FireClickEvent();

            if (this._viewItemManager.SelectedCamera != null)
                EnvironmentManager.Instance.PostMessage(new VideoOS.Platform.Messaging.Message(MessageId.SmartClient.SelectedCameraChangedIndication, this._viewItemManager.SelectedCamera.FQID));
        }

        void OnDoubleClick(object sender, EventArgs e)
        {
            FireDoubleClickEvent();
        }

        #endregion
        #region Properties
        /// <summary>
        /// The view item can always be maximised and selected, and Selected simply passes through
        /// to the base class.
        /// </summary>
        public override bool Maximizable
        {
            get { return true; }
        }

        public override bool Selectable
        {
            get { return true; }
        }


        public override bool Selected
        {
            get
            {
                return base.Selected;
            }
            set
            {
                base.Selected = value;
            }
        }

        #endregion


        /// <summary>
        /// Detects the type of theme has been selected and calls the corresponding methods to load it.
        /// </summary>
        private void SetTheme()
        {
            ThemeType themeType = ClientControl.Instance.Theme.ThemeType;

            if (themeType == ThemeType.Light)
            {
                LoadLightTheme();
            }

            if (themeType == ThemeType.Dark)
            {
                LoadDarkTheme();
            }
        }

        /// <summary>
        /// Sets the colour of the water mark taken from Elnenix's Light Theme design.
        /// </summary>
        private void LoadLightTheme()
        {
            //Changes colour of main border;
            this.ToolBarBottom.PageEndColor = Color.FromArgb(210, 207, 207);
            this.ToolBarBottom.PageStartColor = Color.FromArgb(255, 255, 255);

            //Change colour of the options menu
            this.panelOptions.PageEndColor = Color.FromArgb(210, 207, 207);
            this.panelOptions.PageStartColor = Color.FromArgb(255, 255, 255);

            //Changes the colour of mount menu
            this.panelCameraMount.PageEndColor = Color.FromArgb(210, 207, 207);
            this.panelCameraMount.PageStartColor = Color.FromArgb(255, 255, 255);

            //Changes the colour of the view menu
            this.panelViewType.PageEndColor = Color.FromArgb(210, 207, 207);
            this.panelViewType.PageStartColor = Color.FromArgb(255, 255, 255);

            this.buttonOptions.BackColor = Color.Transparent;
            Image img = VelneRen.Properties.Resources.optionsLight;
            ImageList imageList = new ImageList();
            imageList.ImageSize = new Size(21, 22);
            imageList.Images.Add(img);
            imageList.TransparentColor = Color.Magenta;
            this.buttonOptions.ImageList = imageList;
            this.buttonOptions.ImageIndex = 0;
            this.buttonOptions.FlatAppearance.MouseOverBackColor = SystemColors.ActiveCaption;

            this.buttonSelectCamera.BackColor = Color.Transparent;
            img = VelneRen.Properties.Resources.cameraLight;
            imageList = new ImageList();
            imageList.ImageSize = new Size(21, 22);
            imageList.Images.Add(img);
            imageList.TransparentColor = Color.Magenta;
            this.buttonSelectCamera.ImageList = imageList;
            this.buttonSelectCamera.ImageIndex = 0;
            this.buttonSelectCamera.FlatAppearance.MouseOverBackColor = SystemColors.ActiveCaption;

            this.buttonAboutVelneRenPlugin.BackColor = Color.Transparent;
            img = VelneRen.Properties.Resources.aboutLight;
            imageList = new ImageList();
            imageList.ImageSize = new Size(22, 22);
            imageList.Images.Add(img);
            imageList.TransparentColor = Color.Magenta;
            this.buttonAboutVelneRenPlugin.ImageList = imageList;
            this.buttonAboutVelneRenPlugin.ImageIndex = 0;
            this.buttonAboutVelneRenPlugin.FlatAppearance.MouseOverBackColor = SystemColors.ActiveCaption;

            this.buttonLogoOnly.BackColor = Color.Transparent;
            img = VelneRen.Properties.Resources.logoLight;
            imageList = new ImageList();
            imageList.ImageSize = new Size(22, 22);
            imageList.Images.Add(img);
            imageList.TransparentColor = Color.White;
            this.buttonLogoOnly.ImageList = imageList;
            this.buttonLogoOnly.ImageIndex = 0;
            this.buttonLogoOnly.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.buttonLogoOnly.FlatAppearance.MouseDownBackColor = Color.Transparent;

            //Change colour of the fonts in the labels and buttons
            this.labelElnenixEvviviaBranding.ForeColor = Color.Black;
            this.buttonSetCameraAngle.ForeColor = Color.Black;
            this.buttonSetViewType.ForeColor = Color.Black;
            this.buttonSelectMountAuto.ForeColor = Color.Black;
            this.buttonSelectCeilingMount.ForeColor = Color.Black;
            this.buttonSelectWallMount.ForeColor = Color.Black;
            this.buttonSelectTableMount.ForeColor = Color.Black;
            this.buttonSetViewVCam.ForeColor = Color.Black;
            this.buttonSetViewFisheye.ForeColor = Color.Black;
            this.buttonSetViewPanorama.ForeColor = Color.Black;
            this.buttonSetViewPanoramaNarrow.ForeColor = Color.Black;
            this.buttonSetViewPanoramaWide.ForeColor = Color.Black;
            this.buttonSavePTZ.ForeColor = Color.Black;
            this.buttonResetPTZ.ForeColor = Color.Black;
            this.labelCameraName.ForeColor = Color.Black;

            //Change checkbox colours according to light theme style

            this.pictureboxSetCeilingMountCheck.BackgroundImage = VelneRen.Properties.Resources.checkInverse;
            this.pictureboxSetMountAutoCheck.BackgroundImage = VelneRen.Properties.Resources.checkInverse;
            this.pictureboxSetTableMountCheck.BackgroundImage = VelneRen.Properties.Resources.checkInverse;
            this.pictureboxSetWallMountCheck.BackgroundImage = VelneRen.Properties.Resources.checkInverse;
            this.pictureboxSetCeilingMountCheck.BackgroundImage = VelneRen.Properties.Resources.checkInverse;
            this.pictureboxSetViewFisheyeCheck.BackgroundImage = VelneRen.Properties.Resources.checkInverse;
            this.pictureboxSetViewPanoramaCheck.BackgroundImage = VelneRen.Properties.Resources.checkInverse;
            this.pictureboxSetViewPanoramaNarrowCheck.BackgroundImage = VelneRen.Properties.Resources.checkInverse;
            this.pictureboxSetViewPanoramaWideCheck.BackgroundImage = VelneRen.Properties.Resources.checkInverse;
            this.pictureboxSetViewVCamCheck.BackgroundImage = VelneRen.Properties.Resources.checkInverse;
        }

        /// <summary>
        /// Sets the colour of the watermark according to Elnenix's Dark Theme design.
        /// </summary>
        private void LoadDarkTheme()
        {
            //Changes colour of main border;
            this.ToolBarBottom.PageEndColor = Color.FromArgb(17, 18, 18);
            this.ToolBarBottom.PageStartColor = Color.FromArgb(48, 57, 64);

            //Change colour of the options menu
            this.panelOptions.PageEndColor = Color.FromArgb(17, 18, 18);
            this.panelOptions.PageStartColor = Color.FromArgb(48, 57, 64);

            //Changes the colour of mount menu
            this.panelCameraMount.PageEndColor = Color.FromArgb(17, 18, 18);
            this.panelCameraMount.PageStartColor = Color.FromArgb(48, 57, 64);

            //Changes the colour of the view menu
            this.panelViewType.PageEndColor = Color.FromArgb(17, 18, 18);
            this.panelViewType.PageStartColor = Color.FromArgb(48, 57, 64);

            this.buttonOptions.BackColor = Color.Transparent;
            Image img = VelneRen.Properties.Resources.optionsDark;
            ImageList imageList = new ImageList();
            imageList.ImageSize = new Size(22, 22);
            imageList.Images.Add(img);
            imageList.TransparentColor = Color.Magenta;
            this.buttonOptions.ImageList = imageList;
            this.buttonOptions.ImageIndex = 0;
            this.buttonOptions.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;

            this.buttonSelectCamera.BackColor = Color.Transparent;
            img = VelneRen.Properties.Resources.cameraDark;
            imageList = new ImageList();
            imageList.ImageSize = new Size(21, 22);
            imageList.Images.Add(img);
            imageList.TransparentColor = Color.Magenta;
            this.buttonSelectCamera.ImageList = imageList;
            this.buttonSelectCamera.ImageIndex = 0;
            this.buttonSelectCamera.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;

            this.buttonAboutVelneRenPlugin.BackColor = Color.Transparent;
            img = VelneRen.Properties.Resources.aboutDark;
            imageList = new ImageList();
            imageList.ImageSize = new Size(21, 22);
            imageList.Images.Add(img);
            imageList.TransparentColor = Color.Magenta;
            this.buttonAboutVelneRenPlugin.ImageList = imageList;
            this.buttonAboutVelneRenPlugin.ImageIndex = 0;
            this.buttonAboutVelneRenPlugin.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;


            this.buttonLogoOnly.BackColor = Color.Transparent;
            img = VelneRen.Properties.Resources.logoDark;
            imageList = new ImageList();
            imageList.ImageSize = new Size(22, 22);
            imageList.Images.Add(img);
            imageList.TransparentColor = Color.White;
            this.buttonLogoOnly.ImageList = imageList;
            this.buttonLogoOnly.ImageIndex = 0;
            this.buttonLogoOnly.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.buttonLogoOnly.FlatAppearance.MouseDownBackColor = Color.Transparent;

            //Change colour of the fonts in the labels and buttons
            this.labelElnenixEvviviaBranding.ForeColor = Color.White;
            //Change colour of the fonts in the labels and buttons
            this.buttonSetCameraAngle.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonSetViewType.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonSelectMountAuto.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonSelectCeilingMount.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonSelectWallMount.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonSelectTableMount.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonSetViewVCam.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonSetViewFisheye.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonSetViewPanorama.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonSetViewPanoramaNarrow.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonSetViewPanoramaWide.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonSavePTZ.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.buttonResetPTZ.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.labelCameraName.ForeColor = Color.FromKnownColor(KnownColor.ControlLight);

            //Change checkbox colours according to dark theme style
            this.pictureboxSetCeilingMountCheck.BackgroundImage = VelneRen.Properties.Resources.check;
            this.pictureboxSetMountAutoCheck.BackgroundImage = VelneRen.Properties.Resources.check;
            this.pictureboxSetTableMountCheck.BackgroundImage = VelneRen.Properties.Resources.check;
            this.pictureboxSetWallMountCheck.BackgroundImage = VelneRen.Properties.Resources.check;
            this.pictureboxSetCeilingMountCheck.BackgroundImage = VelneRen.Properties.Resources.check;
            this.pictureboxSetViewFisheyeCheck.BackgroundImage = VelneRen.Properties.Resources.check;
            this.pictureboxSetViewPanoramaCheck.BackgroundImage = VelneRen.Properties.Resources.check;
            this.pictureboxSetViewPanoramaNarrowCheck.BackgroundImage = VelneRen.Properties.Resources.check;
            this.pictureboxSetViewPanoramaWideCheck.BackgroundImage = VelneRen.Properties.Resources.check;
            this.pictureboxSetViewVCamCheck.BackgroundImage = VelneRen.Properties.Resources.check;
        }

        private void OnScroll(object sender, MouseEventArgs e)
        {

        }

        // Left click and holding mouse down while the cursor is moved around enables 360 deg rotation of a 360 degree image
        // This also enables a zone to be magnified
        private void DewarperOnMouseDown(Object sender, MouseEventArgs e)
        {
            // Set a left mouse button down flag
            if (e.Button == MouseButtons.Left)
            {
                // The flag lets DewarperOnMouseMove tell a drag from a plain move.
                m_bLeftMouseDown = true;
            }


            // The wrapper gets the button state (1 pressed) with the cursor position in control
            // coordinates.
            if (e.Button == MouseButtons.Right)
            {
                m_GEISDKWrapper.RMBChanged(1, e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Left)
            {
                m_GEISDKWrapper.LMBChanged(1, e.X, e.Y);
            }
        }

        // Left click and holding mouse down while the cursor is moved around enables 360 deg rotation of a 360 degree image
        // This also enables a zone to be magnified
        private void DewarperOnMouseMove(Object sender, MouseEventArgs e)
        {
            // When the left mouse button is down and the cursor is moved enables 360 deg rotation of a 360 degree image
            if (m_bLeftMouseDown == true)
            {
                // Marks a PTZ change so the CPU path renders the held frame again during the drag.
                _newPTZ = true;
                m_GEISDKWrapper.MouseMoved(e.X, e.Y);
            }

            // Toolbar toggling waits until the cursor has moved more than 20 pixels in Manhattan
            // distance. Example: from (100,100) to (112,110) is 12 + 10 = 22, so it toggles.
            if (Math.Abs(m_PreviousMousePos.X - e.X) + Math.Abs(m_PreviousMousePos.Y - e.Y) > 20)
            {
                m_PreviousMousePos.X = e.X;
                m_PreviousMousePos.Y = e.Y;

                // A hidden toolbar is shown; a visible one is hidden only when its hide timer is
                // not running.
                if (this.ToolBarBottom.Visible == false)
                {
                    ShowVelneRenToolBar();
                }
                else if (!this.timerHideToolBarBottom.Enabled)
                {
                    this.ToolBarBottom.Visible = false;
                    this.Update();
                }
            }
        }

        // Mouse button release sets the left mouse button down flag to false and enables 360 deg rotation and zooming
        private void DewarperOnMouseUp(Object sender, MouseEventArgs e)
        {
            // Release left mouse button
            if (e.Button == MouseButtons.Left)
            {
                // Ends the drag state, so later moves no longer rotate the image.
                m_bLeftMouseDown = false;
            }

            if (e.Button == MouseButtons.Right)
            {
                // Release is reported with state 0 for the button that was released.
                m_GEISDKWrapper.RMBChanged(0, e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Left)
            {
                m_GEISDKWrapper.LMBChanged(0, e.X, e.Y);
            }
        }

        // Scrolling of the mouse wheel, when the cursor is hovering over a 360 deg image will zoom in and out of that image
        private void DewarperMouseWheel(Object sender, MouseEventArgs e)
        {
            // The raw wheel delta goes to the wrapper, and the PTZ flag makes the CPU path render
            // again.
            _newPTZ = true;
            m_GEISDKWrapper.MouseWheelScroll(e.Delta);
        }

        private void ShowVelneRenToolBar() 
        {
            // Update repaints at once, before the 3-second hide timer starts.
            this.ToolBarBottom.Visible = true;
            this.Update();
            timerHideToolBarBottom.Interval = 3000;
            timerHideToolBarBottom.Start();
        }

        private void HideToolBarBottomTimer_Tick(Object sender, EventArgs e) 
        {
            // Stopping the timer makes the hide a one-shot.
            timerHideToolBarBottom.Stop();
            this.ToolBarBottom.Visible = false;
            this.Update();
        }

        private void ToolBarBottom_MouseEnter(Object sender, EventArgs e) 
        {
            // While the cursor is over the toolbar it stays visible; leaving restarts the 3-second
            // countdown.
            timerHideToolBarBottom.Stop();
        }

        private void ToolBarBottom_MouseLeave(Object sender, EventArgs e) 
        {
            timerHideToolBarBottom.Interval = 3000;
            timerHideToolBarBottom.Start();
        }

        private void ShowCameraMountPanel()
        {
            // Shows the panel and its buttons, marks the current mount type, and starts a 2-second
            // hide.
            this.panelCameraMount.Visible = true;
            this.buttonSelectCeilingMount.Visible = true;
            this.buttonSelectWallMount.Visible = true;
            this.buttonSelectTableMount.Visible = true;
            this.buttonSelectMountAuto.Visible = true;
            ShowMountTypeCheckIcons();

            timerHideCameraMountPanel.Interval = 2000;
            timerHideCameraMountPanel.Start();
        }

        private void HideCameraMountPanelTimer_Tick(Object sender, EventArgs e)
        {
            // Hides only this panel; the options panel and the toolbar have their own timers.
            this.panelCameraMount.Visible = false;
            timerHideCameraMountPanel.Stop();
        }

        /// <summary>
        /// The mount panel, and the button that opens it, stop all three timers so nothing closes
        /// under the cursor.
        /// </summary>
        private void CameraMountPanel_MouseEnter(Object sender, EventArgs e)
        {
            timerHideCameraMountPanel.Stop();

            timerHideEvviviaOptions.Stop();

            timerHideToolBarBottom.Stop();
        }

        /// <summary>
        /// On leave the panels close after 2 s and the toolbar after 3 s, so the toolbar goes last.
        /// </summary>
        private void CameraMountPanel_MouseLeave(Object sender, EventArgs e)
        {
            timerHideCameraMountPanel.Interval = 2000;
            timerHideCameraMountPanel.Start();

            timerHideEvviviaOptions.Interval = 2000;
            timerHideEvviviaOptions.Start();

            timerHideToolBarBottom.Interval = 3000;
            timerHideToolBarBottom.Start();
        }

        //View Type Menu
        private void ShowViewTypePanel()
        {
            // Shows the panel and its buttons, marks the current view type, and starts a 2-second
            // hide.
            this.panelViewType.Visible = true;
            this.buttonSetViewVCam.Visible = true;
            this.buttonSetViewPanorama.Visible = true;
            this.buttonSetViewPanoramaNarrow.Visible = true;
            this.buttonSetViewPanoramaWide.Visible = true;
            this.buttonSetViewFisheye.Visible = true;
            ShowViewTypeCheckIcons();

            timerHideViewTypePanel.Interval = 2000;
            timerHideViewTypePanel.Start();
        }

        private void HideViewTypePanelTimer_Tick(Object sender, EventArgs e)
        {
            this.panelViewType.Visible = false;
            timerHideViewTypePanel.Stop();
        }

        /// <summary>
        /// Same timer rules as the mount panel; the designer also wires the view type button and
        /// each view button to these handlers.
        /// </summary>
        private void ViewTypePanel_MouseEnter(Object sender, EventArgs e)
        {
            timerHideViewTypePanel.Stop();

            timerHideEvviviaOptions.Stop();

            timerHideToolBarBottom.Stop();
        }

        private void ViewTypePanel_MouseLeave(Object sender, EventArgs e)
        {
            timerHideViewTypePanel.Interval = 2000;
            timerHideViewTypePanel.Start();

            timerHideEvviviaOptions.Interval = 2000;
            timerHideEvviviaOptions.Start();

            timerHideToolBarBottom.Interval = 3000;
            timerHideToolBarBottom.Start();
        }

        /// <summary>
        /// All marks are cleared first, so at most one is shown; a missing or unknown ViewType
        /// shows none.
        /// </summary>
        private void ShowViewTypeCheckIcons()
        {
            this.pictureboxSetViewVCamCheck.Visible = false;
            this.pictureboxSetViewPanoramaCheck.Visible = false;
            this.pictureboxSetViewPanoramaWideCheck.Visible = false;
            this.pictureboxSetViewPanoramaNarrowCheck.Visible = false;
            this.pictureboxSetViewFisheyeCheck.Visible = false;

            string sViewType = _viewItemManager.GetProperty("ViewType");
            switch (sViewType)
            {
                case "VCam":
                    this.pictureboxSetViewVCamCheck.Visible = true;
                    break;
                case "Panorama":
                    this.pictureboxSetViewPanoramaCheck.Visible = true;
                    break;
                case "PanoramaWide":
                    this.pictureboxSetViewPanoramaWideCheck.Visible = true;
                    break;
                case "PanoramaNarrow":
                    this.pictureboxSetViewPanoramaNarrowCheck.Visible = true;
                    break;
                case "Fisheye":
                    this.pictureboxSetViewFisheyeCheck.Visible = true;
                    break;
            }
        }

        //Options Menu Button
        private void ShowEvviviaOptionsMenu()
        {
            // Shows the options panel with a 2-second hide that entering the panel cancels.
            this.panelOptions.Visible = true;
            this.buttonSetCameraAngle.Visible = true;

            timerHideEvviviaOptions.Interval = 2000;
            timerHideEvviviaOptions.Start();
        }

        private void HideOptionsMenuTimer_Tick(Object sender, EventArgs e)
        {
            this.panelOptions.Visible = false;
            timerHideEvviviaOptions.Stop();
        }

        /// <summary>
        /// The options panel stops its own timer and the toolbar's, and restarts both on leave.
        /// </summary>
        private void OptionsPanel_MouseEnter(Object sender, EventArgs e)
        {
            timerHideEvviviaOptions.Stop();

            timerHideToolBarBottom.Stop();
        }

        private void OptionsPanel_MouseLeave(Object sender, EventArgs e)
        {
            timerHideEvviviaOptions.Interval = 2000;
            timerHideEvviviaOptions.Start();

            timerHideToolBarBottom.Interval = 3000;
            timerHideToolBarBottom.Start();
        }

        /// <summary>
        /// Toggles the options panel; closing it also hides both sub-panels.
        /// </summary>
        private void Options_Click(Object sender, EventArgs e)
        {
            if (!this.panelOptions.Visible)
            {
                ShowEvviviaOptionsMenu();
            }
            else
            {
                this.panelOptions.Visible = false;
                this.panelCameraMount.Visible = false;
                this.panelViewType.Visible = false;
                timerHideEvviviaOptions.Stop();
            }
        }

        /// <summary>
        /// Same single-mark rule as ShowViewTypeCheckIcons, keyed by MountType.
        /// </summary>
        private void ShowMountTypeCheckIcons()
        {
            this.pictureboxSetCeilingMountCheck.Visible = false;
            this.pictureboxSetWallMountCheck.Visible = false;
            this.pictureboxSetTableMountCheck.Visible = false;
            this.pictureboxSetMountAutoCheck.Visible = false;

            string sCameraMountType = _viewItemManager.GetProperty("MountType");
            if (sCameraMountType == "Ceiling")
                this.pictureboxSetCeilingMountCheck.Visible = true;

            if (sCameraMountType == "Wall")
                this.pictureboxSetWallMountCheck.Visible = true;

            if (sCameraMountType == "Table")
                this.pictureboxSetTableMountCheck.Visible = true;

            if (sCameraMountType == "Auto")
                this.pictureboxSetMountAutoCheck.Visible = true;
        }

        /// <summary>
        /// Opening the view type panel hides the mount panel, since both use the same place.
        /// </summary>
        private void SetViewType_Click(Object sender, EventArgs e)
        {
            ShowViewTypePanel();
            this.panelCameraMount.Visible = false;
        }

        /// <summary>
        /// Each mount button stores and saves its choice, then SetWallAngle applies it to the
        /// wrapper.
        /// </summary>
        private void SelectCeilingMount_Click(Object sender, EventArgs e)
        {
            _viewItemManager.SetProperty("MountType", "Ceiling");
            _viewItemManager.SaveAllProperties();

            ShowMountTypeCheckIcons();
            SetWallAngle();
        }

        private void SelectWallMount_Click(Object sender, EventArgs e)
        {
            _viewItemManager.SetProperty("MountType", "Wall");
            _viewItemManager.SaveAllProperties();

            ShowMountTypeCheckIcons();
            SetWallAngle();
        }

        private void SelectTableMount_Click(Object sender, EventArgs e)
        {
            _viewItemManager.SetProperty("MountType", "Table");
            _viewItemManager.SaveAllProperties();

            ShowMountTypeCheckIcons();
            SetWallAngle();
        }

        /// <summary>
        /// Opening the mount panel hides the view type panel, since both use the same place.
        /// </summary>
        private void SetCameraAngle_Click(Object sender, EventArgs e)
        {
            ShowCameraMountPanel();
            this.panelViewType.Visible = false;
        }

        /// <summary>
        /// Maps MountType to a wall angle: Ceiling 90, Wall 0, Table -90. Auto, a missing value or
        /// anything else goes through SetAutoWallAngle. The check marks are refreshed even when
        /// there is no wrapper.
        /// </summary>
        private void SetWallAngle()
        {
            string sCameraMountType = _viewItemManager.GetProperty("MountType"); 
            if (m_GEISDKWrapper != null)
            {
                switch (sCameraMountType)
                {
                    case "Ceiling":
                        m_GEISDKWrapper.SetWallAngle(90);
                        break;
                    case "Wall":
                        m_GEISDKWrapper.SetWallAngle(0);
                        break;
                    case "Table":
                        m_GEISDKWrapper.SetWallAngle(-90);
                        break;
                    case "Auto":
                        SetAutoWallAngle();
                        break;
                    default:
                        SetAutoWallAngle();
                        break;
                }
            }
            ShowMountTypeCheckIcons();
        }

        /// <summary>
        /// Passes 1000 to the wrapper and stores "Auto", so an unset mount type becomes "Auto" the
        /// first time it is applied.
        /// </summary>
        private void SetAutoWallAngle()
        {
            if (m_GEISDKWrapper != null)
            {
                m_GEISDKWrapper.SetWallAngle(1000);
                _viewItemManager.SetProperty("MountType", "Auto");
                _viewItemManager.SaveAllProperties();
            }
        }

        /// <summary>
        /// Each view button stores and saves its choice, then SetCameraViewType applies it.
        /// </summary>
        private void SetViewVCam_Click(Object sender, EventArgs e)
        {
            _viewItemManager.SetProperty("ViewType", "VCam");
            _viewItemManager.SaveAllProperties();

            ShowViewTypeCheckIcons();
            SetCameraViewType();
        }

        private void SetViewPanorama_Click(Object sender, EventArgs e)
        {
            _viewItemManager.SetProperty("ViewType", "Panorama");
            _viewItemManager.SaveAllProperties();

            ShowViewTypeCheckIcons();
            SetCameraViewType();
        }

        private void SetViewPanoramaWide_Click(Object sender, EventArgs e)
        {
            _viewItemManager.SetProperty("ViewType", "PanoramaWide");
            _viewItemManager.SaveAllProperties();

            ShowViewTypeCheckIcons();
            SetCameraViewType();
        }

        private void SetViewPanoramaNarrow_Click(Object sender, EventArgs e)
        {
            _viewItemManager.SetProperty("ViewType", "PanoramaNarrow");
            _viewItemManager.SaveAllProperties();

            ShowViewTypeCheckIcons();
            SetCameraViewType();
        }

        private void SetViewFisheye_Click(Object sender, EventArgs e)
        {
            _viewItemManager.SetProperty("ViewType", "Fisheye");
            _viewItemManager.SaveAllProperties();

            ShowViewTypeCheckIcons();
            SetCameraViewType();
        }

        /// <summary>
        /// Maps ViewType to the wrapper's code: VCam 1, Panorama 2, Fisheye 3, PanoramaWide 4,
        /// PanoramaNarrow 5. A missing or unknown value selects 1 and stores "VCam". Nothing
        /// happens when there is no wrapper.
        /// </summary>
        private void SetCameraViewType()
        {
            if (m_GEISDKWrapper != null)
            {
                string sViewType = _viewItemManager.GetProperty("ViewType");
                switch (sViewType)
                {
                    case "VCam":
                        m_GEISDKWrapper.SetViewType(1);
                        break;
                    case "Panorama":
                        m_GEISDKWrapper.SetViewType(2);
                        break;
                    case "PanoramaWide":
                        m_GEISDKWrapper.SetViewType(4);
                        break;
                    case "PanoramaNarrow":
                        m_GEISDKWrapper.SetViewType(5);
                        break;
                    case "Fisheye":
                        m_GEISDKWrapper.SetViewType(3);
                        break;
                    default:
                        m_GEISDKWrapper.SetViewType(1);
                        _viewItemManager.SetProperty("ViewType", "VCam");
                        break;
                }

                _viewItemManager.SaveAllProperties();
                ShowViewTypeCheckIcons();
            }
        }

        /// <summary>
        /// Reads the version through pointers into locals and formats it. Example: 2, 5, 1 with
        /// beta 1 gives "2.5.1b". The modal dialog is disposed after it closes.
        /// </summary>
        private unsafe void buttonAboutVelneRenPlugin_Click(Object sender, EventArgs e)
        {
            if (m_GEISDKWrapper != null)
            {
                VelneRenAboutPluginDialog dialog = new VelneRenAboutPluginDialog(m_GEISDKWrapper);

                int imajor = 0;
                int iminor = 0;
                int ipatch = 0;
                short beta = 0;
                string ver = "";
                m_GEISDKWrapper.GetVersion(&imajor, &iminor, &ipatch, &beta);
                if (beta != 0)
                {
                    ver = "b";
                }
                string sdkVersion = "" + imajor + "." + iminor + "." + ipatch + ver;
                dialog.SetSDKVersion(sdkVersion);
                dialog.ShowDialog();
                dialog.Dispose();
            }
        }

        private void SelectMountAuto_Click(Object sender, EventArgs e)
        {
            _viewItemManager.SetProperty("MountType", "Auto");
            _viewItemManager.SaveAllProperties();

            ShowMountTypeCheckIcons();
            SetWallAngle();
        }

        /// <summary>
        /// Returning false hides the platform toolbar for this view item; the control draws its
        /// own.
        /// </summary>
        public override bool ShowToolbar
        {
            get { return false; }
        }

        /// <summary>
        /// After OK, a chosen camera is stored as FQID XML and its name right-aligned; no choice
        /// clears the FQID and the camera. ModeHandler then queues the current mode, so the main
        /// thread closes the old session and opens one for the new camera.
        /// </summary>
        private void Select_Camera_Click(Object sender, EventArgs e)
        {
            ItemPickerForm itemPicker = new ItemPickerForm();
            itemPicker.KindFilter = Kind.Camera;
            itemPicker.SelectedItem = _selectedItem;
            itemPicker.AutoAccept = true;		// always accept double-click or OK-button as item selection
            itemPicker.Init();
            if (itemPicker.ShowDialog() == DialogResult.OK)
            {
                _selectedItem = itemPicker.SelectedItem;
                if (_selectedItem != null)
                {
                    this._viewItemManager.SelectedCamera = _selectedItem;

                    string strFQID = _selectedItem.FQID.ToXmlNode().OuterXml;
                    this._viewItemManager.SetProperty("FQID", strFQID);
                    this.labelCameraName.Text = _selectedItem.Name;

                    int positionLabelText = base.Size.Width - this.buttonAboutVelneRenPlugin.Width - this.buttonOptions.Width - this.buttonSelectCamera.Width - this.labelCameraName.Width;
                    this.labelCameraName.Left = positionLabelText;
                }
                else
                {
                    this._viewItemManager.SetProperty("FQID", "");
                    this._viewItemManager.SelectedCamera = null;
                }

                _viewItemManager.SaveAllProperties();
                ModeHandler(WindowInformation.Mode);
            }
        }

        /// <summary>
        /// Hides the branding label when the width is less than the toolbar controls plus the label
        /// plus 10 pixels. Example: 200-pixel controls and a 150-pixel label need a width of at
        /// least 360.
        /// </summary>
        private void SetVisibilityForPluginLabel()
        {
            int widthOfControls = this.labelCameraName.Width + this.buttonAboutVelneRenPlugin.Width + this.buttonOptions.Width + this.buttonSelectCamera.Width + this.buttonLogoOnly.Width;
            int height = base.Size.Height;
            int width = base.Size.Width;

            if (width < (widthOfControls + this.labelElnenixEvviviaBranding.Width + 10))
            {
                this.labelElnenixEvviviaBranding.Visible = false;
            }
            else
            {
                this.labelElnenixEvviviaBranding.Visible = true;
            }
        }

        /// <summary>
        /// Reads PTZ through pointers. ToString uses the current culture, so commas become dots for
        /// RestorePTZ's invariant parse, for example "12,5" to "12.5"; saving at once lets the next
        /// session restore the values.
        /// </summary>
        private void buttonSavePTZ_Click(Object sender, EventArgs e)
        {
            float pan = 0;
            float tilt = 0;
            float zoom = 0;
            unsafe
            {
                m_GEISDKWrapper.GetPTZ(&pan, &tilt, &zoom);
                string textPan = pan.ToString();
                string textTilt = tilt.ToString();
                string textZoom = zoom.ToString();
                string numberPan = textPan.Replace(",", ".");
                string numberTilt = textTilt.Replace(",", ".");
                string numberZoom = textZoom.Replace(",", ".");

                this._viewItemManager.SetProperty("Pan", numberPan);
                this._viewItemManager.SetProperty("Tilt", numberTilt);
                this._viewItemManager.SetProperty("Zoom", numberZoom);
                _viewItemManager.SaveAllProperties();       // save now so we can reopen the live session and restore these values
            }
        }

        /// <summary>
        /// Applies the saved PTZ only when all three values are present and non-empty; otherwise
        /// the wrapper keeps its own view.
        /// </summary>
        private void RestorePTZ()
        {
            string sPan = this._viewItemManager.GetProperty("Pan");
            string sTilt = this._viewItemManager.GetProperty("Tilt");
            string sZoom = this._viewItemManager.GetProperty("Zoom");
            if (sPan != null && sTilt != null && sZoom != null
                && sPan != "" && sTilt != "" && sZoom != "")
            {

                float pan = float.Parse(sPan, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                float tilt = float.Parse(sTilt, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                float zoom = float.Parse(sZoom, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

                m_GEISDKWrapper.SetPTZ(pan, tilt, zoom);

            }
        }

        /// <summary>
        /// Reads the first character of the first line of a path relative to the working directory:
        /// 1 selects CPU mode, any other digit GPU mode. A missing file, an empty first line or a
        /// non-digit leaves the GPU default, because the empty catch swallows the error.
        /// </summary>
        private void ReadDewarpMode()
        {
            // Default
            m_DewarpMode = DewarpMode.SDK_HW; 

            String filename = @"MIPPlugins\TelnoRix\DewarpMode.txt";

            try
            {
                using (StreamReader sr = new StreamReader(filename))
                {

                    string firstCharacter = sr.ReadLine().Substring(0, 1);
                    int number = -1;
                    if (Int32.TryParse(firstCharacter, out number))
                    {
                        switch (number)
                        {
                            case 0:
                                m_DewarpMode = DewarpMode.SDK_HW; // GPU mode
                                break;
                            case 1:
                                m_DewarpMode = DewarpMode.SDK_SW; // CPU mode
                                break;
                            default:
                                m_DewarpMode = DewarpMode.SDK_HW; // GPU mode
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void WriteToFile(string str)
        {
        }

        /// <summary>
        /// Setting _newPTZ makes the CPU path render the held frame again after a repaint; in GPU
        /// mode the wrapper repaints its own output.
        /// </summary>
        private void VelneRenViewItemUserControl_Paint(Object sender, PaintEventArgs e)
        {
            // anti-flickering method to update GPU
            this._newPTZ = true;
            if (m_DewarpMode == DewarpMode.SDK_HW)
                m_GEISDKWrapper.Paint();
        }

        /// <summary>
        /// Resets to pan 90, tilt 0 and zoom 180, with tilt 90 for a Wall mount. The values are
        /// stored with dot decimals, applied to the wrapper and saved.
        /// </summary>
        private void buttonResetPTZ_Click(Object sender, EventArgs e)
        {
            string sCameraMountType = _viewItemManager.GetProperty("MountType");
            // Reset PTZ
            float pan = 90.0f;
            float tilt = 0.0f;
            float zoom = 180.0f;
            if (sCameraMountType == "Wall")
                tilt = 90.0f;
            string textPan = pan.ToString();
            string textTilt = tilt.ToString();
            string textZoom = zoom.ToString();
            string numberPan = textPan.Replace(",", ".");
            string numberTilt = textTilt.Replace(",", ".");
            string numberZoom = textZoom.Replace(",", ".");

            this._viewItemManager.SetProperty("Pan", numberPan);
            this._viewItemManager.SetProperty("Tilt", numberTilt);
            this._viewItemManager.SetProperty("Zoom", numberZoom);

            m_GEISDKWrapper.SetPTZ(pan, tilt, zoom);
            _viewItemManager.SaveAllProperties();       // save now so we can reopen the live session and restore these values
        }
    }
}
