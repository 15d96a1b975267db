/*
 * Exercises Module's container routines on hand-made native memory. The cases are the
 * FrameTypeInfo vector that the adapter fills, vectors of strings and of GCHandle slots, and two
 * kinds of tree. Each test writes begin, end or head pointers straight into the structure's bytes.
 * It then checks that a copy gets its own storage and that the source stays usable after the copy
 * is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using DShowLib;
using TIS.Imaging;
using Xunit;
using std = DShowLib.std;

namespace TIS.Imaging.Tests
{
    public unsafe class ContainerTests
    {
        /// <summary>
        /// Only the listing member matters here; the other members refuse because these tests never
        /// transform.
        /// </summary>
        private class ListingFilter : FrameFilterImpl
        {
            public readonly ArrayList Types = new ArrayList();

            public override void GetSupportedInputTypes(ArrayList frameTypes)
            {
                frameTypes.AddRange(Types);
            }

            public override bool GetTransformOutputTypes(FrameType inType, ArrayList outTypes)
            {
                return false;
            }

            public override bool Transform(FrameImpl src, FrameImpl dest)
            {
                return false;
            }
        }

        [Fact]
        public void FrameTypeVectorGrowsCopiesAndEmpties()
        {
            // Buying zero elements returns false and leaves both size and capacity at 0.
            std.v* bought = (std.v*)Module.@new(16u);
            Assert.False(Module.VectorBuy(bought, 0u));
            Assert.Equal(0u, Module.VectorSize(bought));
            Assert.Equal(0u, Module.VectorCapacity(bought));
            // 153391690 × 28 = 4294967320 bytes, past the 32-bit range; the test expects
            // OverflowException.
            Assert.Throws<OverflowException>(() => Module.VectorBuy(bought, 153391690u));
            Module.delete(bought);

            ListingFilter filter = new ListingFilter();
            FrameTypeInfo*[] sources = new FrameTypeInfo*[5];
            // Each source gets its own subtype code and width (640 to 644), so an element in the
            // wrong place fails the byte comparison below.
            for (int index = 0; index < 5; index++)
            {
                sources[index] = Native.NewFrameType(Native.Y800 + (uint)index, 640 + index, 480);
                filter.Types.Add(new FrameType(sources[index]));
            }

            CFrameFilterAdapter* adapter = Native.NewAdapter(filter, new Mutex());
            FrameTypeInfoArray types;
            Module.ConstructFrameTypeInfoArray(&types);
            Module.GetSupportedInputTypes(adapter, &types);
            Assert.Equal(5u, Module.VectorSize((std.v*)&types));
            // Growth may leave spare room, so only a lower bound on capacity is checked.
            Assert.True(Module.VectorCapacity((std.v*)&types) >= 5u);

            // A second listing appends, into room left by the last growth and then into new blocks.
            Module.GetSupportedInputTypes(adapter, &types);
            Assert.Equal(10u, Module.VectorSize((std.v*)&types));
            for (int index = 0; index < 10; index++)
            {
                // index % 5 maps the second listing back onto the sources; for example, element 7
                // must equal sources[2].
                Assert.Equal(0, Module.memcmp(Native.Element(&types, index), sources[index % 5], 28u));
            }

            FrameTypeInfoArray copy;
            Module.CopyFrameTypeInfoArray(&copy, &types);
            Assert.Equal(10u, Module.VectorSize((std.v*)&copy));
            // The copy must own a separate buffer; 280 bytes is 10 elements × 28, the whole
            // contents.
            Assert.True(Native.Element(&copy, 0) != Native.Element(&types, 0));
            Assert.Equal(0, Module.memcmp(Native.Element(&copy, 0), Native.Element(&types, 0), 280u));

            // Destroying the array resets both size and capacity to zero.
            Module.DestroyFrameTypeInfoArray(&types);
            Assert.Equal(0u, Module.VectorSize((std.v*)&types));
            Assert.Equal(0u, Module.VectorCapacity((std.v*)&types));
            Module.DestroyFrameTypeInfoArray(&copy);
            Native.FreeAdapter(adapter);
        }

        [Fact]
        public void StringVectorCopiesHoldTheirOwnStrings()
        {
            std.am source;
            std.am copy;
            // Built by hand: VectorBuy reserves room for two 28-byte elements, begin is read from
            // offset 4, and once both strings exist the end at 8 is set to begin + 56.
            Module.VectorBuy(&source, 2u);
            std.a* first = (std.a*)*(int*)((byte*)&source + 4);
            Native.ConstructString(first, "left");
            Native.ConstructString((std.a*)((byte*)first + 28), "right");
            *(int*)((byte*)&source + 8) = (int)first + 56;

            Module.VectorBuy(&copy, 2u);
            std.am.const_iterator begin;
            std.am.const_iterator end;
            Module.VectorBegin(&source, &begin);
            Module.VectorEnd(&source, &end);
            std.a* copied = (std.a*)*(int*)((byte*)&copy + 4);
            *(int*)((byte*)&copy + 8) = (int)Module.VectorUninitializedCopy(&copy, begin, end, copied);

            Assert.Equal(2u, Module.VectorSize(&copy));
            Assert.Equal("left", Native.Text(copied));
            Assert.Equal("right", Native.Text((std.a*)((byte*)copied + 28)));
            // Different character pointers show that each copied string owns its text.
            Assert.True(Module.StringCStr(copied) != Module.StringCStr(first));
            // Tidying the copy frees only its own strings; the source's first string still reads
            // "left".
            Module.VectorTidy(&copy);
            Assert.Equal(0u, Module.VectorSize(&copy));
            Assert.Equal("left", Native.Text(first));
            Module.VectorTidy(&source);
        }

        [Fact]
        public void HandleSlotVectorCopiesHoldNewHandles()
        {
            object[] targets = { new object(), new object() };
            std.ab source;
            std.ab copy;
            Module.VectorBuy(&source, 3u);
            // Three slots: two GCHandles stored as ints, with a zero between them.
            int* slots = (int*)*(int*)((byte*)&source + 4);
            slots[0] = GCHandle.ToIntPtr(GCHandle.Alloc(targets[0])).ToInt32();
            slots[1] = 0;
            slots[2] = GCHandle.ToIntPtr(GCHandle.Alloc(targets[1])).ToInt32();
            *(int*)((byte*)&source + 8) = (int)(slots + 3);

            Module.VectorBuy(&copy, 3u);
            std.ab.const_iterator begin;
            std.ab.const_iterator end;
            Module.VectorBegin(&source, &begin);
            Module.VectorEnd(&source, &end);
            int* copied = (int*)*(int*)((byte*)&copy + 4);
            *(int*)((byte*)&copy + 8) = (int)Module.VectorUninitializedCopy(&copy, begin, end, (k*)copied);

            Assert.Equal(3u, Module.VectorSize(&copy));
            // The copy holds new handles to the same targets rather than the source's values, and
            // keeps the zero slot as zero.
            Assert.True(copied[0] != 0 && copied[0] != slots[0] && copied[2] != slots[2]);
            Assert.Equal(0, copied[1]);
            Assert.Same(targets[0], GCHandle.FromIntPtr(new IntPtr(copied[0])).Target);
            Assert.Same(targets[1], GCHandle.FromIntPtr(new IntPtr(copied[2])).Target);

            // After the copy is tidied, the source's handles still resolve, so each vector
            // releases only its own handles.
            Module.VectorTidy(&copy);
            Assert.Equal(0u, Module.VectorSize(&copy));
            Assert.Same(targets[0], GCHandle.FromIntPtr(new IntPtr(slots[0])).Target);
            Module.VectorTidy(&source);
        }

        /// <summary>
        /// A node of 60 bytes: left 0, parent 4, right 8, key string 12, GUID 40, color 56, nil 57.
        /// </summary>
        private static byte* NewNode(string key, byte color)
        {
            byte* node = (byte*)Module.@new(60u);
            Native.ConstructString((std.a*)(node + 12), key);
            // The GUID field is 16 copies of the key's first character; the copy test compares it
            // byte for byte.
            for (int index = 0; index < 16; index++)
            {
                node[40 + index] = (byte)key[0];
            }

            node[56] = color;
            node[57] = 0;
            return node;
        }

        /// <summary>
        /// Stores the three links in node order: left at 0, parent at 4, right at 8.
        /// </summary>
        private static void Link(byte* node, byte* left, byte* parent, byte* right)
        {
            *(int*)node = (int)left;
            *(int*)(node + 4) = (int)parent;
            *(int*)(node + 8) = (int)right;
        }

        private static List<string> Walk(std.df* tree)
        {
            List<string> keys = new List<string>();
            std.df.const_iterator it;
            std.df.const_iterator end;
            // The head sits at tree offset 4, and its left link is the leftmost node, where the
            // walk starts; the head itself is the end.
            Module.ConstructIterator(&it, (std.dn._Node*)*(int*)*(int*)((byte*)tree + 4));
            Module.ConstructIterator(&end, (std.dn._Node*)*(int*)((byte*)tree + 4));
            for (; Module.IteratorNotEqual(&it, &end); Module.IteratorIncrement(&it))
            {
                keys.Add(Native.Text((std.a*)Module.NodeValue(Module.IteratorDeref(&it))));
            }

            return keys;
        }

        [Fact]
        public void TreesWalkInOrderAndCopyNodeByNode()
        {
            // The head is flagged nil at 57 with color 1. Its left is the smallest node a, its
            // parent the root b, and its right the largest node c.
            byte* head = (byte*)Module.@new(60u);
            head[56] = 1;
            head[57] = 1;
            byte* a = NewNode("a", 0);
            byte* b = NewNode("b", 1);
            byte* c = NewNode("c", 0);
            Link(head, a, b, c);
            Link(b, a, head, c);
            // Leaves point their empty child links at the head.
            Link(a, head, b, head);
            Link(c, head, b, head);
            std.df tree;
            *(int*)((byte*)&tree + 4) = (int)head;
            *(int*)((byte*)&tree + 8) = 3;
            Assert.Equal(new[] { "a", "b", "c" }, Walk(&tree));

            std.df copy;
            Module.CopyTree((std.ci*)&copy, (std.ci*)&tree);
            byte* copyHead = (byte*)*(int*)((byte*)&copy + 4);
            // The copy's root is the copied head's parent link.
            byte* copyRoot = (byte*)*(int*)(copyHead + 4);
            Assert.Equal(new[] { "a", "b", "c" }, Walk(&copy));
            Assert.Equal(3u, Module.TreeSize(&copy));
            Assert.True(copyHead != head && copyRoot != b && copyHead[57] == 1);
            // The copied head's right link reaches the largest key, read from node offset 12.
            Assert.Equal("c", Native.Text((std.a*)((byte*)*(int*)(copyHead + 8) + 12)));
            // Colors carry over: the root keeps 1 and its left child keeps 0.
            Assert.True(copyRoot[56] == 1 && ((byte*)*(int*)copyRoot)[56] == 0);
            Assert.Equal(0, Module.memcmp(copyRoot + 40, b + 40, 16u));

            // The copy is released from its root with the head deleted after it. The original
            // still walks a, b, c, so the two trees share no nodes.
            Module.TreeErase(&copy, (std.dn._Node*)copyRoot);
            Module.delete(copyHead);
            Assert.Equal(new[] { "a", "b", "c" }, Walk(&tree));
            Module.TreeErase(&tree, (std.dn._Node*)b);
            Module.delete(head);
        }

        [Fact]
        public void WideKeyedTreesCopyEmptyOrWithNodes()
        {
            byte* head = (byte*)Module.@new(60u);
            // An empty tree: the head links to itself on all three sides and the count is 0.
            Link(head, head, head, head);
            head[56] = 1;
            head[57] = 1;
            std.dj tree;
            *(int*)((byte*)&tree + 4) = (int)head;
            *(int*)((byte*)&tree + 8) = 0;
            std.dj copy;
            Module.CopyTree((std.cl*)&copy, (std.cl*)&tree);
            byte* copyHead = (byte*)*(int*)((byte*)&copy + 4);
            Assert.True(copyHead != head && copyHead[57] == 1);
            // Copying an empty tree yields a new head that is also linked to itself on all three
            // sides.
            Assert.True(*(int*)copyHead == (int)copyHead && *(int*)(copyHead + 4) == (int)copyHead && *(int*)(copyHead + 8) == (int)copyHead);
            Module.delete(copyHead);

            byte* node = (byte*)Module.@new(60u);
            Module.WStringConstruct((std.b*)(node + 12));
            fixed (char* key = "wide")
            {
                Module.WStringAssign((std.b*)(node + 12), (ushort*)key);
            }

            node[56] = 1;
            node[57] = 0;
            // With one node, each of the node's links leads to the head and each of the head's
            // links leads to the node.
            Link(node, head, head, head);
            Link(head, node, node, node);
            *(int*)((byte*)&tree + 8) = 1;
            Module.CopyTree((std.cl*)&copy, (std.cl*)&tree);
            copyHead = (byte*)*(int*)((byte*)&copy + 4);
            byte* copyNode = (byte*)*(int*)(copyHead + 4);
            Assert.Equal(1u, Module.TreeSize(&copy));
            // The copied head's left and right links both reach the single copied node, which sits
            // in new memory.
            Assert.True(*(int*)copyHead == (int)copyNode && *(int*)(copyHead + 8) == (int)copyNode && copyNode != node);
            Assert.Equal("wide", new string((char*)Module.WStringCStr((std.b*)(copyNode + 12))));
            // The wide key's text is copied into a buffer of its own.
            Assert.True(Module.WStringCStr((std.b*)(copyNode + 12)) != Module.WStringCStr((std.b*)(node + 12)));

            Module.TreeErase(&copy, (std.dr._Node*)copyNode);
            Module.delete(copyHead);
            Module.TreeErase(&tree, (std.dr._Node*)node);
            Module.delete(head);
        }
    }
}
