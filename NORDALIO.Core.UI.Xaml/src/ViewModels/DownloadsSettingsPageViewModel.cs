/*
 * Download settings show the size of the downloads folder and two toggles stored in Settings. They
 * also let the user delete every download. StorageUsed walks the folder on each read, so clearing
 * only needs to raise its change for the new size to show.
 */
using System.IO;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class DownloadsSettingsPageViewModel : ViewModelBase
    {
        public DownloadsSettingsPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
        }

        public string StorageUsed
        {
            get
            {
                var folder = DownloadsPageViewModel.DownloadsFolder;
                double bytes = Directory.Exists(folder)
                    ? Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories).Sum(file => new FileInfo(file).Length)
                    : 0;
                var units = new[] { "B", "KB", "MB", "GB" };
                var unit = 0;
                // Each pass divides by 1024 up to GB. Example: 1,572,864 bytes becomes 1536 KB,
                // then 1.5 MB, shown as "1.5 MB". Zero shows "0 B", and 3 TB shows "3072 GB".
                while (bytes >= 1024 && unit < units.Length - 1)
                {
                    bytes /= 1024;
                    unit++;
                }

                return $"{bytes:0.#} {units[unit]}";
            }
        }

        public bool DownloadOnlyWifi
        {
            // The toggle is the inverse of the stored flag: on means cellular may not be used.
            get => !Settings.CanUseCellularForDownloading;
            set
            {
                Settings.CanUseCellularForDownloading = !value;
                RaisePropertyChanged();
            }
        }

        public bool StoreOnSdCard
        {
            get => Settings.StoreDateOnCd;
            set
            {
                Settings.StoreDateOnCd = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ClearAllCommand => new SingleExecutionCommand(async () =>
        {
            // Nothing is asked or deleted when the folder does not exist.
            if (Directory.Exists(DownloadsPageViewModel.DownloadsFolder) && await UserDialogs.Instance.ConfirmAsync("Delete all downloaded classes?"))
            {
                // Deletes recursively, so subfolders and their files go too.
                Directory.Delete(DownloadsPageViewModel.DownloadsFolder, true);
                RaisePropertyChanged(nameof(StorageUsed));
            }
        });
    }
}
