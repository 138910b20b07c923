// Stand-in for the engine's Animator: no animation runs; it records the triggers set and the
// parameter values.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// Every trigger set, in order.
		[NonSerialized] public List<string> triggers = new List<string>();
		// Bool, float and int parameters by name.
		[NonSerialized] public Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
		}

		public string Describe()
		{
			List<string> ps = new List<string>();
			foreach (KeyValuePair<string, object> p in parameters)
				ps.Add(p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			ps.Sort(StringComparer.Ordinal);
			return "Animator triggers: " + Records.Tail(triggers) + (ps.Count > 0 ? "; " + string.Join(", ", ps) : "");
		}
	}
}
