/*
 * Wraps reads and writes of named environment variables in web-service results that a coroutine
 * can yield; values travel to the service as strings, and the caller learns the outcome through
 * callbacks run when the result completes.
 */
using System;
using System.ComponentModel;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Common.Framework;
using Osprey.Light.Client.Services;
using Osprey.Common.DataContracts.Interfaces;

namespace Osprey.Common.Framework
{
	public class SilverLightConfig
	{
		public static IResult GetEnvironmentVariable<T>(string variableName, T defaultValue, Action<T> setter, Func<AsyncCompletedEventArgs<T>, bool> checkError)
		{
			return new WebServiceResult<T>(
					(s) =>
					{
						var val = OspreyClientService.Service.GetEnvironmentVariable(variableName, defaultValue?.ToString());
						return val.GetValueOfType<T>();
					}, (e) =>
					{
						// The setter always runs: it receives default(T) unless checkError accepts
						// the completion and the result is non-null, so a failed read still
						// overwrites the target.
						T x = default(T);
						if ((checkError(e)) && (e.Result != null))
						{
							x = e.Result;
						}

						setter(x);
					});
		}

		public static IResult SetEnvironmentVariable(string variableName, object value, Action<System.ComponentModel.AsyncCompletedEventArgs> checkError)
		{
			return new WebServiceResult(
					s =>
					{
						OspreyClientService.Service.SetEnvironmentVariable(variableName, value?.ToString());
					},
					e =>
					{
						checkError(e);
					});
		}
	}
}
