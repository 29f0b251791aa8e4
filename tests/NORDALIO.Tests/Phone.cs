using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Backend;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Services;
using NORDALIO.Core.BusinessLogic.Services.Contracts;
using NORDALIO.Core.UI.Xaml;
using PhoneHost;
using Rg.Plugins.Popup.Services;
using Unity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace NORDALIO.Tests
{
    /// <summary>
    /// The app started as the phone's host starts it, driven through its screen as a user would.
    /// </summary>
    public class Phone : IUserDialogs
    {
        private static int _accounts;

        private readonly System.IO.StringWriter _output = new System.IO.StringWriter();

        public Screen Screen { get; } = new Screen();

        // What the platform and the stand-ins wrote: addresses opened, shares, store requests.
        public string Output => _output.ToString();
        public List<string> Alerts { get; } = new List<string>();
        public Queue<bool> Confirms { get; } = new Queue<bool>();
        public Queue<string> Choices { get; } = new Queue<string>();
        // When set, a confirm prompt stays open until the test answers it.
        public TaskCompletionSource<bool> OpenPrompt { get; set; }
        public App App { get; private set; }
        public string Idiom { get; private set; }

        public static Phone Start(string idiom = "phone", bool? newToYoga = false, bool online = true)
        {
            TestData.CleanDevice();
            Settings.IsNewToYoga = newToYoga;
            var phone = new Phone { Idiom = idiom };
            phone.Restart(online);
            return phone;
        }

        /// <summary>
        /// A new start of the app on the same device; what was in memory only is gone.
        /// </summary>
        public void Restart(bool online = true)
        {
            TestData.ForgetProcessState();
            while (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }

            Connectivity.SetNetworkAccess(online ? NetworkAccess.Internet : NetworkAccess.None);
            UserDialogs.Instance = this;
            Console.SetOut(_output);
            App = Platform.Start(Idiom);
        }

        public IApiService Server => IOContainer.Container.Resolve<IApiService>();

        public Page Page => Screen.Shown;

        public T ViewModel<T>() => (T)Page.BindingContext;

        public string Text => Screen.Render();

        /// <summary>
        /// Taps the nth numbered line of the screen that holds the text, or the line after the text.
        /// </summary>
        public Phone Tap(string text, bool after = false, int nth = 1)
        {
            var lines = Text.Split('\n').ToList();
            var line = lines.Skip(after ? lines.FindIndex(item => item.Contains(text)) + 1 : 0).Where(item => item.StartsWith("[") && (after || item.Contains(text))).ElementAtOrDefault(nth - 1);
            Assert.True(line != null, $"No \"{text}\" to tap on:\n{Text}");
            Run($"tap {line.Substring(1, line.IndexOf(']') - 1)}");
            return this;
        }

        /// <summary>
        /// Types into the screen's n-th entry or editor, from 1.
        /// </summary>
        public Phone Type(int field, string text)
        {
            var line = Text.Split('\n').Where(item => item.Contains("] entry:") || item.Contains("] editor:")).ElementAt(field - 1);
            Run($"type {line.Substring(1, line.IndexOf(']') - 1)} {text}");
            return this;
        }

        public Phone Menu(string item)
        {
            Run("menu");
            return Tap(item);
        }

        public Phone Run(string command)
        {
            Text.ToString();
            Assert.Null(Screen.Run(command));
            return this;
        }

        /// <summary>
        /// A new account on the server, logged in through the login page.
        /// </summary>
        public string LogIn(bool stayLoggedIn = false)
        {
            var username = $"user{++_accounts}";
            Server.RegisterAsync(username, $"{username}@mail.example", "secret1");
            Menu("Login").Type(1, username).Type(2, "secret1");
            if (stayLoggedIn)
            {
                Tap("Stay logged in", after: true);
            }

            Tap("(Login)").Tap("MAYBE LATER");
            return username;
        }

        public void Alert(string message, string title = null, string okText = null) => Alerts.Add(message);

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            Alerts.Add(message);
            if (OpenPrompt != null)
            {
                return OpenPrompt.Task;
            }

            return Task.FromResult(Confirms.Count > 0 && Confirms.Dequeue());
        }

        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, params string[] buttons)
        {
            return Task.FromResult(Choices.Count > 0 ? Choices.Dequeue() : cancel);
        }
    }
}
