/*
 * A Xamarin.Forms view that carries camera settings plus one Action slot each for start, stop,
 * pause, resume and camera switching. Every setter follows the same pattern: it returns early when
 * the new value equals the stored one, otherwise it stores the value and raises PropertyChanged
 * under the property's name, so listeners hear only about real changes.
 */
using System;
using TeamReporter.App.Shared.Models.RecordingSessionModule;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Components.SetupCameraModule
{
    public class CameraView : View
    {
        CameraSettings _cameraSettings;
        public CameraSettings CameraSettings
        {
            get => _cameraSettings;
            set
            {
                // object.Equals treats two nulls as equal and otherwise defers to CameraSettings'
                // own Equals, so reassigning an equal settings object raises no notification.
                if (Equals(_cameraSettings, value))
                {
                    return;
                }

                _cameraSettings = value;
                // The field is written before notifying, so a handler that reads CameraSettings
                // during the event already sees the new value.
                OnPropertyChanged(nameof(CameraSettings));
            }
        }

        Action _startRecordingRequested;
        public Action StartRecordingRequested
        {
            get => _startRecordingRequested;
            set
            {
                // Delegate equality compares target and method, so assigning a fresh delegate that
                // wraps the same method on the same object is treated as no change.
                if (Equals(_startRecordingRequested, value))
                {
                    return;
                }

                _startRecordingRequested = value;
                OnPropertyChanged(nameof(StartRecordingRequested));
            }
        }
        
        Action _stopRecordingRequested;
        public Action StopRecordingRequested
        {
            get => _stopRecordingRequested;
            set
            {
                if (Equals(_stopRecordingRequested, value))
                {
                    return;
                }

                _stopRecordingRequested = value;
                OnPropertyChanged(nameof(StopRecordingRequested));
            }
        }
        
        Action _pauseRecordingRequested;
        public Action PauseRecordingRequested
        {
            get => _pauseRecordingRequested;
            set
            {
                if (Equals(_pauseRecordingRequested, value))
                {
                    return;
                }

                _pauseRecordingRequested = value;
                OnPropertyChanged(nameof(PauseRecordingRequested));
            }
        }
        
        Action _resumeRecordingRequested;
        public Action ResumeRecordingRequested
        {
            get => _resumeRecordingRequested;
            set
            {
                if (Equals(_resumeRecordingRequested, value))
                {
                    return;
                }

                _resumeRecordingRequested = value;
                OnPropertyChanged(nameof(ResumeRecordingRequested));
            }
        }
        
        Action _switchCameraRequested;
        public Action SwitchCameraRequested
        {
            get => _switchCameraRequested;
            set
            {
                if (Equals(_switchCameraRequested, value))
                {
                    return;
                }

                // Like the other Action slots, this one may be null until something assigns it.
                _switchCameraRequested = value;
                OnPropertyChanged(nameof(SwitchCameraRequested));
            }
        }
    }
}
