// Stand-in for Acr.UserDialogs: the device's dialogs. The default one asks on standard output and
// takes the answer from standard input; no input counts as cancel.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void Alert(string message, string title = null, string okText = null);

        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);

        Task<string> ActionSheetAsync(string title, string cancel, string destructive, params string[] buttons);
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogs();

        public void Alert(string message, string title = null, string okText = null)
        {
            Console.WriteLine($"[alert] {title} {message}".Replace("  ", " "));
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            Console.WriteLine($"[confirm] {title} {message} (y: {okText ?? "OK"}, n: {cancelText ?? "Cancel"})".Replace("  ", " "));
            var answer = Console.ReadLine()?.Trim().ToLowerInvariant();
            return Task.FromResult(answer == "y" || answer == "yes");
        }

        /// <summary>
        /// The destructive argument is never shown or returned here, unlike Acr.UserDialogs, whose
        /// action sheet offers it as a button and returns its text when chosen.
        /// </summary>
        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, params string[] buttons)
        {
            Console.WriteLine($"[choose] {title}");
            for (var i = 0; i < buttons.Length; i++)
            {
                Console.WriteLine($"  {i + 1}. {buttons[i]}");
            }

            Console.WriteLine($"  (number, or nothing: {cancel})");
            var answer = Console.ReadLine();
            return Task.FromResult(int.TryParse(answer, out var choice) && choice >= 1 && choice <= buttons.Length ? buttons[choice - 1] : cancel);
        }
    }
}
