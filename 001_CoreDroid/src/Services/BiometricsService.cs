/*
 * Runs a biometric sign-in on the current activity and reports the outcome through three
 * caller-supplied actions. Authenticate checks that a weak biometric is available and enrolled,
 * then shows an AndroidX BiometricPrompt. Its BiometricsCallBack maps success to onSuccess, a
 * rejected attempt to onFailure, and any error or cancellation to onCancel. When the check fails,
 * the error callback is called directly, so the caller sees a cancel instead of a failure.
 * GetBiometricName supplies the prompt wording by API level.
 */
using System;
using Core.Resources;
using Android.App;
using Android.Content;
using AndroidX.Biometric;
using AndroidX.Core.Content;
using AndroidX.Core.Hardware.Fingerprint;
using AndroidX.Fragment.App;
using Java.Util.Concurrent;
using Android.Views;
using Core.Services;
using Plugin.CurrentActivity;
using AndroidX.Core.App;
using Debug = System.Diagnostics.Debug;
using Android.OS;
using Android.Widget;
using Java.Interop;
using Java.Lang;
using Core.Logging;
using Core.Helpers;
using AndroidX.Core.Graphics;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.Biometrics))]
namespace Core.Droid.Services
{
    public class Biometrics : IBiometrics
    {
        private BiometricPrompt _biometricPrompt;

        public void Authenticate(Action onSuccess, Action<string> onFailure, Action onCancel)
        {
            BiometricsCallBack callBack = new BiometricsCallBack(onSuccess, onFailure, onCancel);

            // The cast throws InvalidCastException if the current activity is not a
            // FragmentActivity, which BiometricPrompt requires.
            var activity = (FragmentActivity)CrossCurrentActivity.Current.Activity;
            // Callbacks run on the main-thread executor, so the actions may touch UI directly.
            _biometricPrompt = new BiometricPrompt(activity, ContextCompat.GetMainExecutor(Application.Context), callBack);

            // On API 28 and later the title reads "Biometric Sign-in"; earlier it reads
            // "Fingerprint Sign-in".
            var promptInfo = new BiometricPrompt.PromptInfo.Builder()
                    .SetTitle(GetBiometricName() + " Sign-in")
                    .SetSubtitle(AppResources.Log_yourselfInUsing + " " + GetBiometricName())
                    .SetDescription(AppResources.BiometricPrompt_PlaceYourFingerorFaceOnTheSecurityPadToUnlock)
                    .SetNegativeButtonText("Cancel")
                    .Build();
            
            var fingerprintManager = FingerprintManagerCompat.From(activity.BaseContext);
            var isFingerprintAlreadyRegistered = fingerprintManager.HasEnrolledFingerprints;


            // somehow this returns 0 (success) if there are no biometrics added.. but for min API 28 there is a fix
            var test2 = BiometricManager.From(Application.Context).CanAuthenticate(BiometricManager.Authenticators.BiometricWeak) != BiometricManager.BiometricErrorNoneEnrolled;

            // Adding same check with min Api Level #2971 #3022 as per Android Docs
            if (BiometricManager.From(Application.Context).CanAuthenticate(BiometricManager.Authenticators.BiometricWeak) == BiometricManager.BiometricSuccess && test2)
            {
                // Both checks must pass: a success result, and a result other than none-enrolled;
                // any other result, such as missing hardware, goes to the else branch.
                _biometricPrompt.Authenticate(promptInfo);
            }
            else
            {
                // Calling the error callback directly invokes onCancel, not onFailure.
                callBack.OnAuthenticationError(BiometricManager.BiometricErrorNoneEnrolled, "Error, pleaese validate enrolled biometrics.");
            }
        }
        public string GetBiometricName()
        {
            // hard coding Version check to API 28 as per docs
            if (Build.VERSION.SdkInt >= BuildVersionCodes.P) //Api Level 28
            {
                return "Biometric";
            }
            else
            {
                return "Fingerprint";
            }
        }
        public bool IsBiometricsOnDevice()
        {
            var test = BiometricManager.From(Application.Context).CanAuthenticate(BiometricManager.Authenticators.BiometricStrong);
            // Counts the device as capable for any strong-biometric result except unsupported, so
            // hardware with nothing enrolled still returns true.
            return BiometricManager.From(Application.Context).CanAuthenticate(BiometricManager.Authenticators.BiometricStrong) != BiometricManager.BiometricErrorUnsupported;
        }
    }

    /// <summary>
    /// Forwards a dialog button click to the callback's failure path, which calls onFailure with an
    /// empty string.
    /// </summary>
    public class DialogInterfaceOnClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
    {
        private BiometricsCallBack _callback;

        public DialogInterfaceOnClickListener(BiometricsCallBack callback)
        {
            _callback = callback;
        }

        public void OnClick(IDialogInterface dialog, [Android.Runtime.GeneratedEnum] int which)
        {
            _callback.OnAuthenticationFailed();
        }
    }

    /// <summary>
    /// Maps the prompt's three outcomes onto the actions; each one is null-checked, so any of them
    /// may be omitted.
    /// </summary>
    public class BiometricsCallBack : BiometricPrompt.AuthenticationCallback
    {
        private Action _onSuccess;
        private Action<string> _onFailure;
        private Action _onCancel;


        public BiometricsCallBack(Action onSuccess, Action<string> onFailure, Action onCancel)
        {
            _onSuccess = onSuccess;
            _onFailure = onFailure;
            _onCancel = onCancel;
        }

        public override void OnAuthenticationSucceeded(BiometricPrompt.AuthenticationResult result)
        {
            base.OnAuthenticationSucceeded(result);

            _onSuccess?.Invoke();
        }

        /// <summary>
        /// Called for a single unrecognized attempt while the prompt stays open, so onFailure can
        /// fire several times before a success or an error.
        /// </summary>
        public override void OnAuthenticationFailed()
        {
            base.OnAuthenticationFailed();

            _onFailure?.Invoke(string.Empty);
        }

        /// <summary>
        /// Covers user cancellation, the negative button and hardware errors alike; the code and
        /// message are not passed on.
        /// </summary>
        public override void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString)
        {
            base.OnAuthenticationError(errorCode, errString);

            _onCancel?.Invoke();
        }
    }
}
