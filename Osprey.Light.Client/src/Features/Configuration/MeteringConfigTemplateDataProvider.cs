using System;
using System.Collections.Generic;
using System.ComponentModel;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// Stores an edited configuration template on the server: the template's stored configuration is deleted and the
    /// edited one inserted under the template's (possibly new) name and description. completed gets the outcome of
    /// the delete when that fails (the old template is then kept and nothing is inserted), else of the insert.
    /// </summary>
    public static class MeteringConfigTemplateDataProvider
    {
        public static IEnumerable<IResult> SaveTemplate(MeteringTemplates template, MeteringConfigExt configuration, IList<MeterMonitor> monitors,
                                                        Action<AsyncCompletedEventArgs> completed)
        {
            AsyncCompletedEventArgs deleted = null;
            yield return new WebServiceResult(s => s.DeleteMeteringTemplate(template.MeteringConfigID), e => deleted = e);
            if (deleted.Error != null)
            {
                completed(deleted);
                yield break;
            }

            yield return new WebServiceResult(s => s.InsertMeteringTemplate(configuration, new List<MeterMonitor>(monitors), template), completed);
        }
    }
}
