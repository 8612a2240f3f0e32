/*
 * Uploads a recorded session to the cloud through one shared instance that the UI can bind to via
 * property-change notifications. Upload runs a fixed sequence: request temporary storage
 * credentials, push the main and highlight videos to S3 with TransferUtility, fetch the user,
 * register the session with the import endpoint, then post an SSJ export and the serialized
 * recording manager under the returned session id. Progress, status and the current session id are
 * observable properties updated along the way. A per-upload CancellationTokenSource field is
 * passed to most helper calls so that CancelUploading can stop them. On failure the user may
 * choose to retry, which re-enters Upload recursively, and SaveVideo and SaveHighlights download
 * remote videos into local storage unless a cached copy exists.
 */
using Amazon;
using Amazon.S3;
using Amazon.S3.Transfer;
using Autofac;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator;
using Newtonsoft.Json;
using Plugin.SimpleAudioPlayer;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.SessionFeedModule;
using TeamReporter.App.Shared.Models.REST;
using TeamReporter.App.Shared.Models.SessionFeedModule;
using TeamReporter.DataBase.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using static TeamReporter.App.Shared.Constants.ApplicationPreferences;
using static TeamReporter.App.Shared.Helpers.SessionParsingHelper;

namespace TeamReporter.App.Shared.Services
{
    public class SessionUploadingManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Extension stripped from the local SSJ path before it is handed to the SSJ writer.
        /// </summary>
        private const string SsjFormat = ".ssj";

        private readonly IDeviceStorageService deviceStorageService;
        private readonly IRestClient restClient;
        private readonly IAlertDialogService alertDialogService;

        /// <summary>
        /// Replaced at the start of each Upload and disposed in its finally block; GetUser,
        /// SendVideo, ImportSession and SessionUpload read its token, and CancelUploading cancels
        /// it.
        /// </summary>
        private CancellationTokenSource tokenSource;

        private bool isUploading;
        private int progressValue;
        /// <summary>
        /// Base percentage added to the per-file transfer fraction in UploadProgressEvent: 0 while
        /// the main video uploads and 45 while the highlight video uploads.
        /// </summary>
        private int progressFileCount;
        private LoadedSessionModel uploadingSessionInfo;
        private UploadingSessionStatus uploadingStatus;
        private string currentUploadingSessionId;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Created the first time the class is touched, so App.Container must already be built by
        /// then, or the constructor's Resolve calls fail.
        /// </summary>
        public static SessionUploadingManager Current { get; private set; } = new SessionUploadingManager();

        /// <summary>
        /// Each observable property below follows the same pattern: assigning the value it already
        /// holds raises no PropertyChanged, so bound views update only on real changes.
        /// </summary>
        public bool IsUploading
        {
            get { return isUploading; }
            set
            {
                if (isUploading == value)
                    return;

                isUploading = value;

                OnPropertyChanged();
            }
        }

        public int ProgressValue
        {
            get { return progressValue; }
            set
            {
                if (progressValue == value)
                    return;

                progressValue = value;

                OnPropertyChanged();
            }
        }

        public int ProgressFileCount
        {
            get { return progressFileCount; }
            set
            {
                if (progressFileCount == value)
                    return;

                progressFileCount = value;
                OnPropertyChanged();
            }
        }

        public LoadedSessionModel UploadingSessionInfo
        {
            get { return uploadingSessionInfo; }
            set
            {
                // object.Equals compares by reference unless LoadedSessionModel overrides Equals,
                // so a new instance with equal contents still notifies.
                if (Equals(uploadingSessionInfo, value))
                    return;

                uploadingSessionInfo = value;

                OnPropertyChanged();
            }
        }

        public UploadingSessionStatus UploadingStatus
        {
            get { return uploadingStatus; }
            set
            {
                if (uploadingStatus == value)
                    return;

                uploadingStatus = value;

                OnPropertyChanged();
            }
        }

        public string CurrentUploadingSessionId
        {
            get { return currentUploadingSessionId; }
            set
            {
                if (string.Equals(currentUploadingSessionId, value))
                    return;

                currentUploadingSessionId = value;

                OnPropertyChanged();
            }
        }

        private SessionUploadingManager()
        {
            deviceStorageService = App.Container.Resolve<IDeviceStorageService>();
            restClient = App.Container.Resolve<IRestClient>();
            alertDialogService = App.Container.Resolve<IAlertDialogService>();
        }

