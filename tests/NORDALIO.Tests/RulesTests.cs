/*
 * Checks single rules of the app, one at a time, mostly on objects built straight in the test: a
 * command that will not start twice, email validation, value converters, an entry's length limit,
 * the layout of a grid and an access popup given an unknown type. Two tests call Phone.Start
 * before building their controls; the others need no started app.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.UI.Xaml.Controls;
using NORDALIO.Core.UI.Xaml.Convertors;
using NORDALIO.Core.UI.Xaml.Validators;
using NORDALIO.Core.UI.Xaml.ViewModels;
using Prism.Navigation;
using Xamarin.Forms;
using Xunit;

namespace NORDALIO.Tests
{
    public class RulesTests
    {
        [Fact]
        public void ACommandIgnoresTapsWhileItRuns()
        {
            var runs = 0;
            var running = new TaskCompletionSource<bool>();
            var command = new SingleExecutionCommand(() =>
            {
                runs++;
                return running.Task;
            });

            // The second Execute comes while the first run's task is still pending, so it is
            // ignored and CanExecute stays false.
            command.Execute(null);
            command.Execute(null);
            Assert.False(command.CanExecute(null));
            // Completing the pending task ends the first run, which lets the next Execute start
            // again.
            running.SetResult(true);
            command.Execute(null);
            // Two runs in all: the first and third Execute, while the second fell inside the first
            // run.
            Assert.Equal(2, runs);
        }

        [Fact]
        public void AnEmailNeedsOneAtAndADottedDomain()
        {
            Assert.True("maya@mail.example".IsValidEmail());
            // A domain without a dot fails, as does a space in the address; null gives false
            // rather than an exception.
            Assert.False("maya@mail".IsValidEmail());
            Assert.False("maya mail@x.example".IsValidEmail());
            Assert.False(((string)null).IsValidEmail());
        }

        [Fact]
        public void ConvertersShowLengthsStarsAndLists()
        {
            var culture = CultureInfo.InvariantCulture;
            // The parameter, 30, is the maximum shown after the slash; a null string counts as 0
            // characters.
            Assert.Equal("4/30", new StringToTextLengthStringConverter().Convert("Maya", null, 30, culture));
            Assert.Equal("0/30", new StringToTextLengthStringConverter().Convert(null, null, 30, culture));
            // With rating 3, star "3" is fully opaque (1) and star "4", above the rating, is
            // dimmed to 0.3.
            Assert.Equal(1d, new RatingToStarOpacityConverter().Convert(3, null, "3", culture));
            Assert.Equal(0.3d, new RatingToStarOpacityConverter().Convert(3, null, "4", culture));
            // Carriage returns are removed so the comparison holds whichever line ending the
            // converter joins with.
            Assert.Equal("• a\n• b", ((string)new ListStringsToStringConverter().Convert(new List<string> { "a", "b" }, null, null, culture)).Replace("\r", ""));
            // 4.27 is shown with one decimal place, as 4.3.
            Assert.Equal(4.3, new ClassRatingConverter().Convert(4.27, null, null, culture));
        }

        [Fact]
        public void AnEntryHoldsNoMoreThanItsMaximum()
        {
            Phone.Start();
            var entry = new Entry();
            entry.Behaviors.Add(new SymbolsCountValidationBehavior { MaxLength = ConstantHelper.MaxUsernameLength });
            // A 40-character text must be left at the maximum length the behaviour was given.
            entry.Text = new string('a', 40);
            Assert.Equal(ConstantHelper.MaxUsernameLength, entry.Text.Length);
        }

        [Fact]
        public void AGridFitsAsManyItemsInARowAsItsParentHolds()
        {
            Phone.Start("tablet");
            // Items 220 wide in a parent 700 wide fit three to a row (660), so the fourth item,
            // index 3, wraps to row 1, column 0.
            var grid = new ExtendedGrid { ItemTemplate = new DataTemplate(() => new Label { WidthRequest = 220 }), ParentWidth = 700 };
            grid.ItemsSource = new[] { 1, 2, 3, 4 };
            Assert.Equal(1, Grid.GetRow(grid.Children[3]));
            Assert.Equal(0, Grid.GetColumn(grid.Children[3]));

            // Setting ItemsPerRow lays the items out again: with two per row, index 2 starts row
            // 1.
            grid.ItemsPerRow = 2;
            Assert.Equal(1, Grid.GetRow(grid.Children[2]));
        }

        [Fact]
        public void AnAccessPopupWithoutAKnownTypeShowsNothing()
        {
            var viewModel = new AccessPopupPageViewModel(null);
            // "Unknown" matches no popup type, so every Show flag stays false and Text stays null.
            viewModel.Initialize(new NavigationParameters { { ConstantHelper.PopupPageTypeParameter, "Unknown" } });
            Assert.False(viewModel.ShowTitle || viewModel.ShowLogin || viewModel.ShowSignUp || viewModel.ShowCreateAccount);
            Assert.Null(viewModel.Text);
        }
    }
}
