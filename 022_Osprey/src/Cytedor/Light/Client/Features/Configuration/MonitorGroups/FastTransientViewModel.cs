using Caliburn.Micro;
using Cytedor.Common.DataContracts;
using Cytedor.Common.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Cytedor.Light.Client.Framework.UI;
using Cytedor.Light.Strings.Silverlight;

namespace Cytedor.Light.Client.Features.Configuration.MonitorGroups
{
    /// <summary>
    /// Fast transient setup with a per-channel single limit plus diagnostics.
    /// </summary>
    public class FastTransientViewModel :  ChannelDependentSetupViewModel
    {
        #region Methods

        protected override Fields GetSupportedFields()
        {
            // A single limit per channel, stored as matching negative and positive thresholds.
            return Fields.Limit | Fields.Diagnostics;
        }

        #endregion
    }
}