        /// <summary>
        /// Returns true once every step has finished, and false on cancellation, on failure while
        /// signed out, or when the user discards after a failure; when the user picks retry, the
        /// recursive call's result is returned instead. A null CurrentSessionData throws before the
        /// try, so none of the status, progress or preference cleanup below runs.
        /// </summary>
        public async Task<bool> Upload(SessionRecordingManager sessionData, string notes, bool isRetry = false)
        {
            var sessionModel = sessionData.CurrentSessionData ?? throw new ArgumentNullException(nameof(sessionData));

            // Created before the try so the finally block always has a source to dispose; a retry
            // overwrites this field with its own source.
            tokenSource = new CancellationTokenSource();

            try
            {
                IsUploading = true;

                AnalyticProvider.TrackEvent(
                    pageName: nameof(SessionUploadingManager),
                    interactionType: Zalrevel.Events.Models.Enums.InteractionType.Start,
                    elementName: "Session Upload",
                    eventType: Zalrevel.Events.Models.Enums.EventType.UserInteraction);

                // The duration comes from the globally selected recording manager, not from the
                // sessionData argument.
                var spentTime = SessionRecordingManager.Selected.CurrentSessionStatistic.SummaryStatisticSessionScore.SessionTime;

                UploadingSessionInfo = new LoadedSessionModel()
                {
                    Notes = notes,
                    DateString = DateTime.Now.ToString("MMMM dd, yyyy - hh\\:mm tt"),
                    Duration = spentTime
                };

                ProgressValue = 0;
                UploadingStatus = UploadingSessionStatus.Started;
                // Cleared here and set only after import; UploadSessionToSSjData later reads it,
                // so the import must come before the SSJ export.
                CurrentUploadingSessionId = string.Empty;

                // The backend returns one file entry per requested path, and SendVideo takes the
                // first entry for the main video and the last for the highlights.
                var credentials = await GetCredentials(restClient, sessionModel.VideoFilePath, sessionModel.HighlightVideoFilePath);

                await SendVideo(restClient, sessionModel.VideoFilePath, sessionModel.HighlightVideoFilePath, credentials);

                ///
                /// Update progress UI
                ///
                UploadingStatus = UploadingSessionStatus.VideoUploaded;

                var userInfoResult = await GetUser(restClient);

                var sessionResult = await ImportSession(restClient, credentials, userInfoResult);

                ///
                /// Update progress UI
                ///
                ProgressValue = 95;
                UploadingStatus = UploadingSessionStatus.SessionImported;
                // Exposed for observers, and also embedded in the SSJ file built on the next step.
                CurrentUploadingSessionId = sessionResult.SessionId;

                /// 
                /// Start to upload meta data to cloud
                ///

                var json = UploadSessionToSSjData(sessionData, sessionModel);

                // The JSON of the writer object is posted under the file name "ssjData.ssj"; the
                // local file written alongside it is not what gets sent.
                await SessionUpload(restClient, sessionResult.SessionId, "ssjData.ssj", json);

                // Serializes the entire recording manager passed in, not just its
                // CurrentSessionData.
                var metaStatistic = JsonConvert.SerializeObject(sessionData);

                await SessionUpload(restClient, sessionResult.SessionId, "sessionData", metaStatistic);

                ///
                /// Update progress UI
                ///
                UploadingStatus = UploadingSessionStatus.ApplicationDataUploaded;
                ProgressValue = 100;
                UploadingStatus = UploadingSessionStatus.Uploaded;

                // A failure here lands in the generic catch even though all data is already
                // uploaded; the status is then Uploaded, so HandleDisacrdForUploadedSession shows
                // its alert.
                await SessionStorageManager.Current.LoadLatestAddedSession();

                AnalyticProvider.TrackEvent(
                    pageName: nameof(SessionUploadingManager),
                    interactionType: Zalrevel.Events.Models.Enums.InteractionType.Stop,
                    elementName: "Session Upload",
                    eventType: Zalrevel.Events.Models.Enums.EventType.UserInteraction,
                    "SUCCESS");

                return true;
            }
            catch (OperationCanceledException ex)
            {
                AnalyticProvider.TrackEvent(
                    pageName: nameof(SessionUploadingManager),
                    interactionType: Zalrevel.Events.Models.Enums.InteractionType.Stop,
                    elementName: "Session Upload",
                    eventType: Zalrevel.Events.Models.Enums.EventType.UserInteraction,
                    "CANCELED");

                HandleDisacrdForUploadedSession();

                return false;
            }
            catch (Exception ex)
            {
                AnalyticProvider.TrackEvent(
                    pageName: nameof(SessionUploadingManager),
                    interactionType: Zalrevel.Events.Models.Enums.InteractionType.Stop,
                    elementName: "Session Upload",
                    eventType: Zalrevel.Events.Models.Enums.EventType.UserInteraction,
                    "FAILED");

                // A signed-out user gets no dialog and no retry; the finally block still runs.
                if (!UserManager.Current.IsAuthenticated)
                    return false;

                HandleDisacrdForUploadedSession();

                var result = await alertDialogService.ConfirmAsync(SessionFeedResource.UploadingErrorAlertTitle, SessionFeedResource.UploadingErrorAlertMessage, SessionFeedResource.UploadingErrorAlertRetryButton, SessionFeedResource.UploadingErrorAlertDiscardButton);

                // The dialog's answer overwrites the parameter, so the finally block sees the
                // user's choice rather than the caller's flag.
                isRetry = result;

                if (isRetry)
                {
                    AnalyticProvider.TrackEvent(
                        pageName: nameof(SessionUploadingManager),
                        interactionType: Zalrevel.Events.Models.Enums.InteractionType.Start,
                        elementName: "Retry Upload",
                        eventType: Zalrevel.Events.Models.Enums.EventType.UserInteraction);

                    // The nested call runs inside this catch with its own token source and resets
                    // IsUploading and the session id in its own finally, before this finally
                    // repeats the same steps.
                    var retried = await Upload(sessionData, notes, isRetry);
                    isRetry = false;
                    return retried;
                }

                return false;
            }
            finally
            {
                tokenSource?.Dispose();
                CurrentUploadingSessionId = String.Empty;
                IsUploading = false;

                // HasPendingSession is cleared only when isRetry is false. isRetry holds either
                // the value passed in or the user's choice in the failure dialog, and is reset
                // once a retry has returned.
                if(!isRetry)
                    Preferences.Set(HasPendingSession, false);
            }
        }

