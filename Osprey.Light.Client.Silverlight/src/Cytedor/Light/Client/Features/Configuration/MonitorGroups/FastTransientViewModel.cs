/*
 * Fast transient setup on the channel-dependent base. It enables only the symmetric Limit and
 * diagnostics, and overrides nothing else, so loading, saving and validation come from the base.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Strings.Silverlight;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class FastTransientViewModel :  ChannelDependentSetupViewModel
    {
        #region Methods

        protected override Fields GetSupportedFields()
        {
            return Fields.Limit | Fields.Diagnostics;
        }

        #endregion
    }
}
