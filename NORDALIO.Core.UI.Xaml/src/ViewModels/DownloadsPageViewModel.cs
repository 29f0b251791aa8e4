/*
 * Lists downloaded files for a grouped list. Every file below the downloads folder in app data is
 * grouped by the folder that holds it. DownloadsSettingsPageViewModel reads the same
 * DownloadsFolder path.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Helpers;
using Xamarin.Essentials;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    /// <summary>
    /// The files of one folder of downloads.
    /// </summary>
    public class DownloadGroup : List<string>
    {
        /// <summary>
        /// Being a List&lt;string&gt;, the group itself is the item list of its section, and
        /// GroupName is the section header.
        /// </summary>
        public DownloadGroup(string groupName, IEnumerable<string> files)
            : base(files)
        {
            GroupName = groupName;
        }

        public string GroupName { get; }

        // Nothing is downloading here, so there is nothing to cancel.
        public bool IsVisibleCancelAll => false;
    }

    public class DownloadsPageViewModel : ViewModelBase
    {
        private List<DownloadGroup> _downloads;

        public DownloadsPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
        }

        /// <summary>
        /// Shared with the downloads settings, which measure and delete this same folder.
        /// </summary>
        public static string DownloadsFolder => Path.Combine(FileSystem.AppDataDirectory, ConstantHelper.DownloadsFolderName);

        public List<DownloadGroup> Downloads
        {
            get => _downloads;
            set => SetProperty(ref _downloads, value);
        }

        public override void Initialize(INavigationParameters parameters)
        {
            // Example: A/x.mp4, A/y.mp4 and B/z.mp4 give group "A" with x.mp4 and y.mp4, then
            // group "B" with z.mp4. Groups are ordered by full directory path, and a missing
            // folder gives an empty list.
            Downloads = !Directory.Exists(DownloadsFolder)
                ? new List<DownloadGroup>()
                : Directory.EnumerateFiles(DownloadsFolder, "*", SearchOption.AllDirectories)
                    .GroupBy(Path.GetDirectoryName)
                    .OrderBy(group => group.Key)
                    .Select(group => new DownloadGroup(Path.GetFileName(group.Key), group.Select(Path.GetFileName).OrderBy(name => name)))
                    .ToList();
        }
    }
}