        /// <summary>
        /// Exceptions are swallowed, so calling this before any upload (null source) or after one
        /// has finished (disposed source) does nothing visible.
        /// </summary>
        public void CancelUploading()
        {
            try
            {
                tokenSource.Cancel();
            }
            catch { }
        }

        /// <summary>
        /// Downloads url into local storage under name unless that file already exists, and returns
        /// name in both cases, so callers get a local file name either way.
        /// </summary>
        public async Task<string> SaveVideo(string name, string url)
        {
            var path = deviceStorageService.GetLocalFilePath(name);

            if (File.Exists(path))
                return name;

            using var response = await restClient.GetAsync(url);
            var buffer = await response.Content.ReadAsByteArrayAsync();

            await deviceStorageService.SaveFileAsync(path, buffer);

            return name;
        }

        public async Task<string> SaveHighlights(LoadedSessionModel sessionModel)
        {
            // The local name is derived from the session id's hash code and placed under the
            // highlights folder by TipsVideoHelper.
            var name = TipsVideoHelper.ToHighlightsPath($"{sessionModel?.SessionId?.GetHashCode()}.mp4");
            var path = deviceStorageService.GetLocalFilePath(name);

            if (File.Exists(path))
                return name;

            // Falls back to the full session video when no highlights URL is set.
            using var response = await restClient.GetAsync(string.IsNullOrWhiteSpace(sessionModel.HighlightsVideoHttpUrl) ? sessionModel.VideoHttpUrl : sessionModel.HighlightsVideoHttpUrl);
            var buffer = await response.Content.ReadAsByteArrayAsync();

            await deviceStorageService.SaveFileAsync(path, buffer);

            return name;
        }

