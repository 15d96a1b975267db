using System.Text;
using System.Threading;
using DShowLib;
using std = DShowLib.std;
using TIS.Imaging;

namespace TIS.Imaging.Tests
{
    /// <summary>
    /// The native caller's part that the tests share: adapters and frame types laid out in the
    /// stand-in's memory as the library's native half lays them out.
    /// </summary>
    internal static unsafe class Native
    {
        public const uint Y800 = 0x30303859u;

        public const uint YUY2 = 0x32595559u;

        /// <summary>
        /// A 20-byte adapter: two interface pointers, the filter slot at 8, the mutex slot at 12
        /// and a zero reference count at 16.
        /// </summary>
        public static CFrameFilterAdapter* NewAdapter(FrameFilterImpl filter, Mutex mutex)
        {
            byte* adapter = (byte*)Module.@new(20u);
            *(int*)adapter = 0;
            *(int*)(adapter + 4) = 0;
            Module.ConstructFilterHandle((bp*)(adapter + 8), filter);
            Module.ConstructMutexHandle((bq*)(adapter + 12), mutex);
            *(int*)(adapter + 16) = 0;
            return (CFrameFilterAdapter*)adapter;
        }

        public static void FreeAdapter(CFrameFilterAdapter* adapter)
        {
            Module.FreeFilterHandle((bp*)((byte*)adapter + 8));
            Module.FreeMutexHandle((bq*)((byte*)adapter + 12));
            Module.delete(adapter);
        }

        /// <summary>
        /// A frame type with the FOURCC subtype GUID code-0000-0010-8000-00AA00389B71.
        /// </summary>
        public static FrameTypeInfo* NewFrameType(uint code, int width, int height)
        {
            byte[] tail = { 0x00, 0x00, 0x10, 0x00, 0x80, 0x00, 0x00, 0xAA, 0x00, 0x38, 0x9B, 0x71 };
            byte* info = (byte*)Module.@new(28u);
            *(uint*)info = code;
            for (int index = 0; index < tail.Length; index++)
            {
                info[4 + index] = tail[index];
            }

            Module.ConstructSize((tSIZE*)(info + 16), width, height);
            *(int*)(info + 24) = width * height * 2;
            return (FrameTypeInfo*)info;
        }

        public static FrameTypeInfo* Element(FrameTypeInfoArray* array, int index)
        {
            return (FrameTypeInfo*)(*(int*)((byte*)array + 4) + index * 28);
        }

        public static std.a* ConstructString(std.a* self, string text)
        {
            fixed (byte* bytes = Encoding.ASCII.GetBytes(text + "\0"))
            {
                return Module.StringConstruct(self, (sbyte*)bytes);
            }
        }

        public static string Text(std.a* text)
        {
            return new string(Module.StringCStr(text));
        }
    }
}
