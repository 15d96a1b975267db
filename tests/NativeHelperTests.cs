/*
 * Tests native string, COM and frame-type helpers by building native structures in raw memory and
 * reading their fields back at fixed byte offsets. Pointers are read and compared as 32-bit ints,
 * so the tests assume a 32-bit process. Each test constructs its objects through Module or Native,
 * checks the layout or result, and then destroys or frees what it made.
 */
using System;
using System.Runtime.InteropServices;
using DShowLib;
using Xunit;
using std = DShowLib.std;

namespace TIS.Imaging.Tests
{
    public unsafe class NativeHelperTests
    {
        /// <summary>
        /// Converts text from narrow to wide and back, asserting the wide form on the way, and
        /// returns the final narrow text; an ASCII input should come back unchanged.
        /// </summary>
        private static string ConvertedBack(string text)
        {
            std.b wide;
            std.a narrow;
            std.a source;
            // Every string must be constructed before any conversion writes into it, and destroyed
            // only after its text has been read.
            Native.ConstructString(&source, text);
            Module.WStringConstruct(&wide);
            Module.StringConstruct(&narrow);
            Module.NarrowToWide(&source, &wide);
            Assert.Equal(text, new string((char*)Module.WStringCStr(&wide)));
            Module.WideToNarrow(&wide, &narrow);
            // The result is read before the destroy calls below release its storage.
            string result = Native.Text(&narrow);
            Module.StringDestroy(&source);
            Module.WStringDestroy(&wide);
            Module.StringDestroy(&narrow);
            return result;
        }

        [Fact]
        public void StringsConvertBothWays()
        {
            Assert.Equal("frame 42", ConvertedBack("frame 42"));
            Assert.Equal("", ConvertedBack(""));

            byte* error = stackalloc byte[40];
            Native.ConstructString((std.a*)(error + 12), "bad frame type");
            Assert.Equal("bad frame type", new string(Module.LogicErrorWhat((std.logic_error*)error)));
            Module.StringDestroy((std.a*)(error + 12));

            // The conversion stops before the last character, which takes two bytes (none in the C
            // locale); the buffer reuses a block that held other bytes.
            string text = new string('a', 999) + "\u00e9";
            std.b wide;
            std.a narrow;
            Module.WStringConstruct(&wide);
            fixed (char* chars = text)
            {
                Module.WStringAssign(&wide, (ushort*)chars);
            }

            Module.StringConstruct(&narrow);
            // Allocates and fills 1001 bytes with 'x' and frees them, so the narrow result may
            // land in a block that still holds non-'a' bytes; the assertion shows none of them
            // appear.
            byte* used = (byte*)Module.Malloc((uint)text.Length + 1u);
            for (int index = 0; index < text.Length; index++)
            {
                used[index] = (byte)'x';
            }

            Module.FreeMemory(used);
            Module.WideToNarrow(&wide, &narrow);
            Assert.Equal(new string('a', 999), Native.Text(&narrow));
            Module.WStringDestroy(&wide);
            Module.StringDestroy(&narrow);
        }

        [Fact]
        public void ComStringsShareACountedBlock()
        {
            _bstr_t first;
            _bstr_t second;
            fixed (char* text = "abc")
            {
                Module.BstrConstruct(&first, (ushort*)text);
            }

            // The bstr holds one pointer to a shared block whose first int points at the wide text
            // and whose int at byte 8 is the reference count.
            byte* data = (byte*)*(int*)&first;
            Assert.Equal("abc", new string((char*)*(int*)data));
            Assert.Equal(1, *(int*)(data + 8));
            // Copying shares the same block and raises the count from 1 to 2 instead of copying
            // the text.
            Module.BstrConstruct(&second, &first);
            Assert.Equal((int)data, *(int*)&second);
            Assert.Equal(2, *(int*)(data + 8));

            Module.BstrFree(&first);
            Assert.Equal(0, *(int*)&first);
            Assert.Equal(1, *(int*)(data + 8));
            // Freeing an already cleared bstr leaves the count at 1, so a double free does not
            // release the block twice.
            Module.BstrFree(&first);
            Assert.Equal(1, *(int*)(data + 8));
            Module.BstrFree(&second);
            Assert.Equal(0, *(int*)&second);

            // A null source still yields a block, with a null text pointer.
            Module.BstrConstruct(&first, (ushort*)null);
            Assert.Equal(0, *(int*)*(int*)&first);
            Module.BstrFree(&first);
        }

