extern alias client;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Xunit;
using IRaiseErrorsChanged = client::Osprey.Common.Interfaces.Framework.IRaiseErrorsChanged;
using NotifyDataErrorInfoHelper = client::Osprey.Common.Framework.NotifyDataErrorInfoHelper;
using NotifyDataErrorInfoModel = client::Osprey.Common.Framework.NotifyDataErrorInfoModel;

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

        private class NamedModel : NotifyDataErrorInfoModel
        {
            [Required]
            public string Name { get; set; }

            public NamedModel() => ValidateAttributes(() => Name);
        }

        /// <summary>The client's NotifyDataErrorInfoModel validates from a derived constructor, before the model is composed.</summary>
        [Fact]
        public void AModelValidatesFromItsConstructorBeforeComposition()
        {
            var model = new NamedModel();
            Assert.False(model.IsValid);
            Assert.True(model.HasErrors);
        }
    }
}
