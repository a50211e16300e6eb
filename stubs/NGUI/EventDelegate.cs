// Stands in for NGUI's EventDelegate: callbacks kept in a list and run together by Execute.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate();
		del.mCallback = callback;
		list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].mCallback != null) list[i].mCallback();
		}
	}
}
