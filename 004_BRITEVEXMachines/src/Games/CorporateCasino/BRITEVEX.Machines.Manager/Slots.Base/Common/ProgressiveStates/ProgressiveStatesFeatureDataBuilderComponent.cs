/*
 * After every spin request, decides whether the spin is a progressive-states feature and announces
 * the result to the parent as a ProgressiveStatesFeatureEvent. The handler is attached to the
 * request state's exit in OnStart and removed in OnStop. CheckIsFeature gates the work.
 * CalculateFeatureData then compares the current and previous server responses and keeps each
 * active state whose progress changed. IsFeature and ProgressiveStatesFeatureDto hold the latest
 * outcome.
 */
using System.Collections.Generic;

using Core.Controllers.Infra.Events;

using Evtero.Actions.Interval.Modifiers;

using ReelsEngine.BaseGame.Components.GameComponents;

using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates
{
    public class ProgressiveStatesFeatureDataBuilderComponent : SlotComponentBase
    {
        /// <summary>
        /// Replaced only when a feature is found. After a non-feature spin it still holds the
        /// earlier data, even though IsFeature is false.
        /// </summary>
        public ProgressiveStatesFeatureDto ProgressiveStatesFeatureDto;
        public bool IsFeature;
        
        protected override void OnStart()
        {
            base.OnStart();

            // Must stay paired with the removal in OnStop, or the handler keeps running after the
            // component stops.
            this.GameEnvironment.GameStateMachine.MakeRequest.ParamedExited += MakeRequestOnParamedExited;
        }

        protected override void OnStop()
        {
            this.GameEnvironment.GameStateMachine.MakeRequest.ParamedExited -= MakeRequestOnParamedExited;

            base.OnStop();
        }

        protected void MakeRequestOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            if (CheckIsFeature(current, previous))
            {
                CalculateFeatureData(current, previous);
            }
            else
            {
                // A non-feature spin still sends an event with false and null data, so listeners
                // hear about every spin.
                IsFeature = false;
                Parent.DispatchDivingEvent(new ProgressiveStatesFeatureEvent(IsFeature, null));
            }
        }

        /// <summary>
        /// Проверяет текущий ответ на то, что текущий спин является фичей.
        /// Те мы находимся в фриспинах или на какой то другой фиче.
        /// </summary>
        /// <param name="currentResponse">Текущий ответ.</param>
        /// <param name="previousResponse">Предыдущий ответ.</param>
        /// <returns>True если это случай подсчета фичи, False если нет.</returns>
        protected virtual bool CheckIsFeature(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return GameEnvironment.SlotState.IsFreespins;
        }

        /// <summary>
        /// Вычисляет фичу, и отдает события о ней.
        /// </summary>
        /// <param name="currentSpinResponseEx">Текущий ответ от сервера.</param>
        /// <param name="previousSpinResponseEx">Предыдущий ответ от сервера.</param>
        protected virtual void CalculateFeatureData(SpinResponseEx currentSpinResponseEx, SpinResponseEx previousSpinResponseEx)
        {
            // Example: a current state with id 5, active, at progress 4, plus a previous state
            // with id 5 at progress 3, yields one entry. Equal progress, an inactive state, an id
            // missing from the previous response, or no previous response leaves the state out.
            var isFeature = false;
            var progressiveStates = new List<ProgressiveStateFeatureInfo>();

            if (currentSpinResponseEx != null && currentSpinResponseEx.ProgressiveStates!=null)
            {
                for (var i = 0; i < currentSpinResponseEx.ProgressiveStates.Length; i++)
                {
                    var nreProgressiveState = currentSpinResponseEx.ProgressiveStates[i];

                    if (nreProgressiveState.isActive && previousSpinResponseEx != null && previousSpinResponseEx.ProgressiveStates != null)
                    {
                        var previousNreProgressiveState = GetProgressiveStateById(previousSpinResponseEx.ProgressiveStates, nreProgressiveState.id);

                        if ( previousNreProgressiveState != null && nreProgressiveState.currentProgress != previousNreProgressiveState.currentProgress)
                        {
                            progressiveStates.Add(CreateProgressiveStateDto(nreProgressiveState));
                        }
                    }
                }
            }

            // With no changed states, which includes a null current response, the previous DTO is
            // kept and the event reports false.
            if (progressiveStates.Count > 0)
            {
                ProgressiveStatesFeatureDto = CreateProgressiveStatesFeatureDto(progressiveStates);
                isFeature = true;
            }
      
            IsFeature = isFeature;

            // Only a real feature sends the DTO; otherwise the event carries null, matching the
            // non-feature branch above.
            if (IsFeature)
            {
                Parent.DispatchDivingEvent(new ProgressiveStatesFeatureEvent(IsFeature, ProgressiveStatesFeatureDto)); 
            }
            else
            {
                Parent.DispatchDivingEvent(new ProgressiveStatesFeatureEvent(IsFeature, null));  
            }
        }

        /// <summary>
        /// Создает данные фичи.
        /// </summary>
        /// <param name="progressiveStateFeatureInfos">Данные необходимые для создания данных фичи.</param>
        /// <returns>Данные фичи.</returns>
        protected virtual ProgressiveStatesFeatureDto CreateProgressiveStatesFeatureDto(List<ProgressiveStateFeatureInfo> progressiveStateFeatureInfos)
        {
            // ToArray copies the list, so the DTO does not share storage with the caller's list.
            return new ProgressiveStatesFeatureDto(progressiveStateFeatureInfos.ToArray());
        }

        /// <summary>
        /// Создает данные фичи для одного ProgressiveState.
        /// </summary>
        /// <param name="nreProgressiveState">Текущие данные с сервера фичи.</param>
        /// <returns>Данные фичи для ProgressiveState.</returns>
        protected virtual ProgressiveStateFeatureInfo CreateProgressiveStateDto(NreProgressiveState nreProgressiveState)
        {
            return new ProgressiveStateFeatureInfo(nreProgressiveState);
        }

        protected NreProgressiveState GetProgressiveStateById(NreProgressiveState[] progressiveStates, int id)
        {
            NreProgressiveState result = null;
            
           // Linear search that returns the first state with the given id, or null if none
           // matches. The caller must pass a non-null array.
           for (var i = 0; i < progressiveStates.Length; i++)
            {
                if (progressiveStates[i].id == id)
                {
                    result = progressiveStates[i];
                    break;
                }
            }

            return result;
        }
    }
}
