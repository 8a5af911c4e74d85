/*
 * Shows personal jackpot amounts in the bitmap text nodes of a scene. InitializeResource collects
 * the panel's text nodes, then InitPersonalJackpots matches them to jackpot types by stripping
 * prefixes and writes the current values. Both must run before SetPersonalJackpotsModel or
 * UpdatePersonalJackpots, because those rely on the type-to-node map. SetPersonalJackpotsModel
 * writes values at once, while UpdatePersonalJackpots runs counter animations from previous to
 * current values on a dedicated animation channel. Additional panels registered by key receive the
 * same text whenever values are written directly.
 */
using System.Collections.Generic;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.PersonalJackpots.API.Data;
using SM.TextValueFormatter.Contracts;
using SM.TextValueFormatter.Implementation;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Components.PersonalJackpots.UI
{
    public class PersonalJackpotsView : IPersonalJackpotsView
    {
        /// <summary>
        /// Length of each counter animation passed to AnimateTextProgressAction.
        /// </summary>
        private const float CounterDuration = 1800f;

        private readonly IValueFormatter _formatter;
        private readonly IChannelControllable _animationPlayer;
        private List<BitmapTextNode> _personalJackpotsTexts;
        /// <summary>
        /// Maps each jackpot type to its text node; it is rebuilt only when SetModelToUi receives a
        /// non-empty prefix.
        /// </summary>
        private Dictionary<string, BitmapTextNode> _items;
        private readonly Dictionary<string, List<BitmapTextNode>> _additionalPanels;

        public PersonalJackpotsView(IChannelControllable animationPlayer)
        {
            _animationPlayer = animationPlayer;
            _formatter = new SimpleDigitRangeFormatter();
            _additionalPanels = new Dictionary<string, List<BitmapTextNode>>();
        }

        public void InitializeResource(ContainerNode rootNode, string resourcePattern, int startIndex = 0)
        {
            var foundNode = rootNode.FindById<ControlNode>(PersonalJackpotsConstants.PersonalJackpotPanelId);
            // Collects the children of the "personal_jackpots_panel" node that match
            // "txt_jackpot_" plus the pattern, starting from startIndex.
            _personalJackpotsTexts = new List<BitmapTextNode>(foundNode.GetAllChildByPattern<BitmapTextNode>(string.Format("txt_jackpot_{0}", resourcePattern), startIndex));
        }

        public void UpdatePersonalJackpots(PersonalJackpotItemDto[] model)
        {
            // Stopping first cancels any counters still running from an earlier update before the
            // new ones are queued.
            _animationPlayer.StopChannel(PersonalJackpotsConstants.PersonalJackpotChannelId);
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder(model.Length);

            for (var i = 0; i < model.Length; i++)
            {
                // Every model type must already be in _items, or the lookup throws
                // KeyNotFoundException; additional panels are not animated here.
                actionBuilder.Add(new AnimateTextProgressAction(
                    _items[model[i].type],
                    model[i].previousJackpotValue.Value,
                    model[i].currentJackpotValue.Value, CounterDuration, _formatter, true, false));
            }

            _animationPlayer.AddInChannel(PersonalJackpotsConstants.PersonalJackpotChannelId, actionBuilder.Build());
            _animationPlayer.PlayChannel(PersonalJackpotsConstants.PersonalJackpotChannelId);
        }

        public void SetPersonalJackpotsModel(PersonalJackpotItemDto[] model)
        {
            _animationPlayer.StopChannel(PersonalJackpotsConstants.PersonalJackpotChannelId);
            SetModelToUi(model);
        }

        public void InitPersonalJackpots(PersonalJackpotItemDto[] model, string jackpotPrefix, string resourcePrefix)
        {
            SetModelToUi(model, jackpotPrefix, resourcePrefix);
        }

        public void AddAdditionalPanel(ContainerNode rootNode, Dictionary<string, string> keyPathItems)
        {
            foreach (var item in keyPathItems)
            {
                var nodes = rootNode.FindAllById<BitmapTextNode>(item.Value);
                // Nodes accumulate: adding the same key twice appends the new nodes to the
                // existing list.
                if (!_additionalPanels.ContainsKey(item.Key))
                {
                    _additionalPanels[item.Key] = new List<BitmapTextNode>();
                }
                _additionalPanels[item.Key].AddRange(nodes);
            }
        }

        public void RemoveAdditionalPanel(string[] resourceKeys)
        {
            foreach (var item in resourceKeys)
            {
                // Removing a key that is not present does nothing.
                _additionalPanels.Remove(item);
            }
        }

        private static BitmapTextNode FindByUniqueId(AbstractNode scene, string uniqueId)
        {
            // A path such as "a/b/c" is resolved one segment at a time, each segment searched
            // under the node found for the previous one.
            var ids = uniqueId.Split('/');
            AbstractNode target = scene;

            foreach (var id in ids)
            {
                target = target.FindById<AbstractNode>(id);
            }

            var bitmapTextNode = target as BitmapTextNode;
            
            if (bitmapTextNode != null)
            {
                return bitmapTextNode;
            }

            // Thrown when the final node is not a BitmapTextNode.
            throw new ResourceMissingException("PersonalJackpotsView: resource id " + uniqueId +  " is absent or has incorrect type in current scene");
        }

        private void SetModelToUi(PersonalJackpotItemDto[] model, string jackpotPrefix = "", string resourcePrefix = "")
        {
            // With both prefixes empty, the existing _items map is reused, so
            // SetPersonalJackpotsModel depends on an earlier InitPersonalJackpots call.
            if (!string.IsNullOrEmpty(jackpotPrefix) || !string.IsNullOrEmpty(resourcePrefix))
            {
                _items = new Dictionary<string, BitmapTextNode>(model.Length);
                
                for (var i = 0; i < _personalJackpotsTexts.Count; i ++)
                {
                    // Example: node "txt_jackpot_r_mini" with resourcePrefix "r_" gives "mini",
                    // and type "pj_mini" with jackpotPrefix "pj_" also gives "mini", so
                    // _items["pj_mini"] maps to that node. Text nodes with no matching type are
                    // left out, and a type matched by two nodes makes Add throw.
                    var substring = _personalJackpotsTexts[i].Id.Replace("txt_jackpot_" + resourcePrefix, string.Empty);

                    for (var j = 0; j < model.Length; j ++)
                    {
                        if (substring == model[j].type.Replace(jackpotPrefix, string.Empty))
                        {
                            _items.Add(model[j].type, _personalJackpotsTexts[i]);
                            break;
                        }
                    }
                }
            }

            for (var i = 0; i < model.Length; i++)
            {
                // The main node and any additional panel nodes for the type all receive the same
                // formatted value.
                TextHelpers.ChangeText(_items[model[i].type], _formatter.Format(model[i].currentJackpotValue.Value));

                if (_additionalPanels.ContainsKey(model[i].type))
                {
                    TextHelpers.ChangeText(_additionalPanels[model[i].type], _formatter.Format(model[i].currentJackpotValue.Value));
                }
            }
        }
    }
}
