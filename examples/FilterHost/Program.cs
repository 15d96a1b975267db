/*
 * Drives a CounterFilter through a hand-built CFrameFilterAdapter in the same way as the native
 * caller. It lists the input types, asks for the output type of the first input, then starts,
 * transforms three frames and stops. After that it reads the filter info, works the "FrameCount"
 * parameter, takes and releases the lock, and raises the reference count. Every native structure
 * is reached by fixed byte offsets, so each must be built before the calls that use it and freed
 * at the end.
 */
using System;
using System.Text;
using System.Threading;
using DShowLib;
using std = DShowLib.std;

namespace FilterHost
{
    /// <summary>
    /// Plays the native caller: builds a CFrameFilterAdapter around a CounterFilter and makes the
    /// calls that the library's native half would make, printing what each returns.
    /// </summary>
    public static unsafe class Program
    {
        /// <summary>
        /// Reads the subtype code back as four ASCII characters, and takes width, height and buffer
        /// size from the ints at offsets 16, 20 and 24. CounterFilter's first type prints as "Y800
        /// 640x480 (307200 bytes)", since 640 × 480 × 8 / 8 = 307200.
        /// </summary>
        public static string Describe(FrameTypeInfo* type)
        {
            uint code = Module.FrameTypeGetSubtypeCode(type);
            string fourcc = Encoding.ASCII.GetString(BitConverter.GetBytes(code));
            int* fields = (int*)((byte*)type + 16);
            return string.Format("{0} {1}x{2} ({3} bytes)", fourcc, fields[0], fields[1], fields[2]);
        }

        private static void PrintTypes(string title, FrameTypeInfoArray* types)
        {
            // Elements start at the pointer held at offset 4 and lie 28 bytes apart, the size of
            // one FrameTypeInfo.
            uint count = Module.VectorSize((std.v*)types);
            Console.WriteLine("{0}: {1}", title, count);
            for (uint index = 0u; index < count; index++)
            {
                Console.WriteLine("  {0}", Describe((FrameTypeInfo*)(*(int*)((byte*)types + 4) + index * 28u)));
            }
        }

        public static void Main()
        {
            // The 20 bytes are set by hand: zeroed ints at 0 and 4, the filter handle at 8, the
            // Mutex handle at 12 and a zeroed int at 16.
            CFrameFilterAdapter* adapter = (CFrameFilterAdapter*)Module.@new(20u);
            // The data-parameter and lock calls take the adapter at offset 4, not its start.
            CFrameFilterAdapter* second = (CFrameFilterAdapter*)((byte*)adapter + 4);
            *(int*)adapter = 0;
            *(int*)((byte*)adapter + 4) = 0;
            Module.ConstructFilterHandle((bp*)((byte*)adapter + 8), new CounterFilter());
            Module.ConstructMutexHandle((bq*)((byte*)adapter + 12), new Mutex());
            *(int*)((byte*)adapter + 16) = 0;

            FrameTypeInfoArray inputs;
            FrameTypeInfoArray outputs;
            Module.ConstructFrameTypeInfoArray(&inputs);
            Module.ConstructFrameTypeInfoArray(&outputs);
            Module.GetSupportedInputTypes(adapter, &inputs);
            PrintTypes("supported input types", &inputs);

            // CounterFilter lists Y800 first, so this is the 640x480 Y800 type.
            FrameTypeInfo* input = (FrameTypeInfo*)*(int*)((byte*)&inputs + 4);
            // CounterFilter answers a known subtype with the input type itself, so accepted is
            // true and output matches input.
            bool accepted = Module.GetTransformOutputTypes(adapter, input, &outputs);
            Console.WriteLine("output types for {0}: accepted {1}", Describe(input), accepted);
            PrintTypes("output types", &outputs);

            FrameTypeInfo* output = (FrameTypeInfo*)*(int*)((byte*)&outputs + 4);
            Module.NotifyStart(adapter, input, output);
            // Each buffer gets the byte size stored at offset 24 of its type.
            IFrame* src = (IFrame*)Module.@new(*(uint*)((byte*)input + 24));
            IFrame* dest = (IFrame*)Module.@new(*(uint*)((byte*)output + 24));
            // Each Transform raises the count, so NotifyStop reports 3 and the first GetData reads
            // 3.
            for (int frame = 1; frame <= 3; frame++)
            {
                Console.WriteLine("Transform frame {0}: {1}", frame, Module.Transform(adapter, src, dest));
            }

            Module.NotifyStop(adapter);

            FilterInfo info;
            Module.GetFilterInfo(adapter, &info);
            // Both strings are zero-terminated wide text; the name is "Frame Counter", from the
            // attribute.
            Console.WriteLine("filter info: name \"{0}\", assembly \"{1}\"", new string((char*)&info), new string((char*)((byte*)&info + 60)));

            fixed (char* name = "FrameCount")
            fixed (char* unknown = "Gain")
            {
                uint length;
                int result = Module.GetDataLength(second, (ushort*)name, &length);
                Console.WriteLine("GetDataLength(FrameCount): {0}, length {1}", result, length);
                int count;
                // Four bytes match the int count; the tests show that a smaller capacity makes
                // GetData fail without writing.
                uint capacity = 4u;
                result = Module.GetData(second, (ushort*)name, &count, &capacity);
                Console.WriteLine("GetData(FrameCount): {0}, value {1}", result, count);
                int zero = 0;
                Console.WriteLine("SetData(FrameCount, 0): {0}", Module.SetData(second, (ushort*)name, &zero, 4u));
                Module.GetData(second, (ushort*)name, &count, &capacity);
                Console.WriteLine("GetData(FrameCount): value {0}", count);
                // "Gain" is not registered here, so SetData returns 1 rather than 0.
                Console.WriteLine("SetData(Gain): {0}", Module.SetData(second, (ushort*)unknown, &zero, 4u));
            }

            Module.Lock(second);
            Console.WriteLine("Lock: taken");
            Module.Unlock(second);
            Console.WriteLine("Unlock: released");
            // The count starts at zero, so these print 1 and then 2.
            Console.WriteLine("AddRef: {0}", Module.AddRef(adapter));
            Console.WriteLine("AddRef: {0}", Module.AddRef(adapter));

            Module.delete(src);
            Module.delete(dest);
            Module.DestroyFrameTypeInfoArray(&inputs);
            Module.DestroyFrameTypeInfoArray(&outputs);
            Module.FreeFilterHandle((bp*)((byte*)adapter + 8));
            Module.FreeMutexHandle((bq*)((byte*)adapter + 12));
            Module.delete(adapter);
        }
    }
}