        [Fact]
        public void VariantsOwnTheirStringsAndRaiseComErrors()
        {
            _variant_t* text = (_variant_t*)Module.@new(16u);
            _variant_t* copy = (_variant_t*)Module.@new(16u);
            Module.VariantInit((tagVARIANT*)text);
            fixed (char* source = "frame")
            {
                Module.VariantAssign(text, (ushort*)source);
            }

            // Tag 8 at byte 0 marks a string, with its text pointer at byte 8.
            Assert.Equal(8, *(short*)text);
            Assert.Equal("frame", new string((char*)*(int*)((byte*)text + 8)));
            Module.VariantConstruct(copy, text);
            Assert.Equal(8, *(short*)copy);
            Assert.Equal("frame", new string((char*)*(int*)((byte*)copy + 8)));
            // The copy owns a separate string, so destroying one variant cannot free the other's
            // text.
            Assert.NotEqual(*(int*)((byte*)text + 8), *(int*)((byte*)copy + 8));
            Module.VariantDestroy(copy);
            Assert.Equal(0, *(short*)copy);
            Module.VariantDestroy(text);

            *(short*)copy = 0x7fff;
            COMException error = Assert.Throws<COMException>(() => Module.VariantDestroy(copy));
            Assert.Equal(unchecked((int)0x80020008), error.ErrorCode);
            // A positive result does not throw, while a negative one throws with that same code.
            Module.CheckHResult(1);
            error = Assert.Throws<COMException>(() => Module.CheckHResult(-2147467259));
            Assert.Equal(-2147467259, error.ErrorCode);
            Module.delete(text);
            Module.delete(copy);
        }

        [Fact]
        public void CountedPointersShareTheirCounter()
        {
            int* counter = (int*)Module.@new(4u);
            *counter = 1;
            m source;
            m copy;
            *(int*)&source = (int)counter;
            *(int*)((byte*)&source + 4) = 0x5000;
            Module.CopySmartPtr(&copy, &source);
            Assert.Equal((int)counter, *(int*)&copy);
            Assert.Equal(2, *counter);
            Assert.Equal(0x5000, (int)Module.GetCodec(&copy));
            Module.delete(counter);
        }

        [Fact]
        public void GuidsCompareAndFourccSubtypesCarryTheirCode()
        {
            // The GUID is at the start of FrameTypeInfo; flipping its last byte breaks equality
            // and makes the subtype code read 0.
            FrameTypeInfo* y800 = Native.NewFrameType(Native.Y800, 640, 480);
            FrameTypeInfo* other = Native.NewFrameType(Native.Y800, 640, 480);
            Assert.Equal(1, Module.GuidEquals((_GUID*)y800, (_GUID*)other));
            Assert.Equal(Native.Y800, Module.FrameTypeGetSubtypeCode(y800));
            Assert.True(Module.FrameTypeCheckSubtype(y800));

            ((byte*)other)[15] ^= 1;
            Assert.Equal(0, Module.GuidEquals((_GUID*)y800, (_GUID*)other));
            Assert.Equal(0u, Module.FrameTypeGetSubtypeCode(other));
            Assert.False(Module.FrameTypeCheckSubtype(other));
            Module.delete(y800);
            Module.delete(other);
        }

        [Fact]
        public void DefaultDescriptionNeedsAPointer()
        {
            // A null description pointer returns an error code instead of writing.
            Assert.Equal(-2147467261, Module.GetDescDefault(null, null));
            byte* desc = stackalloc byte[16];
            for (int index = 0; index < 16; index++)
            {
                desc[index] = 0xFF;
            }

            Assert.Equal(0, Module.GetDescDefault(null, (IFrameFilterBase_.tFrameFilterDesc*)desc));
            // Only byte 8 is cleared; the 0xFF fill around it shows that its neighbours stay
            // untouched.
            Assert.True(desc[8] == 0 && desc[7] == 0xFF && desc[9] == 0xFF);
        }
    }
}
