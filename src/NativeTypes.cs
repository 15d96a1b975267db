/*
 * Gives each native structure an exact byte size, so C# code can allocate it, embed it, or step
 * through arrays of it while Module works on its fields. Addresses are stored through int casts
 * throughout, so these sizes describe a 32-bit process. Code elsewhere adds raw offsets such as
 * 12, 24, 40 and 60 to pointers to these types, so any size change moves data that those offsets
 * expect.
 */
using System.Runtime.InteropServices;

namespace DShowLib
{
    // The native half's types. Module addresses their fields by byte offset, so they carry only
    // their sizes; types whose size the code never fixes are empty.

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct _GUID
    {
    }

    /// <summary>
    /// Sixteen bytes, the size of a VARIANT in a 32-bit process.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct tagVARIANT
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct _variant_t
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct _bstr_t
    {
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        public struct Data_t
        {
        }
    }

    /// <summary>
    /// Width at 0 and height at 4; Describe reads them as two ints, and NewFrameType builds one at
    /// offset 16 of a FrameTypeInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct tSIZE
    {
    }

    /// <summary>
    /// Subtype GUID at 0 (16 bytes), tSIZE at 16 (8 bytes) and buffer size at 24 (4 bytes): 16 + 8
    /// + 4 = 28. Arrays of it therefore step by 28 bytes, as PrintTypes and the tests do.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    public struct FrameTypeInfo
    {
    }

    /// <summary>
    /// The same 16 bytes as std.v, which callers cast it to; the pointer to its first element is at
    /// offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct FrameTypeInfoArray
    {
    }

    /// <summary>
    /// Wide-character name at 0 and assembly name at 60. A name is cut to 29 characters plus a
    /// terminating zero, which exactly fills the 60 bytes before the assembly name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 580)]
    public struct FilterInfo
    {
    }

    /// <summary>
    /// Zeroed ints at 0 and 4, filter handle slot at 8, Mutex slot at 12 and a zeroed int at 16.
    /// Data-parameter and lock calls take the address at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    public struct CFrameFilterAdapter
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public struct exception
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public struct bad_cast
    {
    }

    /// <summary>
    /// The filter handle slot at adapter offset 8. GetFilterTarget returns the filter from it, and
    /// freeing it a second time throws InvalidOperationException.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct bp
    {
    }

    /// <summary>
    /// The Mutex handle slot at adapter offset 12; Lock and Unlock go through it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct bq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct i
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct j
    {
    }

    /// <summary>
    /// The handle-slot copy test passes its int slot array to VectorUninitializedCopy as a pointer
    /// to this type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct k
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct l
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct m
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct q
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct w
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct z
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct cp
    {
    }

    public struct IParameterCtrl
    {
        [StructLayout(LayoutKind.Sequential, Size = 124)]
        public struct ParamDesc
        {
        }
    }

    public struct IFrameFilterBase_
    {
        public struct tFrameFilterDesc
        {
        }
    }

    /// <summary>
    /// Only ever pointed to; the host program allocates a frame as raw bytes of its type's buffer
    /// size.
    /// </summary>
    public struct IFrame
    {
    }

    public struct IFrameFilter
    {
    }

    public struct IFrameFilterBase
    {
    }

    public struct IUnknown
    {
    }

    public struct HWND__
    {
    }

    public struct Codec
    {
    }

    public struct MediaStreamContainer
    {
    }

    public struct MemBufferCollection
    {
    }

    public struct _s__ThrowInfo
    {
    }

    namespace std
    {
        /// <summary>
        /// 28 bytes. The tests construct text in it with ConstructString and lay two of them 28
        /// bytes apart in a vector. They also embed one at offset 12 of a 60-byte node, where it
        /// ends at 40, the GUID's offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 28)]
        public struct a
        {
        }

