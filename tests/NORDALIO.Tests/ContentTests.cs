/*
 * Drives the app's content screens through the Phone host: beginner programs and classes, the
 * tablet programs page, a class's notes, replies and play button, favorites, reviews, the video
 * page and downloads. The Listed helper reads class names from the current ClassesPageViewModel,
 * so order, sorting and filtering are checked on the view model rather than in the page text.
 * Tests that need an account call phone.LogIn first. Answers queued in Choices and Confirms are
 * consumed by the next choice or confirmation the app asks for, so they are queued before the tap
 * that asks.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Services;
using NORDALIO.Core.UI.Xaml.Controls.VideoControl;
using NORDALIO.Core.UI.Xaml.ViewModels;
using NORDALIO.Core.UI.Xaml.Views.TabletViews;
using Prism.Navigation;
using Unity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using MediaStateEnum = NORDALIO.Core.UI.Xaml.Controls.VideoPlayer.MediaStateEnum;

namespace NORDALIO.Tests
{
    public class ContentTests
    {
        /// <summary>
        /// Both the class lists and Favorites are read through this view model type; the names are
        /// returned in the order the list holds them.
        /// </summary>
        private static string[] Listed(Phone phone) => phone.ViewModel<ClassesPageViewModel>().Classes.Select(item => item.Name).ToArray();

        [Fact]
        public void YogaForBeginnersListsTheBeginnerProgramsAndClasses()
        {
            var phone = Phone.Start();
            var text = phone.Menu("Yoga for Beginners").Text;
            Assert.Contains("Yoga Basics in 7 Days", text);
            Assert.DoesNotContain("Power Vinyasa", text);

            phone.Tap("View Beginner Yoga Classes");
            Assert.Equal("Beginner Yoga Classes", phone.Page.Title);
            // Order is part of the check: Day 2 comes before Day 1 in this listing.
            Assert.Equal(new[] { "Day 2: Sun Salutations", "Day 1: Breath and Posture", "Hips and Hamstrings" }, Listed(phone));
        }

        [Fact]
        public void ProgramsShowTheirCategoriesColumnsAndDetails()
        {
            // On a tablet the app opens on ProgramsPage, so the page can be taken straight from
            // phone.Page.
            var phone = Phone.Start("tablet");
            var page = Assert.IsType<ProgramsPage>(phone.Page);
            var programsView = (CollectionView)page.FindByName("programsView");
            object scrolledTo = null;
            // Tapping a category asks the collection view to scroll to that category's group,
            // which the handler records for the check below.
            programsView.ScrollToRequested += (sender, e) => scrolledTo = e.Group;
            phone.Tap("(STRENGTH AND FLOW)");
            Assert.Equal("Strength and Flow", ((NORDALIO.Core.BusinessLogic.Models.Views.ProgramCategoryModel)scrolledTo).CategoryName);

            // The column count follows the page width: 1280 wide gives 4 columns and 800 wide
            // gives 2.
            page.Layout(new Rectangle(0, 0, 1280, 800));
            Assert.Equal(4, ((GridItemsLayout)programsView.ItemsLayout).Span);
            page.Layout(new Rectangle(0, 0, 800, 1280));
            Assert.Equal(2, ((GridItemsLayout)programsView.ItemsLayout).Span);

            var details = phone.Tap("Power Vinyasa").Text;
            Assert.Contains("3.6", details);
            Assert.Contains("• Regular practitioners", details);
            phone.Tap("LEARN DETAILS");
            Assert.Equal("Power Vinyasa", phone.Page.Title);
            Assert.Equal(new[] { "Core Fire Flow", "Balance Builder" }, Listed(phone));
        }

        [Fact]
        public void AClassKeepsNotesTakesRepliesAndRefusesToPlay()
        {
            var phone = Phone.Start();
            phone.Menu("Yoga for Beginners").Tap("View Beginner Yoga Classes").Tap("Day 1");
            // Without an account, saving a note and replying each open the Need an Account popup
            // instead, and MAYBE LATER closes it.
            Assert.Contains("Need an Account", phone.Tap("MY NOTES").Tap("Save my note").Text);
            Assert.Contains("Need an Account", phone.Tap("MAYBE LATER").Tap("Reply").Text);

            phone.Tap("MAYBE LATER");
            var username = phone.LogIn();
            phone.Menu("Yoga for Beginners").Tap("View Beginner Yoga Classes").Tap("Day 1");
            phone.Tap("MY NOTES").Type(1, "Knees soft").Tap("Save my note");
            // Going back and reopening Day 1 shows the note is kept beyond the page it was written
            // on.
            phone.Run("back").Tap("Day 1");
            Assert.Contains("Notes: Knees soft", phone.Text);

            // A short reply and one of only spaces both leave Post comment disabled; only Thanks!
            // enables it.
            phone.Tap("Reply").Type(1, "okay");
            Assert.Contains("(Post comment) disabled", phone.Text);
            phone.Type(1, "     ");
            Assert.Contains("(Post comment) disabled", phone.Text);
            phone.Type(1, "Thanks!").Tap("Post comment");
            Assert.Contains($"• {username}: Thanks!", phone.Text);

            // Logged in with an expired trial, PLAY still gives the Can't Access popup.
            phone.Tap("PLAY");
            Assert.Contains("Can't Access", phone.Text);
        }

        [Fact]
        public void FavoritesAreAddedSortedFilteredAndRemoved()
        {
            var phone = Phone.Start();
            phone.LogIn();
            phone.Menu("Yoga for Beginners").Tap("View Beginner Yoga Classes");
            foreach (var name in new[] { "Day 1", "Day 2", "Hips" })
            {
                // Each class is favorited from its own page, then back returns to the list for the
                // next one.
                phone.Tap(name).Tap("ADD TO FAVORITES").Run("back");
            }

            phone.Menu("Favorites");
            Assert.Equal(3, Listed(phone).Length);
            // After each sort the expected first name is checked with StartsWith, since the names
            // given here are prefixes; only Newest puts Day 2 first.
            foreach (var (sortType, first) in new[] { ("Name", "Day 1"), ("Rating", "Day 1"), ("Duration", "Day 1"), ("Newest", "Day 2") })
            {
                phone.Tap("Sorting").Tap($"({sortType})");
                Assert.StartsWith(first, Listed(phone)[0]);
            }

            Assert.Equal("Hips and Hamstrings", Listed(phone).Last());
            // The queued Yin answers the style choice that Filter opens, leaving only the one Yin
            // class.
            phone.Choices.Enqueue("Yin");
            Assert.Equal(new[] { "Hips and Hamstrings" }, Listed(phone.Tap("Filter")));
            phone.Choices.Enqueue("All styles");
            // All styles brings every favorite back; Mark switches the toolbar to Remove from
            // Favorites, and Cancel restores Sorting.
            phone.Tap("Filter").Tap("Mark");
            Assert.Contains("[toolbar] Remove from Favorites", phone.Text);
            Assert.Contains("[toolbar] Sorting", phone.Tap("Cancel").Text);

            // Removing the marked favorite updates both the list and the server, each now holding
            // two.
            phone.Tap("Mark").Tap("Remove from Favorites");
            Assert.Equal(2, Listed(phone).Length);
            Assert.Equal(2, phone.Server.GetFavoritesAsync().Result.Count);
        }

        [Fact]
        public void AWrittenReviewAppearsOnTheClass()
        {
            var phone = Phone.Start();
            var username = phone.LogIn();
            phone.Menu("Yoga for Beginners").Tap("View Beginner Yoga Classes").Tap("Hips").Tap("WRITE A REVIEW");
            // nth 4 taps the fourth star, which sets a rating of 4.
            phone.Tap("ic_star_filled", nth: 4);
            Assert.Equal(4, phone.ViewModel<WriteReviewPageViewModel>().Review.Rating);

            phone.Type(1, "Deep and slow").Tap("POST REVIEW");
            var text = phone.Text;
            Assert.Contains("4/5 stars", text);
            Assert.Contains(username, text);
            Assert.Contains("Deep and slow", text);
        }

        [Fact]
        public void TheVideoPageClosesWhenFinishedOrBack()
        {
            var phone = Phone.Start();
            // The video page is reached by navigating directly through the container's
            // INavigationService, with the URL and caption parameters that page reads.
            var navigation = IOContainer.Container.Resolve<INavigationService>();
            VideoPlayer Open()
            {
                navigation.NavigateAsync("VideoPage", new NavigationParameters { { ConstantHelper.VideoUrlParameter, "https://yoga.example/v.mp4" }, { ConstantHelper.VideoCaptionParameter, "V" } });
                phone.Text.ToString();
                return (VideoPlayer)phone.Page.FindByName("videoPlayer");
            }

            // A finished video closes the page, leaving the Programs page the app starts on.
            Open().MediaState = MediaStateEnum.Finished;
            Assert.Equal("Programs", phone.Page.Title);

            Open();
            Assert.Equal("Programs", phone.Run("back").Page.Title);

            var player = Open();
            var stopped = false;
            // While casting, back asks first; the queued true confirms, which runs
            // StopCastingCommand before the page closes.
            player.IsCasting = true;
            player.StopCastingCommand = new Command(() => stopped = true);
            phone.Confirms.Enqueue(true);
            phone.Run("back");
            Assert.True(stopped);
            Assert.Equal("Programs", phone.Page.Title);

            // A second back while the cast prompt is open neither asks again nor pops another page.
            phone.Menu("Yoga for Beginners").Tap("View Beginner Yoga Classes");
            // The class list's title is taken before the video opens, to prove the second back
            // does not also leave this page.
            var title = phone.Page.Title;
            Open().IsCasting = true;
            // The unset OpenPrompt keeps the cast prompt unanswered until SetResult, so both backs
            // arrive while it is still open.
            phone.OpenPrompt = new TaskCompletionSource<bool>();
            // Alerts are cleared so that Single counts only the prompt raised by these two backs.
            phone.Alerts.Clear();
            phone.Run("back").Run("back");
            // Even answered false, the prompt leads back to the class list, not one page further.
            phone.OpenPrompt.SetResult(false);
            Assert.Single(phone.Alerts);
            Assert.Equal(title, phone.Page.Title);
        }

        [Fact]
        public void DownloadsAreCountedListedAndCleared()
        {
            var phone = Phone.Start();
            // Two folders hold files of 1024 and 2048 bytes, which the settings page should total
            // as 3072 bytes, shown as 3 KB.
            var folder = Path.Combine(FileSystem.AppDataDirectory, "Downloads");
            Directory.CreateDirectory(Path.Combine(folder, "Basics"));
            Directory.CreateDirectory(Path.Combine(folder, "Flow"));
            File.WriteAllBytes(Path.Combine(folder, "Basics", "day1.mp4"), new byte[1024]);
            File.WriteAllBytes(Path.Combine(folder, "Flow", "core.mp4"), new byte[2048]);

            var text = phone.Menu("Downloads").Text;
            // Each folder name comes before its file, so the list is grouped by folder; the page
            // text is passed as the message for when this fails.
            Assert.True(text.IndexOf("Basics") < text.IndexOf("day1.mp4") && text.IndexOf("Flow") < text.IndexOf("core.mp4"), text);

            Assert.Contains("3 KB", phone.Menu("Downloads Settings").Text);
            // The first switch sets cellular downloading and the second StoreDateOnCd.
            phone.Tap("switch:").Tap("switch:", nth: 2);
            Assert.True(Settings.CanUseCellularForDownloading);
            Assert.True(Settings.StoreDateOnCd);

            // The queued true confirms Clear all, which deletes the whole Downloads folder, so the
            // total reads 0 B.
            phone.Confirms.Enqueue(true);
            Assert.Contains("0 B", phone.Tap("Clear all").Text);
            Assert.False(Directory.Exists(folder));
        }
    }
}
