using DShowLib;

namespace TIS.Imaging
{
    /// <summary>
    /// Wraps a native frame for the duration of one Transform call.
    /// </summary>
    public unsafe class FrameImpl
    {
        internal IFrame* m_pFrame;

        internal FrameImpl(IFrame* frame)
        {
            m_pFrame = frame;
        }

        /// <summary>
        /// Drops the native pointer, so a wrapper kept after the call no longer reaches the frame.
        /// </summary>
        internal void invalidate()
        {
            m_pFrame = null;
        }
    }
}
