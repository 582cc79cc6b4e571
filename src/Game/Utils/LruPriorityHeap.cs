/*
 * A priority heap capped at maxElements. Each Add that pushes the count past the cap removes the
 * heap's minimum under its comparer, so at most maxElements items remain.
 */
using System.Collections;
using System.Collections.Generic;

namespace Game.Utils {
	public class LruPriorityHeap<T>: PriorityHeap<T> {
			private int maxElements;
					
			public LruPriorityHeap(int maxElements) {
				this.maxElements = maxElements;
			}
			
			public LruPriorityHeap(int maxElements, IComparer<T> comparer): base (comparer) {
				this.maxElements = maxElements;
			}
		
			public override void Add (T element)
			{
				base.Add (element);
				if (Count > maxElements) {
					RemoveMin();
				}
			}
	}
}
