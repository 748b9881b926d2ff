//프로그램 : 퀵정렬
//★정말 빠른 정렬알고리즘!! 정말 빨라요^^★
using System;

namespace Extensions.Collections
{
	//정렬처리를 위해, Interface IComparable 을 상속한다.
	public partial class QuickSort <T> where T: IComparable
	{
		private T[] input;
	
		public QuickSort(T[] values)
		{
			// The values are copied, so the caller's array is never reordered. Output hands out
			// this internal array.
			this.input = new T[values.Length];
			for( int i = 0; i < values.Length; i++ ) this.input[i] = values[i];
		}

		public T[] Output {
			get { return this.input; }
		}
	
		//정렬
		public void Sort()
		{
			// An empty array gives Sorting(0, -1), which returns at once.
			this.Sorting(0, input.Length-1);
		}

		//정렬 알고리즘(메소드)
		public void Sorting(int beg, int end)
		{
			if(end <= beg)
				return;
		
			//중간값
			int pivot = this.getPivotPoint(beg, end);
			if(pivot > beg)
				this.Sorting(beg, pivot-1);
		
			if(pivot < end)
				this.Sorting(pivot+1, end);
		}

		//가운데 값을 input[beg] 로 옮겨 기준으로 나누고(같은 값은 양쪽에 번갈아 둔다), 기준값의 위치를 돌려준다
		private int getPivotPoint(int beg, int end)
		{
			int pivot = beg;
			// Taking the middle element as the pivot keeps already-sorted input splitting evenly.
			T tmp = input[beg]; input[beg] = input[(beg + end) / 2]; input[(beg + end) / 2] = tmp;
			for(int i = beg + 1; i <= end; i++)
			{
				int c = input[i].CompareTo(input[beg]);
				// Keys equal to the pivot go left only at even indexes, so a long run of equal
				// keys splits about in half.
				if(c < 0 || (c == 0 && i % 2 == 0))
				{
					pivot++;
					tmp = input[pivot]; input[pivot] = input[i]; input[i] = tmp;
				}
			}
			tmp = input[beg]; input[beg] = input[pivot]; input[pivot] = tmp;
			return pivot;
		}
	}
}
