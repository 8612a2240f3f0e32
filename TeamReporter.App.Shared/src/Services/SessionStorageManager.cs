using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Autofac;
using Newtonsoft.Json;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Models;
using TeamReporter.App.Shared.Models.SessionFeedModule;

namespace TeamReporter.App.Shared.Services
{
    /// <summary>
    /// The session feed: the user's uploaded sessions, newest first, loaded page by page from the
    /// backend and kept in a local file so the feed shows at once on the next start.
    /// </summary>
    public class SessionStorageManager : INotifyPropertyChanged
    {
        public static string LocalSessionsFileName => "saved_sessions.json";

        private bool _isLoading;
        private SavedSessionStatus _savedSessionsStatus = SavedSessionStatus.Unkown;

        private SessionStorageManager()
        {
        }

        public static SessionStorageManager Current { get; } = new SessionStorageManager();

        public ObservableCollection<LoadedSessionModel> SavedSessionsForDisaplaying { get; } = new ObservableCollection<LoadedSessionModel>();

        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                if (_isLoading == value) return;
                _isLoading = value;
                OnPropertyChanged();
            }
        }

        public SavedSessionStatus SavedSessionsStatus
        {
            get => _savedSessionsStatus;
            set
            {
                if (_savedSessionsStatus == value) return;
                _savedSessionsStatus = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shows the sessions saved by the last load. False when there are none, so the caller
        /// loads them from the backend.
        /// </summary>
        public async Task<bool> RestoreSavedSessions()
        {
            var path = GetLocalSessionsFilePath();
            if (!File.Exists(path))
            {
                return false;
            }

            List<LoadedSessionModel> sessions;
            try
            {
                using (var reader = new StreamReader(path))
                {
                    sessions = JsonConvert.DeserializeObject<List<LoadedSessionModel>>(await reader.ReadToEndAsync());
                }
            }
            catch (Exception)
            {
                return false;
            }

            if (sessions == null || !sessions.Any())
            {
                return false;
            }

            ReplaceSessions(sessions);
            return true;
        }

        /// <summary>
        /// Loads the next count sessions after those shown; fromStart drops the shown ones and
        /// loads the first page again.
        /// </summary>
        public async Task LoadNextSessions(int count, bool fromStart)
        {
            try
            {
                IsLoading = true;

                var skip = fromStart ? 0 : SavedSessionsForDisaplaying.Count;
                var sessions = await GetSessions(skip, count);

                if (fromStart)
                {
                    ReplaceSessions(sessions);
                }
                else
                {
                    foreach (var session in sessions.Where(s => SavedSessionsForDisaplaying.All(d => d.SessionId != s.SessionId)))
                    {
                        SavedSessionsForDisaplaying.Add(session);
                    }
                    UpdateStatus();
                }

                SaveSessions();
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Reloads as many sessions as are shown (at least one page), so changes made on the
        /// backend, such as a finished processing, reach the feed.
        /// </summary>
        public Task RefreshSessionList()
        {
            return LoadNextSessions(Math.Max(SavedSessionsForDisaplaying.Count, 5), true);
        }

        /// <summary>
        /// Puts the newest session at the top of the feed, after an upload.
        /// </summary>
        public async Task LoadLatestAddedSession()
        {
            var latest = (await GetSessions(0, 1)).FirstOrDefault();
            if (latest == null)
            {
                return;
            }

            var shown = SavedSessionsForDisaplaying.FirstOrDefault(s => s.SessionId == latest.SessionId);
            if (shown != null)
            {
                SavedSessionsForDisaplaying.Remove(shown);
            }

            SavedSessionsForDisaplaying.Insert(0, latest);
            UpdateStatus();
            SaveSessions();
        }

        /// <summary>
        /// Deletes the session on the backend and from the feed. False when the backend refused.
        /// </summary>
        public async Task<bool> RemoveSession(string sessionId)
        {
            try
            {
                await App.Container.Resolve<IRestClient>().DeleteAsync($"{UriConstants.Host}/api/sessions/{Uri.EscapeDataString(sessionId ?? string.Empty)}");
            }
            catch (Exception)
            {
                return false;
            }

            var session = SavedSessionsForDisaplaying.FirstOrDefault(s => s.SessionId == sessionId);
            if (session != null)
            {
                SavedSessionsForDisaplaying.Remove(session);
            }

            UpdateStatus();
            SaveSessions();
            return true;
        }

        /// <summary>
        /// Forgets the feed of the signed-out user, on screen and on disk.
        /// </summary>
        public void ClearSessionManager()
        {
            SavedSessionsForDisaplaying.Clear();
            SavedSessionsStatus = SavedSessionStatus.Unkown;

            var path = GetLocalSessionsFilePath();
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        private static async Task<List<LoadedSessionModel>> GetSessions(int skip, int take)
        {
            var sessions = await App.Container.Resolve<IRestClient>()
                .GetAsync<List<LoadedSessionModel>>($"{UriConstants.Host}/api/sessions?skip={skip}&take={take}");
            return sessions ?? new List<LoadedSessionModel>();
        }

        private void ReplaceSessions(IEnumerable<LoadedSessionModel> sessions)
        {
            SavedSessionsForDisaplaying.Clear();
            foreach (var session in sessions)
            {
                SavedSessionsForDisaplaying.Add(session);
            }
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            SavedSessionsStatus = SavedSessionsForDisaplaying.Any() ? SavedSessionStatus.HasSession : SavedSessionStatus.NoSession;
        }

        private void SaveSessions()
        {
            File.WriteAllText(GetLocalSessionsFilePath(), JsonConvert.SerializeObject(SavedSessionsForDisaplaying.ToList()));
        }

        private static string GetLocalSessionsFilePath()
        {
            return App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(LocalSessionsFileName);
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
