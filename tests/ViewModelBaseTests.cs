/*
 * Checks that RaisePropertyChangedForAllProperties raises PropertyChanged once for each public
 * property of the derived class on every call, skipping private ones.
 */
using System.Collections.Generic;
using Xunit;

namespace Brironix.CloudFactory.Shared.GUI.Tests
{
    public class ViewModelBaseTests
    {
        class ViewModel : ViewModelBase
        {
            public string First => "";
            public bool Second => true;
            /// <summary>
            /// Private, so its name must not appear among the raised names.
            /// </summary>
            string Hidden => "";

            public void RaiseAll() => RaisePropertyChangedForAllProperties();
        }

        [Fact]
        public void RaisingForAllPropertiesNamesEveryPublicPropertyOnEveryCall()
        {
            var viewModel = new ViewModel();
            var raised = new List<string>();
            viewModel.PropertyChanged += (sender, args) => raised.Add(args.PropertyName);

            viewModel.RaiseAll();
            viewModel.RaiseAll();

            // Sorted so that the test does not depend on the order in which the names are raised.
            raised.Sort();
            Assert.Equal(new[] { "First", "First", "Second", "Second" }, raised);
        }
    }
}
