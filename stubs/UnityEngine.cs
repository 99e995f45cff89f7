// A plain stand-in for the Unity engine: only what MobileJoystick.cs calls, and the host's part
// that the example plays (setting Screen, Time and Input, SendMessage, running the due Invokes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour {
		private List<(float at, string methodName)> invokes = new List<(float, string)>();
		
		public void Invoke (string methodName, float time) {
			invokes.Add((Time.time + time, methodName));
		}
		
		public void SendMessage (string methodName) {
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
		}
		
		// the engine runs the due Invokes after each frame's Update
		public void RunDueInvokes () {
			var due = invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList();
			invokes.RemoveAll(i => i.at <= Time.time);
			foreach (var i in due) {
				SendMessage(i.methodName);
			}
		}
	}
	
	public class GameObject {
		public Transform transform = new Transform();
		public Color color;
	}
	
	public class Transform {
		public Vector3 position;
	}
	
	public struct Vector2 {
		public float x, y;
		
		public static Vector2 zero => new Vector2();
		
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 { x = v.x, y = v.y };
	}
	
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static float Distance (Vector3 a, Vector3 b) {
			var d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
		
		/// <summary>
		/// A zero vector turns into NaN here, while Unity sets a vector that is too small to zero.
		/// </summary>
		public void Normalize () {
			this = this * (1 / Distance(this, new Vector3()));
		}
		
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}
	
	public struct Color {
		public float r, g, b, a;
		
		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		
		public static Color clear => new Color();
	}
	
	public struct Rect {
		public float x, y, width, height;
		
		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
		
		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}
	
	public static class Screen {
		/// <summary>
		/// The size is fixed at 800 by 600 here, while Unity reports the real screen.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}
	
	public static class Time {
		public static float time;
	}
	
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
	}
	
	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}
	
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
