/*
 * Looks up values for one asset in a shared dictionary, using keys of the form
 * AssetId_parameterName, and writes any match into a field the caller passes by reference. The
 * Factory delegate lets a container create one composer per asset id.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.InApp
{
	public class InAppModelComposer
	{
		public delegate InAppModelComposer Factory(string assetId, Dictionary<string, string> allAssetValues);

		public static string AssetKeyPattern => "{0}_{1}";

		private readonly string _assetId;
		private readonly Dictionary<string, string> _allAssetValues;

		public InAppModelComposer(string assetId, Dictionary<string, string> allAssetValues)
		{
			_assetId = assetId;
			_allAssetValues = allAssetValues;
		}

		public void TryUpdateField(ref string oldValue, string assetName)
		{
			var key = GetAssetKey(assetName);
			// A missing key leaves the field as it was.
			if (_allAssetValues.TryGetValue(key, out var value))
			{
				oldValue = value;
			}
		}

		private string GetAssetKey(string parameterName)
		{
			return string.Format(AssetKeyPattern, _assetId, parameterName);
		}
	}
}
