/*
 * Builds IResult steps that read or write a named environment variable through the config web
 * service client, for running in a coroutine.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.Services.Services.Framework;
using S=Osprey.Common.Services.Silverlight.OspreyLightServiceReference;

namespace Osprey.Common.Framework
{
    public class SilverLightConfig
    {
        /// <summary>
        /// Returns a service call for GetEnvironmentVariable
        /// </summary>
        public static IResult GetEnvironmentVariable<T>(string variableName, T defaultValue, Action<T> setter, Func<AsyncCompletedEventArgs, bool> checkError)
        {
            return new WebServiceResult<S.OspreyConfigServiceClient, S.GetEnvironmentVariableCompletedEventArgs>
            (
                s => s.GetEnvironmentVariableAsync(variableName, defaultValue), 
                e =>
                {
                    T value = default(T);
                    // checkError runs first, so Result is read only when it returns true; in every
                    // case setter is called, with default(T) when checkError is false or Result is
                    // null.
                    if(checkError(e) && e.Result != null)
                        value = (T)Convert.ChangeType(e.Result, typeof(T), null);
                    setter(value);
                }
            );
        }

        public static IResult SetEnvironmentVariable(string variableName, object value, Action<AsyncCompletedEventArgs> checkError)
        {            
            // checkError gets the completion args whatever the outcome, and nothing else runs
            // afterward.
            return new WebServiceResult<S.OspreyConfigServiceClient, AsyncCompletedEventArgs>
            (
                s => s.SetEnvironmentVariableAsync(variableName, value),
                e => checkError(e)
            );
        }
    }
}
