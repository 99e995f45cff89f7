// The engine's part: makes the joystick and its sticks, starts it, and plays one frame a line of standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static MobileJoystick NewJoystick () {
		var joystick = new MobileJoystick {
			movementbg = new GameObject(),
			movementjoystick = new GameObject(),
			rotationbg = new GameObject(),
			rotationjoystick = new GameObject()
		};
		// Start is sent once, before any Frame, as the engine calls it before the first Update.
		joystick.SendMessage("Start");
		return joystick;
	}
	
	// "TIME [FINGER PHASE X Y]..." plays a frame, "disable" calls Disable(); returns the joystick's state
	public static string Frame (MobileJoystick joystick, string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (line == "disable") {
			joystick.Disable();
			return State(joystick);
		}
		// A line must hold at least the time, so a blank line throws here.
		Time.time = float.Parse(words[0], CultureInfo.InvariantCulture);
		// Words that do not fill a group of four are dropped, so "0.7" plays a frame with no
		// fingers.
		Input.touches = Enumerable.Range(0, (words.Length - 1) / 4).Select(i => new Touch {
			fingerId = int.Parse(words[4 * i + 1]),
			phase = Enum.Parse<TouchPhase>(words[4 * i + 2]),
			position = new Vector3(float.Parse(words[4 * i + 3], CultureInfo.InvariantCulture), float.Parse(words[4 * i + 4], CultureInfo.InvariantCulture), 0)
		}).ToArray();
		// Update runs before the due Invokes, so an Invoke that falls due at this time takes
		// effect in this same frame.
		joystick.SendMessage("Update");
		joystick.RunDueInvokes();
		return State(joystick);
	}
	
	private static string State (MobileJoystick joystick) {
		// F2 and the invariant culture give fixed text such as "0.50", which the tests compare as
		// strings.
		return string.Format(CultureInfo.InvariantCulture, "position {0:F2} {1:F2} rotation {2:F2} {3:F2} sticks {4} {5}",
			joystick.position.x, joystick.position.y, joystick.rotation.x, joystick.rotation.y,
			joystick.movementStickShowing ? "shown" : "hidden", joystick.rotationStickShowing ? "shown" : "hidden");
	}
	
	static void Main () {
		var joystick = NewJoystick();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine(Frame(joystick, line));
		}
	}
}
