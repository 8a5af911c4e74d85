/*
 * Carries the pet book module's start-up settings and turns them into a string-keyed dictionary so
 * they can be published on the event bus.
 */
using System.Collections.Generic;
using EventBus.Events.Data;
using BRITEVEX.Contracts.Slots.Dto;

namespace BRITEVEX.Machines.Slots.Components.PetBook.ModulesReferences.Dto
{
	public class PetBookInitDataDto : IFastSerializable
	{
        public string PetBookResourceTag;
		public string PetBookResourcePath;
		public string PetBookInfoResourcePath;

		public string AverageBetKey;
		public int AverageBetMachineId;

        public int MinPageCount;
		public int MaxPageCount;

		public string FreeSpinCountKeyFormat;
        public string DuplicateCountKeyFormat;

		public int SecondCurrencyKey;

		public int ItemsPerPageCount;
		public string PageItemsKeyFormat;
		
		public int LinesCount;

		public IDictionary<string, object> Serialize()
		{
			// Builds a fresh dictionary on each call with keys spelled like the fields; a receiver
			// reading these values must use exactly the same key strings, and insertion order here
			// has no effect on lookup.
			return new Dictionary<string, object>
			{
                {"PetBookResourceTag", PetBookResourceTag},
				{"PetBookResourcePath", PetBookResourcePath},
				{"PetBookInfoResourcePath", PetBookInfoResourcePath},
                {"AverageBetKey", AverageBetKey},
				{"AverageBetMachineId", AverageBetMachineId},
                {"MinPageCount", MinPageCount},
				{"MaxPageCount", MaxPageCount},
                {"ItemsPerPageCount", ItemsPerPageCount},
                {"FreeSpinCountKeyFormat", FreeSpinCountKeyFormat},
                {"DuplicateCountKeyFormat", DuplicateCountKeyFormat},
				{"SecondCurrencyKey", SecondCurrencyKey},
                {"PageItemsKeyFormat", PageItemsKeyFormat},
				{"LinesCount", LinesCount}
            };
		}
	}
}