        /// <summary>
        /// Also 28 bytes; the wide-key tree test builds one at node offset 12 with WStringConstruct
        /// and WStringAssign.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 28)]
        public struct b
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 40)]
        public struct logic_error
        {
        }

        /// <summary>
        /// 16 bytes, with the first-element pointer at 4 and the end pointer at 8; VectorSize and
        /// VectorCapacity read it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct v
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct iterator
            {
            }

            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct const_iterator
            {
            }
        }

        /// <summary>
        /// Same vector shape, with int slots that hold GCHandle values; a zero slot is copied as
        /// zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct ab
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct const_iterator
            {
            }
        }

        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct ad
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct const_iterator
            {
            }
        }

        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct af
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct const_iterator
            {
            }
        }

        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct ai
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct const_iterator
            {
            }
        }

        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct ak
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct const_iterator
            {
            }
        }

        /// <summary>
        /// Same vector shape, with 28-byte std.a elements; for two elements the end pointer at 8 is
        /// begin + 56.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct am
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct const_iterator
            {
            }
        }

        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct ap
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct const_iterator
            {
            }
        }

        /// <summary>
        /// Same 12 bytes as std.df, which CopyTree receives cast to this type; std.cl plays the
        /// same part for std.dj.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        public struct ci
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 12)]
        public struct cl
        {
        }

        /// <summary>
        /// Head node pointer at 4 and element count at 8; each nested iterator is one 4-byte node
        /// pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        public struct df
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct iterator
            {
            }

            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct const_iterator
            {
            }
        }

        /// <summary>
        /// Same layout as std.df, for trees whose node keys are std.b values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        public struct dj
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct iterator
            {
            }

            [StructLayout(LayoutKind.Sequential, Size = 4)]
            public struct const_iterator
            {
            }
        }

        [StructLayout(LayoutKind.Sequential, Size = 44)]
        public struct dg
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 44)]
        public struct dk
        {
        }

        public struct dn
        {
            /// <summary>
            /// The 60-byte node that the std.df iterators, NodeValue and TreeErase work on;
            /// Module.@new(60u) allocates both nodes and heads of this size.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 60)]
            public struct _Node
            {
            }
        }

        public struct dr
        {
            /// <summary>
            /// The 60-byte node of std.dj trees, holding a std.b key at offset 12.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 60)]
            public struct _Node
            {
            }
        }

        public struct ce
        {
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            public struct sentry
            {
            }
        }

        public struct cf
        {
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            public struct sentry
            {
            }
        }

        public struct cg
        {
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            public struct sentry
            {
            }
        }

        public struct ch
        {
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            public struct sentry
            {
            }
        }

        public struct locale
        {
            public struct facet
            {
            }

            public struct id
            {
            }
        }

        public struct aa

        {

        }

        public struct ac
        {
        }

        public struct ae
        {
        }

        public struct ag
        {
        }

        public struct ah
        {
        }

        public struct aj
        {
        }

        public struct al
        {
        }

        public struct an
        {
        }

        public struct aq
        {
        }

        public struct at
        {
        }

        public struct ba
        {
        }

        public struct bb
        {
        }

        public struct br
        {
        }

        public struct dd
        {
        }

        public struct de
        {
        }

        public struct dh
        {
        }

        public struct di
        {
        }

        public struct dl
        {
        }

        public struct dm
        {
        }

        public struct dq
        {
        }

        public struct dt
        {
        }

        public struct du
        {
        }

        public struct dv
        {
        }

        public struct dw
        {
        }

        public struct dx
        {
        }

        public struct dy
        {
        }

        public struct dz
        {
        }

        public struct e
        {
        }

        public struct ea
        {
        }

        public struct eb
        {
        }

        public struct ec
        {
        }

        public struct ed
        {
        }

        public struct ee
        {
        }

        public struct eg
        {
        }

        public struct eh
        {
        }

        public struct f
        {
        }

        public struct g
        {
        }

        public struct h
        {
        }

        public struct ios_base
        {
        }

        public struct _Lockit
        {
        }

        public struct _Nonscalar_ptr_iterator_tag
        {
        }

        public struct _Scalar_ptr_iterator_tag
        {
        }
    }
}
