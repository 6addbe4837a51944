/*
 * Implements IAnalytics by forwarding each call to the Google Analytics plugin's current tracker.
 * Every tracker call is wrapped in a try/catch that logs the exception instead of throwing it to
 * the caller. Screen changes go out as page views, a keyed parameter is reduced to its value sent
 * as the label, and SetUserId does nothing.
 */
using System;
using Core;
using Core.Logging;
using Plugin.GoogleAnalytics;

namespace GarnoVel.Helpers
{
	public class Analytics : IAnalytics
	{
		public Analytics()
		{
		}

		public void SendEvent(string category, string action, string label, long value)
		{
			try
			{
				GoogleAnalytics.Current.Tracker.SendEvent(category, action, label, value);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		/// <summary>
		/// This overload sends only category, action and label, so value is not passed on, while
		/// the long overload does pass it. A call with an int literal binds here rather than to the
		/// long overload.
		/// </summary>
		public void SendEvent(string category, string action, string label, int value)
		{
			try
			{
				GoogleAnalytics.Current.Tracker.SendEvent(category, action, label);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		public void SendEvent(string category, string action, string label)
		{
			try
			{
				GoogleAnalytics.Current.Tracker.SendEvent(category, action, label);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		public void SendEvent(string category, string action)
		{
			try
			{
				GoogleAnalytics.Current.Tracker.SendEvent(category, action);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		/// <summary>
		/// The parameter value goes to the tracker as the label; the key is not sent.
		/// </summary>
		public void SendEvent(string category, string action, string parameterKey, string parameterValue)
		{
			SendEvent(category, action, parameterValue);
		}

		/// <summary>
		/// screenClassOverride is ignored, and only the name reaches the tracker, as a view.
		/// </summary>
		public void SetCurrentScreen(string screenName, string screenClassOverride)
		{
			SendView(screenName);
		}

		/// <summary>
		/// The tracker keeps no user id.
		/// </summary>
		public void SetUserId(string id)
		{
		}

		/// <summary>
		/// One SendException overload sends a text description and the other sends the exception
		/// object; both pass isFatal unchanged.
		/// </summary>
		public void SendException(string description, bool isFatal)
		{
			try
			{
				GoogleAnalytics.Current.Tracker.SendException(description, isFatal);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}

		}

		public void SendException(Exception exception, bool isFatal)
		{
			try
			{
				GoogleAnalytics.Current.Tracker.SendException(exception, isFatal);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}

		}

		public void SendView(string screenName)
		{
			try
			{
				GoogleAnalytics.Current.Tracker.SendView(screenName);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		public void SetEndSession(bool value)
		{
			try
			{
				GoogleAnalytics.Current.Tracker.SetEndSession(value);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		public void SetStartSession(bool value)
		{
			try
			{
				GoogleAnalytics.Current.Tracker.SetStartSession(value);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}
	}
}
