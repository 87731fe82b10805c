// The phone's side of the device plugins stood in for in this project (UserDialogs, Settings, Media, FilePicker,
// Connectivity, Share, LatestVersion, Permissions, AppCenter, SfPopupLayout, Xamarin.Essentials): what they answer
// with comes from here, and what they did is recorded here, for the phone stand-in and the tests to set and read.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Acr.UserDialogs;
using Microsoft.AppCenter.Push;
using Newtonsoft.Json;
using Plugin.Permissions.Abstractions;
using Plugin.Share.Abstractions;
using Syncfusion.XForms.PopupLayout;

namespace StandIns
{
    public static class PhoneState
    {
        static readonly object FilesLock = new object();

        /// <summary>The app's private storage: settings.json, versions.json and appcenter.json live here and outlast a start.</summary>
        public static string DataFolder { get; set; } = Path.Combine(Path.GetTempPath(), "PelneFen.Phone");
        public static string AppVersion { get; set; } = "1.0.0";

        // Acr.UserDialogs: what was shown; LoadingText is null while no loading shows.
        public static string LoadingText { get; internal set; }
        public static List<string> Loadings { get; } = new List<string>();
        public static List<string> Toasts { get; } = new List<string>();
        public static List<string> Alerts { get; } = new List<string>();
        public static List<ConfirmConfig> Confirms { get; } = new List<ConfirmConfig>();
        public static string LastToast => Last(Toasts);
        public static string LastAlert => Last(Alerts);
        /// <summary>The user's answer to a confirm (true = OK); by default the user cancels.</summary>
        public static Func<ConfirmConfig, bool> ConfirmAnswer { get; set; } = c => false;

        // Plugin.Media and LeoJHarris.FilePicker: the files the user takes or picks next (paths); none queued = cancelled.
        public static bool HasCamera { get; set; } = true;
        public static ConcurrentQueue<string> CameraPhotos { get; } = new ConcurrentQueue<string>();
        public static ConcurrentQueue<string> GalleryPhotos { get; } = new ConcurrentQueue<string>();
        public static ConcurrentQueue<string> PickedFiles { get; } = new ConcurrentQueue<string>();

        // What the app asked the phone to do.
        public static List<string> DialedNumbers { get; } = new List<string>();
        public static List<ShareMessage> SharedMessages { get; } = new List<ShareMessage>();
        public static List<string> OpenedUrls { get; } = new List<string>();
        public static int StoreOpened { get; internal set; }
        public static List<Type> AppCenterStarted { get; } = new List<Type>();
        public static SfPopupLayout LastPopup { get; internal set; }

        public static bool IsConnected { get; set; } = true;
        /// <summary>Where the phone is; null = no fix (the location is off or unknown).</summary>
        public static Xamarin.Essentials.Location Location { get; set; }
        /// <summary>Permission states (and the user's answer to a request); a permission not listed is granted.</summary>
        public static Dictionary<Permission, PermissionStatus> Permissions { get; } = new Dictionary<Permission, PermissionStatus>();
        public static List<Permission> PermissionRequests { get; } = new List<Permission>();

        /// <summary>A push notification arrives: AppCenter's Push.PushNotificationReceived is raised.</summary>
        public static void ReceivePush(string title, string message, IDictionary<string, string> customData) =>
            Push.Receive(new PushNotificationReceivedEventArgs { Title = title, Message = message, CustomData = customData });

        /// <summary>Forgets what was recorded and the answers set; DataFolder and AppVersion stay.</summary>
        public static void Reset()
        {
            LoadingText = null;
            foreach (var list in new System.Collections.IList[] { Loadings, Toasts, Alerts, Confirms, DialedNumbers, SharedMessages, OpenedUrls, AppCenterStarted, PermissionRequests })
                lock (list) list.Clear();
            ConfirmAnswer = c => false;
            HasCamera = true;
            while (CameraPhotos.TryDequeue(out _) || GalleryPhotos.TryDequeue(out _) || PickedFiles.TryDequeue(out _)) { }
            StoreOpened = 0;
            LastPopup = null;
            IsConnected = true;
            Location = null;
            Permissions.Clear();
        }

        internal static void Record<T>(List<T> list, T item)
        {
            lock (list) list.Add(item);
        }

        static string Last(List<string> list)
        {
            lock (list) return list.LastOrDefault();
        }

        internal static T Load<T>(string file) where T : new()
        {
            lock (FilesLock)
            {
                var path = Path.Combine(DataFolder, file);
                return File.Exists(path)
                    ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) ?? new T()
                    : new T();
            }
        }

        internal static void Save(string file, object value)
        {
            lock (FilesLock)
            {
                Directory.CreateDirectory(DataFolder);
                File.WriteAllText(Path.Combine(DataFolder, file), JsonConvert.SerializeObject(value, Formatting.Indented));
            }
        }
    }
}
