/*
 * Indexes the Int64Selection feature triggers by their first value, read as a minimum total bet.
 * It keeps those thresholds sorted in ascending order and answers exact, floor, ceiling and
 * range-id lookups. Bounds are computed once at construction, and the collection does not change
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Networking.Collection
{
	public class MinTotalBetCollection
	{
		private readonly Dictionary<double, NreFeaturesTrigger> _minTotalBetFeatureTriggerMapping;
		private readonly List<double> _minTotalBets;
		private double _minMinTotalBet;
		private double _maxMinTotalBet;

		public MinTotalBetCollection(IEnumerable<NreFeaturesTrigger> featureTriggers)
		{
			_minTotalBets = new List<double>();
			_minTotalBetFeatureTriggerMapping = new Dictionary<double, NreFeaturesTrigger>();
			Init(featureTriggers.ByWinType(FeaturesType.Int64Selection));
		}

		public double MinMinTotalBet
		{
			get { return _minMinTotalBet; }
		}

		public double MaxMinTotalBet
		{
			get { return _maxMinTotalBet; }
		}

		private void Init(IEnumerable<NreFeaturesTrigger> featureTriggers)
		{
			foreach (var featureTrigger in featureTriggers)
			{
				// Two triggers with the same first value make Dictionary.Add throw
				// ArgumentException.
				double featureTriggerValue = Convert.ToDouble(featureTrigger.Values[0]);
				_minTotalBets.Add(featureTriggerValue);
				_minTotalBetFeatureTriggerMapping.Add(featureTriggerValue, featureTrigger);
			}

			// An empty collection gives 0 for both bounds.
			_minMinTotalBet = _minTotalBets.Count == 0 ? 0 : _minTotalBets.Min();
			_maxMinTotalBet = _minTotalBets.Count == 0 ? 0 : _minTotalBets.Max();

			_minTotalBets.Sort((pairA, pairB) => pairA.CompareTo(pairB));
		}

		public IReadOnlyList<double> MinTotalBets
		{
			get { return _minTotalBets; }
		}

		/// <summary>
		/// Exact lookup only; when the key is absent, TryGetValue leaves result at its default.
		/// </summary>
		public NreFeaturesTrigger GetFeatureByMinTotalBet(double minTotalBet)
		{
			NreFeaturesTrigger result;
			_minTotalBetFeatureTriggerMapping.TryGetValue(minTotalBet, out result);
			return result;
		}

		public NreFeaturesTrigger GetFeatureByFloorTotalBet(double totalBet)
		{
			double minTotalBet = GetFloorMinTotalBet(totalBet);

			return GetFeatureByMinTotalBet(minTotalBet);
		}

		/// <summary>
		/// A linear search by TriggerId that throws InvalidOperationException when no trigger
		/// matches.
		/// </summary>
		public double GetMinTotalBetByRangeId(int rangeId)
		{
			foreach (KeyValuePair<double, NreFeaturesTrigger> pair in _minTotalBetFeatureTriggerMapping)
			{
				if (pair.Value.TriggerId == rangeId)
				{
					return pair.Key;
				}
			}
			
			throw new InvalidOperationException(string.Format("There is no bet range with id '{0}'", rangeId));
		}

		/// <summary>
		/// Returns the largest threshold at or below totalBet, or the smallest threshold if none
		/// is; with [1,5,10], 7 gives 5 and 0.5 gives 1.
		/// </summary>
		public double GetFloorMinTotalBet(double totalBet)
		{
			return _minTotalBets.Count == 0 ? _minMinTotalBet : _minTotalBets.OrderByDescending(minTotalBet => minTotalBet).FirstOrDefault(minTotalBet => minTotalBet <= totalBet, _minMinTotalBet);
		}

		/// <summary>
		/// Returns the smallest threshold at or above totalBet, or the largest if none is; with
		/// [1,5,10], 7 gives 10 and 20 gives 10.
		/// </summary>
		public double GetCeilingMinTotalBet(double totalBet)
		{
			return _minTotalBets.Count == 0 ? _maxMinTotalBet : _minTotalBets.OrderBy(minTotalBet => minTotalBet).FirstOrDefault(minTotalBet => minTotalBet >= totalBet, _maxMinTotalBet);
		}
	}
}
