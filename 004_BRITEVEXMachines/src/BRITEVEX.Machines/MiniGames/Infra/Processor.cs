/*
 * Sends a minigame's player selections to the mini-game API and converts server responses into
 * engine DTOs. The start response is fixed at construction, and each Process call replaces
 * LastResponse. StartResponse and LastBonusResponse expose converted GameNRE models that are
 * recomputed only when their source object changes. The API and cancellation token may be set
 * after construction, as MiniGameBaseNewEngine does through InitWithMiniGameApi and
 * InitWithCancellationToken.
 */
using Evtero;
using Newtonsoft.Json;
using NewMinigameEngine.Core;
using NewMinigameEngine.Exceptions;
using NewMinigameEngine.Selections;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	using BRITEVEX.Shared.API.Model.GameNRE;
	
	public partial class Processor
	{		
		public CommonResponse LastResponse { get; private set; }

		private readonly CommonResponse _startResponse;

		private IMiniGameApi _miniGameApi;
		private CancellationToken _cancellationToken;
	
		public Processor(CommonResponse startResponse)
		{
			_startResponse = startResponse;
		}

		public Processor(IMiniGameApi miniGameApi, CommonResponse startResponse)
		{
			_miniGameApi = miniGameApi;
			_startResponse = startResponse;
		}

		public void InitWithMiniGameApi(IMiniGameApi miniGameApi)
		{
			_miniGameApi = miniGameApi;
		}

		public void InitWithCancellationToken(CancellationToken cancellationToken)
		{
			_cancellationToken = cancellationToken;
		}

		public async Task<TDto> Process<TDto>(SelectionResult selectionResult, ServerConverter<TDto> converter, bool applyServerSelection = true) where TDto : DtoBase
		{
			var continueAdInfo = GetAddInfo(selectionResult.AddInfo);
			var response = await _miniGameApi.BonusActionRequest(selectionResult.SelectedIndex, continueAdInfo);
			
			// Checked after the await so that a response arriving after Dispose is dropped before
			// it changes LastResponse. With no token set, the default token never cancels.
			_cancellationToken.ThrowIfCancellationRequested();

			LastResponse = response;

			// When the server reports a different selection from the one sent, ProcessCheat is
			// called before conversion, unless applyServerSelection is false.
			if (applyServerSelection && response.userSelection != selectionResult.SelectedIndex)
			{
				ProcessCheat(selectionResult, response);
			}

			return converter.Convert(response);		
		}

		private global::BRITEVEX.GameNRE.Model.CommonResponse _startResponseModel;
		private CommonResponse _lastBonusResponseSource;
		private global::BRITEVEX.GameNRE.Model.CommonResponse _lastBonusResponseModel;

		public global::BRITEVEX.GameNRE.Model.CommonResponse StartResponse
		{
			get
			{
				if (_startResponseModel == null)
					_startResponseModel = _startResponse;
				return _startResponseModel;
			}
		}

		public global::BRITEVEX.GameNRE.Model.CommonResponse LastBonusResponse
		{
			get
			{
				// The reference comparison re-converts only when Process has stored a new
				// response. Before any request both are null, and null is returned.
				if (!ReferenceEquals(_lastBonusResponseSource, LastResponse))
				{
					_lastBonusResponseSource = LastResponse;
					_lastBonusResponseModel = LastResponse;
				}
				return _lastBonusResponseModel;
			}
		}

		/// <summary>
		/// An exact Dictionary&lt;string, object&gt; is sent as JSON, any other object as its
		/// ToString text, and null as null.
		/// </summary>
		private string GetAddInfo(object o)
		{
			if (o == null)
			{
				return null;
			}
			if(o.GetType() == typeof(Dictionary<string, object>))
			{
				return JsonConvert.SerializeObject(o);
			}
			return o.ToString();
		}

		public TDto ProcessStart<TDto>(ServerConverter<TDto> converter) where TDto : DtoBase
		{
			if (_startResponse == null)
			{
				throw new NoResponseException("Start response can not be null");
			}
			return converter.Convert(_startResponse);
		}

		public TDto ProcessRestore<TDto>(ServerConverter<TDto> converter) where TDto : DtoBase
		{
			if (_startResponse == null)
			{
				throw new NoResponseException("Start response can not be null");
			}
			return converter.Convert(_startResponse);
		}
	}

	public abstract class ServerConverter<TDto> : IConverter<CommonResponse,TDto> where TDto: DtoBase
	{
		public abstract TDto Convert(CommonResponse response);
	}
}
