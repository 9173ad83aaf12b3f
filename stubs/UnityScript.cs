// A small working replacement of the UnityScript language runtime: its Array class and the
// built-in parse functions, with the members that HighScoreLib, HighScore, Garbage and GameOver call.
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array {
		readonly List<object> items;

		/// <summary>
		/// Holds length empty entries.
		/// </summary>
		public Array(int length) { items = new List<object>(new object[length]); }

		public static implicit operator Array(System.Array builtin) {
			var array = new Array(0);
			foreach (var item in builtin) array.Add(item);
			return array;
		}

		public object this[int index] {
			get { return items[index]; }
			set { items[index] = value; }
		}

		public void Add(object value) { items.Add(value); }

		public void sort() { items.Sort(); }

		public void RemoveAt(int index) { items.RemoveAt(index); }

		public string join(string separator) { return string.Join(separator, items); }
	}

	public static class UnityBuiltins {
		public static int parseInt(string value) { return int.Parse(value); }

		public static int parseInt(float value) { return (int)value; }

		public static float parseFloat(string value) { return float.Parse(value); }
	}
}
