/*
 * Checks that each adapter entry point reaches the managed filter with the right arguments, and
 * that the adapter adds its own rules. It skips list entries that are not FrameType, withholds
 * outputs for a refused input, and clears frame wrappers after Transform. It also fills FilterInfo
 * from the attribute or a cut type name, matches data parameters by exact name, and keeps the
 * filter and Mutex in handle slots. RoutingFilter records every call so that assertions can
 * inspect what arrived.
 */
using System;
using System.Collections;
using System.Threading;
using DShowLib;
using std = DShowLib.std;
using TIS.Imaging;
using Xunit;

namespace TIS.Imaging.Tests
{
    public unsafe class FrameFilterTests
    {
        [FilterInfo("Routing filter")]
        private class RoutingFilter : FrameFilterImpl
        {
            /// <summary>
            /// Supported and Outputs are what the filter reports; Accepted is the single input type
            /// pointer it agrees to transform.
            /// </summary>
            public readonly ArrayList Supported = new ArrayList();
            public readonly ArrayList Outputs = new ArrayList();
            public FrameTypeInfo* Accepted;
            public bool TransformResult;
            public FrameImpl Source;
            public FrameImpl Destination;
            /// <summary>
            /// The frame pointers seen during Transform, kept apart from the wrappers because those
            /// lose their pointers when the call returns.
            /// </summary>
            public IFrame* SourceInCall;
            public IFrame* DestinationInCall;
            public FrameType StartIn;
            public FrameType StartOut;
            public int Stops;

            public override void GetSupportedInputTypes(ArrayList frameTypes)
            {
                frameTypes.AddRange(Supported);
            }

            /// <summary>
            /// Lists its outputs even when it refuses, so that only the adapter keeps them out.
            /// </summary>
            public override bool GetTransformOutputTypes(FrameType inType, ArrayList outTypes)
            {
                outTypes.AddRange(Outputs);
                // Compares pointer identity, not content, so only the exact Accepted pointer
                // passes.
                return inType.m_pInfo == Accepted;
            }

            public override bool Transform(FrameImpl src, FrameImpl dest)
            {
                Source = src;
                Destination = dest;
                SourceInCall = src.m_pFrame;
                DestinationInCall = dest.m_pFrame;
                return TransformResult;
            }

            public override void NotifyStart(FrameType inType, FrameType outType)
            {
                StartIn = inType;
                StartOut = outType;
            }

            public override void NotifyStop()
            {
                Stops++;
            }

            public override bool HasDialog()
            {
                return true;
            }
        }

        /// <summary>
        /// Its name has 46 characters and it declares no attribute of its own. The test expects
        /// this name cut to 29 characters, not RoutingFilter's attribute name.
        /// </summary>
        private class UnnamedFilterWithATypeNameOverThirtyCharacters : RoutingFilter
        {
        }

        [Fact]
        public void AdapterCallsReachTheFilter()
        {
            RoutingFilter filter = new RoutingFilter();
            FrameTypeInfo* y800 = Native.NewFrameType(Native.Y800, 640, 480);
            FrameTypeInfo* yuy2 = Native.NewFrameType(Native.YUY2, 320, 240);
            // A string and a null sit between the two types; only the two FrameType entries reach
            // the array, in order.
            filter.Supported.AddRange(new object[] { new FrameType(y800), "not a frame type", null, new FrameType(yuy2) });
            filter.Outputs.Add(new FrameType(yuy2));
            filter.Accepted = y800;
            CFrameFilterAdapter* adapter = Native.NewAdapter(filter, new Mutex());

            FrameTypeInfoArray inputs;
            Module.ConstructFrameTypeInfoArray(&inputs);
            Module.GetSupportedInputTypes(adapter, &inputs);
            Assert.Equal(2u, Module.VectorSize((std.v*)&inputs));
            Assert.Equal(0, Module.memcmp(Native.Element(&inputs, 0), y800, 28u));
            Assert.Equal(0, Module.memcmp(Native.Element(&inputs, 1), yuy2, 28u));

            FrameTypeInfoArray outputs;
            Module.ConstructFrameTypeInfoArray(&outputs);
            // The filter adds its output here as well, but for a refused type the array stays
            // empty.
            Assert.False(Module.GetTransformOutputTypes(adapter, yuy2, &outputs));
            Assert.Equal(0u, Module.VectorSize((std.v*)&outputs));
            Assert.True(Module.GetTransformOutputTypes(adapter, y800, &outputs));
            Assert.Equal(1u, Module.VectorSize((std.v*)&outputs));
            Assert.Equal(Native.YUY2, Module.FrameTypeGetSubtypeCode(Native.Element(&outputs, 0)));

            // These addresses are only passed through and compared.
            IFrame* src = (IFrame*)0x1000;
            IFrame* dest = (IFrame*)0x2000;
            filter.TransformResult = true;
            Assert.True(Module.Transform(adapter, src, dest));
            Assert.True(filter.SourceInCall == src && filter.DestinationInCall == dest);
            // Once Transform returns, both wrappers have their pointers cleared.
            Assert.True(filter.Source.m_pFrame == null && filter.Destination.m_pFrame == null);
            filter.TransformResult = false;
            Assert.False(Module.Transform(adapter, src, dest));

            Module.NotifyStart(adapter, y800, yuy2);
            Assert.True(filter.StartIn.m_pInfo == y800 && filter.StartOut.m_pInfo == yuy2);
            Module.NotifyStop(adapter);
            Assert.Equal(1, filter.Stops);
            Assert.True(Module.HasDialog(adapter));
            // The count starts at zero and each AddRef returns the new value.
            Assert.Equal(1u, Module.AddRef(adapter));
            Assert.Equal(2u, Module.AddRef(adapter));

            Module.DestroyFrameTypeInfoArray(&inputs);
            Module.DestroyFrameTypeInfoArray(&outputs);
            Native.FreeAdapter(adapter);
        }

