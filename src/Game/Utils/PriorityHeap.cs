/*
 * A list-backed collection ordered by a comparer, or by the default one if none is given. Add
 * appends an item and moves it toward index 0 while it compares lower than the entry at half its
 * index. Peek reads index 0, and RemoveMin takes it out. The ICollection members act directly on
 * the list.
 */
namespace Game.Utils
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class PriorityHeap<T>: ICollection<T>
	{
		#region ICollection[T] implementation
		IComparer<T> comparer;
		List<T> array = new List<T>();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
		{
			return array.GetEnumerator ();
		}

		public int Count {
			get {
				return array.Count;
			}
		}

		public bool IsReadOnly {
			get {
				return false;
			}
		}

		public IEnumerator<T> GetEnumerator ()
		{
			return array.GetEnumerator ();
		}

		public void Clear ()
		{
			this.array.Clear ();
		}

		public bool Contains (T item)
		{
			return this.array.Contains (item);
		}

		public void CopyTo (T[] array, int arrayIndex)
		{
			this.array.CopyTo (array, arrayIndex);
		}

		public bool Remove (T item)
		{
			return this.array.Remove (item);
		}

		#endregion

		public PriorityHeap (IComparer<T> comparer)
		{
			this.comparer = comparer;
		}

		public PriorityHeap () : this (Comparer<T>.Default)
		{
		}
		
		public T RemoveMin ()
		{
			T returnvalue = array [0];
			array [0] = array [array.Count - 1];
			array.RemoveAt (array.Count - 1);
			// The last entry, moved to index 0, goes down while a child compares lower; index i's
			// children are 2i and 2i+1, and index 0's only child is 1.
			for (int i = 0, child = 1; child < array.Count; i = child, child = 2 * i) {
				if (i > 0 && child + 1 < array.Count && comparer.Compare (array [child + 1], array [child]) < 0)
					child++;
				if (comparer.Compare (array [child], array [i]) >= 0)
					break;
				T temp = array [i];
				array [i] = array [child];
				array [child] = temp;
			}
			return returnvalue;
		}
		
		public T Peek ()
		{
			return array [0];
		}
		
		public virtual void Add (T element)
		{
			array.Add (element);
			// Example with ints: adding 3 to [1, 5] starts at i=2; 3<5, so they swap to give [1,
			// 3, 5]. At i=1, 3 is not below 1, so the loop stops.
			for (int i = array.Count - 1; i > 0 && comparer.Compare(array[i], array[i/2]) < 0; i /= 2)
			{
				T temp = array [i];
				array [i] = array [i / 2];
				array [i / 2] = temp;
			}
		}
	}
}
