// Stand-in for the PowerBuilder .NET runtime: arrays. Positions are 1-based (or start at the declared
// lower bound); an unbounded array grows when a position past its end is written, and reading past
// the end gives the element type's default value.
using System;
using System.Collections.Generic;

namespace Sybase.PowerBuilder
{
	public class PBArray : IPBValue
	{
		public sealed class ArrayBounds
		{
			public readonly int[] Bounds;
			public ArrayBounds(int[] bounds) { Bounds = bounds; }
			public int Lower { get { return Bounds[0]; } }
			public int Upper { get { return Bounds[Bounds.Length - 1]; } }
		}

		protected readonly List<object> items = new List<object>();
		public readonly Type ElementType;
		public readonly bool Bounded;
		public int LowerBound = 1;
		public int FixedUpperBound;

		public PBArray(Type elementType) { ElementType = elementType; }
		public PBArray(Type elementType, ArrayBounds bounds, Array values)
		{
			ElementType = elementType;
			Bounded = true;
			LowerBound = bounds.Lower;
			FixedUpperBound = bounds.Upper;
			for (int i = 0; i < bounds.Upper - bounds.Lower + 1; i++)
				items.Add(values != null && i < values.Length && values.GetValue(i) != null ? values.GetValue(i) : NewElement());
		}

		public bool IsNull { get { return false; } }
		public object Value { get { return this; } }
		public int UpperBound { get { return Bounded ? FixedUpperBound : LowerBound + items.Count - 1; } }

		object NewElement()
		{
			if (ElementType == null || !typeof(PBValue).IsAssignableFrom(ElementType)) return null;
			var p = ElementType.GetProperty("DefaultValue");
			return p != null ? p.GetValue(null, null) : Activator.CreateInstance(ElementType);
		}

		public object this[int index]
		{
			get
			{
				int i = index - LowerBound;
				if (i < 0 || (Bounded && index > FixedUpperBound)) throw new IndexOutOfRangeException("Array boundary exceeded");
				// A read past the end of an unbounded array gives a fresh default element and
				// leaves the array as it was, while PowerBuilder stops such a read with an array
				// boundary error.
				return i < items.Count ? items[i] : NewElement();
			}
			set
			{
				int i = index - LowerBound;
				if (i < 0 || (Bounded && index > FixedUpperBound)) throw new IndexOutOfRangeException("Array boundary exceeded");
				while (items.Count <= i) items.Add(NewElement());
				items[i] = value;
			}
		}
		public object this[PBLong index] { get { return this[(int)index]; } set { this[(int)index] = value; } }

		// Copies the other array's elements; an unbounded array takes the other's length.
		public void AssignFrom(PBArray other)
		{
			if (!Bounded) { items.Clear(); LowerBound = other.LowerBound; }
			for (int i = 0; i < other.items.Count; i++)
			{
				if (i < items.Count) items[i] = other.items[i];
				else if (!Bounded) items.Add(other.items[i]);
			}
		}

		public IEnumerable<object> Items { get { return items; } }
	}

	public class PBBoundedArray : PBArray
	{
		public PBBoundedArray(Type elementType, ArrayBounds bounds, Array values) : base(elementType, bounds, values) { }
	}

	public class PBUnboundedArray : PBArray
	{
		public PBUnboundedArray(Type elementType) : base(elementType) { }
	}

	public class PBBoundedStringArray : PBBoundedArray
	{
		public PBBoundedStringArray(ArrayBounds bounds, PBString[] values) : base(typeof(PBString), bounds, values) { }
	}

	public class PBUnboundedStringArray : PBUnboundedArray
	{
		public PBUnboundedStringArray() : base(typeof(PBString)) { }
	}

	public class PBUnboundedLongArray : PBUnboundedArray
	{
		public PBUnboundedLongArray() : base(typeof(PBLong)) { }
		public PBUnboundedLongArray(params PBLong[] values) : base(typeof(PBLong)) { items.AddRange(values); }
	}
}
