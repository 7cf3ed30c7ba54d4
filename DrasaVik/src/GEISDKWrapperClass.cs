/*
 * Wraps two natively allocated objects, one CGEIAPIDirect and one CGEIViewDirect, behind the
 * IGEISDKWrapper interface. The constructor allocates both and links them with Module1.bam. Each
 * public method forwards its arguments to a Module1 function, guarded by a null check on the
 * pointer that method depends on, so calls made after FreeInterface do nothing. Attach records a
 * flag that FreeInterface later reads, and Dispose(true) routes to the same FreeInterface
 * teardown.
 */
using System;
using GEISDKWrapperInterface;


namespace DrasaVik
{
    public class GEISDKWrapperClass : IGEISDKWrapper, IDisposable
    {
        public GEISDKWrapperClass()
        {
            // Set first so FreeInterface skips Module1.bal unless Attach has since succeeded.
            this.m_bAttached = false;
            unsafe
            {
                this.m_pAPIInterface = null;
                this.m_pViewInterface = null;
                // Requests an 8016-byte block and hands it to Module1.bao, keeping whatever
                // pointer that returns. If bao throws, the block is released with the same 8016
                // size and the exception propagates, so the constructor never finishes with a
                // half-built object stored in a field.
                CGEIAPIDirect* cgeiapidirect = (CGEIAPIDirect*)Module1.@new(8016ul);
                try
                {
                    cgeiapidirect = ((cgeiapidirect != null) ? Module1.bao(cgeiapidirect) : null);
                }
                catch
                {
                    Module1.delete(cgeiapidirect, 8016ul);
                    throw;
                }
                this.m_pAPIInterface = cgeiapidirect;
                // Same pattern for the view object, with a size of 8 that must match the delete
                // calls here and in FreeInterface.
                CGEIViewDirect* cgeiviewdirect = (CGEIViewDirect*)Module1.@new(8ul);
                try
                {
                    cgeiviewdirect = ((cgeiviewdirect != null) ? Module1.ban(cgeiviewdirect) : null);
                }
                catch
                {
                    Module1.delete(cgeiviewdirect, 8ul);
                    throw;
                }
                this.m_pViewInterface = cgeiviewdirect;
                // The two objects are linked only when both pointers are non-null. Otherwise each
                // one stays usable through its own guarded methods.
                if (this.m_pAPIInterface != null && this.m_pViewInterface != null)
                {
                    Module1.bam(this.m_pAPIInterface, this.m_pViewInterface);
                }
            }
        }

        /// <summary>
        /// Teardown order matters. The view is processed by bal only if it was attached. bak is
        /// then given both pointers while both are still live. Each object is then passed to its
        /// own function and released with its allocation size (8016 and 8). Fields are nulled
        /// afterwards, so a second call finds both pointers null and skips every step.
        /// </summary>
        public virtual unsafe void FreeInterface()
        {
            if (this.m_pViewInterface != null && this.m_bAttached)
            {
                Module1.bal(this.m_pViewInterface);
            }
            if (this.m_pAPIInterface != null)
            {
                Module1.bak(this.m_pAPIInterface, this.m_pViewInterface);
            }
            if (this.m_pAPIInterface != null)
            {
                Module1.baj(this.m_pAPIInterface);
                Module1.delete(this.m_pAPIInterface, 8016ul);
            }
            this.m_pAPIInterface = null;
            if (this.m_pViewInterface != null)
            {
                Module1.bai(this.m_pViewInterface);
                Module1.delete(this.m_pViewInterface, 8ul);
            }
            this.m_pViewInterface = null;
        }

        /// <summary>
        /// The int handle is reinterpreted as uint, so -1 arrives as 4294967295. The attached flag
        /// is set only when a view object exists to receive the handle.
        /// </summary>
        public virtual unsafe void Attach(int handle)
        {
            if (this.m_pViewInterface != null)
            {
                Module1.bah(this.m_pViewInterface, (uint)handle);
                this.m_bAttached = true;
            }
        }

        /// <summary>
        /// Only checks that the API object exists. The call itself does not receive that pointer,
        /// just the four output locations.
        /// </summary>
        public virtual unsafe void GetVersion(int* pMajor, int* pMinor, int* pSubMinor, short* pIsBeta)
        {
            if (this.m_pAPIInterface != null)
            {
                Module1.bae(pMajor, pMinor, pSubMinor, pIsBeta);
            }
        }

        public virtual unsafe void ReturnBufferRGB(int width, int height, ulong timestamp, byte* MetaDataBuffer, int MetaDataSize, int MetaDataType)
        {
            if (this.m_pAPIInterface != null)
            {
                Module1.bad(this.m_pAPIInterface, width, height, timestamp, MetaDataBuffer, MetaDataSize, MetaDataType);
            }
        }

