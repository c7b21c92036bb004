// Stand-in for Unity's UI (UnityEngine.UI) and its events: only the members that src/ and the
// example call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public UnityEvent onClick = new UnityEvent ();

		// A copied Button starts with no listeners.
		internal override Component copy ()
		{
			var copy = (Button)base.copy ();
			copy.onClick = new UnityEvent ();
			return copy;
		}
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<Action> listeners = new List<Action> ();

		public void AddListener (Action call) => listeners.Add (call);

		public void Invoke ()
		{
			foreach (var call in listeners.ToList ())
				call ();
		}
	}
}
