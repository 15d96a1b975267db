/*
 * Bridges managed code and a native imaging library, storing and reading the pointers and GCHandle
 * values it keeps in native memory as 32-bit ints. Native frame-filter callbacks pass an adapter
 * pointer; each recovers a FrameFilterImpl or Mutex from a GCHandle stored in it, forwards the
 * call, and copies returned FrameType lists into native arrays through pl. Vector helpers share
 * one layout (first element at byte 4, used end at 8, block end at 12) and run in order: VectorBuy
 * on raw storage, an uninitialized copy or fill, then VectorTidy or VectorDestroy. Other helpers
 * walk and copy tree nodes and manage reference-counted string blocks and variants.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using TIS.Imaging;

namespace DShowLib
{
    /// <summary>
    /// Every member is static and the class declares no fields, so it keeps no state between calls.
    /// Every native object it reads or writes is passed in by pointer, and the caller owns that
    /// memory unless a method frees it explicitly.
    /// </summary>
    internal class Module
    {
        /// <summary>
        /// All extern members carry the same two attributes. PreserveSig keeps the declared
        /// signature as it is, so native return values come back unchanged.
        /// SuppressUnmanagedCodeSecurity skips the code-access security stack walk on each call.
        /// Where a bool is returned, MarshalAs U1 reads it as a single byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void ExceptionDestroy(exception* p0);

        /// <summary>
        /// ScalarDelete and the std.a DestroyRange overloads call this on std.a values in place.
        /// ScalarDelete follows it with delete only when bit 0 of its flags is set, so destroying
        /// the value and freeing its storage are separate steps.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void StringDestroy(std.a* p0);

        /// <summary>
        /// LogicErrorWhat returns this pointer directly. NarrowToWide hands it to mbstowcs, so the
        /// pointer must lead to a narrow sequence that ends in a zero byte.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* StringCStr(std.a* p0);

        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void delete(void* p0);

        /// <summary>
        /// Frees Malloc buffers. WideToNarrow and NarrowToWide free their scratch buffers here, and
        /// BstrDataDestroy frees the narrow copy held at byte 4 of a string block.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void FreeMemory(void* p0);

        /// <summary>
        /// Bound to the StringConstructCopy export. Together with the CStr and Empty variants, it
        /// lets one C# name reach three native constructors, and the argument types pick which one
        /// runs. Construct uses this overload to copy _Val into raw storage at _Ptr.
        /// </summary>
        [DllImport("DShowLib", EntryPoint = "StringConstructCopy")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.a* StringConstruct(std.a* p0, std.a* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe exception* ExceptionConstruct(exception* p0, exception* p1);

        /// <summary>
        /// Every reference-count increment in this class goes through this call. The smart-pointer
        /// copies bump the int their counter pointer addresses, and the string-block helpers bump
        /// the count at byte 8. Of the callers shown, only AddRef uses the value it returns.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int InterlockedIncrement(int* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int _DllMainCRTStartup(void* p0, uint p1, void* p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void Sleep(uint p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int InterlockedExchange(int* p0, int p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern uint GetCurrentThreadId();

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort* wcsncpy(ushort* p0, ushort* p1, uint p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe exception* ExceptionConstruct(exception* p0);

        /// <summary>
        /// Imported from libc. GuidEquals and IsEqualGUID compare 16 bytes with it and only test
        /// whether the result is zero, so a result's sign, which would give ordering, is never
        /// used.
        /// </summary>
        [DllImport("libc")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int memcmp(void* p0, void* p1, uint p2);

        /// <summary>
        /// Allocator behind every vector block, tree node and string block in this class. Sizes are
        /// in bytes and already multiplied by the element size. VectorBuy checks the element count
        /// against a maximum before it multiplies.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* @new(uint p0);

        /// <summary>
        /// ro calls this on the std.dk value at byte 12 of a std.dr node.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void WStringDestroy(std.b* p0);

        /// <summary>
        /// WideToNarrow hands this pointer to wcstombs as the source of the conversion.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort* WStringCStr(std.b* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* FrameTypeInfoToWString(std.b* p0, FrameTypeInfo* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int CLSIDFromString(ushort* p0, _GUID* p1);

        /// <summary>
        /// Bound to the WStringConstructCopy export. CopySubtree calls it to copy the std.b at byte
        /// 12 of a source node into the new node.
        /// </summary>
        [DllImport("DShowLib", EntryPoint = "WStringConstructCopy")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* WStringConstruct(std.b* p0, std.b* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void CoTaskMemFree(void* p0);

        /// <summary>
        /// NarrowToWide frees its buffer right after this call, so rval must not keep pointing into
        /// that buffer.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* WStringAssign(std.b* p0, ushort* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int StringFromCLSID(_GUID* p0, ushort** p1);

        /// <summary>
        /// Bound to WStringConstructEmpty. The one-argument overload builds an empty std.b in place
        /// at p0.
        /// </summary>
        [DllImport("DShowLib", EntryPoint = "WStringConstructEmpty")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* WStringConstruct(std.b* p0);

        /// <summary>
        /// FrameTypeGetSubtypeCode and FrameTypeCheckSubtype pass a FrameTypeInfo pointer cast to
        /// _GUID*. Both subtype calls therefore read the first 16 bytes of that structure as the
        /// GUID.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint GetSubtypeCode(_GUID* p0);

        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool CheckSubtype(_GUID* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

        /// <summary>
        /// Bound to StringConstructCStr. It builds an std.a in place at p0 from a narrow buffer
        /// that ends in a zero byte.
        /// </summary>
        [DllImport("DShowLib", EntryPoint = "StringConstructCStr")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.a* StringConstruct(std.a* p0, sbyte* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int __CxxQueryExceptionSize();

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxDetectRethrow(void* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

        /// <summary>
        /// BstrDataRelease compares the result of this call with zero. Only a result of exactly
        /// zero destroys the string block.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int InterlockedDecrement(int* p0);

        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void _com_issue_error(int p0);

        /// <summary>
        /// VariantDestroy and VariantAssign call this on a _variant_t cast to tagVARIANT*, so the
        /// two types must share their layout from byte 0.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int VariantClear(tagVARIANT* p0);

        /// <summary>
        /// VariantAssign treats any zero result as a failure. BstrConstruct treats a zero result as
        /// a failure only when the source pointer was not null.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort* SysAllocString(ushort* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort* wcscpy(ushort* p0, ushort* p1);

        /// <summary>
        /// WideToNarrow calls this once for the buffer size, once on every loop test, once for
        /// wcstombs and once for the terminator. Every call must return the same count, or the
        /// buffer size and the terminator position no longer match.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint WStringLength(std.b* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* CoTaskMemAlloc(uint p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool WStringEmpty(std.b* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.a* GetParameterString(std.a* p0, IParameterCtrl* p1);

        /// <summary>
        /// NarrowToWide limits the output to the narrow length in bytes. A multibyte character
        /// never yields more than one wide character, so that many slots plus one terminator always
        /// suffice.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint mbstowcs(ushort* p0, sbyte* p1, uint p2);

        /// <summary>
        /// NarrowToWide derives the size of its buffer, the conversion limit and the terminator
        /// position from this one value.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint StringLength(std.a* p0);

        /// <summary>
        /// Scratch allocator for the conversion buffers. Memory from it goes back through
        /// FreeMemory, not delete.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* Malloc(uint p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool SetParameterString(IParameterCtrl* p0, std.a* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* WStringConstruct(std.b* p0, ushort* p1);

        /// <summary>
        /// Bound to StringConstructEmpty; builds an empty std.a in place at p0.
        /// </summary>
        [DllImport("DShowLib", EntryPoint = "StringConstructEmpty")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.a* StringConstruct(std.a* p0);

        /// <summary>
        /// WideToNarrow frees its buffer immediately after this call, so rval must not keep
        /// pointing into that buffer.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.a* StringAssign(std.a* p0, sbyte* p1);

        /// <summary>
        /// p2 limits the number of bytes written to p0, not the number of wide characters read from
        /// p1.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint wcstombs(sbyte* p0, ushort* p1, uint p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int VariantChangeType(tagVARIANT* p0, tagVARIANT* p1, ushort p2, ushort p3);

        /// <summary>
        /// VariantConstruct calls this first, so that self holds a valid empty variant before
        /// VariantCopy writes into it.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void VariantInit(tagVARIANT* p0);

        /// <summary>
        /// BstrDataDestroy frees the wide string at byte 0 of a string block with this call, and
        /// skips the call when that word is zero.
        /// </summary>
        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void SysFreeString(ushort* p0);

        [DllImport("DShowLib")]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void WStreamBufLock(std.ba* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.ba* WIosRdbuf(std.g* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void StreamBufLock(std.bb* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.bb* IosRdbuf(std.e* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void WStreamBufUnlock(std.ba* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void StreamBufUnlock(std.bb* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void LockitDestroy(std._Lockit* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void FacetRegister(std.locale.facet* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void FacetIncref(std.locale.facet* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe bad_cast* BadCastConstruct(bad_cast* p0, sbyte* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint GetNarrowFacetCategory(std.locale.facet** p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.locale.facet* LocaleGetFacet(std.locale* p0, uint p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint LocaleIdIndex(std.locale.id* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std._Lockit* LockitConstruct(std._Lockit* p0, int p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint GetWideFacetCategory(std.locale.facet** p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.a* StringAppend(std.a* p0, std.a* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.a* StringConstruct(std.a* p0, uint p1, sbyte p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.a* StringAppend(std.a* p0, sbyte* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.a* StringAppend(std.a* p0, sbyte p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* WStringAppend(std.b* p0, std.b* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* WStringConstruct(std.b* p0, uint p1, ushort p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* WStringAppend(std.b* p0, ushort* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* WStringAppend(std.b* p0, ushort p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* LocalFree(void* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.ce* WOStreamFlush(std.ce* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.ce* WIosTie(std.g* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool IosGood(std.ios_base* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void WOStreamOsfx(std.ce* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool UncaughtException();

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool WIStreamIpfx(std.cg* p0, bool p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool IStreamIpfx(std.ch* p0, bool p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.cf* OStreamFlush(std.cf* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.cf* IosTie(std.e* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void OStreamOsfx(std.cf* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int IosWidth(std.ios_base* p0, int p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void IosSetState(std.e* p0, int p1, bool p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int StreamBufSgetc(std.bb* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.a* StringAppendFill(std.a* p0, uint p1, sbyte p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte CharTraitsToChar(int* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool CtypeIs(std.f* p0, short p1, sbyte p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool CharTraitsEqIntType(int* p0, int* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int CharTraitsEof();

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int StreamBufSnextc(std.bb* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint StringCapacity(std.a* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int IosWidth(std.ios_base* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.a* StringErase(std.a* p0, uint p1, uint p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void LocaleDestroy(std.locale* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.locale* IosGetLoc(std.ios_base* p0, std.locale* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int StreamBufSbumpc(std.bb* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int CharTraitsToIntType(sbyte* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* StringAt(std.a* p0, uint p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte IosFill(std.e* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int StreamBufSputc(std.bb* p0, sbyte p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int IosFlags(std.ios_base* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void WIosSetState(std.g* p0, int p1, bool p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort WStreamBufSgetc(std.ba* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* WStringAppendFill(std.b* p0, uint p1, ushort p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort WCharTraitsToChar(ushort* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool WCtypeIs(std.h* p0, short p1, ushort p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool WCharTraitsEqIntType(ushort* p0, ushort* p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern ushort WCharTraitsEof();

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort WStreamBufSnextc(std.ba* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint WStringCapacity(std.b* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.b* WStringErase(std.b* p0, uint p1, uint p2);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort WStreamBufSbumpc(std.ba* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort WCharTraitsToIntType(ushort* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort* WStringAt(std.b* p0, uint p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort WIosFill(std.g* p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort WStreamBufSputc(std.ba* p0, ushort p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte IosWiden(std.e* p0, sbyte p1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ushort WIosWiden(std.g* p0, sbyte p1);

        /// <summary>
        /// Copies the word at byte 4 and the counter pointer at byte 0 from other, then increments
        /// the int that pointer addresses, so the source and the copy now share one count. The
        /// existing contents of self are overwritten without any release, which means self is
        /// treated as raw storage.
        /// </summary>
        public static unsafe l* CopySmartPtr(l* self, l* other)
        {
            *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
            int counter = *(int*)other;
            *(int*)self = counter;
            // The increment comes after the store, so the one extra count stands for the new
            // holder, self, which now carries the same counter pointer.
            InterlockedIncrement((int*)counter);
            return self;
        }

        /// <summary>
        /// Same copy as the l overload, applied to m: the word at byte 4 is copied, the counter is
        /// shared and bumped by one.
        /// </summary>
        public static unsafe m* CopySmartPtr(m* self, m* other)
        {
            *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
            int counter = *(int*)other;
            *(int*)self = counter;
            InterlockedIncrement((int*)counter);
            return self;
        }

        /// <summary>
        /// Same copy as the l overload, applied to q. GetMemBufferCollection later reads the word
        /// at byte 4 that this copies.
        /// </summary>
        public static unsafe q* CopySmartPtr(q* self, q* other)
        {
            *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
            int counter = *(int*)other;
            *(int*)self = counter;
            InterlockedIncrement((int*)counter);
            return self;
        }

        /// <summary>
        /// Every CopyAllocator overload in this class returns self and reads nothing from other.
        /// Allocators here carry no state, so copying one needs no work.
        /// </summary>
        public static unsafe std.aq* CopyAllocator(std.aq* self, std.aq* other) { return self; }

        public static unsafe std.at* CopyAllocator(std.at* self, std.at* other) { return self; }

        /// <summary>
        /// Returns StringCStr of the std.a embedded at byte 12 of the logic_error, so the result
        /// comes from that member of the object.
        /// </summary>
        public static unsafe sbyte* LogicErrorWhat(std.logic_error* self) { return StringCStr((std.a*)((byte*)self + 12)); }

        /// <summary>
        /// Both lock helpers have empty bodies. Calling them in pairs has no effect at all.
        /// </summary>
        public static void unlockPtrLock()
        {
        }

        public static void lockPtrLock()
        {
        }

        /// <summary>
        /// Returns the pointer it is given without calling AddRef on it, so the reference count of
        /// the interface does not change.
        /// </summary>
        public static unsafe IUnknown* CopyInterfacePtr(IUnknown* self) { return self; }

        /// <summary>
        /// Walks pList by index and appends the m_pInfo of each FrameType element to arr through
        /// pl. arr must already be constructed, because pl reads its size and capacity before it
        /// writes.
        /// </summary>
        public static unsafe void CopyFrameTypesToArray(ArrayList pList, FrameTypeInfoArray* arr)
        {
            int index = 0;
            // Without this check, an empty list would still enter the do-while once and read
            // pList[0].
            if (0 < pList.Count)
            {
                do
                {
                    // The as-cast gives null for elements that are not FrameType and for null
                    // entries. Those elements are skipped, and nothing is appended for them.
                    FrameType frameType = pList[index] as FrameType;
                    if (frameType != null)
                    {
                        // pl works on the std.v layout, which FrameTypeInfoArray shares. pl copies
                        // the 28 bytes at m_pInfo, so later changes to the FrameType do not reach
                        // arr.
                        pl((std.v*)arr, frameType.m_pInfo);
                    }
                    index += 1;
                }
                while (index < pList.Count);
            }
        }

        /// <summary>
        /// Callback from the native adapter. It turns the word at byte 8 of self back into a
        /// GCHandle, asks the FrameFilterImpl it refers to for its input types, and appends them to
        /// arr.
        /// </summary>
        public static unsafe void GetSupportedInputTypes(CFrameFilterAdapter* self, FrameTypeInfoArray* arr)
        {
            ArrayList types = new ArrayList();
            // The handle must already have been allocated and stored at byte 8. If its target is
            // not a FrameFilterImpl, the cast on the next line throws InvalidCastException.
            GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)self + 8));
            ((FrameFilterImpl)handle.Target).GetSupportedInputTypes(types);
            // Types are appended after anything arr already holds; nothing in arr is cleared
            // first.
            CopyFrameTypesToArray(types, arr);
        }

        /// <summary>
        /// Wraps in_type in a FrameType and asks the filter for matching output types. out_types
        /// receives them only when the filter returns true; when it returns false, out_types is
        /// left exactly as it was, even if the filter added entries to the list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool GetTransformOutputTypes(CFrameFilterAdapter* self, FrameTypeInfo* in_type, FrameTypeInfoArray* out_types)
        {
            ArrayList types = new ArrayList();
            GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)self + 8));
            // The list passed here is new on every call, so entries from an earlier call never
            // reach out_types.
            if (((FrameFilterImpl)handle.Target).GetTransformOutputTypes(new FrameType(in_type), types))
            {
                CopyFrameTypesToArray(types, out_types);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gives the managed filter FrameImpl wrappers around both native frames. Once the filter
        /// returns, invalidate runs on both wrappers, and only then does the result go back to
        /// native code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool Transform(CFrameFilterAdapter* self, IFrame* src, IFrame* dest)
        {
            FrameImpl srcFrame = new FrameImpl(src);
            FrameImpl destFrame = new FrameImpl(dest);
            GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)self + 8));
            // The filter's bool goes back to the native caller unchanged, after both wrappers have
            // been invalidated.
            bool result = ((FrameFilterImpl)handle.Target).Transform(srcFrame, destFrame);
            srcFrame.invalidate();
            destFrame.invalidate();
            return result;
        }

        /// <summary>
        /// Forwards the start notification with fresh FrameType wrappers around the input and
        /// output type pointers. Like the other callbacks, it reads the handle at byte 8.
        /// </summary>
        public static unsafe void NotifyStart(CFrameFilterAdapter* self, FrameTypeInfo* in_type, FrameTypeInfo* out_type)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)self + 8));
            ((FrameFilterImpl)handle.Target).NotifyStart(new FrameType(in_type), new FrameType(out_type));
        }

        /// <summary>
        /// Forwards the stop notification to the filter, again reaching it through the handle at
        /// byte 8.
        /// </summary>
        public static unsafe void NotifyStop(CFrameFilterAdapter* self)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)self + 8));
            ((FrameFilterImpl)handle.Target).NotifyStop();
        }

        /// <summary>
        /// Increments the int at byte 16 of the adapter with InterlockedIncrement and returns that
        /// call's result as a uint.
        /// </summary>
        public static unsafe uint AddRef(CFrameFilterAdapter* self) { return (uint)InterlockedIncrement((int*)((byte*)self + 16)); }

        /// <summary>
        /// Forwards the question to the FrameFilterImpl behind the handle at byte 8 and returns its
        /// answer unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool HasDialog(CFrameFilterAdapter* self)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)self + 8));
            return ((FrameFilterImpl)handle.Target).HasDialog();
        }

        /// <summary>
        /// Writes two wide strings into pInfo. A display name goes at byte 0 and the assembly name
        /// at byte 60.
        /// </summary>
        public static unsafe void GetFilterInfo(CFrameFilterAdapter* self, FilterInfo* pInfo)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)self + 8));
            // GetType gives the runtime type of the target, so a subclass's own name and
            // attributes are used, not those of a base class.
            Type filterType = handle.Target.GetType();
            // The false argument limits the search to attributes declared directly on that class.
            // An attribute inherited from a base class is not found, and the class name is used in
            // its place.
            object[] attributes = filterType.GetCustomAttributes(typeof(FilterInfoAttribute), false);
            if (attributes.Length > 0)
            {
                // The name field is given a capacity of 30. At two bytes per ushort, 30 characters
                // fill exactly the 60 bytes that come before the second field.
                Util.CopySystemStringToBuffer((attributes[0] as FilterInfoAttribute).Name, (ushort*)pInfo, 30u);
            }
            else
            {
                Util.CopySystemStringToBuffer(filterType.Name, (ushort*)pInfo, 30u);
            }
            // The assembly name starts at byte 60, right after the name field, and is given a
            // capacity of 260.
            Util.CopySystemStringToBuffer(filterType.Assembly.GetName().Name, (ushort*)((byte*)pInfo + 60), 260u);
        }

        /// <summary>
        /// Both arguments are ignored and nothing is stored.
        /// </summary>
        public static unsafe void SetModule(CFrameFilterAdapter* self, ushort* module)
        {
        }

        /// <summary>
        /// Blocks until the calling thread owns the Mutex reached through the GCHandle at byte 8 of
        /// the adapter. A Mutex can only be released by the thread that owns it, so Unlock must run
        /// on the same thread.
        /// </summary>
        public static unsafe void Lock(CFrameFilterAdapter* self)
        {
            GetMutex((bq*)((byte*)self + 8)).WaitOne();
        }

        public static unsafe void Unlock(CFrameFilterAdapter* self)
        {
            // Reads the same byte-8 slot as Lock. If the calling thread does not own the Mutex,
            // ReleaseMutex throws ApplicationException.
            GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)self + 8));
            ((Mutex)handle.Target).ReleaseMutex();
        }

        /// <summary>
        /// Finds the first data parameter whose m_Name equals the given wide name, which must end
        /// in a zero. It copies length bytes from pData into a new array and passes that array to
        /// the parameter's setter. The filter comes from the GCHandle at byte 4 of the adapter, not
        /// byte 8.
        /// </summary>
        public static unsafe int SetData(CFrameFilterAdapter* self, ushort* name, void* pData, uint length)
        {
            FrameFilterImpl filter = (FrameFilterImpl)((GCHandle)new IntPtr(*(int*)((byte*)self + 4))).Target;
            // The search is linear and stops at the first match. If two parameters share a name,
            // only the first one in m_DataParams is ever reached.
            for (int index = 0; index < filter.m_DataParams.Count; index++)
            {
                FrameFilterImpl.DataParamInfo param = filter.m_DataParams[index] as FrameFilterImpl.DataParamInfo;
                // string.Equals compares ordinally and is case-sensitive. The name string is
                // rebuilt from the pointer on every pass through the loop.
                if (param.m_Name.Equals(new string((char*)name)))
                {
                    // A length of 0 gives an empty array, and the setter still receives it.
                    byte[] data = new byte[length];
                    for (uint i = 0u; i < length; i++)
                    {
                        // pData must point to at least length readable bytes.
                        data[i] = *((byte*)pData + i);
                    }

                    // The setter receives a managed copy of the data, so it may keep the array
                    // after the caller releases pData.
                    param.m_setFunc(data);
                    return 0;
                }
            }

            // Returning 1 means no parameter has the name; the setter has not run.
            return 1;
        }

        /// <summary>
        /// Reports the size of a parameter's data by calling its getter and writing the length of
        /// the array it returns. Returns 0 on a match and 1 when no name matches, in which case
        /// *length is not written.
        /// </summary>
        public static unsafe int GetDataLength(CFrameFilterAdapter* self, ushort* name, uint* length)
        {
            FrameFilterImpl filter = (FrameFilterImpl)((GCHandle)new IntPtr(*(int*)((byte*)self + 4))).Target;
            for (int index = 0; index < filter.m_DataParams.Count; index++)
            {
                FrameFilterImpl.DataParamInfo param = filter.m_DataParams[index] as FrameFilterImpl.DataParamInfo;
                if (param.m_Name.Equals(new string((char*)name)))
                {
                    // The full getter runs even though only the size is used here, so whatever
                    // work the getter does happens on this call as well.
                    byte[] data = param.m_getFunc();
                    *(int*)length = data.Length;
                    return 0;
                }
            }

            return 1;
        }

        /// <summary>
        /// Second half of a two-call exchange with GetDataLength. The caller passes its buffer size
        /// in *length and, on success, gets back the number of bytes copied. Returns 0 on success,
        /// 1 when no parameter has the name, and 3 when the buffer is too small.
        /// </summary>
        public static unsafe int GetData(CFrameFilterAdapter* self, ushort* name, void* pData, uint* length)
        {
            FrameFilterImpl filter = (FrameFilterImpl)((GCHandle)new IntPtr(*(int*)((byte*)self + 4))).Target;
            for (int index = 0; index < filter.m_DataParams.Count; index++)
            {
                FrameFilterImpl.DataParamInfo param = filter.m_DataParams[index] as FrameFilterImpl.DataParamInfo;
                if (param.m_Name.Equals(new string((char*)name)))
                {
                    // The getter runs again here. If its output grew since GetDataLength, the size
                    // check below catches it instead of overrunning pData.
                    byte[] data = param.m_getFunc();
                    // The sizes are compared as unsigned values. For example, a buffer of 8 with 5
                    // bytes of data copies 5 bytes and sets *length to 5. A buffer of 4 with the
                    // same data returns 3 and leaves both pData and *length untouched.
                    if ((uint)(*(int*)length) >= (uint)data.Length)
                    {
                        for (uint i = 0u; i < (uint)data.Length; i++)
                        {
                            *((byte*)pData + i) = data[i];
                        }

                        *(int*)length = data.Length;
                        // *length now holds the exact number of bytes copied, which may be less
                        // than the buffer size the caller passed in.
                        return 0;
                    }
                    else
                    {
                        return 3;
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// Allocates a normal GCHandle, which keeps filter alive, and stores its value in the first
        /// four bytes of self. The slot holds that handle until FreeFilterHandle frees it.
        /// </summary>
        public static unsafe bp* ConstructFilterHandle(bp* self, FrameFilterImpl filter)
        {
            GCHandle handle = GCHandle.Alloc(filter);
            // ToInt32 throws OverflowException if the handle value does not fit in 32 bits, so the
            // slot can only hold values that do fit.
            IntPtr pointer = (IntPtr)handle;
            *(int*)self = pointer.ToInt32();
            return self;
        }

        /// <summary>
        /// Frees the handle and zeroes the slot. Calling it a second time would turn zero back into
        /// a GCHandle, and that conversion throws InvalidOperationException, so it must run exactly
        /// once per construct.
        /// </summary>
        public static unsafe void FreeFilterHandle(bp* self)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
            // Free releases the GCHandle only. The filter it pointed to becomes collectable once
            // no other reference to it remains.
            handle.Free();
            *(int*)self = 0;
        }

        /// <summary>
        /// Reads the target without freeing anything. The cast throws if the slot holds a handle to
        /// something other than a FrameFilterImpl.
        /// </summary>
        public static unsafe FrameFilterImpl GetFilterTarget(bp* self)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
            return (FrameFilterImpl)handle.Target;
        }

        /// <summary>
        /// Same pattern as ConstructFilterHandle, for a Mutex: a normal GCHandle is allocated and
        /// its 32-bit value is stored at byte 0 of self.
        /// </summary>
        public static unsafe bq* ConstructMutexHandle(bq* self, Mutex mutex)
        {
            GCHandle handle = GCHandle.Alloc(mutex);
            IntPtr pointer = (IntPtr)handle;
            *(int*)self = pointer.ToInt32();
            return self;
        }

        /// <summary>
        /// Frees the Mutex handle and zeroes the slot. Like FreeFilterHandle, it must not run twice
        /// on the same slot.
        /// </summary>
        public static unsafe void FreeMutexHandle(bq* self)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
            handle.Free();
            *(int*)self = 0;
        }

        /// <summary>
        /// Reads the slot without freeing it. GetMutex below performs the same read, and that is
        /// the version Lock uses.
        /// </summary>
        public static unsafe Mutex GetMutexTarget(bq* self)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
            return (Mutex)handle.Target;
        }

        /// <summary>
        /// Lock resolves the adapter's byte-8 slot through this method. The cast fails if that
        /// slot's handle has any target other than a Mutex.
        /// </summary>
        public static unsafe Mutex GetMutex(bq* self)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
            return (Mutex)handle.Target;
        }

        /// <summary>
        /// The tag selectors return a default value that carries no data. Only the result type
        /// matters: it tells a caller which tag-typed overload applies.
        /// </summary>
        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(FrameTypeInfo** first, FrameTypeInfo** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        /// <summary>
        /// No per-element work is done for FrameTypeInfo. The block is freed as a whole by delete
        /// in VectorTidy or VectorDestroy.
        /// </summary>
        public static unsafe void DestroyRange(FrameTypeInfo* _First, FrameTypeInfo* _Last, std.ag* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
        }

        /// <summary>
        /// Byte copy through mv. _Dest must be raw storage with room for the whole range. The
        /// return value is the position just after the last copied element.
        /// </summary>
        public static unsafe FrameTypeInfo* UninitializedCopy(FrameTypeInfo* _First, FrameTypeInfo* _Last, FrameTypeInfo* _Dest, std.ag* _Al)
        {
            return mv(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe void DestroyElement(std.ag* self, FrameTypeInfo* _Ptr)
        {
        }

        public static unsafe void Destroy(FrameTypeInfo* _Ptr)
        {
        }

        /// <summary>
        /// Default with no dialog: it always returns false and never touches hparent.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool ShowDialog(IParameterCtrl* self, HWND__* hparent) { return false; }

        public static unsafe void NotifyStopDefault(IFrameFilterBase* self)
        {
        }

        public static unsafe void NotifyStartDefault(IFrameFilterBase* self, FrameTypeInfo* in_type, FrameTypeInfo* out_type)
        {
        }

        /// <summary>
        /// AddRefDefault and ReleaseDefault both return 1 and change nothing, so no lifetime is
        /// tracked through these defaults.
        /// </summary>
        public static unsafe uint AddRefDefault(IFrameFilterBase* self) { return 1u; }

        public static unsafe uint ReleaseDefault(IFrameFilterBase* self) { return 1u; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool HasDialogDefault(IParameterCtrl* self) { return false; }

        /// <summary>
        /// Zeroes the words at bytes 4, 8 and 12 and leaves byte 0 as it is. With a zero first
        /// word, VectorSize and VectorCapacity both report 0, and the first pl call allocates a
        /// block.
        /// </summary>
        public static unsafe FrameTypeInfoArray* ConstructFrameTypeInfoArray(FrameTypeInfoArray* self)
        {
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
            return self;
        }

        /// <summary>
        /// Same initialisation for a plain std.v. pl and VectorBuy expect storage set up this way,
        /// or storage that holds no block at all.
        /// </summary>
        public static unsafe std.v* ConstructVector(std.v* self)
        {
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
            return self;
        }

        public static unsafe std.ag* CopyAllocator(std.ag* self, std.ag* other) { return self; }

        /// <summary>
        /// Sets self to a fresh block for _Capacity elements of 28 bytes, with none of them in use.
        /// The three words are overwritten without freeing whatever they held, so self must be raw
        /// storage or hold no block.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool VectorBuy(std.v* self, uint _Capacity)
        {
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
            // A capacity of 0 leaves all three words zero and returns false. ni relies on this to
            // skip copying from an empty source.
            if (_Capacity == 0u)
            {
                return false;
            }

            // 153391689 is the largest count whose total size in 28-byte elements fits in a uint:
            // 153391689 × 28 = 4294967292. One more element would wrap past 4294967295. Larger
            // counts go to oo, which throws OverflowException before the multiplication happens.
            if (153391689u < _Capacity)
            {
                oo(self);
            }

            uint size = _Capacity * 28u;
            // The block pointer is kept as an int. The word at byte 12 is the block start plus the
            // byte size; for example, a capacity of 3 places it 84 bytes past the start.
            int buffer = (int)@new(size);
            *(int*)((byte*)self + 4) = buffer;
            *(int*)((byte*)self + 8) = buffer;
            *(int*)((byte*)self + 12) = (int)size + buffer;
            return true;
        }

        /// <summary>
        /// Frees the block and zeroes all three words, with no per-element work. This leaves an
        /// empty vector that can be filled again. pl calls it to drop the old block after moving
        /// the elements out.
        /// </summary>
        public static unsafe void VectorTidy(std.v* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            // A zero first word means there is no block, so nothing is freed; the words are zeroed
            // either way.
            if (first != 0u)
            {
                delete((void*)first);
            }

            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
        }

        /// <summary>
        /// Does the same as VectorTidy. Because the words end up zero, a second call finds no block
        /// and frees nothing.
        /// </summary>
        public static unsafe void VectorDestroy(std.v* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            if (first != 0u)
            {
                delete((void*)first);
            }

            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
        }

        /// <summary>
        /// Same teardown applied through a FrameTypeInfoArray pointer. The array shares the vector
        /// layout, which is why CopyFrameTypesToArray can pass it to pl as a std.v.
        /// </summary>
        public static unsafe void DestroyFrameTypeInfoArray(FrameTypeInfoArray* self)
        {
            int* firstField = (int*)((byte*)self + 4);
            uint first = (uint)(*firstField);
            if (first != 0u)
            {
                delete((void*)first);
            }

            *firstField = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
        }

        /// <summary>
        /// An iterator here is a single pointer word. VectorBegin copies the first-element word,
        /// and VectorEnd copies the used-end word at byte 8.
        /// </summary>
        public static unsafe std.v.iterator* VectorBegin(std.v* self, std.v.iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 4);
            return result;
        }

        /// <summary>
        /// Stores _Ptr as the iterator's only word. The iterator does not check that _Ptr lies
        /// inside any vector.
        /// </summary>
        public static unsafe std.v.iterator* ConstructIterator(std.v.iterator* self, FrameTypeInfo* _Ptr)
        {
            *(int*)self = (int)_Ptr;
            return self;
        }

        public static unsafe std.v.const_iterator* ConstructIterator(std.v.const_iterator* self, FrameTypeInfo* _Ptr)
        {
            *(int*)self = (int)_Ptr;
            return self;
        }

        /// <summary>
        /// Writes x at byte 0 and y at byte 4, in that order, and returns self.
        /// </summary>
        public static unsafe tSIZE* ConstructSize(tSIZE* self, int x, int y)
        {
            *(int*)self = x;
            *(int*)((byte*)self + 4) = y;
            return self;
        }

        /// <summary>
        /// Returns a fixed negative HRESULT for a null pDesc. Otherwise it writes a zero byte at
        /// byte 8 of the descriptor and returns 0, leaving every other byte as it was.
        /// </summary>
        public static unsafe int GetDescDefault(IFrameFilterBase* self, IFrameFilterBase_.tFrameFilterDesc* pDesc)
        {
            if (pDesc == null)
            {
                return -2147467261;
            }

            *(sbyte*)((byte*)pDesc + 8) = 0;
            return 0;
        }

        /// <summary>
        /// Copies the bytes between the two iterators' pointer words to _Dest through mn and
        /// returns the end of the range written.
        /// </summary>
        public static unsafe FrameTypeInfo* CopyRange(std.v.iterator _First, std.v.iterator _Last, FrameTypeInfo* _Dest)
        {
            return mn(_First, _Last, _Dest, default(std._Nonscalar_ptr_iterator_tag));
        }

        /// <summary>
        /// Placement form: it returns _Where unchanged and allocates nothing. The matching
        /// delete(void*, void*) frees nothing either.
        /// </summary>
        public static unsafe void* @new(uint size, void* _Where) { return _Where; }

        public static unsafe FrameTypeInfo* CopyPtrRange(FrameTypeInfo* _First, FrameTypeInfo* _Last, FrameTypeInfo* _Dest)
        {
            return ms(_First, _Last, _Dest, default(std._Nonscalar_ptr_iterator_tag));
        }

        /// <summary>
        /// Copies the used-end word at byte 8, so the resulting iterator points one element past
        /// the last one in use.
        /// </summary>
        public static unsafe std.v.iterator* VectorEnd(std.v* self, std.v.iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 8);
            return result;
        }

        public static unsafe int IteratorDifference(std.v.const_iterator* self, std.v.const_iterator* _Right)
        {
            // The byte distance is divided by the 28-byte element size. For example, positions 84
            // bytes apart are 3 elements apart, and a negative result means self comes before
            // _Right.
            return (*(int*)self - *(int*)_Right) / 28;
        }

        /// <summary>
        /// count is ignored; the whole block goes back through delete.
        /// </summary>
        public static unsafe void Deallocate(std.ag* self, FrameTypeInfo* _Ptr, uint count)
        {
            delete(_Ptr);
        }

        /// <summary>
        /// FrameTypeInfo elements need no destruction, so destroying part of a range does nothing
        /// to the bytes.
        /// </summary>
        public static unsafe void VectorDestroyRange(std.v* self, FrameTypeInfo* _First, FrameTypeInfo* _Last)
        {
        }

        public static unsafe void DestroyRange(FrameTypeInfo* _First, FrameTypeInfo* _Last, std.ag* _Al)
        {
        }

        /// <summary>
        /// Reinterprets self as its allocator and copies the bytes through mv. The return value
        /// marks the new used end.
        /// </summary>
        public static unsafe FrameTypeInfo* VectorUninitializedCopy(std.v* self, FrameTypeInfo* _First, FrameTypeInfo* _Last, FrameTypeInfo* _Ptr)
        {
            return mv(_First, _Last, _Ptr, (std.ag*)self, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe FrameTypeInfo* Allocate(std.ag* self, uint _Count) { return (FrameTypeInfo*)@new(_Count * 28u); }

        /// <summary>
        /// The hint pointer is ignored, so this behaves like the allocator-based overload.
        /// </summary>
        public static unsafe FrameTypeInfo* Allocate(uint _Count, FrameTypeInfo* hint) { return (FrameTypeInfo*)@new(_Count * 28u); }

        /// <summary>
        /// Counts elements as the distance from the first word to the used end, divided by 28. For
        /// example, words 0x1000 and 0x1054 give 84 / 28 = 3.
        /// </summary>
        public static unsafe uint VectorSize(std.v* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            int size;
            // A zero first word means there is no block, and the size is 0 whatever the other
            // words hold.
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                size = (*(int*)((byte*)self + 8) - (int)first) / 28;
            }

            return (uint)size;
        }

        /// <summary>
        /// Same bound as VectorBuy uses for 28-byte elements, so any size this reports as allowed
        /// can be allocated without overflow.
        /// </summary>
        public static unsafe uint VectorMaxSize(std.v* self) { return 153391689u; }

        public static unsafe uint AllocatorMaxSize(std.ag* self) { return 153391689u; }

        /// <summary>
        /// Counts the slots the block has room for, measured to the word at byte 12 rather than to
        /// the used end.
        /// </summary>
        public static unsafe uint VectorCapacity(std.v* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            int capacity;
            if (first == 0u)
            {
                capacity = 0;
            }
            else
            {
                // For example, a block start of 0x1000 and an end of 0x108C give 140 / 28 = 5
                // slots.
                capacity = (*(int*)((byte*)self + 12) - (int)first) / 28;
            }

            return (uint)capacity;
        }

        /// <summary>
        /// Converts through the C runtime, using its current locale. The buffer holds the wide
        /// length plus one byte, and at most that many bytes are converted. A character that needs
        /// more than one byte in the narrow encoding can therefore shorten the result; the buffer
        /// is zeroed first, so the text ends where the conversion stopped. An empty input gives an
        /// empty string from a one-byte buffer.
        /// </summary>
        public static unsafe std.a* WideToNarrow(std.b* op, std.a* rval)
        {
            // For example, a 5-character source gives a 6-byte buffer. The loop zeroes bytes 0 to
            // 4, and byte 5 receives the terminator below.
            sbyte* buffer = (sbyte*)Malloc(WStringLength(op) + 1u);
            for (uint i = 0u; i < WStringLength(op); i++)
            {
                *(buffer + i) = 0;
            }

            wcstombs(buffer, WStringCStr(op), WStringLength(op));
            *(buffer + WStringLength(op)) = 0;
            StringAssign(rval, buffer);
            FreeMemory(buffer);
            return rval;
        }

        public static unsafe std.b* NarrowToWide(std.a* op, std.b* rval)
        {
            // The buffer holds one wide slot per narrow byte plus a terminator. For a length of 4,
            // that is 4 × 2 + 2 = 10 bytes, with the terminator at byte 8.
            ushort* buffer = (ushort*)Malloc(StringLength(op) * 2u + 2u);
            // The buffer is not zeroed first. When the text converts to fewer wide characters than
            // the limit allows, mbstowcs stops at the zero byte and stores a wide zero itself, so
            // the text still ends at the right place.
            mbstowcs(buffer, StringCStr(op), StringLength(op));
            *(short*)((byte*)buffer + StringLength(op) * 2u) = 0;
            // The terminator written just above ensures WStringAssign finds an end even when the
            // conversion filled all the slots up to the limit.
            WStringAssign(rval, buffer);
            FreeMemory(buffer);
            return rval;
        }

        /// <summary>
        /// Drops this holder's reference to its string block and clears the pointer, so a second
        /// call does nothing. Other holders that share the block keep it alive.
        /// </summary>
        public static unsafe void BstrFree(_bstr_t* self)
        {
            uint data = (uint)(*(int*)self);
            if (data != 0u)
            {
                BstrDataRelease((_bstr_t.Data_t*)data);
                *(int*)self = 0;
            }
        }

        /// <summary>
        /// Decrements the count at byte 8. Only when the count reaches exactly zero is the block
        /// destroyed and freed, and 0 returned; otherwise the count read after the decrement is
        /// returned.
        /// </summary>
        public static unsafe uint BstrDataRelease(_bstr_t.Data_t* self)
        {
            int* refCount = (int*)((byte*)self + 8);
            if (InterlockedDecrement(refCount) == 0)
            {
                if (self != null)
                {
                    // Flag 1 tells BstrDataDestroy to free the 12-byte block itself after
                    // releasing both strings.
                    BstrDataDestroy(self, 1u);
                }

                return 0u;
            }
            else
            {
                // The count is read again after the decrement. The value returned is what that
                // second read finds.
                return (uint)(*refCount);
            }
        }

        /// <summary>
        /// Frees the wide string at byte 0 with SysFreeString and the narrow copy at byte 4 with
        /// FreeMemory, skipping any zero pointer. The two words need different release calls
        /// because they come from different allocators.
        /// </summary>
        public static unsafe void* BstrDataDestroy(_bstr_t.Data_t* self, uint flags)
        {
            uint wide = (uint)(*(int*)self);
            if (wide != 0u)
            {
                SysFreeString((ushort*)wide);
            }

            uint narrow = (uint)(*(int*)((byte*)self + 4));
            if (narrow != 0u)
            {
                FreeMemory((void*)narrow);
            }

            // Bit 0 of flags also frees the block. Without it, only the two strings are released
            // and the 12 bytes remain.
            if ((flags & 1u) != 0u)
            {
                delete(self);
            }

            // self is returned even after it has been freed, so callers must not dereference the
            // result when bit 0 was set.
            return self;
        }

        /// <summary>
        /// Clears the variant in place and passes a negative HRESULT on to _com_issue_error. The
        /// storage of self is not freed.
        /// </summary>
        public static unsafe void VariantDestroy(_variant_t* self)
        {
            int hr = VariantClear((tagVARIANT*)self);
            if (hr < 0)
            {
                _com_issue_error(hr);
            }
        }

        /// <summary>
        /// Builds a 12-byte block with a count of 1, a wide copy of s at byte 0 and a zero narrow
        /// pointer at byte 4, then stores the block pointer in self.
        /// </summary>
        public static unsafe _bstr_t* BstrConstruct(_bstr_t* self, ushort* s)
        {
            // The block comes from @new and therefore goes back through delete, as BstrDataDestroy
            // does when bit 0 is set.
            _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
            bool completed = false;
            _bstr_t.Data_t* result;
            try
            {
                // A null block skips every write, so no field of a missing block is touched.
                if (data != null)
                {
                    *(int*)((byte*)data + 4) = 0;
                    *(int*)((byte*)data + 8) = 1;
                    int wide = (int)SysAllocString(s);
                    *(int*)data = wide;
                    // A zero result counts as a failure only when s is not null. A null s gives a
                    // block whose wide pointer is zero, with a count of 1.
                    if (wide == 0 && s != null)
                    {
                        _com_issue_error(-2147024882);
                    }

                    result = data;
                }
                else
                {
                    // No block means nothing is stored. self receives zero, and the failure is
                    // reported after the finally block.
                    result = null;
                }

                // If anything before this line leaves the try early, completed stays false, and
                // the finally returns the block to delete.
                completed = true;
            }
            finally
            {
                if (!completed)
                {
                    delete(data);
                }
            }

            *(int*)self = (int)result;
            // Reached only after the finally. self already holds zero at this point, so a failure
            // here leaves no dangling pointer in it.
            if (result == null)
            {
                _com_issue_error(-2147024882);
            }

            return self;
        }

        /// <summary>
        /// Clears the old contents, then stores type code 8 in the first two bytes and a new copy
        /// of pSrc at byte 8. A failed copy is reported after the type code has been written.
        /// </summary>
        public static unsafe _variant_t* VariantAssign(_variant_t* self, ushort* pSrc)
        {
            int hr = VariantClear((tagVARIANT*)self);
            if (hr < 0)
            {
                _com_issue_error(hr);
            }

            *(short*)self = 8;
            // A null pSrc is not an error. The variant keeps type code 8 and a zero pointer at
            // byte 8.
            if (pSrc == null)
            {
                *(int*)((byte*)self + 8) = 0;
            }
            else
            {
                // Unlike BstrConstruct, pSrc is known to be non-null here, so any zero result is a
                // failure.
                int wide = (int)SysAllocString(pSrc);
                *(int*)((byte*)self + 8) = wide;
                if (wide == 0)
                {
                    _com_issue_error(-2147024882);
                }
            }

            return self;
        }

        /// <summary>
        /// Fills _Count raw slots starting at _Ptr with copies of _Val and returns the position
        /// after them.
        /// </summary>
        public static unsafe FrameTypeInfo* VectorUninitializedFill(std.v* self, FrameTypeInfo* _Ptr, uint _Count, FrameTypeInfo* _Val)
        {
            mp(_Ptr, _Count, _Val, (std.ag*)self, default(std._Nonscalar_ptr_iterator_tag));
            // For example, a count of 2 returns _Ptr plus 56 bytes, the new used end.
            return (FrameTypeInfo*)((byte*)_Ptr + _Count * 28u);
        }

        /// <summary>
        /// Same fill as VectorUninitializedFill, without the returned end. pl uses it with a count
        /// of 1 to write each new element.
        /// </summary>
        public static unsafe void UninitializedFill(FrameTypeInfo* _First, uint _Count, FrameTypeInfo* _Val, std.ag* _Al)
        {
            mp(_First, _Count, _Val, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        /// <summary>
        /// Moves the iterator by _Off elements of 28 bytes. A negative _Off moves it back; for
        /// example, −2 subtracts 56.
        /// </summary>
        public static unsafe std.v.iterator* IteratorAdvance(std.v.iterator* self, int _Off)
        {
            *(int*)self += _Off * 28;
            return self;
        }

        /// <summary>
        /// The first 16 bytes of the FrameTypeInfo are read as a GUID and passed to CheckSubtype.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool FrameTypeCheckSubtype(FrameTypeInfo* self) { return CheckSubtype((_GUID*)self); }

        public static unsafe uint FrameTypeGetSubtypeCode(FrameTypeInfo* self) { return GetSubtypeCode((_GUID*)self); }

        /// <summary>
        /// Returns the int 1 when all 16 bytes match and 0 otherwise. IsEqualGUID below does the
        /// same thing under another name.
        /// </summary>
        public static unsafe int GuidEquals(_GUID* guidOne, _GUID* guidOther) { return memcmp(guidOne, guidOther, 16u) == 0 ? 1 : 0; }

        public static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2) { return memcmp(rguid1, rguid2, 16u) == 0 ? 1 : 0; }

        public static unsafe void delete(void* pointer, void* place)
        {
        }

        /// <summary>
        /// Only negative values count as failures; 0 and positive success codes pass through
        /// without any call.
        /// </summary>
        public static void CheckHResult(int hr)
        {
            if (hr < 0)
            {
                _com_issue_error(hr);
            }
        }

        /// <summary>
        /// Shares other's block. The pointer is copied, and the count at byte 8 of the block is
        /// incremented.
        /// </summary>
        public static unsafe _bstr_t* BstrConstruct(_bstr_t* self, _bstr_t* other)
        {
            int data = *(int*)other;
            *(int*)self = data;
            // A holder with no block copies as zero, and no count is touched.
            if (data != 0)
            {
                InterlockedIncrement((int*)(data + 8));
            }

            return self;
        }

        /// <summary>
        /// Increments the shared count of self's block. A holder with no block is left as it is.
        /// </summary>
        public static unsafe void BstrAddRef(_bstr_t* self)
        {
            uint data = (uint)(*(int*)self);
            if (data != 0u)
            {
                InterlockedIncrement((int*)(data + 8u));
            }
        }

        /// <summary>
        /// Increments the count at byte 8 and then returns a separate read of it, not the value
        /// InterlockedIncrement produced.
        /// </summary>
        public static unsafe uint BstrDataAddRef(_bstr_t.Data_t* self)
        {
            int* refCount = (int*)((byte*)self + 8);
            InterlockedIncrement(refCount);
            return (uint)(*refCount);
        }

        /// <summary>
        /// Builds self from raw storage as a copy of varSrc. A negative HRESULT from VariantCopy
        /// goes to _com_issue_error.
        /// </summary>
        public static unsafe _variant_t* VariantConstruct(_variant_t* self, _variant_t* varSrc)
        {
            // self starts as raw bytes, so it is given a valid empty state before VariantCopy
            // writes to it.
            VariantInit((tagVARIANT*)self);
            int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
            if (hr < 0)
            {
                _com_issue_error(hr);
            }

            return self;
        }

        /// <summary>
        /// Copy-constructs a tree into raw storage through qz, which builds a new head node and
        /// copies every node of other.
        /// </summary>
        public static unsafe std.ci* CopyTree(std.ci* self, std.ci* other)
        {
            qz((std.df*)self, (std.df*)other);
            return self;
        }

        /// <summary>
        /// Same as the std.ci overload, but through rb, which copies each node's std.b with
        /// WStringConstruct.
        /// </summary>
        public static unsafe std.cl* CopyTree(std.cl* self, std.cl* other)
        {
            rb((std.dj*)self, (std.dj*)other);
            return self;
        }

        /// <summary>
        /// Copy-constructs through ni. self is raw storage and receives its own block, so the two
        /// arrays can be destroyed independently.
        /// </summary>
        public static unsafe FrameTypeInfoArray* CopyFrameTypeInfoArray(FrameTypeInfoArray* self, FrameTypeInfoArray* other)
        {
            ni((std.v*)self, (std.v*)other);
            return self;
        }

        /// <summary>
        /// The sentry's ok flag is the byte at offset 4; any nonzero value counts as true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SentryOk(std.ce.sentry* self) { return *((byte*)self + 4) != 0; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SentryOk(std.cg.sentry* self) { return *((byte*)self + 4) != 0; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SentryOk(std.ch.sentry* self) { return *((byte*)self + 4) != 0; }

        /// <summary>
        /// Iterators compare only their single pointer word, so iterators from different vectors
        /// compare equal if they hold the same address.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorNotEqual(std.af.const_iterator* self, std.af.const_iterator* _Right) { return *(int*)self != *(int*)_Right; }

        public static unsafe std.v.const_iterator* VectorBegin(std.v* self, std.v.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 4);
            return result;
        }

        public static unsafe std.v.const_iterator* VectorEnd(std.v* self, std.v.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 8);
            return result;
        }

        /// <summary>
        /// Returns the element pointer itself, with no bounds or end check, so dereferencing an end
        /// iterator is the caller's responsibility.
        /// </summary>
        public static unsafe FrameTypeInfo* IteratorDeref(std.v.const_iterator* self) { return (FrameTypeInfo*)*(int*)self; }

        /// <summary>
        /// Advances the iterator by 28 bytes, which is one FrameTypeInfo element.
        /// </summary>
        public static unsafe std.v.const_iterator* IteratorIncrement(std.v.const_iterator* self)
        {
            *(int*)self += 28;
            return self;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorNotEqual(std.v.const_iterator* self, std.v.const_iterator* _Right) { return *(int*)self != *(int*)_Right; }

        public static unsafe std.ab.const_iterator* VectorBegin(std.ab* self, std.ab.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 4);
            return result;
        }

        public static unsafe std.ab.const_iterator* VectorEnd(std.ab* self, std.ab.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 8);
            return result;
        }

        /// <summary>
        /// Elements here are 4 bytes wide, so the byte distance is shifted right by 2; for example,
        /// 12 bytes give 3 elements.
        /// </summary>
        public static unsafe uint VectorSize(std.ab* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            int size;
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                // The subtraction happens before the shift, so the distance is computed in bytes
                // and only then converted to a count.
                size = *(int*)((byte*)self + 8) - (int)first >> 2;
            }

            return (uint)size;
        }

        /// <summary>
        /// Same as the 28-byte VectorBuy, but with 4-byte elements. 1073741823 × 4 = 4294967292 is
        /// the largest total that fits in a uint.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool VectorBuy(std.ab* self, uint _Capacity)
        {
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
            if (_Capacity == 0u)
            {
                return false;
            }

            // Counts over that bound go to up, which throws OverflowException before the
            // multiplication.
            if (1073741823u < _Capacity)
            {
                up(self);
            }

            uint size = _Capacity * 4u;
            int buffer = (int)@new(size);
            *(int*)((byte*)self + 4) = buffer;
            *(int*)((byte*)self + 8) = buffer;
            *(int*)((byte*)self + 12) = (int)size + buffer;
            return true;
        }

        /// <summary>
        /// Unlike the 28-byte version, this one frees each slot's GCHandle through aan before
        /// freeing the block, because every slot holds a handle of its own that adr allocated.
        /// </summary>
        public static unsafe void VectorTidy(std.ab* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            if (first != 0u)
            {
                // aan does not change the vector's words, so the block pointer read on the next
                // line is still the block to free.
                aan((k*)first, (k*)*(int*)((byte*)self + 8), (std.aa*)self, default(std._Nonscalar_ptr_iterator_tag));
                delete((void*)*(int*)((byte*)self + 4));
            }

            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
        }

        /// <summary>
        /// Every ConstructVectorVal overload returns self and stores nothing; the allocator
        /// argument is ignored.
        /// </summary>
        public static unsafe std.dl* ConstructVectorVal(std.dl* self, std.aa* _Al) { return self; }

        public static unsafe std.aa* CopyAllocator(std.aa* self, std.aa* other) { return self; }

        public static unsafe std.ad.const_iterator* VectorBegin(std.ad* self, std.ad.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 4);
            return result;
        }

        public static unsafe std.ad.const_iterator* VectorEnd(std.ad* self, std.ad.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 8);
            return result;
        }

        /// <summary>
        /// 4-byte elements, so the count is the byte distance shifted right by 2, as in the std.ab
        /// version.
        /// </summary>
        public static unsafe uint VectorSize(std.ad* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            int size;
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                size = *(int*)((byte*)self + 8) - (int)first >> 2;
            }

            return (uint)size;
        }

        /// <summary>
        /// Same bound and steps as the std.ab VectorBuy. Counts that are too large go to uu.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool VectorBuy(std.ad* self, uint _Capacity)
        {
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
            if (_Capacity == 0u)
            {
                return false;
            }

            if (1073741823u < _Capacity)
            {
                uu(self);
            }

            uint size = _Capacity * 4u;
            int buffer = (int)@new(size);
            *(int*)((byte*)self + 4) = buffer;
            *(int*)((byte*)self + 8) = buffer;
            *(int*)((byte*)self + 12) = (int)size + buffer;
            return true;
        }

        /// <summary>
        /// Frees the handle in each slot through aap and then frees the block, so no handle
        /// outlives the storage of the vector.
        /// </summary>
        public static unsafe void VectorTidy(std.ad* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            if (first != 0u)
            {
                // aap forwards to aan, which skips zero slots, so a slot that never received a
                // handle is safe to pass.
                aap((i*)first, (i*)*(int*)((byte*)self + 8), (std.ac*)self, default(std._Nonscalar_ptr_iterator_tag));
                delete((void*)*(int*)((byte*)self + 4));
            }

            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
        }

        public static unsafe std.dm* ConstructVectorVal(std.dm* self, std.ac* _Al) { return self; }

        public static unsafe std.ac* CopyAllocator(std.ac* self, std.ac* other) { return self; }

        public static unsafe std.df.iterator* TreeHead(std.df* self, std.df.iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 4);
            return result;
        }

        public static unsafe std.dd* TreeGetAllocator(std.df* self, std.dd* result) { return result; }

        public static unsafe std.de* TreeKeyComp(std.df* self, std.de* result) { return result; }

        public static unsafe std.dq* ConstructTreeVal(std.dq* self, std.de* _Parg, std.dd* _Al) { return self; }

        public static unsafe std.al* CopyAllocator(std.al* self, std.al* other) { return self; }

        /// <summary>
        /// GUID elements need no per-element work; only the block is freed, and all three words are
        /// then zeroed.
        /// </summary>
        public static unsafe void VectorDestroy(std.ap* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            if (first != 0u)
            {
                delete((void*)first);
            }

            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
        }

        /// <summary>
        /// Elements are 16-byte GUIDs.
        /// </summary>
        public static unsafe uint VectorSize(std.ap* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            int size;
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                // Shifting right by 4 divides by 16; for example, 48 bytes give 3 GUIDs.
                size = *(int*)((byte*)self + 8) - (int)first >> 4;
            }

            return (uint)size;
        }

        /// <summary>
        /// The head node pointer lives at byte 4 of the tree, and the size at byte 8, which is
        /// where TreeSize reads it.
        /// </summary>
        public static unsafe std.dj.iterator* TreeHead(std.dj* self, std.dj.iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 4);
            return result;
        }

        public static unsafe std.dh* TreeGetAllocator(std.dj* self, std.dh* result) { return result; }

        public static unsafe std.di* TreeKeyComp(std.dj* self, std.di* result) { return result; }

        public static unsafe std.dt* ConstructTreeVal(std.dt* self, std.di* _Parg, std.dh* _Al) { return self; }

        public static unsafe std.af.const_iterator* VectorBegin(std.af* self, std.af.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 4);
            return result;
        }

        public static unsafe std.af.const_iterator* VectorEnd(std.af* self, std.af.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 8);
            return result;
        }

        /// <summary>
        /// 4-byte slots again, counted by a shift of 2.
        /// </summary>
        public static unsafe uint VectorSize(std.af* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            int size;
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                size = *(int*)((byte*)self + 8) - (int)first >> 2;
            }

            return (uint)size;
        }

        /// <summary>
        /// Same checks as the other 4-byte VectorBuy overloads. Counts over 1073741823 go to wp.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool VectorBuy(std.af* self, uint _Capacity)
        {
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
            if (_Capacity == 0u)
            {
                return false;
            }

            if (1073741823u < _Capacity)
            {
                wp(self);
            }

            uint size = _Capacity * 4u;
            int buffer = (int)@new(size);
            *(int*)((byte*)self + 4) = buffer;
            *(int*)((byte*)self + 8) = buffer;
            *(int*)((byte*)self + 12) = (int)size + buffer;
            return true;
        }

        /// <summary>
        /// Frees each slot's handle through aax before freeing the block, in the same order as the
        /// std.ab version.
        /// </summary>
        public static unsafe void VectorTidy(std.af* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            if (first != 0u)
            {
                aax((j*)first, (j*)*(int*)((byte*)self + 8), (std.ae*)self, default(std._Nonscalar_ptr_iterator_tag));
                delete((void*)*(int*)((byte*)self + 4));
            }

            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
        }

        public static unsafe std.du* ConstructVectorVal(std.du* self, std.ae* _Al) { return self; }

        public static unsafe std.ae* CopyAllocator(std.ae* self, std.ae* other) { return self; }

        /// <summary>
        /// Returns the address the iterator holds, read as a j pointer, with no end check.
        /// </summary>
        public static unsafe j* IteratorDeref(std.af.const_iterator* self) { return (j*)*(int*)self; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorEqual(std.af.const_iterator* self, std.af.const_iterator* _Right) { return *(int*)self == *(int*)_Right; }

        public static unsafe std.br* ConstructVectorVal(std.br* self, std.ag* _Al) { return self; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorEqual(std.v.const_iterator* self, std.v.const_iterator* _Right) { return *(int*)self == *(int*)_Right; }

        public static unsafe std.ai.const_iterator* VectorBegin(std.ai* self, std.ai.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 4);
            return result;
        }

        public static unsafe std.ai.const_iterator* VectorEnd(std.ai* self, std.ai.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 8);
            return result;
        }

        /// <summary>
        /// Elements are 124 bytes wide here.
        /// </summary>
        public static unsafe uint VectorSize(std.ai* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            int size;
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                // For example, 372 bytes divided by 124 gives 3 elements.
                size = (*(int*)((byte*)self + 8) - (int)first) / 124;
            }

            return (uint)size;
        }

        /// <summary>
        /// Same steps as the other VectorBuy overloads, with 124-byte elements.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool VectorBuy(std.ai* self, uint _Capacity)
        {
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
            if (_Capacity == 0u)
            {
                return false;
            }

            // 34636833 × 124 = 4294967292, the largest 124-byte total that fits in a uint. Larger
            // counts go to wv.
            if (34636833u < _Capacity)
            {
                wv(self);
            }

            uint size = _Capacity * 124u;
            int buffer = (int)@new(size);
            *(int*)((byte*)self + 4) = buffer;
            *(int*)((byte*)self + 8) = buffer;
            *(int*)((byte*)self + 12) = (int)size + buffer;
            return true;
        }

        /// <summary>
        /// ParamDesc elements receive no per-element work; only the block is freed.
        /// </summary>
        public static unsafe void VectorTidy(std.ai* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            if (first != 0u)
            {
                delete((void*)first);
            }

            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
        }

        public static unsafe std.dv* ConstructVectorVal(std.dv* self, std.ah* _Al) { return self; }

        public static unsafe std.ah* CopyAllocator(std.ah* self, std.ah* other) { return self; }

        public static unsafe std.ak.const_iterator* VectorBegin(std.ak* self, std.ak.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 4);
            return result;
        }

        public static unsafe std.ak.const_iterator* VectorEnd(std.ak* self, std.ak.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 8);
            return result;
        }

        /// <summary>
        /// 4-byte slots holding IFrameFilter pointers, counted with a shift of 2.
        /// </summary>
        public static unsafe uint VectorSize(std.ak* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            int size;
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                size = *(int*)((byte*)self + 8) - (int)first >> 2;
            }

            return (uint)size;
        }

        /// <summary>
        /// Counts over 1073741823 go to xa before the multiplication by 4.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool VectorBuy(std.ak* self, uint _Capacity)
        {
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
            if (_Capacity == 0u)
            {
                return false;
            }

            if (1073741823u < _Capacity)
            {
                xa(self);
            }

            uint size = _Capacity * 4u;
            int buffer = (int)@new(size);
            *(int*)((byte*)self + 4) = buffer;
            *(int*)((byte*)self + 8) = buffer;
            *(int*)((byte*)self + 12) = (int)size + buffer;
            return true;
        }

        /// <summary>
        /// Only the block of pointers is freed. The filters those pointers address are not released
        /// here.
        /// </summary>
        public static unsafe void VectorTidy(std.ak* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            if (first != 0u)
            {
                delete((void*)first);
            }

            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
        }

        public static unsafe std.dw* ConstructVectorVal(std.dw* self, std.aj* _Al) { return self; }

        public static unsafe std.aj* CopyAllocator(std.aj* self, std.aj* other) { return self; }

        public static unsafe std.am.const_iterator* VectorBegin(std.am* self, std.am.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 4);
            return result;
        }

        public static unsafe std.am.const_iterator* VectorEnd(std.am* self, std.am.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 8);
            return result;
        }

        /// <summary>
        /// Elements are 28-byte std.a values.
        /// </summary>
        public static unsafe uint VectorSize(std.am* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            int size;
            if (first == 0u)
            {
                size = 0;
            }
            else
            {
                size = (*(int*)((byte*)self + 8) - (int)first) / 28;
            }

            return (uint)size;
        }

        /// <summary>
        /// Same bound as the FrameTypeInfo vector, because the element size is also 28. Larger
        /// counts go to xf.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool VectorBuy(std.am* self, uint _Capacity)
        {
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
            if (_Capacity == 0u)
            {
                return false;
            }

            if (153391689u < _Capacity)
            {
                xf(self);
            }

            uint size = _Capacity * 28u;
            int buffer = (int)@new(size);
            *(int*)((byte*)self + 4) = buffer;
            *(int*)((byte*)self + 8) = buffer;
            *(int*)((byte*)self + 12) = (int)size + buffer;
            return true;
        }

        /// <summary>
        /// Each std.a must be destroyed before its storage is freed, so DestroyRange runs first,
        /// followed by delete.
        /// </summary>
        public static unsafe void VectorTidy(std.am* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            if (first != 0u)
            {
                // Walks from the first word to the used end in 28-byte steps, calling
                // StringDestroy on each element.
                DestroyRange((std.a*)first, (std.a*)*(int*)((byte*)self + 8), (std.al*)self, default(std._Nonscalar_ptr_iterator_tag));
                delete((void*)*(int*)((byte*)self + 4));
            }

            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
        }

        public static unsafe std.dx* ConstructVectorVal(std.dx* self, std.al* _Al) { return self; }

        /// <summary>
        /// Reads the ok flag of the std.cf sentry, which is also the byte at offset 4.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SentryOk(std.cf.sentry* self) { return *((byte*)self + 4) != 0; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorEqual(std.df.const_iterator* self, std.df.const_iterator* _Right) { return *(int*)self == *(int*)_Right; }

        public static unsafe std.dn._Node* IteratorDeref(std.df.const_iterator* self) { return (std.dn._Node*)*(int*)self; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorEqual(std.dj.const_iterator* self, std.dj.const_iterator* _Right) { return *(int*)self == *(int*)_Right; }

        public static unsafe std.dr._Node* IteratorDeref(std.dj.const_iterator* self) { return (std.dr._Node*)*(int*)self; }

        /// <summary>
        /// Matches the bound used by the std.ab VectorBuy.
        /// </summary>
        public static unsafe uint VectorMaxSize(std.ab* self) { return 1073741823u; }

        /// <summary>
        /// Frees the handles in the given range but not the block, so those slots can be reused as
        /// raw storage.
        /// </summary>
        public static unsafe void VectorDestroyRange(std.ab* self, k* _First, k* _Last)
        {
            aan(_First, _Last, (std.aa*)self, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe void Deallocate(std.aa* self, k* _Ptr, uint count)
        {
            delete(_Ptr);
        }

        /// <summary>
        /// Shifting left by 2 multiplies the count by 4, the size of one slot.
        /// </summary>
        public static unsafe k* Allocate(std.aa* self, uint _Count) { return (k*)@new(_Count << 2); }

        public static unsafe uint VectorMaxSize(std.ad* self) { return 1073741823u; }

        public static unsafe void VectorDestroyRange(std.ad* self, i* _First, i* _Last)
        {
            aap(_First, _Last, (std.ac*)self, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe void Deallocate(std.ac* self, i* _Ptr, uint count)
        {
            delete(_Ptr);
        }

        public static unsafe i* Allocate(std.ac* self, uint _Count) { return (i*)@new(_Count << 2); }

        /// <summary>
        /// Node layout used throughout this class: left child at byte 0, parent at 4, right child
        /// at 8, value from byte 12, color byte at 56 and nil flag at 57. Nodes are 60 bytes in
        /// total, the size every node Allocate asks for.
        /// </summary>
        public static unsafe sbyte* NodeIsNil(std.dn._Node* _Pnode) { return (sbyte*)_Pnode + 57; }

        public static unsafe std.dn._Node** NodeLeft(std.dn._Node* _Pnode) { return (std.dn._Node**)_Pnode; }

        public static unsafe std.dn._Node** NodeParent(std.dn._Node* _Pnode) { return (std.dn._Node**)((byte*)_Pnode + 4); }

        public static unsafe std.dn._Node** NodeRight(std.dn._Node* _Pnode) { return (std.dn._Node**)((byte*)_Pnode + 8); }

        public static unsafe std.dg* NodeValue(std.dn._Node* _Pnode) { return (std.dg*)((byte*)_Pnode + 12); }

        /// <summary>
        /// Reads the element count stored at byte 8 of the tree. CopyTreeNodes copies this word
        /// from the source tree.
        /// </summary>
        public static unsafe uint TreeSize(std.df* self) { return (uint)(*(int*)((byte*)self + 8)); }

        /// <summary>
        /// Returns the head's address, read as the slot of its left link, which CopyTreeNodes sets
        /// to the leftmost node.
        /// </summary>
        public static unsafe std.dn._Node** TreeLmost(std.df* self) { return (std.dn._Node**)*(int*)((byte*)self + 4); }

        /// <summary>
        /// The head's right link, at byte 8, holds the rightmost node, or the head itself when the
        /// tree is empty.
        /// </summary>
        public static unsafe std.dn._Node** TreeRmost(std.df* self) { return (std.dn._Node**)(*(int*)((byte*)self + 4) + 8); }

        /// <summary>
        /// The head's parent link, at byte 4, holds the root. TreeRootConst below returns the same
        /// slot.
        /// </summary>
        public static unsafe std.dn._Node** TreeRoot(std.df* self) { return (std.dn._Node**)(*(int*)((byte*)self + 4) + 4); }

        public static unsafe std.dn._Node** TreeRootConst(std.df* self) { return (std.dn._Node**)(*(int*)((byte*)self + 4) + 4); }

        public static unsafe std.dy* ConstructTreeVal(std.dy* self, std.de* _Parg, std.dd* _Al) { return self; }

        public static unsafe std.dd* CopyAllocator(std.dd* self, std.dd* other) { return self; }

        /// <summary>
        /// count is ignored; the node's storage goes back through delete.
        /// </summary>
        public static unsafe void Deallocate(std.dz* self, std.dn._Node* _Ptr, uint count)
        {
            delete(_Ptr);
        }

        /// <summary>
        /// Node pointers held in slots need no destruction, so this does nothing.
        /// </summary>
        public static unsafe void DestroyElement(std.ea* self, std.dn._Node** _Ptr)
        {
        }

        public static unsafe void Deallocate(std.al* self, std.a* _Ptr, uint count)
        {
            delete(_Ptr);
        }

        /// <summary>
        /// 28 bytes per std.a, the same element size used by the std.am vector.
        /// </summary>
        public static unsafe std.a* Allocate(std.al* self, uint _Count) { return (std.a*)@new(_Count * 28u); }

        /// <summary>
        /// Same steps as the other VectorBuy overloads, with 16-byte GUID elements.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool VectorBuy(std.ap* self, uint _Capacity)
        {
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
            if (_Capacity == 0u)
            {
                return false;
            }

            // 268435455 × 16 = 4294967280, the largest multiple of 16 that fits in a uint. Larger
            // counts go to yi.
            if (268435455u < _Capacity)
            {
                yi(self);
            }

            uint size = _Capacity * 16u;
            int buffer = (int)@new(size);
            *(int*)((byte*)self + 4) = buffer;
            *(int*)((byte*)self + 8) = buffer;
            *(int*)((byte*)self + 12) = (int)size + buffer;
            return true;
        }

        /// <summary>
        /// GUIDs need no destruction, so only the block is freed before the words are cleared.
        /// </summary>
        public static unsafe void VectorTidy(std.ap* self)
        {
            uint first = (uint)(*(int*)((byte*)self + 4));
            if (first != 0u)
            {
                delete((void*)first);
            }

            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            *(int*)((byte*)self + 12) = 0;
        }

        public static unsafe std.eb* ConstructVectorVal(std.eb* self, std.an* _Al) { return self; }

        /// <summary>
        /// std.dr nodes use the same byte offsets as std.dn nodes, so these accessors mirror the
        /// ones above.
        /// </summary>
        public static unsafe sbyte* NodeIsNil(std.dr._Node* _Pnode) { return (sbyte*)_Pnode + 57; }

        public static unsafe std.dr._Node** NodeLeft(std.dr._Node* _Pnode) { return (std.dr._Node**)_Pnode; }

        public static unsafe std.dr._Node** NodeParent(std.dr._Node* _Pnode) { return (std.dr._Node**)((byte*)_Pnode + 4); }

        public static unsafe std.dr._Node** NodeRight(std.dr._Node* _Pnode) { return (std.dr._Node**)((byte*)_Pnode + 8); }

        public static unsafe std.dk* NodeValue(std.dr._Node* _Pnode) { return (std.dk*)((byte*)_Pnode + 12); }

        /// <summary>
        /// Same size word at byte 8, read for the std.dj tree.
        /// </summary>
        public static unsafe uint TreeSize(std.dj* self) { return (uint)(*(int*)((byte*)self + 8)); }

        public static unsafe std.dr._Node** TreeLmost(std.dj* self) { return (std.dr._Node**)*(int*)((byte*)self + 4); }

        public static unsafe std.dr._Node** TreeRmost(std.dj* self) { return (std.dr._Node**)(*(int*)((byte*)self + 4) + 8); }

        public static unsafe std.dr._Node** TreeRoot(std.dj* self) { return (std.dr._Node**)(*(int*)((byte*)self + 4) + 4); }

        public static unsafe std.dr._Node** TreeRootConst(std.dj* self) { return (std.dr._Node**)(*(int*)((byte*)self + 4) + 4); }

        public static unsafe std.ec* ConstructTreeVal(std.ec* self, std.di* _Parg, std.dh* _Al) { return self; }

        public static unsafe std.dh* CopyAllocator(std.dh* self, std.dh* other) { return self; }

        public static unsafe void Deallocate(std.ed* self, std.dr._Node* _Ptr, uint count)
        {
            delete(_Ptr);
        }

        public static unsafe void DestroyElement(std.ee* self, std.dr._Node** _Ptr)
        {
        }

        public static unsafe uint VectorMaxSize(std.af* self) { return 1073741823u; }

        public static unsafe void VectorDestroyRange(std.af* self, j* _First, j* _Last)
        {
            aax(_First, _Last, (std.ae*)self, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe void Deallocate(std.ae* self, j* _Ptr, uint count)
        {
            delete(_Ptr);
        }

        public static unsafe j* Allocate(std.ae* self, uint _Count) { return (j*)@new(_Count << 2); }

        /// <summary>
        /// Stores _Ptr as the iterator's only word.
        /// </summary>
        public static unsafe std.af.const_iterator* ConstructIterator(std.af.const_iterator* self, j* _Ptr)
        {
            *(int*)self = (int)_Ptr;
            return self;
        }

        /// <summary>
        /// Same bound as the std.ai VectorBuy uses.
        /// </summary>
        public static unsafe uint VectorMaxSize(std.ai* self) { return 34636833u; }

        public static unsafe void VectorDestroyRange(std.ai* self, IParameterCtrl.ParamDesc* _First, IParameterCtrl.ParamDesc* _Last)
        {
        }

        public static unsafe void Deallocate(std.ah* self, IParameterCtrl.ParamDesc* _Ptr, uint count)
        {
            delete(_Ptr);
        }

        public static unsafe IParameterCtrl.ParamDesc* Allocate(std.ah* self, uint _Count) { return (IParameterCtrl.ParamDesc*)@new(_Count * 124u); }

        public static unsafe uint VectorMaxSize(std.ak* self) { return 1073741823u; }

        /// <summary>
        /// IFrameFilter pointers need no per-element work when a range is removed.
        /// </summary>
        public static unsafe void VectorDestroyRange(std.ak* self, IFrameFilter** _First, IFrameFilter** _Last)
        {
        }

        public static unsafe void Deallocate(std.aj* self, IFrameFilter** _Ptr, uint count)
        {
            delete(_Ptr);
        }

        public static unsafe IFrameFilter** Allocate(std.aj* self, uint _Count) { return (IFrameFilter**)@new(_Count << 2); }

        /// <summary>
        /// Matches the 28-byte bound used by the std.am VectorBuy.
        /// </summary>
        public static unsafe uint VectorMaxSize(std.am* self) { return 153391689u; }

        /// <summary>
        /// Calls StringDestroy on each std.a in the range, leaving the block in place.
        /// </summary>
        public static unsafe void VectorDestroyRange(std.am* self, std.a* _First, std.a* _Last)
        {
            DestroyRange(_First, _Last, (std.al*)self, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe std.ab.const_iterator* ConstructIterator(std.ab.const_iterator* self, k* _Ptr)
        {
            *(int*)self = (int)_Ptr;
            return self;
        }

        public static unsafe k* IteratorDeref(std.ab.const_iterator* self) { return (k*)*(int*)self; }

        public static unsafe std.ad.const_iterator* ConstructIterator(std.ad.const_iterator* self, i* _Ptr)
        {
            *(int*)self = (int)_Ptr;
            return self;
        }

        public static unsafe i* IteratorDeref(std.ad.const_iterator* self) { return (i*)*(int*)self; }

        /// <summary>
        /// Stores the node pointer as the iterator's only word.
        /// </summary>
        public static unsafe std.df.iterator* ConstructIterator(std.df.iterator* self, std.dn._Node* _Pnode)
        {
            *(int*)self = (int)_Pnode;
            return self;
        }

        /// <summary>
        /// Advances through zn, the in-order walk. The cast works because iterator and
        /// const_iterator are both a single pointer word.
        /// </summary>
        public static unsafe std.df.iterator* IteratorIncrement(std.df.iterator* self)
        {
            zn((std.df.const_iterator*)self);
            return self;
        }

        public static unsafe std.dj.iterator* ConstructIterator(std.dj.iterator* self, std.dr._Node* _Pnode)
        {
            *(int*)self = (int)_Pnode;
            return self;
        }

        public static unsafe std.dj.iterator* IteratorIncrement(std.dj.iterator* self)
        {
            zo((std.dj.const_iterator*)self);
            return self;
        }

        public static unsafe std.ai.const_iterator* ConstructIterator(std.ai.const_iterator* self, IParameterCtrl.ParamDesc* _Ptr)
        {
            *(int*)self = (int)_Ptr;
            return self;
        }

        public static unsafe std.ak.const_iterator* ConstructIterator(std.ak.const_iterator* self, IFrameFilter** _Ptr)
        {
            *(int*)self = (int)_Ptr;
            return self;
        }

        public static unsafe std.am.const_iterator* ConstructIterator(std.am.const_iterator* self, std.a* _Ptr)
        {
            *(int*)self = (int)_Ptr;
            return self;
        }

        public static unsafe uint AllocatorMaxSize(std.aa* self) { return 1073741823u; }

        public static unsafe uint AllocatorMaxSize(std.ac* self) { return 1073741823u; }

        /// <summary>
        /// Returns the address of the color byte at offset 56, not its value, so callers can read
        /// or write it.
        /// </summary>
        public static unsafe sbyte* NodeColor(std.dn._Node* _Pnode) { return (sbyte*)_Pnode + 56; }

        /// <summary>
        /// Frees the subtree rooted at _Rootnode without any rebalancing. The tree's head and size
        /// are not updated here, so the caller must fix them.
        /// </summary>
        public static unsafe void TreeErase(std.df* self, std.dn._Node* _Rootnode)
        {
            std.dn._Node* node = _Rootnode;
            // A nil _Rootnode means an empty subtree, and nothing is done.
            if (*((sbyte*)_Rootnode + 57) == 0)
            {
                do
                {
                    // The right subtree is erased first, by recursion. Left links are followed by
                    // the loop instead, so the recursion depth grows only with chains of right
                    // links.
                    TreeErase(self, (std.dn._Node*)*(int*)((byte*)node + 8));
                    // The left link is saved before the node is freed, because it cannot be read
                    // afterwards.
                    node = (std.dn._Node*)*(int*)node;
                    // The node's value is destroyed before delete returns its storage.
                    NodeDestroy(_Rootnode);
                    delete(_Rootnode);
                    _Rootnode = node;
                }
                while (*((sbyte*)node + 57) == 0);
            }
        }

        public static unsafe std.dn* ConstructTreeVal(std.dn* self, std.de* _Parg, std.dd* _Al) { return self; }

        /// <summary>
        /// 60 bytes per node, matching the offsets used by the node accessors.
        /// </summary>
        public static unsafe std.dn._Node* Allocate(std.dz* self, uint _Count) { return (std.dn._Node*)@new(_Count * 60u); }

        /// <summary>
        /// Copies the node pointer into the slot unless the slot address is null.
        /// </summary>
        public static unsafe void ConstructElement(std.ea* self, std.dn._Node** _Ptr, std.dn._Node** _Val)
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
        }

        /// <summary>
        /// Same 28-byte bound as the std.am vector.
        /// </summary>
        public static unsafe uint AllocatorMaxSize(std.al* self) { return 153391689u; }

        public static unsafe std.ap.const_iterator* VectorBegin(std.ap* self, std.ap.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 4);
            return result;
        }

        public static unsafe std.ap.const_iterator* VectorEnd(std.ap* self, std.ap.const_iterator* result)
        {
            *(int*)result = *(int*)((byte*)self + 8);
            return result;
        }

        public static unsafe uint VectorMaxSize(std.ap* self) { return 268435455u; }

        public static unsafe void VectorDestroyRange(std.ap* self, _GUID* _First, _GUID* _Last)
        {
        }

        public static unsafe std.an* CopyAllocator(std.an* self, std.an* other) { return self; }

        public static unsafe void Deallocate(std.an* self, _GUID* _Ptr, uint count)
        {
            delete(_Ptr);
        }

        public static unsafe _GUID* Allocate(std.an* self, uint _Count) { return (_GUID*)@new(_Count * 16u); }

        public static unsafe sbyte* NodeColor(std.dr._Node* _Pnode) { return (sbyte*)_Pnode + 56; }

        /// <summary>
        /// Same walk as the std.df version, applied to std.dr nodes, whose NodeDestroy calls ro
        /// instead of rn.
        /// </summary>
        public static unsafe void TreeErase(std.dj* self, std.dr._Node* _Rootnode)
        {
            std.dr._Node* node = _Rootnode;
            if (*((sbyte*)_Rootnode + 57) == 0)
            {
                do
                {
                    TreeErase(self, (std.dr._Node*)*(int*)((byte*)node + 8));
                    node = (std.dr._Node*)*(int*)node;
                    NodeDestroy(_Rootnode);
                    delete(_Rootnode);
                    _Rootnode = node;
                }
                while (*((sbyte*)node + 57) == 0);
            }
        }

        public static unsafe std.dr* ConstructTreeVal(std.dr* self, std.di* _Parg, std.dh* _Al) { return self; }

        public static unsafe std.dr._Node* Allocate(std.ed* self, uint _Count) { return (std.dr._Node*)@new(_Count * 60u); }

        public static unsafe void ConstructElement(std.ee* self, std.dr._Node** _Ptr, std.dr._Node** _Val)
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
        }

        public static unsafe uint AllocatorMaxSize(std.ae* self) { return 1073741823u; }

        public static unsafe uint AllocatorMaxSize(std.ah* self) { return 34636833u; }

        public static unsafe uint AllocatorMaxSize(std.aj* self) { return 1073741823u; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorNotEqual(std.ab.const_iterator* self, std.ab.const_iterator* _Right) { return *(int*)self != *(int*)_Right; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorNotEqual(std.ad.const_iterator* self, std.ad.const_iterator* _Right) { return *(int*)self != *(int*)_Right; }

        public static unsafe std.df.const_iterator* ConstructIterator(std.df.const_iterator* self, std.dn._Node* _Pnode)
        {
            *(int*)self = (int)_Pnode;
            return self;
        }

        public static unsafe std.df.const_iterator* IteratorIncrement(std.df.const_iterator* self)
        {
            zn(self);
            return self;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorNotEqual(std.df.const_iterator* self, std.df.const_iterator* _Right) { return *(int*)self != *(int*)_Right; }

        public static unsafe std.ap.const_iterator* ConstructIterator(std.ap.const_iterator* self, _GUID* _Ptr)
        {
            *(int*)self = (int)_Ptr;
            return self;
        }

        public static unsafe std.dj.const_iterator* ConstructIterator(std.dj.const_iterator* self, std.dr._Node* _Pnode)
        {
            *(int*)self = (int)_Pnode;
            return self;
        }

        public static unsafe std.dj.const_iterator* IteratorIncrement(std.dj.const_iterator* self)
        {
            zo(self);
            return self;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorNotEqual(std.dj.const_iterator* self, std.dj.const_iterator* _Right) { return *(int*)self != *(int*)_Right; }

        public static unsafe std.eg* ConstructTreeTraits(std.eg* self, std.de _Parg) { return self; }

        /// <summary>
        /// Destroys the node's value through NodeDestroy; the node's storage is left in place.
        /// </summary>
        public static unsafe void DestroyElement(std.dz* self, std.dn._Node* _Ptr)
        {
            NodeDestroy(_Ptr);
        }

        public static unsafe uint AllocatorMaxSize(std.an* self) { return 268435455u; }

        public static unsafe std.eh* ConstructTreeTraits(std.eh* self, std.di _Parg) { return self; }

        public static unsafe void DestroyElement(std.ed* self, std.dr._Node* _Ptr)
        {
            NodeDestroy(_Ptr);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorEqual(std.ab.const_iterator* self, std.ab.const_iterator* _Right) { return *(int*)self == *(int*)_Right; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorEqual(std.ad.const_iterator* self, std.ad.const_iterator* _Right) { return *(int*)self == *(int*)_Right; }

        /// <summary>
        /// Same counted copy as the l overload, applied to w: the word at byte 4 is copied, and the
        /// counter is shared and bumped.
        /// </summary>
        public static unsafe w* CopySmartPtr(w* self, w* other)
        {
            *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
            int counter = *(int*)other;
            *(int*)self = counter;
            InterlockedIncrement((int*)counter);
            return self;
        }

        /// <summary>
        /// Same counted copy, applied to z.
        /// </summary>
        public static unsafe z* CopySmartPtr(z* self, z* other)
        {
            *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
            int counter = *(int*)other;
            *(int*)self = counter;
            InterlockedIncrement((int*)counter);
            return self;
        }

        /// <summary>
        /// Same counted copy, applied to cp.
        /// </summary>
        public static unsafe cp* CopySmartPtr(cp* self, cp* other)
        {
            *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
            int counter = *(int*)other;
            *(int*)self = counter;
            InterlockedIncrement((int*)counter);
            return self;
        }

        /// <summary>
        /// The three 4-byte-slot overloads copy element by element through adb, so every
        /// destination slot gets a new handle.
        /// </summary>
        public static unsafe k* VectorUninitializedCopy(std.ab* self, std.ab.const_iterator _First, std.ab.const_iterator _Last, k* _Ptr) { return UninitializedCopy(_First, _Last, _Ptr, (std.aa*)self); }

        public static unsafe i* VectorUninitializedCopy(std.ad* self, std.ad.const_iterator _First, std.ad.const_iterator _Last, i* _Ptr) { return UninitializedCopy(_First, _Last, _Ptr, (std.ac*)self); }

        public static unsafe j* VectorUninitializedCopy(std.af* self, std.af.const_iterator _First, std.af.const_iterator _Last, j* _Ptr) { return UninitializedCopy(_First, _Last, _Ptr, (std.ae*)self); }

        public static unsafe FrameTypeInfo* VectorUninitializedCopy(std.v* self, std.v.const_iterator _First, std.v.const_iterator _Last, FrameTypeInfo* _Ptr) { return UninitializedCopy(_First, _Last, _Ptr, (std.ag*)self); }

        public static unsafe IParameterCtrl.ParamDesc* VectorUninitializedCopy(std.ai* self, std.ai.const_iterator _First, std.ai.const_iterator _Last, IParameterCtrl.ParamDesc* _Ptr) { return UninitializedCopy(_First, _Last, _Ptr, (std.ah*)self); }

        public static unsafe IFrameFilter** VectorUninitializedCopy(std.ak* self, std.ak.const_iterator _First, std.ak.const_iterator _Last, IFrameFilter** _Ptr) { return UninitializedCopy(_First, _Last, _Ptr, (std.aj*)self); }

        public static unsafe std.a* VectorUninitializedCopy(std.am* self, std.am.const_iterator _First, std.am.const_iterator _Last, std.a* _Ptr) { return UninitializedCopy(_First, _Last, _Ptr, (std.al*)self); }

        /// <summary>
        /// Frees the handles in the given range through aan.
        /// </summary>
        public static unsafe void DestroyRange(k* _First, k* _Last, std.aa* _Al)
        {
            aan(_First, _Last, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe k* Allocate(uint _Count, k* hint) { return (k*)@new(_Count << 2); }

        public static unsafe void DestroyRange(i* _First, i* _Last, std.ac* _Al)
        {
            aap(_First, _Last, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe i* Allocate(uint _Count, i* hint) { return (i*)@new(_Count << 2); }

        public static unsafe std.ea* CopyAllocator(std.ea* self, std.dd* other) { return self; }

        /// <summary>
        /// Node pointers need no destruction, so this does nothing.
        /// </summary>
        public static unsafe void Destroy(std.dn._Node** _Ptr)
        {
        }

        public static unsafe std.a* Allocate(uint _Count, std.a* hint) { return (std.a*)@new(_Count * 28u); }

        public static unsafe _GUID* VectorUninitializedCopy(std.ap* self, std.ap.const_iterator _First, std.ap.const_iterator _Last, _GUID* _Ptr) { return UninitializedCopy(_First, _Last, _Ptr, (std.an*)self); }

        public static unsafe std.ee* CopyAllocator(std.ee* self, std.dh* other) { return self; }

        public static unsafe void Destroy(std.dr._Node** _Ptr)
        {
        }

        public static unsafe void DestroyRange(j* _First, j* _Last, std.ae* _Al)
        {
            aax(_First, _Last, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe j* Allocate(uint _Count, j* hint) { return (j*)@new(_Count << 2); }

        public static unsafe void DestroyRange(IParameterCtrl.ParamDesc* _First, IParameterCtrl.ParamDesc* _Last, std.ah* _Al)
        {
        }

        public static unsafe IParameterCtrl.ParamDesc* Allocate(uint _Count, IParameterCtrl.ParamDesc* hint) { return (IParameterCtrl.ParamDesc*)@new(_Count * 124u); }

        public static unsafe void DestroyRange(IFrameFilter** _First, IFrameFilter** _Last, std.aj* _Al)
        {
        }

        public static unsafe IFrameFilter** Allocate(uint _Count, IFrameFilter** hint) { return (IFrameFilter**)@new(_Count << 2); }

        /// <summary>
        /// Forwards to the tag-typed overload, which destroys each std.a in the range.
        /// </summary>
        public static unsafe void DestroyRange(std.a* _First, std.a* _Last, std.al* _Al)
        {
            DestroyRange(_First, _Last, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        /// <summary>
        /// Exchanges two bytes through a temporary. When both pointers are the same, the byte ends
        /// up unchanged.
        /// </summary>
        public static unsafe void Swap(sbyte* _Left, sbyte* _Right)
        {
            sbyte temp = *_Left;
            *_Left = *_Right;
            *_Right = temp;
        }

        public static unsafe std.dz* CopyAllocator(std.dz* self, std.dd* other) { return self; }

        /// <summary>
        /// The hint is ignored; 60 bytes are allocated per node.
        /// </summary>
        public static unsafe std.dn._Node* Allocate(uint _Count, std.dn._Node* hint) { return (std.dn._Node*)@new(_Count * 60u); }

        /// <summary>
        /// Writes the node pointer into the slot unless the slot address is null.
        /// </summary>
        public static unsafe void Construct(std.dn._Node** _Ptr, std.dn._Node** _Val)
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
        }

        public static unsafe void DestroyRange(_GUID* _First, _GUID* _Last, std.an* _Al)
        {
        }

        public static unsafe _GUID* Allocate(uint _Count, _GUID* hint) { return (_GUID*)@new(_Count * 16u); }

        public static unsafe std.ed* CopyAllocator(std.ed* self, std.dh* other) { return self; }

        public static unsafe std.dr._Node* Allocate(uint _Count, std.dr._Node* hint) { return (std.dr._Node*)@new(_Count * 60u); }

        public static unsafe void Construct(std.dr._Node** _Ptr, std.dr._Node** _Val)
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
        }

        public static unsafe void Destroy(std.dn._Node* _Ptr)
        {
            NodeDestroy(_Ptr);
        }

        public static unsafe void Destroy(std.dr._Node* _Ptr)
        {
            NodeDestroy(_Ptr);
        }

        /// <summary>
        /// Destroys the node's value, then frees the node only when bit 0 of flags is set. self is
        /// returned either way.
        /// </summary>
        public static unsafe void* ScalarDelete(std.dn._Node* self, uint flags)
        {
            NodeDestroy(self);
            if ((flags & 1u) != 0u)
            {
                delete(self);
            }

            return self;
        }

        /// <summary>
        /// Same as the std.dn overload, for std.dr nodes.
        /// </summary>
        public static unsafe void* ScalarDelete(std.dr._Node* self, uint flags)
        {
            NodeDestroy(self);
            if ((flags & 1u) != 0u)
            {
                delete(self);
            }

            return self;
        }

        /// <summary>
        /// The value starts at byte 12, after the three links, and rn destroys it.
        /// </summary>
        public static unsafe void NodeDestroy(std.dn._Node* self)
        {
            rn((std.dg*)((byte*)self + 12));
        }

        /// <summary>
        /// The std.dr variant destroys its value through ro, which calls WStringDestroy.
        /// </summary>
        public static unsafe void NodeDestroy(std.dr._Node* self)
        {
            ro((std.dk*)((byte*)self + 12));
        }

        /// <summary>
        /// Reads the pointer word at byte 4, the word CopySmartPtr copies. No count changes.
        /// </summary>
        public static unsafe MediaStreamContainer* GetMediaStreamContainer(l* self) { return (MediaStreamContainer*)*(int*)((byte*)self + 4); }

        public static unsafe Codec* GetCodec(m* self) { return (Codec*)*(int*)((byte*)self + 4); }

        public static unsafe MemBufferCollection* GetMemBufferCollection(q* self) { return (MemBufferCollection*)*(int*)((byte*)self + 4); }

        /// <summary>
        /// Copies element by element through adb, so each destination slot receives its own handle.
        /// </summary>
        public static unsafe k* UninitializedCopy(std.ab.const_iterator _First, std.ab.const_iterator _Last, k* _Dest, std.aa* _Al)
        {
            return adb(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe i* UninitializedCopy(std.ad.const_iterator _First, std.ad.const_iterator _Last, i* _Dest, std.ac* _Al)
        {
            return ade(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe j* UninitializedCopy(std.af.const_iterator _First, std.af.const_iterator _Last, j* _Dest, std.ae* _Al)
        {
            return adg(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        /// <summary>
        /// FrameTypeInfo ranges are copied with a single byte copy through adi.
        /// </summary>
        public static unsafe FrameTypeInfo* UninitializedCopy(std.v.const_iterator _First, std.v.const_iterator _Last, FrameTypeInfo* _Dest, std.ag* _Al)
        {
            return adi(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        /// <summary>
        /// ParamDesc ranges are copied with a single byte copy through adk.
        /// </summary>
        public static unsafe IParameterCtrl.ParamDesc* UninitializedCopy(std.ai.const_iterator _First, std.ai.const_iterator _Last, IParameterCtrl.ParamDesc* _Dest, std.ah* _Al)
        {
            return adk(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        /// <summary>
        /// Pointer ranges are copied slot by slot through adm, with no AddRef.
        /// </summary>
        public static unsafe IFrameFilter** UninitializedCopy(std.ak.const_iterator _First, std.ak.const_iterator _Last, IFrameFilter** _Dest, std.aj* _Al)
        {
            return adm(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        /// <summary>
        /// Each std.a is copy-constructed through ado and Construct.
        /// </summary>
        public static unsafe std.a* UninitializedCopy(std.am.const_iterator _First, std.am.const_iterator _Last, std.a* _Dest, std.al* _Al)
        {
            return ado(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        /// <summary>
        /// Returns the nonscalar tag for GUID pointers.
        /// </summary>
        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(_GUID** first, _GUID** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(IParameterCtrl.ParamDesc** first, IParameterCtrl.ParamDesc** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        /// <summary>
        /// Of the PtrCategory overloads shown, this is the only one that returns the scalar tag.
        /// The matching DestroyRange overload for it is empty.
        /// </summary>
        public static unsafe std._Scalar_ptr_iterator_tag PtrCategory(IFrameFilter** first, IFrameFilter** second)
        {
            return default(std._Scalar_ptr_iterator_tag);
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(std.a** first, std.a** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(k** first, k** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(i** first, i** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe _GUID* UninitializedCopy(std.ap.const_iterator _First, std.ap.const_iterator _Last, _GUID* _Dest, std.an* _Al)
        {
            return adq(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(j** first, j** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe void DestroyRange(IParameterCtrl.ParamDesc* _First, IParameterCtrl.ParamDesc* _Last, std.ah* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
        }

        public static unsafe void DestroyRange(IFrameFilter** _First, IFrameFilter** _Last, std.aj* _Al, std._Scalar_ptr_iterator_tag tag)
        {
        }

        /// <summary>
        /// Destroys each 28-byte std.a from _First up to _Last. _Last must be reachable from _First
        /// in steps of 28, or the loop runs past it.
        /// </summary>
        public static unsafe void DestroyRange(std.a* _First, std.a* _Last, std.al* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            // An empty range does nothing.
            if (_First != _Last)
            {
                do
                {
                    StringDestroy(_First);
                    // Each step moves forward by one std.a, 28 bytes.
                    _First = (std.a*)((byte*)_First + 28);
                }
                while (_First != _Last);
            }
        }

        public static unsafe void DestroyRange(_GUID* _First, _GUID* _Last, std.an* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
        }

        /// <summary>
        /// Copies the handle through adr, which allocates a new one rather than copying the value.
        /// </summary>
        public static unsafe void ConstructElement(std.aa* self, k* _Ptr, k* _Val) { adr(_Ptr, _Val); }

        public static unsafe void ConstructElement(std.ac* self, i* _Ptr, i* _Val) { adt(_Ptr, _Val); }

        /// <summary>
        /// Copy-constructs the std.a through Construct, which skips a null _Ptr.
        /// </summary>
        public static unsafe void ConstructElement(std.al* self, std.a* _Ptr, std.a* _Val) { Construct(_Ptr, _Val); }

        /// <summary>
        /// Ends the std.a in place. The storage is freed separately by whoever owns the block.
        /// </summary>
        public static unsafe void DestroyElement(std.al* self, std.a* _Ptr)
        {
            StringDestroy(_Ptr);
        }

        public static unsafe void DestroyElement(std.an* self, _GUID* _Ptr)
        {
        }

        /// <summary>
        /// Same handle copy as the std.aa overload, applied to j slots.
        /// </summary>
        public static unsafe void ConstructElement(std.ae* self, j* _Ptr, j* _Val) { adz(_Ptr, _Val); }

        public static unsafe void DestroyElement(std.ah* self, IParameterCtrl.ParamDesc* _Ptr)
        {
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(std.ab.const_iterator* first, k** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(std.ad.const_iterator* first, i** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(std.af.const_iterator* first, j** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(std.v.const_iterator* first, FrameTypeInfo** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(std.ai.const_iterator* first, IParameterCtrl.ParamDesc** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(std.ak.const_iterator* first, IFrameFilter*** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(std.am.const_iterator* first, std.a** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        public static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(std.ap.const_iterator* first, _GUID** second)
        {
            return default(std._Nonscalar_ptr_iterator_tag);
        }

        /// <summary>
        /// Copy-constructs an std.a at _Ptr from _Val. A null _Ptr is skipped, and the method
        /// returns normally.
        /// </summary>
        public static unsafe void Construct(std.a* _Ptr, std.a* _Val)
        {
            bool completed = false;
            try
            {
                // The null test lets callers pass a slot that was never allocated.
                if (_Ptr != null)
                {
                    StringConstruct(_Ptr, _Val);
                }

                completed = true;
            }
            finally
            {
                if (!completed)
                {
                    // The placement delete frees nothing, so _Ptr's storage stays with its owner
                    // after a failed copy.
                    delete(_Ptr, _Ptr);
                }
            }
        }

        public static unsafe void Destroy(std.a* _Ptr)
        {
            StringDestroy(_Ptr);
        }

        public static unsafe void Destroy(_GUID* _Ptr)
        {
        }

        public static unsafe void Destroy(IParameterCtrl.ParamDesc* _Ptr)
        {
        }

        /// <summary>
        /// Destroys the std.a, then frees its storage only when bit 0 of flags is set. self is
        /// returned either way.
        /// </summary>
        public static unsafe void* ScalarDelete(std.a* self, uint flags)
        {
            StringDestroy(self);
            if ((flags & 1u) != 0u)
            {
                delete(self);
            }

            return self;
        }

        /// <summary>
        /// Advances by 4 bytes, one slot.
        /// </summary>
        public static unsafe std.af.const_iterator* IteratorIncrement(std.af.const_iterator* self)
        {
            *(int*)self += 4;
            return self;
        }

        /// <summary>
        /// Copies the pointer into the slot unless the slot address is null. No AddRef is made.
        /// </summary>
        public static unsafe void ConstructElement(std.aj* self, IFrameFilter** _Ptr, IFrameFilter** _Val)
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
        }

        public static unsafe void DestroyElement(std.aj* self, IFrameFilter** _Ptr)
        {
        }

        public static unsafe std.ab.const_iterator* IteratorIncrement(std.ab.const_iterator* self)
        {
            *(int*)self += 4;
            return self;
        }

        public static unsafe std.ad.const_iterator* IteratorIncrement(std.ad.const_iterator* self)
        {
            *(int*)self += 4;
            return self;
        }

        public static unsafe _GUID* IteratorDeref(std.ap.const_iterator* self) { return (_GUID*)*(int*)self; }

        /// <summary>
        /// Advances by 16 bytes, one GUID.
        /// </summary>
        public static unsafe std.ap.const_iterator* IteratorIncrement(std.ap.const_iterator* self)
        {
            *(int*)self += 16;
            return self;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorNotEqual(std.ap.const_iterator* self, std.ap.const_iterator* _Right) { return *(int*)self != *(int*)_Right; }

        public static unsafe IParameterCtrl.ParamDesc* IteratorDeref(std.ai.const_iterator* self) { return (IParameterCtrl.ParamDesc*)*(int*)self; }

        /// <summary>
        /// Advances by 124 bytes, one ParamDesc.
        /// </summary>
        public static unsafe std.ai.const_iterator* IteratorIncrement(std.ai.const_iterator* self)
        {
            *(int*)self += 124;
            return self;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorNotEqual(std.ai.const_iterator* self, std.ai.const_iterator* _Right) { return *(int*)self != *(int*)_Right; }

        public static unsafe IFrameFilter** IteratorDeref(std.ak.const_iterator* self) { return (IFrameFilter**)*(int*)self; }

        public static unsafe std.ak.const_iterator* IteratorIncrement(std.ak.const_iterator* self)
        {
            *(int*)self += 4;
            return self;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorNotEqual(std.ak.const_iterator* self, std.ak.const_iterator* _Right) { return *(int*)self != *(int*)_Right; }

        public static unsafe std.a* IteratorDeref(std.am.const_iterator* self) { return (std.a*)*(int*)self; }

        public static unsafe std.am.const_iterator* IteratorIncrement(std.am.const_iterator* self)
        {
            *(int*)self += 28;
            return self;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorNotEqual(std.am.const_iterator* self, std.am.const_iterator* _Right) { return *(int*)self != *(int*)_Right; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorEqual(std.ap.const_iterator* self, std.ap.const_iterator* _Right) { return *(int*)self == *(int*)_Right; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorEqual(std.ai.const_iterator* self, std.ai.const_iterator* _Right) { return *(int*)self == *(int*)_Right; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorEqual(std.ak.const_iterator* self, std.ak.const_iterator* _Right) { return *(int*)self == *(int*)_Right; }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IteratorEqual(std.am.const_iterator* self, std.am.const_iterator* _Right) { return *(int*)self == *(int*)_Right; }

        /// <summary>
        /// Copies the filter pointer into the slot unless the slot address is null.
        /// </summary>
        public static unsafe void Construct(IFrameFilter** _Ptr, IFrameFilter** _Val)
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
        }

        public static unsafe void Destroy(IFrameFilter** _Ptr)
        {
        }

        /// <summary>
        /// Appends one 28-byte element. A full block grows by half its capacity, and at least to
        /// one more element: the elements and the new one go to a block from Allocate before the
        /// old block is freed, so _Val may point into the vector itself.
        /// </summary>
        public static unsafe void pl(std.v* self, FrameTypeInfo* _Val)
        {
            // Size and capacity are equal when the block is full, and also when there is no block
            // at all, where both are 0.
            uint size = VectorSize(self);
            if (size == VectorCapacity(self))
            {
                // For example, 10 elements grow to 15. 1 gives 1 + 0 = 1, which the check raises
                // to 2, and 0 grows to 1.
                uint capacity = size + size / 2u;
                if (capacity < size + 1u)
                {
                    capacity = size + 1u;
                }

                // The new block comes straight from Allocate, without the count check that
                // VectorBuy makes.
                FrameTypeInfo* block = Allocate((std.ag*)self, capacity);
                // last is where the copied elements end in the new block, and the new element is
                // written there.
                FrameTypeInfo* last = UninitializedCopy((FrameTypeInfo*)*(int*)((byte*)self + 4), (FrameTypeInfo*)*(int*)((byte*)self + 8), block, (std.ag*)self);
                UninitializedFill(last, 1u, _Val, (std.ag*)self);
                // VectorTidy zeroes the words, which is why all three are rewritten from block and
                // last right after it.
                VectorTidy(self);
                *(int*)((byte*)self + 4) = (int)block;
                *(int*)((byte*)self + 8) = (int)last + 28;
                *(int*)((byte*)self + 12) = (int)block + (int)(capacity * 28u);
            }
            else
            {
                // Room is left, so the element is written at the used end, and the used-end word
                // then moves forward by 28.
                UninitializedFill((FrameTypeInfo*)*(int*)((byte*)self + 8), 1u, _Val, (std.ag*)self);
                *(int*)((byte*)self + 8) += 28;
            }
        }

        /// <summary>
        /// Copy-constructs self, treated as raw storage, with a block just large enough for the
        /// other vector's elements. An empty vector copies as an empty one with no block.
        /// </summary>
        public static unsafe std.v* ni(std.v* self, std.v* other)
        {
            // VectorBuy overwrites self's words without reading them, which is what makes raw
            // storage acceptable here. A source size of 0 returns false and leaves all three words
            // zero.
            if (VectorBuy(self, VectorSize(other)))
            {
                std.v.const_iterator first;
                std.v.const_iterator last;
                // The iterators hold the source's first and used-end words, which bound the byte
                // copy into self's new block.
                VectorBegin(other, &first);
                VectorEnd(other, &last);
                *(int*)((byte*)self + 8) = (int)VectorUninitializedCopy(self, first, last, (FrameTypeInfo*)*(int*)((byte*)self + 4));
            }

            return self;
        }

        /// <summary>
        /// Copies the bytes from _First up to _Last to _Dest and returns the position after the
        /// last byte written. The element types copied this way own nothing they point to.
        /// </summary>
        private static unsafe byte* CopyBytes(void* _First, void* _Last, void* _Dest)
        {
            // The length is measured in bytes. Equal pointers give 0, and nothing is copied.
            long size = (byte*)_Last - (byte*)_First;
            // The third argument is the destination size. Passing size assumes _Dest has room for
            // every byte copied.
            Buffer.MemoryCopy(_First, _Dest, size, size);
            return (byte*)_Dest + size;
        }

        /// <summary>
        /// Copies the FrameTypeInfo range as raw bytes. The allocator and tag arguments are
        /// ignored.
        /// </summary>
        public static unsafe FrameTypeInfo* mv(FrameTypeInfo* _First, FrameTypeInfo* _Last, FrameTypeInfo* _Dest, std.ag* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            return (FrameTypeInfo*)CopyBytes(_First, _Last, _Dest);
        }

        /// <summary>
        /// Writes _Count copies of the 28 bytes at _Val, one after another from _First. A count of
        /// 0 writes nothing.
        /// </summary>
        public static unsafe void mp(FrameTypeInfo* _First, uint _Count, FrameTypeInfo* _Val, std.ag* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            for (uint index = 0u; index < _Count; index++)
            {
                // Each copy lands 28 bytes after the previous one; for example, index 2 starts at
                // _First + 56.
                CopyBytes(_Val, (byte*)_Val + 28, (byte*)_First + index * 28u);
            }
        }

        /// <summary>
        /// The iterators arrive by value, so their pointer word is read from the address of the
        /// local copy.
        /// </summary>
        public static unsafe FrameTypeInfo* mn(std.v.iterator _First, std.v.iterator _Last, FrameTypeInfo* _Dest, std._Nonscalar_ptr_iterator_tag tag)
        {
            return (FrameTypeInfo*)CopyBytes((void*)*(int*)&_First, (void*)*(int*)&_Last, _Dest);
        }

        public static unsafe FrameTypeInfo* ms(FrameTypeInfo* _First, FrameTypeInfo* _Last, FrameTypeInfo* _Dest, std._Nonscalar_ptr_iterator_tag tag)
        {
            return (FrameTypeInfo*)CopyBytes(_First, _Last, _Dest);
        }

        /// <summary>
        /// Copies slot by slot, so each destination slot gets a new handle from adr rather than a
        /// byte copy of the source handle.
        /// </summary>
        public static unsafe k* adb(std.ab.const_iterator _First, std.ab.const_iterator _Last, k* _Dest, std.aa* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            for (; IteratorNotEqual(&_First, &_Last); IteratorIncrement(&_First))
            {
                // IteratorDeref gives the address of the source slot, and adr reads the handle
                // value from it.
                ConstructElement(_Al, _Dest, IteratorDeref(&_First));
                _Dest = (k*)((byte*)_Dest + 4);
            }

            return _Dest;
        }

        public static unsafe i* ade(std.ad.const_iterator _First, std.ad.const_iterator _Last, i* _Dest, std.ac* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            // Reuses adb by reinterpreting the iterators and pointers. This works because both
            // vectors store 4-byte slots handled by adr.
            return (i*)adb(*(std.ab.const_iterator*)&_First, *(std.ab.const_iterator*)&_Last, (k*)_Dest, (std.aa*)_Al, tag);
        }

        public static unsafe j* adg(std.af.const_iterator _First, std.af.const_iterator _Last, j* _Dest, std.ae* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            return (j*)adb(*(std.ab.const_iterator*)&_First, *(std.ab.const_iterator*)&_Last, (k*)_Dest, (std.aa*)_Al, tag);
        }

        /// <summary>
        /// The iterators' pointer words mark the byte range, so one block copy moves every element.
        /// </summary>
        public static unsafe FrameTypeInfo* adi(std.v.const_iterator _First, std.v.const_iterator _Last, FrameTypeInfo* _Dest, std.ag* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            return (FrameTypeInfo*)CopyBytes(IteratorDeref(&_First), IteratorDeref(&_Last), _Dest);
        }

        public static unsafe IParameterCtrl.ParamDesc* adk(std.ai.const_iterator _First, std.ai.const_iterator _Last, IParameterCtrl.ParamDesc* _Dest, std.ah* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            return (IParameterCtrl.ParamDesc*)CopyBytes(IteratorDeref(&_First), IteratorDeref(&_Last), _Dest);
        }

        /// <summary>
        /// Copies pointers one by one. Null slot addresses are skipped by ConstructElement, and no
        /// reference counts change.
        /// </summary>
        public static unsafe IFrameFilter** adm(std.ak.const_iterator _First, std.ak.const_iterator _Last, IFrameFilter** _Dest, std.aj* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            for (; IteratorNotEqual(&_First, &_Last); IteratorIncrement(&_First))
            {
                ConstructElement(_Al, _Dest, IteratorDeref(&_First));
                _Dest = (IFrameFilter**)((byte*)_Dest + 4);
            }

            return _Dest;
        }

        /// <summary>
        /// Each element is a new std.a built by StringConstruct, not a byte copy of the source.
        /// </summary>
        public static unsafe std.a* ado(std.am.const_iterator _First, std.am.const_iterator _Last, std.a* _Dest, std.al* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            for (; IteratorNotEqual(&_First, &_Last); IteratorIncrement(&_First))
            {
                // The destination advances by 28 bytes per element, matching the source iterator's
                // step.
                ConstructElement(_Al, _Dest, IteratorDeref(&_First));
                _Dest = (std.a*)((byte*)_Dest + 28);
            }

            return _Dest;
        }

        /// <summary>
        /// GUID ranges are copied as a single block of bytes.
        /// </summary>
        public static unsafe _GUID* adq(std.ap.const_iterator _First, std.ap.const_iterator _Last, _GUID* _Dest, std.an* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            return (_GUID*)CopyBytes(IteratorDeref(&_First), IteratorDeref(&_Last), _Dest);
        }

        /// <summary>
        /// k, i and j are GCHandle slots like bp and bq. A copy allocates a new handle to the same
        /// target, so each slot frees its own handle; a zero slot copies as zero.
        /// </summary>
        public static unsafe void adr(k* _Ptr, k* _Val)
        {
            int handle = *(int*)_Val;
            if (handle != 0)
            {
                // The new handle is a normal GCHandle, so the target stays alive as long as either
                // slot holds a handle.
                IntPtr pointer = (IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(handle)).Target);
                handle = pointer.ToInt32();
            }

            *(int*)_Ptr = handle;
        }

        public static unsafe void adt(i* _Ptr, i* _Val) { adr((k*)_Ptr, (k*)_Val); }

        public static unsafe void adz(j* _Ptr, j* _Val) { adr((k*)_Ptr, (k*)_Val); }

        /// <summary>
        /// Frees the handle in each slot of the range; zero slots are skipped.
        /// </summary>
        public static unsafe void aan(k* _First, k* _Last, std.aa* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            for (; _First != _Last; _First = (k*)((byte*)_First + 4))
            {
                // A zero slot holds no handle, and converting zero to a GCHandle would throw.
                if (*(int*)_First != 0)
                {
                    ((GCHandle)new IntPtr(*(int*)_First)).Free();
                }
            }
        }

        public static unsafe void aap(i* _First, i* _Last, std.ac* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            aan((k*)_First, (k*)_Last, (std.aa*)_Al, tag);
        }

        public static unsafe void aax(j* _First, j* _Last, std.ae* _Al, std._Nonscalar_ptr_iterator_tag tag)
        {
            aan((k*)_First, (k*)_Last, (std.aa*)_Al, tag);
        }

        /// <summary>
        /// VectorBuy calls these for a capacity over the vector's maximum.
        /// </summary>
        public static unsafe void oo(std.v* self) { throw new OverflowException("vector<T> too long"); }

        /// <summary>
        /// The same throw serves each of the other vector layouts, through its own named method.
        /// </summary>
        public static unsafe void up(std.ab* self) { throw new OverflowException("vector<T> too long"); }

        public static unsafe void uu(std.ad* self) { throw new OverflowException("vector<T> too long"); }

        public static unsafe void wp(std.af* self) { throw new OverflowException("vector<T> too long"); }

        public static unsafe void wv(std.ai* self) { throw new OverflowException("vector<T> too long"); }

        public static unsafe void xa(std.ak* self) { throw new OverflowException("vector<T> too long"); }

        public static unsafe void xf(std.am* self) { throw new OverflowException("vector<T> too long"); }

        public static unsafe void yi(std.ap* self) { throw new OverflowException("vector<T> too long"); }

        /// <summary>
        /// Moves to the in-order successor: the leftmost node of the right subtree, else up while
        /// coming from a right child. Past the last node the walk reaches the head, whose nil flag
        /// is set, and that is end().
        /// </summary>
        public static unsafe void zn(std.df.const_iterator* self)
        {
            // node is the current position, and byte 8 holds its right child.
            byte* node = (byte*)*(int*)self;
            byte* next = (byte*)*(int*)(node + 8);
            // A right child that is not nil means the successor is the leftmost node in that right
            // subtree.
            if (*(next + 57) == 0)
            {
                // Steps down left links until the next left link leads to a nil node.
                while (*((byte*)*(int*)next + 57) == 0)
                {
                    next = (byte*)*(int*)next;
                }
            }
            else
            {
                // Otherwise the walk climbs: as long as node is the right child of its parent, the
                // successor lies further up.
                next = (byte*)*(int*)(node + 4);
                // Example: after the rightmost node, every step up comes from a right child, until
                // the parent is the head, whose nil flag stops the loop.
                while (*(next + 57) == 0 && node == (byte*)*(int*)(next + 8))
                {
                    node = next;
                    next = (byte*)*(int*)(node + 4);
                }
            }

            *(int*)self = (int)next;
        }

        /// <summary>
        /// The wide-keyed tree's nodes have the same layout, so the walk is the same.
        /// </summary>
        public static unsafe void zo(std.dj.const_iterator* self)
        {
            zn((std.df.const_iterator*)self);
        }

        /// <summary>
        /// Copies the subtree at node below parent, with colors, string keys and GUIDs. Nil
        /// children become the new tree's head.
        /// </summary>
        private static unsafe byte* CopySubtree(byte* node, byte* parent, byte* head, bool wide)
        {
            // Recursion ends at nil nodes, so the depth of the copy follows the height of the
            // source tree.
            if (*(node + 57) != 0)
            {
                return head;
            }

            // Each new node is 60 bytes, the size every node Allocate overload uses.
            byte* copy = (byte*)@new(60u);
            *(int*)(copy + 4) = (int)parent;
            *(copy + 56) = *(node + 56);
            *(copy + 57) = 0;
            // The value at byte 12 is copied through the matching constructor, so the copy holds
            // its own std.a or std.b.
            if (wide)
            {
                WStringConstruct((std.b*)(copy + 12), (std.b*)(node + 12));
            }
            else
            {
                StringConstruct((std.a*)(copy + 12), (std.a*)(node + 12));
            }

            // Bytes 40 up to 56 follow the value at byte 12 and are copied as raw bytes.
            CopyBytes(node + 40, node + 56, copy + 40);
            *(int*)copy = (int)CopySubtree((byte*)*(int*)node, copy, head, wide);
            *(int*)(copy + 8) = (int)CopySubtree((byte*)*(int*)(node + 8), copy, head, wide);
            return copy;
        }

        /// <summary>
        /// Copy-constructs a tree into raw storage: a new black head node with its nil flag set,
        /// whose left, parent and right slots hold the leftmost node, the root and the rightmost
        /// node, or the head itself when the tree is empty.
        /// </summary>
        private static unsafe void CopyTreeNodes(byte* self, byte* other, bool wide)
        {
            byte* head = (byte*)@new(60u);
            *(head + 56) = 1;
            *(head + 57) = 1;
            // The source root sits at byte 4 of the source head, whose pointer is itself at byte 4
            // of the source tree.
            byte* root = CopySubtree((byte*)*(int*)(*(int*)(other + 4) + 4), head, head, wide);
            byte* leftmost = root;
            byte* rightmost = root;
            // For an empty tree, root is head, and all three of head's links point back to head.
            if (root != head)
            {
                // The leftmost node is the first one reached whose left child is nil.
                while (*((byte*)*(int*)leftmost + 57) == 0)
                {
                    leftmost = (byte*)*(int*)leftmost;
                }

                // The rightmost node is the first one reached whose right child is nil.
                while (*((byte*)*(int*)(rightmost + 8) + 57) == 0)
                {
                    rightmost = (byte*)*(int*)(rightmost + 8);
                }
            }

            *(int*)head = (int)leftmost;
            *(int*)(head + 4) = (int)root;
            *(int*)(head + 8) = (int)rightmost;
            *(int*)(self + 4) = (int)head;
            *(int*)(self + 8) = *(int*)(other + 8);
        }

        /// <summary>
        /// false makes CopySubtree copy each value with StringConstruct.
        /// </summary>
        public static unsafe void qz(std.df* self, std.df* other)
        {
            CopyTreeNodes((byte*)self, (byte*)other, false);
        }

        /// <summary>
        /// true makes CopySubtree copy each value with WStringConstruct.
        /// </summary>
        public static unsafe void rb(std.dj* self, std.dj* other)
        {
            CopyTreeNodes((byte*)self, (byte*)other, true);
        }

        /// <summary>
        /// A node value starts with its string key; the GUID after it needs no destruction.
        /// </summary>
        public static unsafe void rn(std.dg* self)
        {
            StringDestroy((std.a*)self);
        }

        /// <summary>
        /// The std.dk value is destroyed with WStringDestroy, matching the copy made in
        /// CopySubtree.
        /// </summary>
        public static unsafe void ro(std.dk* self)
        {
            WStringDestroy((std.b*)self);
        }
    }
}
