// Stand-in for Acr.UserDialogs (not served here): shows nothing; the loading text, toasts and alerts go to
// StandIns.PhoneState, and a confirm is answered by PhoneState.ConfirmAnswer.
using System;
using System.Threading;
using System.Threading.Tasks;
using StandIns;

namespace Acr.UserDialogs
{
    public enum MaskType { None, Black }

    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
    }

    public static class UserDialogs
    {
        public static UserDialogsImpl Instance { get; set; } = new UserDialogsImpl();
    }

    public class UserDialogsImpl
    {
        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            PhoneState.LoadingText = title ?? "";
            PhoneState.Record(PhoneState.Loadings, PhoneState.LoadingText);
        }

        public void HideLoading() => PhoneState.LoadingText = null;

        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            PhoneState.Record(PhoneState.Toasts, title);
            return new Shown();
        }

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            PhoneState.Record(PhoneState.Alerts, message);
            return new Shown();
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            PhoneState.Record(PhoneState.Alerts, message);
            return Task.CompletedTask;
        }

        public Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null)
        {
            PhoneState.Record(PhoneState.Confirms, config);
            return Task.FromResult(PhoneState.ConfirmAnswer(config));
        }

        // A shown toast or alert; disposing it would close it, and there is nothing on screen to close.
        class Shown : IDisposable
        {
            public void Dispose() { }
        }
    }
}
