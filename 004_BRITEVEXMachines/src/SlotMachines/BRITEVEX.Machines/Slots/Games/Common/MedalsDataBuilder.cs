/*
 * Turns a spin response's progressive data into MedalDto lists for the medal animations. A medal
 * counts when its progressive exists and is active, or regardless of activity when the static
 * IsMeritsServiceEnabled is false. Init data keeps medals with a positive progress state, and
 * update data keeps those that gain merits on this spin. With sequential display, holders are
 * handed out in _medalsIds order, so shown medals fill the first holders without gaps. Update
 * holders start after the medals that are already filled.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Medals {
    /// <summary>
    /// Класс, который содержит в себе логику перевода модели слепка игры в модель, понятную для медалек
    /// </summary>
    public class MedalsDataBulder {
        /// <summary>
        /// Static and public, so a change affects every instance; when it is false, the IsActive
        /// check is bypassed throughout this class.
        /// </summary>
        public static bool IsMeritsServiceEnabled = true;
        //Все списки могут содержать элементы в произвольном порядке

        private readonly int[] _medalsIds;
        /// <summary>
        /// When true, HolderId is taken from _medalsIds at the running count of shown medals
        /// instead of being the medal's own ID.
        /// </summary>
        private readonly bool _needShowSequentialList;

        //Словарь принадлежит к сломанным триггерным механикам
        private readonly Dictionary<MedalEventType, string> _triggerDict;

        public MedalsDataBulder(int[] medalsIds, bool needShowSequentialList, Dictionary<MedalEventType, string> triggerDict = null)
        {
            _medalsIds = medalsIds;
            _needShowSequentialList = needShowSequentialList;
            _triggerDict = triggerDict;
        }

        /// <returns>Список <see cref="MedalDto"/> для медалек, которые учувствуют в игре и по ним не выполнено задание. 
        /// Если задание выполнено - анимация инициализации медалек не требуется</returns>
        public List<MedalDto> BuildInitData(SpinResponseEx response) {
            var result = new List<MedalDto>();
            int i = 0;

            foreach (int id in _medalsIds) {
                // A missing progressive counts as zero, so that medal is skipped.
                var activeCnt = response.Progressive.Exist(id) ? response.Progressive.GetProgressState(id) : 0;

                if (activeCnt > 0) {
                    if ((response.Progressive.IsActive(id) || !IsMeritsServiceEnabled)) {
                        // For example, with IDs [5,7,9] where only 7 and 9 are shown, sequential
                        // mode puts 7 in holder 5 and 9 in holder 7; otherwise each medal uses its
                        // own ID.
                        result.Add(new MedalDto(id, activeCnt, _needShowSequentialList ? _medalsIds[i] : id, true));
                        i++;
                    }
                }
            }

            return result;
        }

        /// <returns>Список <see cref="MedalDto"/>,все медалки для обновления, которых надо проиграть анимацию заливки</returns>
        public List<MedalDto> BuildUpdateData(SpinResponseEx response, MedalEventType medalEventType) {
            // First pass: counts the medals that already show progress and did not change on this
            // spin. For example, two such medals make the first updated medal take _medalsIds[2].
            int j = 0;
            var result = new List<MedalDto>();

            foreach (int i in _medalsIds) {
                if (response.Progressive.Exist(i)) {
                    if (response.Progressive.IsActive(i) || !IsMeritsServiceEnabled) {
                        if (response.Progressive.GetProgressState(i) > 0 &&
                            response.Progressive.GetProgressDelta(i) == 0) {
                            j++;
                        }
                    }
                }
            }
            
            foreach (int i in _medalsIds) {
                if (response.Progressive.Exist(i)) {
                    if ((response.Progressive.IsActive(i) || !IsMeritsServiceEnabled) && IsNeedToAddMerit(i, response, medalEventType)) {
                        
                        int activeCount = response.Progressive.GetProgressState(i);
                        int delta = response.Progressive.GetProgressDelta(i);
                        // The whole current state came from this spin; for example, state 3 with
                        // delta 3 is a first animation, and state 3 with delta 1 is not.
                        var isFirstAnimation = activeCount > 0 && activeCount - delta == 0;

                        result.Add(new MedalDto(i, activeCount, _needShowSequentialList ? _medalsIds[j] : i, isFirstAnimation));

                        j++;
                    }
                }
            }

            return result;
        }

        private bool IsNeedToAddMerit(int medalId, SpinResponseEx response, MedalEventType medalEventType) {
            // With a trigger type set for this event, the medal qualifies when the merit values on
            // matching feature triggers sum above zero; otherwise a positive progress delta
            // decides.
            if (_triggerDict != null && _triggerDict.ContainsKey(medalEventType) && _triggerDict[medalEventType] != null) {
                var merits = response.FeaturesTrigger.ByTarget("PROGRESSIVE_FEATURE", medalId)
                    .ByTriggerType(_triggerDict[medalEventType])
                    .ByWinType(FeaturesType.Merit).SelectMany(feature => feature.Values).Select(value => Convert.ToInt32(value)).Aggregate(0, (total, nextValue) => total + nextValue);
                return merits > 0;
            }
            return response.Progressive.GetProgressDelta(medalId) > 0;
        }

        public int GetTotalNumberOfMedals(SpinResponseEx response) {
            // Rebuilds the init data, so the total counts only medals that BuildInitData would
            // show.
            return BuildInitData(response).Sum(m => m.MedalsAmount);
        }
    }
}