        /// <summary>
        /// Builds the SSJ representation of the session, writes it to local storage, and returns
        /// the same object serialized to JSON for upload.
        /// </summary>
        private string UploadSessionToSSjData(SessionRecordingManager sessionManager, SessionModel sessionModel)
        {
            var filePath = deviceStorageService.GetLocalFilePath("ssjData.ssj");

            // Any export left from an earlier upload is deleted first, so the file always reflects
            // the current session.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            var fileName = filePath.Replace(SsjFormat, string.Empty);

            // Uses CurrentUploadingSessionId, which Upload sets from the import response before
            // calling this method.
            var ssjFile = sessionManager.ConvertSessionToSSJWriter(sessionModel, CurrentUploadingSessionId);

            ssjFile.WriteToFile(fileName);

            return Serialize.ToJson(ssjFile);
        }

        /// <summary>
        /// Shows an alert only if the failure happened after the application data was uploaded,
        /// that is, once the session already exists in the cloud. Being async void, it returns to
        /// Upload at its first await, so Upload does not wait for the alert to close.
        /// </summary>
        private async void HandleDisacrdForUploadedSession()
        {
            if (UploadingStatus == UploadingSessionStatus.ApplicationDataUploaded || UploadingStatus == UploadingSessionStatus.Uploaded)
                await alertDialogService.AlertAsync(SessionFeedResource.SessionDiscardFailedAlertTitle, SessionFeedResource.SessionDiscardFailedAlertDescription, SessionFeedResource.SessionDiscardFailedAlertButton);
        }

        private async Task<UserInfoModel> GetUser(IRestClient client)
        {
            // Looks up the signed-in user by UserManager's id; ImportSession uses the result to
            // pick an organization.
            var userReqUri = UriConstants.GetUserById(UserManager.Current.UserId);

            using var response = await client.GetAsync(userReqUri, tokenSource.Token);
            var content = await response.Content.ReadAsStringAsync();

            var userInfoResult = JsonConvert.DeserializeObject<UserInfoModel>(content);

            return userInfoResult;
        }

        private async Task<FileUploadCredentials> GetCredentials(IRestClient client, string path, string highlightVideo)
        {
            // The request lists both local paths in order, main video first; the response's Files
            // list is read in that same order.
            var reqUriData = new
            {
               FilePaths = new [] { path, highlightVideo }  
            };

            using var response = await client.PostAsync(UriConstants.RequestCredentials, reqUriData);
            var content = await response.Content.ReadAsStringAsync();
            var credentials = JsonConvert.DeserializeObject<FileUploadCredentials>(content);

            return credentials;
        }

