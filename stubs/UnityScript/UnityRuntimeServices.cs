// Stand-in for UnityScript.Lang.UnityRuntimeServices (UnityScript runtime library, not available here).
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// Walks a list by index so that Update can write the current element back mid-walk.
		class ListUpdateableEnumerator : IEnumerator
		{
			readonly IList list;
			int index = -1;

			public ListUpdateableEnumerator(IList list)
			{
				this.list = list;
			}

			public object Current { get { return list[index]; } }

			public bool MoveNext()
			{
				index++;
				return index < list.Count;
			}

			public void Reset()
			{
				index = -1;
			}

			public void Update(object newValue)
			{
				list[index] = newValue;
			}
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null)
				return new object[0].GetEnumerator();
			IList list = obj as IList;
			if (list != null)
				return new ListUpdateableEnumerator(list);
			IEnumerable enumerable = obj as IEnumerable;
			if (enumerable != null)
				return enumerable.GetEnumerator();
			IEnumerator enumerator = obj as IEnumerator;
			if (enumerator != null)
				return enumerator;
			throw new ArgumentException("Cannot enumerate " + obj.GetType());
		}

		// Writes the (value-type) current element back into the list being walked.
		public static void Update(IEnumerator enumerator, object newValue)
		{
			ListUpdateableEnumerator updateable = enumerator as ListUpdateableEnumerator;
			if (updateable != null)
				updateable.Update(newValue);
		}
	}
}
