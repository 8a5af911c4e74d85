/*
 * Wraps an IRequestConveyor and forwards each request overload unchanged, except that the request
 * DTO factory is first run through GetRequestFactory. That lets a UniformRequest wrapper be sent
 * as its Fields instead of as itself.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using SYDENOR.Common.Dal.Model.UniformRequest;

namespace SYDENOR.Common.Network
{
	public class RequestConveyorDecorator : IRequestConveyor
	{
		private readonly IRequestConveyor _requestConveyor;

		public RequestConveyorDecorator(
			IRequestConveyor requestConveyor
			)
		{
			_requestConveyor = requestConveyor;
		}

		public Task<T> MakeRequest<T>(
			RpcAddress rpcAddress, 
			Func<object> requestDtoFactory,
			RequestExecutionParams reqParams,
			Func<object, string> createQuery = null,
			string mediaType = "application/x-www-form-urlencoded") 
			where T : class
		{
			return _requestConveyor.MakeRequest<T>(rpcAddress, GetRequestFactory(requestDtoFactory), reqParams, createQuery, mediaType);
		}

		public Task<UniformResponse<T>> MakeRequestSafe<T>(RpcAddress rpcAddress, 
			Func<object> requestDtoFactory, 
			RequestExecutionParams reqParams,
			params long[] allowedErrorCodes) 
			where T : class
		{
			return _requestConveyor.MakeRequestSafe<T>(rpcAddress, GetRequestFactory(requestDtoFactory), reqParams, allowedErrorCodes);
		}

		public Task<UniformResponse<T>> MakeRequestSafe<T>(RpcAddress rpcAddress,
			Func<object> requestDtoFactory,
			RequestExecutionParams reqParams,
			Func<object, string> createQuery = null,
			string mediaType = "application/x-www-form-urlencoded",
			long[] allowedErrorCodes = null)
			where T : class
		{
			return _requestConveyor.MakeRequestSafe<T>(rpcAddress, GetRequestFactory(requestDtoFactory), reqParams, createQuery, mediaType, allowedErrorCodes);
		}

		public Task<ApiResponse<T>> MakeRawRequest<T>(
			RpcAddress rpcAddress, 
			Func<object> requestDtoFactory,
			RequestExecutionParams reqParams,
			bool ignoreErrorCodes,
			Func<object, string> createQuery = null,
			string mediaType = "application/x-www-form-urlencoded",
			bool ensureResponseSuccess = true
			) 
			where T : class
		{
			return _requestConveyor.MakeRawRequest<T>(rpcAddress, GetRequestFactory(requestDtoFactory), reqParams, ignoreErrorCodes, createQuery, mediaType, ensureResponseSuccess);
		}

		/// <summary>
		/// Runs the caller's factory once, immediately, before the inner conveyor is called. If the
		/// result is a UniformRequest, the returned factory yields that same instance's Fields on
		/// every call. Otherwise the original factory is returned and the inner conveyor may invoke
		/// it again, so factories must tolerate running more than once. A null result is not a
		/// UniformRequest and takes the second path.
		/// </summary>
		private Func<object> GetRequestFactory(Func<object> primaryFactory)
		{
			var firstResult = primaryFactory();

			var uniformRequest = firstResult as UniformRequest;
			if (uniformRequest != null)
			{
				return ()=> uniformRequest?.Fields;
			}

			return primaryFactory;
		}
	}
}
