/*
 * View contract for personal jackpot panels. It binds resources found under a root node, sets
 * jackpots up from DTO arrays using jackpot and resource prefixes, and later updates the model or
 * replaces it. Extra panels are added from a key-to-path map and removed by an array of resource
 * keys.
 */
using Evtero.Scene.V3;
using BRITEVEX.PersonalJackpots.API.Data;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.PersonalJackpots.UI
{
    public interface IPersonalJackpotsView
	{
        /// <summary>
        /// startIndex is 0 when omitted. specialPattern is passed through as given.
        /// </summary>
        void InitializeResource(ContainerNode rootNode, string specialPattern, int startIndex = 0);
		void InitPersonalJackpots(PersonalJackpotItemDto[] model, string jackpotPrefix, string resourcePrefix);
		void UpdatePersonalJackpots(PersonalJackpotItemDto[] model);
        void SetPersonalJackpotsModel(PersonalJackpotItemDto[] model);
        
        void AddAdditionalPanel(ContainerNode rootNode, Dictionary<string, string> keyPathItems);
        void RemoveAdditionalPanel(string[] resourceKeys);
	}
}
