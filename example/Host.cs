/*
 * Drives the engine from typed commands: the constructor registers the scenes once, and Run splits
 * a line, dispatches on its first word and then advances frames through Engine.Frame. A command
 * that changes state is followed by one frame, so scripts see the change in their next Update;
 * "wait" turns seconds into frames; "show" and "prefs" print and return with no frame. Call and
 * Message reach scripts through Engine.Send, which finds private methods too. Show walks the
 * hierarchy recursively, and State lists a component's public values by reflection.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for the scripts: it registers the scenes of the build list and turns a user's
/// typed commands into UI events, physics messages and frames.
/// </summary>
public class Host
{
	public Host()
	{
		// Register returns early when scenes already exist, so a second Host adds no duplicates.
		Scenes.Register();
	}

	/// <summary>Runs one command, then one frame; "wait" runs its frames, "show" and "prefs" only print.</summary>
	public void Run(string line)
	{
		// RemoveEmptyEntries drops the empty words that repeated spaces would make; a blank line
		// returns without a frame.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		int frames = 1;
		switch (words[0])
		{
			case "load":
				Application.LoadLevel(words[1]);
				break;
			case "call":
				// Words after the method name are joined again with single spaces; with none, a
				// null argument selects a parameterless method.
				Call(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
				break;
			case "set":
				GameObject control = Find(words[1]);
				Slider slider = control.GetComponent<Slider>();
				if (slider != null)
				{
					slider.value = Number(words[2]);
					// The callback is invoked by hand after the value is written.
					slider.onValueChanged?.Invoke();
				}
				else
				{
					control.GetComponent<SteeringWheel>().turn = Number(words[2]);
				}
				break;
			case "tilt":
				// Only the x component of the acceleration is set; y and z are zero.
				Input.acceleration = new Vector3(Number(words[1]), 0, 0);
				break;
			case "move":
				Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
				break;
			case "enter":
			case "exit":
				// The first name receives the message and the second names the object whose
				// Collider is passed.
				Message(words[1], words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(words[2]).GetComponent<Collider>());
				break;
			case "hit":
				// The velocity is set before the message, so a script that reads it in
				// OnCollisionEnter sees it; "hit Car0 TrafficCar 5" gives Car0 (0, 0, 5) and then
				// reports a collision with TrafficCar.
				Find(words[1]).GetComponent<Rigidbody>().velocity = new Vector3(0, 0, Number(words[3]));
				Message(words[1], "OnCollisionEnter", new Collision(Find(words[2])));
				break;
			case "wait":
				// Seconds divided by the frame time and rounded: "wait 1" runs 50 frames, and
				// "wait 0" runs none.
				frames = (int)Math.Round(Number(words[1]) / Engine.FrameTime);
				break;
			case "show":
				// With a name, prints that object's subtree; without, one header line for each
				// root object.
				Console.Write(words.Length > 1 ? Show(Find(words[1]), "") : string.Concat(Engine.Objects.Where(go => go.transform.parent == null).Select(go => Header(go, "") + "\n")));
				return;
			case "prefs":
				Console.Write(string.Concat(PlayerPrefs.values.Select(pair => pair.Key + " = " + Format(pair.Value) + "\n")));
				return;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				return;
		}
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	private static float Number(string text)
	{
		// The invariant culture makes "0.5" parse the same way on any system locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static GameObject Find(string name)
	{
		return Engine.Find(name) ?? throw new ArgumentException("no object named " + name);
	}

	/// <summary>A UI event: the public method of the first active component of that type.</summary>
	private static void Call(string type, string method, string arg)
	{
		// Searches active objects in order and takes the first component whose simple type name
		// matches exactly; whether it is enabled is not checked.
		MonoBehaviour target = Engine.Objects.Where(go => go.activeInHierarchy)
			.Select(go => go.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == type))
			.FirstOrDefault(c => c != null) ?? throw new ArgumentException("no active " + type);
		MethodInfo info = target.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1))
			?? throw new ArgumentException(type + " has no public " + method);
		// The argument text is converted to the parameter's type, so "7" becomes 7 for an int
		// parameter.
		Engine.Send(target, method, arg == null ? new object[0] : new[] { Convert.ChangeType(arg, info.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
	}

	/// <summary>The physics' part: the message goes to every script on the object, which must be active.</summary>
	private static void Message(string name, string method, object arg)
	{
		GameObject target = Find(name);
		if (!target.activeInHierarchy)
			throw new ArgumentException(name + " is not active");
		// Scripts that lack the method are skipped, because Send returns null when it finds none.
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
			Engine.Send(script, method, arg);
	}

	private static string Header(GameObject go, string indent)
	{
		// Uses activeSelf, so only an object switched off itself is marked; "Level0 (inactive)" is
		// an example.
		return indent + go.name + (go.activeSelf ? "" : " (inactive)") + (go.tag == "Untagged" ? "" : " [" + go.tag + "]");
	}

	private static string Show(GameObject go, string indent)
	{
		StringBuilder text = new StringBuilder(Header(go, indent));
		foreach (Component c in go.GetComponents<Component>())
		{
			// A transform prints its position only when it is nonzero and its rotation only when w
			// is not 1, which excludes the identity; an animator prints its parameters and
			// enabled=False when it is off.
			string state = c is Transform t ? (t.position.sqrMagnitude == 0 ? "" : "position=" + t.position) + (t.rotation.w == 1 ? "" : " rotation=" + t.rotation)
				: c is Animator animator ? string.Join(" ", animator.parameters.Select(p => p.Key + "=" + Format(p.Value))) + (animator.enabled ? "" : " enabled=False")
				: State(c, "");
			// A transform with nothing to print is left out; every other component is listed by
			// its type name.
			if (state != "" || !(c is Transform))
				text.Append(" | " + c.GetType().Name + (state == "" ? "" : ": " + state.Trim()));
		}
		text.Append("\n");
		// Children are shown recursively, each level indented by two more spaces.
		for (int i = 0; i < go.transform.childCount; i++)
			text.Append(Show(go.transform.GetChild(i).gameObject, indent + "  "));
		return text.ToString();
	}

	/// <summary>The component's plain public values: numbers, text, flags, names of the objects it points at.</summary>
	private static string State(object o, string prefix)
	{
		Type type = o.GetType();
		// Public instance fields, plus public, non-indexed instance properties declared in a
		// namespaced type other than UnityEngine.Object and Component.
		var values = type.GetFields().Where(f => !f.IsStatic).Select(f => (f.Name, Type: f.FieldType, Value: f.GetValue(o)))
			.Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.DeclaringType.Namespace != null && p.GetIndexParameters().Length == 0
				&& p.DeclaringType != typeof(UnityEngine.Object) && p.DeclaringType != typeof(Component))
				.Select(p => (p.Name, Type: p.PropertyType, Value: p.GetValue(o))));
		// enabled=true and delegates are dropped; arrays and other enumerables are dropped; other
		// class values are expanded with a prefix, so VehicleAudio prints impacts.minSpeed=0.1.
		return string.Join(" ", values.Where(v => !(v.Name == "enabled" && (bool)v.Value) && !typeof(Delegate).IsAssignableFrom(v.Type)).Select(v =>
			v.Value == null || v.Value is UnityEngine.Object || v.Value is string || v.Type.IsPrimitive || v.Type.IsEnum || v.Type.IsValueType && v.Type.Namespace == "UnityEngine"
				? prefix + v.Name + "=" + Format(v.Value)
				: v.Value is IEnumerable ? null
				: State(v.Value, prefix + v.Name + ".")).Where(s => !string.IsNullOrEmpty(s)));
	}

	private static string Format(object value)
	{
		// Null prints as none, strings are quoted, and floats keep up to three decimals, so
		// 1.089571 prints as 1.09 and 10 as 10.
		return value == null ? "none"
			: value is string s ? "\"" + s + "\""
			: value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture)
			: value.ToString();
	}
}
