// The test harness: the server stand-in on a free loopback port for the whole run, and the app started
// on a phone stand-in against it with a fresh data folder for each test.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using StandIns;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

// Xamarin.Forms state (Application.Current, Device, MessagingCenter) is process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelneFen.Tests
{
    public class ServerFixture : IDisposable
    {
        public readonly string Root;
        public readonly StringBuilder Output = new StringBuilder();
        readonly Process process;

        public ServerFixture()
        {
            var dll = typeof(ServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "ServerDll").Value;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Root = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            process = new Process { StartInfo = new ProcessStartInfo("dotnet") { ArgumentList = { dll, "--urls", Root }, RedirectStandardOutput = true, RedirectStandardError = true } };
            process.OutputDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            using var http = new HttpClient();
            for (var end = DateTime.UtcNow.AddSeconds(30); ; Thread.Sleep(100))
            {
                try { http.GetAsync(Root).Wait(); return; }
                catch (AggregateException) when (!process.HasExited && DateTime.UtcNow < end) { }
                catch (AggregateException) { Dispose(); throw new InvalidOperationException($"the server stand-in did not answer on {Root}:\n{Output}"); }
            }
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.Dispose();
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<ServerFixture> { }

    /// <summary>A test of a job: Phone runs the app against Server; StartApp() starts it with a fresh data folder.</summary>
    [Collection("App")]
    public abstract class AppTest : IDisposable
    {
        protected readonly ServerFixture Server;
        protected readonly Phone Phone = new Phone();
        readonly string data = Directory.CreateTempSubdirectory("pelnefen-phone-").FullName;

        protected AppTest(ServerFixture server, ITestOutputHelper output)
        {
            Server = server;
            Phone.Log = output.WriteLine;
        }

        protected void StartApp() => Phone.Start(Server.Root, data);

        /// <summary>A new start of the app in a new process: the same phone storage, no Global left over.</summary>
        protected void Restart()
        {
            typeof(Global).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            StartApp();
        }

        /// <summary>A customer the sign-in server holds, registered the way the app's sign-up posts it.</summary>
        protected (string email, string phone, string password) NewCustomer(string firstName = "Ama", string tag = "")
        {
            var email = $"{firstName.ToLower()}{tag}{Guid.NewGuid().ToString("N").Substring(0, 10)}@example.com";
            var phone = "02" + Random.Shared.Next(10000000, 99999999);
            using var http = new HttpClient();
            var body = $"{{\"firstName\":\"{firstName}\",\"lastName\":\"Owusu\",\"email\":\"{email}\",\"userName\":\"{email}\",\"phoneNumber\":\"{phone}\"," +
                "\"password\":\"secret12\",\"confirmPassword\":\"secret12\",\"birthDate\":\"1990-01-01T00:00:00\",\"gender\":\"F\"}";
            var reply = http.PostAsync(Server.Root + "eportalauthserver/api/account/register", new StringContent(body, Encoding.UTF8, "application/json")).Result;
            Assert.True(reply.IsSuccessStatusCode, reply.Content.ReadAsStringAsync().Result);
            return (email, phone, "secret12");
        }

        /// <summary>Starts the app and signs in as a user does: DetailPage2 → Login → SigninPage; the Dashboard shows.</summary>
        protected (string email, string phone, string password) SignedIn(string firstName = "Ama", string tag = "")
        {
            var customer = NewCustomer(firstName, tag);
            StartApp();
            SignIn(customer.email, customer.password);
            Assert.True(Phone.CurrentPage is Views.Dashboard, string.Join("\n", StandIns.PhoneState.Toasts) + string.Join("\n", Phone.Errors));
            return customer;
        }

        protected void SignIn(string userName, string password)
        {
            Phone.Tap("btnLogin");
            Phone.Type("UserName", userName);
            Phone.Type("Password", password);
            Phone.Tap("BtnLogin");
            Phone.Idle();
        }

        /// <summary>The texts of the last popup PopoutHelper showed (an SfPopupLayout); none before the first.</summary>
        protected List<string> PopupTexts() => Phone.Get(() => PhoneState.LastPopup == null ? new List<string>()
            : Phone.Views((Element)PhoneState.LastPopup.PopupView.ContentTemplate.CreateContent()).OfType<Label>().Select(l => l.Text).ToList());

        /// <summary>What the server stand-in kept, read through its test-only calls.</summary>
        protected string Kept(string path)
        {
            using var http = new HttpClient();
            return http.GetStringAsync(Server.Root + "test/" + path).Result;
        }

        public void Dispose()
        {
            Phone.Log = _ => { };
            Phone.Dispose();
            Directory.Delete(data, true);
        }
    }
}