        private async Task SendVideo(IRestClient client, string videoFilePath, string highlightVideoFilePath, FileUploadCredentials credentials)
        {
            if (credentials == null)
                throw new ArgumentNullException(nameof(credentials));

            // Only the main video path is checked; the highlight path goes straight to
            // GetLocalFilePath.
            if (string.IsNullOrWhiteSpace(videoFilePath))
                throw new ArgumentNullException(nameof(videoFilePath));

            RegionEndpoint endpoint = RegionEndpoint.GetBySystemName(credentials.Region);

            AmazonS3Config config = new AmazonS3Config()
            {
                RegionEndpoint = endpoint,
                UseAccelerateEndpoint = true
            };

            // A storage endpoint named by the setting replaces the regional one.
            if (UriConstants.S3ServiceUrl != null)
            {
                // The accelerated endpoint is dropped and the bucket moves into the URL path,
                // while request signing still uses the region from the credentials.
                config.UseAccelerateEndpoint = false;
                config.ServiceURL = UriConstants.S3ServiceUrl;
                config.ForcePathStyle = true;
                config.AuthenticationRegion = credentials.Region;
            }

            var vidPath = deviceStorageService.GetLocalFilePath(videoFilePath);
            var hlPath = deviceStorageService.GetLocalFilePath(highlightVideoFilePath);

            // The temporary key, secret and session token all come from the credentials response,
            // and the client is disposed after both uploads.
            using (var s3Client = new AmazonS3Client(credentials.AccessKeyId, credentials.SecretAccessKey, credentials.SessionToken, config))
            {
                using (var fileTransferUtility = new TransferUtility(s3Client))
                {
                    ///
                    /// Update progress UI by File count
                    /// eg. 45% or 90% for two files
                    /// 
                    ProgressFileCount = 0;

                    using (var fileStream = new FileStream(vidPath, FileMode.Open, FileAccess.Read))
                    {
                        var request = new TransferUtilityUploadRequest()
                        {
                            BucketName = credentials.Bucket,
                            InputStream = fileStream,
                            Key = credentials.Files.FirstOrDefault()?.Key
                        };

                        // Attached only for this request and detached after it completes, so
                        // progress events from one file never feed the other's calculation.
                        request.UploadProgressEvent += UploadProgressEvent;

                        await fileTransferUtility.UploadAsync(request, tokenSource.Token);

                        request.UploadProgressEvent -= UploadProgressEvent;

                        var fileInfo = credentials.Files.FirstOrDefault();
                        // Fetching the object back confirms it now exists in the bucket; a status
                        // other than OK throws and ends in Upload's generic catch.
                        using var metadata = await fileTransferUtility.S3Client.GetObjectAsync(credentials.Bucket, fileInfo?.Key);

                        if (metadata.HttpStatusCode != HttpStatusCode.OK)
                            throw new Exception(($"Http Exception. Code{metadata.HttpStatusCode}"));
                    }

                    // Main video done: progress reads 45 here, and the highlight upload adds its
                    // own share on top of this base.
                    ProgressFileCount = 45;

                    using (var fileStream = new FileStream(hlPath, FileMode.Open, FileAccess.Read))
                    {
                        var request = new TransferUtilityUploadRequest()
                        {
                            BucketName = credentials.Bucket,
                            InputStream = fileStream,
                            Key = credentials.Files.Last()?.Key
                        };

                        request.UploadProgressEvent += UploadProgressEvent;

                        await fileTransferUtility.UploadAsync(request, tokenSource.Token);

                        request.UploadProgressEvent -= UploadProgressEvent;

                        var fileInfo = credentials.Files.LastOrDefault();

                        using var metadata = await fileTransferUtility.S3Client.GetObjectAsync(credentials.Bucket, fileInfo?.Key);

                        if (metadata.HttpStatusCode != HttpStatusCode.OK)
                            throw new Exception(($"Http Exception. Code{metadata.HttpStatusCode}"));
                    }
                }
            }
        }

        private async Task<SessionImportResponseModel> ImportSession(IRestClient client, FileUploadCredentials credentials, UserInfoModel userInfoResult)
        {
            // OrganizationId falls back to the configured constant when the user has no
            // organizations. Each file is sent with its position in the credentials list, so two
            // files become indices 0 and 1.
            var reqUriData = new
            {
                Type = "Team Reporter Session Created",
                Notes = UploadingSessionInfo.Notes,
                OrganizationId = userInfoResult.Organizations?.FirstOrDefault()?.OrganizationId ?? UriConstants.OrganizationId,
                FileNames = credentials.Files.Select(file => new
                {
                    Name = file.UniqueName,
                    Index = credentials.Files.IndexOf(file),
                })
            };

            using var response = await client.PostAsync(UriConstants.SessionImport, reqUriData, tokenSource.Token);
            var content = await response.Content.ReadAsStringAsync();
            var sessionResult = JsonConvert.DeserializeObject<SessionImportResponseModel>(content);

            return sessionResult;
        }

        private void UploadProgressEvent(object sender, UploadProgressArgs e)
        {
            // Fraction of the current file sent, scaled to 45 percentage points and added to the
            // file base. Example: 20% of the highlight video gives 45 + round(0.2 × 0.45 × 100) =
            // 45 + 9 = 54; both files complete give 90, and Upload then sets 95 and 100.
            var progress = (double)e.TransferredBytes / e.TotalBytes;
            ProgressValue = ProgressFileCount + Convert.ToInt32((progress * 0.45) * 100);
        }

        private void WriteFile(string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                byte[] bData;
                bData = File.ReadAllBytes(filePath);
                fs.Read(bData, 0, Convert.ToInt32(fs.Length));
                fs.Close();
            }
        }

        /// <summary>
        /// Posts the JSON text to the session's upload endpoint for fileName; the response is not
        /// read, so only an exception thrown by PostAsync reaches Upload's catch.
        /// </summary>
        private async Task SessionUpload(IRestClient client, string sessionId, string fileName, string json)
        {
            var uploadReq = UriConstants.SessionUpload(sessionId, fileName);

            await client.PostAsync(uploadReq, new StringContent(json), tokenSource.Token);
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters call this without
        /// arguments.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
