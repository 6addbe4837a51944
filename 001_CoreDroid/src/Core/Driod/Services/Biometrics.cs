/*
 * Runs a device sign-in check and reports the outcome through two delegates: onSuccess with no
 * arguments, and onFailure with a message string. On API level 28 and above it shows the platform
 * BiometricPrompt; below that it uses the fingerprint compat manager, which has no dialog of its
 * own. Both paths wrap the delegates in a callback object that maps each platform event to one of
 * them. The prompt's Cancel button is routed into that same callback as a failure. The display
 * name and the hardware check are separate calls and do not start authentication.
 */
using System;
using Android.App;
using Android.Content;
using Android.Hardware.Biometrics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Hardware.Fingerprint;
using Core.Services;

namespace Core.Driod.Services
{
    public class Biometrics : IBiometrics
	{
        /// <summary>
        /// Holds the most recently built prompt; each Authenticate call on API 28 and above
        /// replaces it.
        /// </summary>
        BiometricPrompt _biometricPrompt;
        public void Authenticate(Action onSuccess, Action<string> onFailure)
        {
            // The same API 28 cut decides the name in GetBiometricName, so the title and the
            // mechanism stay in step.
            if ((int)Build.VERSION.SdkInt >= 28)
            {
                var callback = new BiometricsCallBack(onSuccess, onFailure);
                // The title reads, for example, "Biometric Sign-in", with an empty subtitle and
                // description. A Cancel tap runs on the main executor and reaches the callback's
                // failure path with an empty message.
                _biometricPrompt = new BiometricPrompt.Builder(Application.Context)
                                                .SetTitle(GetBiometricName() + " Sign-in")
                                                .SetSubtitle("")
                                                .SetDescription("")
                                                .SetNegativeButton("Cancel", Application.Context.MainExecutor, new DialogInterfaceOnClickListener(callback))
                                                .Build();


                // Without USE_BIOMETRIC granted, the prompt is built but never shown, and neither
                // delegate is called.
                if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.UseBiometric) == Android.Content.PM.Permission.Granted)
                {
                    _biometricPrompt.Authenticate(new CancellationSignal(), Application.Context.MainExecutor, callback);
                }
            }
            else if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.UseFingerprint) == Android.Content.PM.Permission.Granted)
            {
                // This path runs only when USE_FINGERPRINT is granted; otherwise the call returns
                // without calling either delegate. Matching uses no crypto object and zero flags.
                using (var fingerprintManager = FingerprintManagerCompat.From(Android.App.Application.Context))
                {
                    var authCallback = new AuthCallBack(onSuccess, onFailure);
                    fingerprintManager.Authenticate(null, 0, new Android.Support.V4.OS.CancellationSignal(), authCallback, null);
                }
            }
        }

        /// <summary>
        /// Returns "Biometric" on API 28 and above and "Fingerprint" below it.
        /// </summary>
        public string GetBiometricName()
        {
            if ((int)Build.VERSION.SdkInt >= 28)
            {
                return "Biometric";
            }
            else
            {
                return "Fingerprint";

            }
        }

        /// <summary>
        /// True only when fingerprint hardware is present and at least one fingerprint is enrolled.
        /// It asks only about fingerprints, whatever the API level.
        /// </summary>
        public bool IsBiometricsOnDevice()
        {
            using (var fingerprintManager = FingerprintManagerCompat.From(Android.App.Application.Context))
            {
                return fingerprintManager.IsHardwareDetected && fingerprintManager.HasEnrolledFingerprints;
            }
        }
    }

    /// <summary>
    /// Bridges the prompt's negative button to BiometricsCallBack, so a Cancel tap becomes a
    /// failure with an empty message; the dialog and button index are ignored.
    /// </summary>
    public class DialogInterfaceOnClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
    {
        BiometricsCallBack _callback;
        public DialogInterfaceOnClickListener(BiometricsCallBack callback)
        {
            _callback = callback;
        }
        public void OnClick(IDialogInterface dialog, int which)
        {
            _callback.OnAuthenticationFailed();
        }
    }

    /// <summary>
    /// Maps BiometricPrompt events to the two delegates. Success calls onSuccess, while failed
    /// attempts, errors and help hints all call onFailure: a non-matching attempt passes an empty
    /// string, and the others pass the platform's text. A null delegate is skipped.
    /// </summary>
    public class BiometricsCallBack : BiometricPrompt.AuthenticationCallback
    {
        Action _onSuccess;
        Action<string> _onFailure;
        public BiometricsCallBack(Action onSuccess, Action<string> onFailure)
        {
            _onSuccess = onSuccess;
            _onFailure = onFailure;
        }

        public override void OnAuthenticationSucceeded(BiometricPrompt.AuthenticationResult result)
        {
            base.OnAuthenticationSucceeded(result);
            _onSuccess?.Invoke();
        }

        public override void OnAuthenticationFailed()
        {
            base.OnAuthenticationFailed();
            _onFailure?.Invoke(string.Empty);
        }

        public override void OnAuthenticationError(BiometricErrorCode errorCode, Java.Lang.ICharSequence errString)
        {
            base.OnAuthenticationError(errorCode, errString);
            // If errString is null, onFailure receives null rather than an empty string.
            _onFailure?.Invoke(errString?.ToString());
        }

        public override void OnAuthenticationHelp(BiometricAcquiredStatus helpCode, Java.Lang.ICharSequence helpString)
        {
            base.OnAuthenticationHelp(helpCode, helpString);
            _onFailure?.Invoke(helpString?.ToString());
        }
    }
    /// <summary>
    /// Applies the same mapping as BiometricsCallBack to the fingerprint compat API, except that no
    /// base methods are called and the error and help codes arrive as plain ints.
    /// </summary>
    public class AuthCallBack : FingerprintManagerCompat.AuthenticationCallback
    {
        Action _onSuccess;
        Action<string> _onFailure;
        public AuthCallBack(Action onSuccess, Action<string> onFailure)
        {
            _onSuccess = onSuccess;
            _onFailure = onFailure;
        }

        public override void OnAuthenticationSucceeded(FingerprintManagerCompat.AuthenticationResult result)
        {
            _onSuccess?.Invoke();
        }

        public override void OnAuthenticationFailed()
        {
            _onFailure?.Invoke(string.Empty);
        }

        public override void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString)
        {
            _onFailure?.Invoke(errString?.ToString());
        }
        public override void OnAuthenticationHelp(int helpMsgId, Java.Lang.ICharSequence helpString)
        {
            _onFailure?.Invoke(helpString?.ToString());
        }

    }
}
