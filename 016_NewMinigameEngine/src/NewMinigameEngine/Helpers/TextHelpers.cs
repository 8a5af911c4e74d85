/*
 * Extension methods that write text into scene objects. The base overload sets every
 * TextSceneObject and MultilineTextSceneObject found under an object, and the id overload sets
 * only those matching an id. The numeric overloads format the value with ToCommaSeparatedString
 * first. Collection overloads write one value to every object, or pair values with objects by
 * position after checking that the counts match.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace NewMinigameEngine.Helpers
{
	public static class TextHelpers
	{
		public static void ChangeText(this SceneObject obj, string value)
		{
			// Both text widget kinds are filled, so every text child under the object shows the
			// same value.
			var addressTexts = obj.FindByType<TextSceneObject>();
			foreach (var addressText in addressTexts)
			{
				addressText.Text = value;
			}

			var multilineTextLabels = obj.FindByType<MultilineTextSceneObject>();
			foreach (var addressText in multilineTextLabels)
			{
				addressText.Text = value;
			}
		}

		public static void ChangeText(this SceneObject obj, string template, int value)
		{
			// template follows string.Format, so the template "{0} pts" with 5 gives "5 pts".
			obj.ChangeText(string.Format(template, value));
		}

		public static void ChangeText(this SceneObject obj, int value)
		{
			obj.ChangeText(value.ToCommaSeparatedString());
		}

		public static void ChangeText(this SceneObject obj, long value)
		{
			obj.ChangeText(value.ToCommaSeparatedString());
		}

		public static void ChangeText(this SceneObject obj, double value)
		{
			obj.ChangeText(value.ToCommaSeparatedString());
		}

		public static void ChangeText(this SceneObject obj, FastString textId, string value)
		{
			// Only descendants matching textId are changed, and other text children keep their
			// content.
			var addressTexts = obj.AllById<TextSceneObject>(textId);
			foreach (var addressText in addressTexts)
			{
				addressText.Text = value;
			}

			var multilineTextLabels = obj.AllById<MultilineTextSceneObject>(textId);
			foreach (var addressText in multilineTextLabels)
			{
				addressText.Text = value;
			}
		}

		public static void ChangeText(this IEnumerable<SceneObject> sceneObjects, string value)
		{
			foreach (var item in sceneObjects)
			{
				item.ChangeText(value);
			}
		}

		public static void ChangeText(this IEnumerable<SceneObject> sceneObjects, IEnumerable<int> values)
		{
			// A count mismatch throws before any text is written.
			sceneObjects.CheckLength(values);

			for (int i = 0; i < sceneObjects.Count(); i++)
			{
				sceneObjects.ElementAt(i).ChangeText(values.ElementAt(i).ToCommaSeparatedString());
			}
		}

		public static void ChangeText(this IEnumerable<SceneObject> sceneObjects, IEnumerable<int> values, string prefix)
		{
			sceneObjects.CheckLength(values);

			for (int i = 0; i < sceneObjects.Count(); i++)
			{
				// The prefix goes directly before the formatted number, with no separator added.
				sceneObjects.ElementAt(i).ChangeText(prefix + values.ElementAt(i).ToCommaSeparatedString());
			}
		}

		private static void CheckLength(this IEnumerable<SceneObject> sceneObjects, IEnumerable<int> values)
		{
			// Because this runs first, a mismatch leaves all objects unchanged.
			if (sceneObjects.Count() != values.Count())
			{
				throw new LengthsAreNotEqualsException();
			}
		}
	}
}