        public virtual unsafe void ReturnBufferJPEG(ulong timestamp)
        {
            if (this.m_pAPIInterface != null)
            {
                Module1.bac(this.m_pAPIInterface, timestamp);
            }
        }

        /// <summary>
        /// buffer is a pointer to the caller's pointer, letting Module1.baa write a buffer address
        /// back to the caller.
        /// </summary>
        public virtual unsafe void GetBuffer(byte** buffer, int minSize)
        {
            if (this.m_pAPIInterface != null)
            {
                Module1.baa(this.m_pAPIInterface, buffer, minSize);
            }
        }

        public virtual unsafe void SetWallAngle(int degrees)
        {
            if (this.m_pAPIInterface != null)
            {
                Module1.azz(this.m_pAPIInterface, degrees);
            }
        }

        public virtual unsafe void GetWallAngle(int* pWallAngle)
        {
            if (this.m_pAPIInterface != null)
            {
                Module1.azy(this.m_pAPIInterface, pWallAngle);
            }
        }

        public virtual unsafe void Paint()
        {
            if (this.m_pViewInterface != null)
            {
                Module1.azw(this.m_pViewInterface);
            }
        }

        public virtual unsafe void SetViewType(int viewType)
        {
            if (this.m_pViewInterface != null)
            {
                Module1.azv(this.m_pViewInterface, viewType);
            }
        }

        public virtual unsafe void MouseMoved(int newX, int newY)
        {
            if (this.m_pViewInterface != null)
            {
                Module1.azu(this.m_pViewInterface, newX, newY);
            }
        }

        public virtual unsafe void LMBChanged(byte newState, int newX, int newY)
        {
            if (this.m_pViewInterface != null)
            {
                Module1.azt(this.m_pViewInterface, newState, newX, newY);
            }
        }

        public virtual unsafe void RMBChanged(byte newState, int newX, int newY)
        {
            if (this.m_pViewInterface != null)
            {
                Module1.azs(this.m_pViewInterface, newState, newX, newY);
            }
        }

        public virtual unsafe void MouseWheelScroll(int change)
        {
            if (this.m_pViewInterface != null)
            {
                Module1.azr(this.m_pViewInterface, change);
            }
        }

        public virtual unsafe void GetPTZ(float* pan, float* tilt, float* zoom)
        {
            if (this.m_pViewInterface != null)
            {
                Module1.bag(this.m_pViewInterface, pan, tilt, zoom);
            }
        }

        public virtual unsafe void SetPTZ(float pan, float tilt, float zoom)
        {
            if (this.m_pViewInterface != null)
            {
                Module1.baf(this.m_pViewInterface, pan, tilt, zoom);
            }
        }

        public virtual unsafe void RenderFrame2(byte *fisheyeImage, uint fisheyeBufferSize, uint fisheyeWidth, uint fisheyeStride, uint fisheyeHeight, uint bufferType, byte *destImage, uint destWidth, uint destStride, uint destHeight, uint quality)
        {
            if (this.m_pViewInterface != null)
            {
                Module1.bab(this.m_pViewInterface, fisheyeImage, fisheyeBufferSize, fisheyeWidth, fisheyeStride, fisheyeHeight, bufferType, destImage, destWidth, destStride, destHeight, quality);
            }
        }

        /// <summary>
        /// The managed bool is converted to 1 or 0 before it crosses to the native call.
        /// </summary>
        public virtual unsafe void GpuSetTexture(byte* fisheyeImageChannel1, byte* fisheyeImageChannel2, byte* fisheyeImageChannel3, uint fisheyeBufferSize, uint fisheyeWidth, uint fisheyeStride, uint fisheyeHeight, uint bufferType, bool isBufferCopyRequired, ulong timestamp)
        {
            if (this.m_pAPIInterface != null)
            {
                Module1.azx(this.m_pAPIInterface, fisheyeImageChannel1, fisheyeImageChannel2, fisheyeImageChannel3, fisheyeBufferSize, fisheyeWidth, fisheyeStride, fisheyeHeight, bufferType, isBufferCopyRequired ? 1 : 0, timestamp);
            }
        }

        /// <summary>
        /// With disposing false, nothing is released here, and the native objects remain allocated.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.FreeInterface();
            }
        }

        /// <summary>
        /// Calls Dispose(true) to run FreeInterface, then tells the runtime not to finalize this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Owned by this instance from construction until FreeInterface deletes it and sets it to
        /// null. Methods that use it test for null first.
        /// </summary>
        private unsafe CGEIAPIDirect* m_pAPIInterface;

        private unsafe CGEIViewDirect* m_pViewInterface;

        /// <summary>
        /// Tells FreeInterface whether the view object needs the extra bal step before being
        /// released.
        /// </summary>
        private bool m_bAttached;
    }
}
