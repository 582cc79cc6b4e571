/*
 * A list-backed collection ordered by a comparer, or by the default one if none is given. Add
 * appends an item and moves it toward index 0 while it compares lower than the entry at half its
 * index. Peek reads index 0. The ICollection members act directly on the list.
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
			T returnvalue = array [array.Count - 1];
			array.RemoveAt (array.Count - 1);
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
			for (int i = array.Count - 1; i > 0 && comparer.Compare(array[i], array[i/2]) == -1; i /= 2)
			{
				T temp = array [i];
				array [i] = array [i / 2];
				array [i / 2] = temp;
			}
		}
	}
}
