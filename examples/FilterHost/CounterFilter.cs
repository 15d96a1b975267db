using System;
using System.Collections;
using DShowLib;
using TIS.Imaging;

namespace FilterHost
{
    /// <summary>
    /// Accepts 640x480 Y800 and YUY2 frames, passes the input type on as its output type and counts
    /// the frames it transforms. The count is the data parameter "FrameCount" (4 bytes); setting it
    /// sets the count.
    /// </summary>
    [FilterInfo("Frame Counter")]
    public unsafe class CounterFilter : FrameFilterImpl
    {
        private readonly FrameTypeInfo*[] m_Types = { NewFrameType("Y800", 640, 480, 8), NewFrameType("YUY2", 640, 480, 16) };

        private int m_Count;

        public CounterFilter()
        {
            m_DataParams.Add(new DataParamInfo
            {
                m_Name = "FrameCount",
                m_getFunc = () => BitConverter.GetBytes(m_Count),
                m_setFunc = data => m_Count = BitConverter.ToInt32(data, 0),
            });
        }

        /// <summary>
        /// A FOURCC subtype GUID (code-0000-0010-8000-00AA00389B71), the size at 16 and the buffer
        /// size at 24, in the stand-in's memory.
        /// </summary>
        public static FrameTypeInfo* NewFrameType(string fourcc, int width, int height, int bitsPerPixel)
        {
            byte[] tail = { 0x00, 0x00, 0x10, 0x00, 0x80, 0x00, 0x00, 0xAA, 0x00, 0x38, 0x9B, 0x71 };
            byte* info = (byte*)Module.@new(28u);
            for (int index = 0; index < 4; index++)
            {
                info[index] = (byte)fourcc[index];
            }

            for (int index = 0; index < tail.Length; index++)
            {
                info[4 + index] = tail[index];
            }

            Module.ConstructSize((tSIZE*)(info + 16), width, height);
            *(int*)(info + 24) = width * height * bitsPerPixel / 8;
            return (FrameTypeInfo*)info;
        }

        public override void GetSupportedInputTypes(ArrayList frameTypes)
        {
            foreach (FrameTypeInfo* type in m_Types)
            {
                frameTypes.Add(new FrameType(type));
            }
        }

        public override bool GetTransformOutputTypes(FrameType inType, ArrayList outTypes)
        {
            foreach (FrameTypeInfo* type in m_Types)
            {
                if (Module.FrameTypeGetSubtypeCode(type) == Module.FrameTypeGetSubtypeCode(inType.m_pInfo))
                {
                    outTypes.Add(inType);
                    return true;
                }
            }

            return false;
        }

        public override bool Transform(FrameImpl src, FrameImpl dest)
        {
            m_Count++;
            return true;
        }

        public override void NotifyStart(FrameType inType, FrameType outType)
        {
            Console.WriteLine("filter: started, {0} in, {1} out", Program.Describe(inType.m_pInfo), Program.Describe(outType.m_pInfo));
        }

        public override void NotifyStop()
        {
            Console.WriteLine("filter: stopped after {0} frames", m_Count);
        }
    }
}
