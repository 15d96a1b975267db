using DShowLib;

namespace TIS.Imaging
{
    /// <summary>
    /// Wraps a native FrameTypeInfo: subtype GUID at 0, width and height at 16, buffer size at 24.
    /// </summary>
    public unsafe class FrameType
    {
        internal FrameTypeInfo* m_pInfo;

        public FrameType(FrameTypeInfo* info)
        {
            m_pInfo = info;
        }
    }
}
