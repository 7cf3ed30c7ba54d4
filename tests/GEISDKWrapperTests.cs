/*
 * Exercises the SDK wrapper directly, outside any control, with xUnit. Values that are set must be
 * read back, and mouse input must move the view. A frame must be drawn into a destination buffer,
 * and calls made after the interface is freed must write nothing. Only the parameterless Dispose
 * may free the interface. The tests pass raw pointers, so the class is unsafe. Each test creates
 * its own wrapper.
 */
using DrasaVik;
using GEISDKWrapperInterface;
using Xunit;

namespace Tests
{
    public unsafe class GEISDKWrapperTests
    {
        [Fact]
        public void SettingsSetAreReadBack()
        {
            using (var wrapper = new GEISDKWrapperClass())
            {
                IGEISDKWrapper sdk = wrapper;
                int wall = 0;
                float pan = 0, tilt = 0, zoom = 0;
                // Sets the angle through the interface and reads it back through the class, so
                // both routes are used.
                sdk.SetWallAngle(-90);
                wrapper.GetWallAngle(&wall);
                sdk.SetPTZ(12.5f, -30f, 75f);
                sdk.GetPTZ(&pan, &tilt, &zoom);
                Assert.Equal(-90, wall);
                Assert.Equal(new[] { 12.5f, -30f, 75f }, new[] { pan, tilt, zoom });

                // A left drag turns the view and the wheel zooms.
                sdk.LMBChanged(1, 100, 100);
                sdk.MouseMoved(140, 120);
                sdk.LMBChanged(0, 140, 120);
                sdk.MouseWheelScroll(120);
                sdk.GetPTZ(&pan, &tilt, &zoom);
                // The drag of 40 px right and 20 px down and the wheel step of 120 are checked
                // only for direction: pan and tilt must differ from what was set, and zoom must be
                // below 75.
                Assert.NotEqual(12.5f, pan);
                Assert.NotEqual(-30f, tilt);
                Assert.True(zoom < 75f);
            }
        }

        [Fact]
        public void RenderFrame2FillsTheDestinationFromTheSource()
        {
            using (var wrapper = new GEISDKWrapperClass())
            {
                // A 4 by 4 picture at 3 bytes a pixel, 48 bytes in all. Setting every third byte
                // from index 2 makes each pixel pure red in BGR order.
                byte[] source = new byte[4 * 3 * 4];
                for (int i = 0; i < source.Length; i += 3)
                    source[i + 2] = 200;    // red, in BGR order
                // A 64 by 48 destination with rows of 192 bytes. The 12 and 192 passed below are
                // the row lengths of the two buffers.
                byte[] dest = new byte[64 * 3 * 48];
                fixed (byte* src = source)
                fixed (byte* dst = dest)
                    wrapper.RenderFrame2(src, (uint)source.Length, 4, 12, 4, 0, dst, 64, 192, 48, 0);
                // The bottom row lies below the settings line that the SDK writes on the picture.
                Assert.Equal(200, dest[dest.Length - 1]);
                // The last three bytes are the blue, green and red of the bottom-right pixel. Red
                // must be 200 and blue 0, so the corner must be red like the source.
                Assert.Equal(0, dest[dest.Length - 3]);
            }
        }

        [Fact]
        public void AfterFreeInterfaceEveryCallLeavesItsOutputsUntouched()
        {
            var wrapper = new GEISDKWrapperClass();
            // Attach(0) is followed by two FreeInterface calls; the second, on an interface
            // already freed, must not throw.
            wrapper.Attach(0);
            wrapper.FreeInterface();
            wrapper.FreeInterface();

            // Every output starts at -1, null or 7, so any write by a call made after freeing
            // shows up in the asserts.
            int major = -1, minor = -1, patch = -1, wall = -1;
            short beta = -1;
            float pan = -1, tilt = -1, zoom = -1;
            byte* buffer = null;
            byte[] dest = { 7, 7, 7 };
            wrapper.GetVersion(&major, &minor, &patch, &beta);
            wrapper.SetWallAngle(90);
            wrapper.GetWallAngle(&wall);
            wrapper.SetPTZ(1, 2, 3);
            wrapper.GetPTZ(&pan, &tilt, &zoom);
            wrapper.GetBuffer(&buffer, 16);
            fixed (byte* dst = dest)
            {
                // The same three-byte buffer is both source and destination of a 1 by 1 picture,
                // so any write would change it.
                wrapper.RenderFrame2(dst, 3, 1, 3, 1, 0, dst, 1, 3, 1, 0);
                wrapper.GpuSetTexture(dst, null, null, 3, 1, 3, 1, 4, true, 0);
            }
            wrapper.ReturnBufferRGB(1, 1, 0, null, 0, 0);
            wrapper.ReturnBufferJPEG(0);
            wrapper.SetViewType(2);
            wrapper.Paint();
            wrapper.MouseMoved(1, 1);
            wrapper.LMBChanged(1, 1, 1);
            wrapper.RMBChanged(1, 1, 1);
            wrapper.MouseWheelScroll(120);

            Assert.Equal(new[] { -1, -1, -1, -1, -1 }, new[] { major, minor, patch, beta, wall });
            Assert.Equal(new[] { -1f, -1f, -1f }, new[] { pan, tilt, zoom });
            Assert.True(buffer == null);
            Assert.Equal(new byte[] { 7, 7, 7 }, dest);
        }

        /// <summary>
        /// Opens the protected Dispose(bool) to the test.
        /// </summary>
        private class Probe : GEISDKWrapperClass
        {
            public void DisposeWith(bool disposing) { Dispose(disposing); }
        }

        [Fact]
        public void DisposeFreesAndDisposeFalseDoesNot()
        {
            int major = -1, minor = -1, patch = -1;
            short beta = -1;
            var probe = new Probe();
            // Dispose(false) must leave the interface in place, so GetVersion still fills major.
            // The public Dispose then frees it, and major stays -1.
            probe.DisposeWith(false);
            probe.GetVersion(&major, &minor, &patch, &beta);
            Assert.NotEqual(-1, major);

            major = -1;
            probe.Dispose();
            probe.GetVersion(&major, &minor, &patch, &beta);
            Assert.Equal(-1, major);
        }
    }
}
