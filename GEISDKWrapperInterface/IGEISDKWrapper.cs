namespace GEISDKWrapperInterface
{
    /// <summary>
    /// What VelneRen calls on the wrapper that it loads at run time. It lives in its own assembly
    /// so that the cast after Assembly.LoadFile finds the same type on both sides.
    /// </summary>
    public unsafe interface IGEISDKWrapper
    {
        void FreeInterface();
        void Attach(int handle);
        void GetVersion(int* pMajor, int* pMinor, int* pSubMinor, short* pIsBeta);
        void RenderFrame2(byte* fisheyeImage, uint fisheyeBufferSize, uint fisheyeWidth, uint fisheyeStride, uint fisheyeHeight, uint bufferType, byte* destImage, uint destWidth, uint destStride, uint destHeight, uint quality);
        void GpuSetTexture(byte* fisheyeImageChannel1, byte* fisheyeImageChannel2, byte* fisheyeImageChannel3, uint fisheyeBufferSize, uint fisheyeWidth, uint fisheyeStride, uint fisheyeHeight, uint bufferType, bool isBufferCopyRequired, ulong timestamp);
        void SetWallAngle(int degrees);
        void SetViewType(int viewType);
        void Paint();
        void MouseMoved(int newX, int newY);
        void LMBChanged(byte newState, int newX, int newY);
        void RMBChanged(byte newState, int newX, int newY);
        void MouseWheelScroll(int change);
        void GetPTZ(float* pan, float* tilt, float* zoom);
        void SetPTZ(float pan, float tilt, float zoom);
    }
}
