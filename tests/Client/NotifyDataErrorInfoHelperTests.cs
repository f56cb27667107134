extern alias client;
using System.Collections.Generic;
using Xunit;
using IRaiseErrorsChanged = client::Osprey.Common.Interfaces.Framework.IRaiseErrorsChanged;
using NotifyDataErrorInfoHelper = client::Osprey.Common.Framework.NotifyDataErrorInfoHelper;

namespace Osprey.Tests.Client
{
    /// <summary>Osprey.Common.Framework's NotifyDataErrorInfoHelper (built into the client): a repeated error is kept once and raises
    /// nothing, and removing a property's last error drops the property.</summary>
    public class NotifyDataErrorInfoHelperTests : IRaiseErrorsChanged
    {
        private readonly List<string> _raised = new List<string>();

        public void RaiseErrorsChanged(string propertyName) => _raised.Add(propertyName);

        [Fact]
        public void DuplicateErrorIsIgnoredAndLastRemovalDropsTheProperty()
        {
            var helper = new NotifyDataErrorInfoHelper(this);
            helper.AddError("Name", "required");
            helper.AddError("Name", "required");
            Assert.Single(helper.Errors["Name"]);
            helper.RemoveError("Name", "required");
            Assert.False(helper.Errors.ContainsKey("Name"));
            Assert.Equal(new[] { "Name", "Name" }, _raised);
        }
    }
}
