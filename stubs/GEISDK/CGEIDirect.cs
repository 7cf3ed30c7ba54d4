// Stand-in for the native dewarping SDK: the two native objects that the wrapper allocates.
// Each block holds, in its first 8 bytes, a handle to the managed state that Module1 keeps for it.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8016)]
public struct CGEIAPIDirect
{
    public System.IntPtr State;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CGEIViewDirect
{
    public System.IntPtr State;
}