        [Fact]
        public void FilterInfoTakesTheAttributeOrTheCutTypeName()
        {
            FilterInfo info;
            CFrameFilterAdapter* named = Native.NewAdapter(new RoutingFilter(), new Mutex());
            Module.GetFilterInfo(named, &info);
            Assert.Equal("Routing filter", new string((char*)&info));
            // The assembly name is written at offset 60.
            Assert.Equal("TIS.Imaging.Tests", new string((char*)((byte*)&info + 60)));

            CFrameFilterAdapter* unnamed = Native.NewAdapter(new UnnamedFilterWithATypeNameOverThirtyCharacters(), new Mutex());
            Module.GetFilterInfo(unnamed, &info);
            // 29 characters plus the terminating zero fill the 30-character name field, following
            // CopySystemStringToBuffer's cut.
            Assert.Equal(nameof(UnnamedFilterWithATypeNameOverThirtyCharacters).Substring(0, 29), new string((char*)&info));
            Native.FreeAdapter(named);
            Native.FreeAdapter(unnamed);
        }

        [Fact]
        public void DataParametersAreFoundByName()
        {
            RoutingFilter filter = new RoutingFilter();
            byte[] stored = { 1, 2, 3, 4 };
            // The getter and setter share the local stored, so the test can see SetData's effect
            // through it.
            filter.m_DataParams.Add(new FrameFilterImpl.DataParamInfo { m_Name = "Gain", m_getFunc = () => stored, m_setFunc = data => stored = data });
            CFrameFilterAdapter* adapter = Native.NewAdapter(filter, new Mutex());
            CFrameFilterAdapter* second = (CFrameFilterAdapter*)((byte*)adapter + 4);
            byte* buffer = stackalloc byte[8];
            uint length;

            fixed (char* gain = "Gain")
            fixed (char* unknown = "gain")
            {
                byte* written = stackalloc byte[] { 9, 8, 7 };
                // SetData returns 0 and hands the three bytes to the setter; GetDataLength then
                // reports 3.
                Assert.Equal(0, Module.SetData(second, (ushort*)gain, written, 3u));
                Assert.Equal(new byte[] { 9, 8, 7 }, stored);
                Assert.Equal(0, Module.GetDataLength(second, (ushort*)gain, &length));
                Assert.Equal(3u, length);

                // Names match case-sensitively: "gain" is unknown, and all three calls return 1.
                Assert.Equal(1, Module.SetData(second, (ushort*)unknown, written, 3u));
                Assert.Equal(1, Module.GetDataLength(second, (ushort*)unknown, &length));
                Assert.Equal(1, Module.GetData(second, (ushort*)unknown, buffer, &length));

                buffer[0] = 0xEE;
                length = 2u;
                // For 3 bytes of data and a 2-byte buffer, GetData returns 3, leaves length at 2
                // and writes nothing, so 0xEE survives.
                Assert.Equal(3, Module.GetData(second, (ushort*)gain, buffer, &length));
                Assert.Equal(2u, length);
                Assert.Equal(0xEE, buffer[0]);

                length = 3u;
                // A buffer exactly the data's length succeeds with 0 and length 3.
                Assert.Equal(0, Module.GetData(second, (ushort*)gain, buffer, &length));
                Assert.Equal(3u, length);
                Assert.True(buffer[0] == 9 && buffer[1] == 8 && buffer[2] == 7);
            }

            Native.FreeAdapter(adapter);
        }

        [Fact]
        public void HandleSlotsHoldTheFilterAndTheLock()
        {
            RoutingFilter filter = new RoutingFilter();
            Mutex mutex = new Mutex();
            CFrameFilterAdapter* adapter = Native.NewAdapter(filter, mutex);
            CFrameFilterAdapter* second = (CFrameFilterAdapter*)((byte*)adapter + 4);
            bp* filterSlot = (bp*)((byte*)adapter + 8);
            // GetFilterTarget resolves the slot at offset 8 back to the same filter object.
            Assert.Same(filter, Module.GetFilterTarget(filterSlot));

            bool takenElsewhere = true;
            // A Mutex belongs to the thread that took it, so the check runs on another thread,
            // where WaitOne(0) fails while Lock holds it.
            Module.Lock(second);
            Thread other = new Thread(() => takenElsewhere = mutex.WaitOne(0));
            other.Start();
            other.Join();
            Assert.False(takenElsewhere);
            Module.Unlock(second);
            // After Unlock the other thread can take the mutex, and it releases it before exiting.
            other = new Thread(() =>
            {
                takenElsewhere = mutex.WaitOne(0);
                mutex.ReleaseMutex();
            });
            other.Start();
            other.Join();
            Assert.True(takenElsewhere);

            Module.FreeFilterHandle(filterSlot);
            // Freeing the same slot a second time throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Module.FreeFilterHandle(filterSlot));
            Module.FreeMutexHandle((bq*)((byte*)adapter + 12));
            Module.delete(adapter);
        }
    }
}
