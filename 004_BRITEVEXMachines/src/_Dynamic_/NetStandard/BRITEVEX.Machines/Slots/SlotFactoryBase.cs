/*
 * Base for factories that map game ids to lazily built SlotData. The constructor stores its
 * dependencies and then fills the id table from the abstract GetSlots. IsSupported and GetSlotData
 * look ids up in that table, and Lazy defers each SlotData construction until its first
 * GetSlotData call, after which the same instance comes back. The versions dictionaries give
 * subclasses ready protocol version maps.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using BRITEVEX.Contracts.Slots;
using BRITEVEX.Games.API.Api;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Info;
using BRITEVEX.Machines.Utils;
using ArtEngine.Base.ArtEngine.Loader;
using BRITEVEX.Machines.Slots.V3;
using BRITEVEX.Machines.Slots.V3.Components;

namespace BRITEVEX.Machines.Slots
{
	public abstract class SlotFactoryBase : ISlotFactory
	{
		protected readonly ISlotIdComparer _idComparer;
		protected readonly ComponentFactory _controllerContext;
		protected readonly ISlotContextInitializer _contextInitializer;
		protected readonly ConfigLoader _streamJson;

		/// <summary>
		/// Keyed by exact game id using the default int comparison.
		/// </summary>
		Dictionary<int, Lazy<SlotData>> _slots = new Dictionary<int, Lazy<SlotData>>();

		/// <summary>
		/// Each versions map pairs a protocol feature name with a version number and can be passed
		/// as SlotData's protocolVersionMap. _versions1 has five entries, all at 2.
		/// </summary>
		protected readonly Dictionary<string, int> _versions1 = new Dictionary<string, int>
		{
			{"progressiveFeature",2},
			{"checkpoint",2},
			{"reSpinTriggered",2},
			{"reSpin",2},
			{"reSpinFinished",2}
		};
		/// <summary>
		/// Adds mysteryIcon, iconReplacement and winFreeSpinsModeId to the _versions1 set.
		/// </summary>
		protected readonly Dictionary<string, int> _versions2 = new Dictionary<string, int>
		{
			{"progressiveFeature",2},
			{"checkpoint",2},
			{"reSpinTriggered",2},
			{"reSpin",2},
			{"reSpinFinished",2},
			{"mysteryIcon",2},
			{"iconReplacement",2},
			{"winFreeSpinsModeId",2},
		};
		/// <summary>
		/// Raises reSpin to 3 and adds iconReplacement, winJackpot and winCoins, but leaves out
		/// mysteryIcon.
		/// </summary>
		protected readonly Dictionary<string, int> _versions3 = new Dictionary<string, int>
		{
			{"progressiveFeature",2},
			{"checkpoint",2},
			{"reSpinTriggered",2},
			{"reSpin",3},
			{"reSpinFinished",2},
			{"iconReplacement",2},
			{"winJackpot", 2},
			{"winCoins", 2},
		};
		/// <summary>
		/// Keeps reSpin at 2 and adds mysteryIcon, iconReplacement, combination, winJackpot and
		/// winCoins.
		/// </summary>
		protected readonly Dictionary<string, int> _versions4 = new Dictionary<string, int>
		{
			{"progressiveFeature",2},
			{"checkpoint",2},
			{"reSpinTriggered",2},
			{"reSpin",2},
			{"reSpinFinished",2},
			{"mysteryIcon",2},
			{"iconReplacement",2},
			{"combination", 2},
			{"winJackpot", 2},
			{"winCoins", 2},
		};
		/// <summary>
		/// Same as _versions4 but with reSpin at 3 and winFreeSpinsModeId added; _versions6 then
		/// adds collectible, and _versions7 adds progressReset on top of that.
		/// </summary>
		protected readonly Dictionary<string, int> _versions5 = new Dictionary<string, int>
		{
			{"progressiveFeature",2},
			{"checkpoint",2},
			{"reSpinTriggered",2},
			{"reSpin",3},
			{"reSpinFinished",2},
			{"mysteryIcon",2},
			{"iconReplacement",2},
			{"combination", 2},
			{"winJackpot", 2},
			{"winCoins", 2},
			{"winFreeSpinsModeId",2},
		};
		protected readonly Dictionary<string, int> _versions6 = new Dictionary<string, int>
		{
			{"progressiveFeature",2},
			{"checkpoint",2},
			{"reSpinTriggered",2},
			{"reSpin",3},
			{"reSpinFinished",2},
			{"mysteryIcon",2},
			{"iconReplacement",2},
			{"combination", 2},
			{"winJackpot", 2},
			{"winCoins", 2},
			{"winFreeSpinsModeId",2},
			{"collectible",2},
		};
		protected readonly Dictionary<string, int> _versions7 = new Dictionary<string, int>
		{
			{"progressiveFeature",2},
			{"progressReset",2},
			{"checkpoint",2},
			{"reSpinTriggered",2},
			{"reSpin",3},
			{"reSpinFinished",2},
			{"mysteryIcon",2},
			{"iconReplacement",2},
			{"combination", 2},
			{"winJackpot", 2},
			{"winCoins", 2},
			{"winFreeSpinsModeId",2},
			{"collectible",2},
		};

		protected SlotFactoryBase(ComponentFactory controllerContext, ISlotIdComparer idComparer, ISlotContextInitializer contextInitializer, ConfigLoader streamJson = null)
		{
			_idComparer = idComparer;
			_controllerContext = controllerContext;
			_contextInitializer = contextInitializer;
			_streamJson = streamJson;

			// GetSlots runs inside this base constructor, before any derived constructor body, so
			// it can rely only on these four fields and on field initializers.
			Init();
		}

		void Init()
		{
			_slots = GetSlots();
		}

		public virtual bool IsSupported(int gameId)
		{
			return _slots.ContainsKey(gameId);
		}

		public virtual BRITEVEX.Machines.Bind.ISlotData GetSlotData(int gameId)
		{
			Lazy<SlotData> data;
			if (_slots.TryGetValue(gameId, out data))
				return data.Value;
			// An unknown id fails with a NotSupportedException that names the id, rather than
			// returning null.
			throw new NotSupportedException(string.Format("Slot #{0} is not implemented", gameId));
		}

		protected abstract Dictionary<int, Lazy<SlotData>> GetSlots();

		protected void AddSlot(int gameId, Lazy<SlotData> slot)
		{
			// Overwrites any entry already stored under the same id.
			_slots[gameId] = slot;
		}

		public void Dispose()
		{
			// After clearing, IsSupported is false for every id and GetSlotData throws.
			_slots.Clear();
		}
	}
}
