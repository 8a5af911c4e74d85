/*
 * Plain data shapes for an album collection response, nested as collection, albums, sets and their
 * rewards. Array fields start as Array<T>.Empty instead of null.
 */
using Core.Utils;
using System;

namespace BRITEVEX.SlotoCards.API.Model.Dto
{
	public class AlbumCollectionDto
	{
		public int							id;

		public bool							showTutorial;
		public RewardCollectionDto[]		rewards = Array<RewardCollectionDto>.Empty;
		public AlbumInfoDto[]				albums = Array<AlbumInfoDto>.Empty;
	}

	public class AlbumInfoDto
	{
		public int id;
		public CardStatusDto cardStatus;
		/// <summary>
		/// A float, unlike the whole-number fields around it.
		/// </summary>
		public float millisecondsToClose;
		public int restartCount;
		/// <summary>
		/// Starts as an empty string, while cardStatus has no initial value and stays null until
		/// assigned.
		/// </summary>
		public string state = String.Empty;
		public RewardCollectionDto[] rewards = Array<RewardCollectionDto>.Empty;
		public SetsCollectionDto[] sets = Array<SetsCollectionDto>.Empty;
	}

	public class SetsCollectionDto
	{
		public int id;
		public RewardCollectionDto[] rewards = Array<RewardCollectionDto>.Empty;
	}

	public class CardStatusDto
	{
		public int total;
		public int collected;
	}
}
