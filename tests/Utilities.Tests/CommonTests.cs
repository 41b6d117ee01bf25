using System.Collections.Generic;
using Melmenex.Ide.Utilities.Common;
using Xunit;

namespace Utilities.Tests
{
    public class CommonTests
    {
        private class Sample : ViewModelBase
        {
            private string _name;

            public bool Changed { get; private set; }

            public string Name { get => _name; set => Changed = SetProperty(ref _name, value); }
        }

        [Fact]
        public void SetProperty_RaisesPropertyChangedOnlyOnAChange()
        {
            var sample = new Sample();
            var raised = new List<string>();
            sample.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            sample.Name = "10.0.0.1";
            Assert.True(sample.Changed);
            sample.Name = "10.0.0.1";
            Assert.False(sample.Changed);

            Assert.Equal(new[] { nameof(Sample.Name) }, raised);
        }

        [Fact]
        public void RelayCommand_CanExecuteFollowsThePredicate()
        {
            bool isValid = false;
            var command = new RelayCommand(() => { }, () => isValid);

            Assert.False(command.CanExecute(null));
            isValid = true;
            Assert.True(command.CanExecute(null));
            Assert.True(new RelayCommand(() => { }).CanExecute(null));
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        [InlineData(null, true)]
        [InlineData("True", true)]
        public void RelayCommandOfT_CanExecuteGetsTheParameterAsT(object parameter, bool expected)
        {
            // No parameter, or one of another type, arrives as default(bool).
            var command = new RelayCommand<bool>(hasValidationError => { }, hasValidationError => !hasValidationError);

            Assert.Equal(expected, command.CanExecute(parameter));
        }
    }
}
