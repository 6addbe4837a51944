/*
 * Presents one MessageModel on a detail page: title, expiry text, description and an optional
 * base64 image. The message is marked read once, on Init or on a tap, which reports to the server
 * and then recounts unread messages for the menu badge. A tap on a message with detail can also
 * spend one display and then raises OnSelected. When the page is opened from a payment, back
 * returns to the root page and no back button is shown.
 */
using Xamarin.Forms;
using System;
using System.Windows;
using System.Windows.Input;
using Core;
using System.Linq;
using System.Threading.Tasks;

using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;

namespace GarnoVel.LoanTracker.ViewModels
{
	public class MessageDetailViewModel : CoreViewModel
	{
		public MessageModel Model;
		public bool FromPaynow;
		public ICommand CallToRenewCommand 
		{
			get{ return GetCommand (() => { MyAccountViewModel.callToBranch("Renew"); });}
		}
		public MessageDetailViewModel(MessageModel model, bool fromPayNow = false)
		{
			Title = TitleResources.MessageDetail;
			FromPaynow = fromPayNow;
			Model = model;
		}
		/// <summary>
		/// This constructor leaves FromPaynow false and subscribes the handler to OnSelected, which
		/// fires after a tap on a message with detail.
		/// </summary>
		public MessageDetailViewModel(MessageModel model, EventHandler eventHandler)
		{
			Title = TitleResources.MessageDetail;
			OnSelected += eventHandler;
			Model = model;
		}

        public event EventHandler OnSelected;
		public string MessageTitle
		{
			get
			{
				return Model.Title;
			}
		}

		public string EndDate
		{
			get
			{
				// Null and the DateTime default both show Not Available; other dates print as
				// month/day/year without leading zeros.
				return string.Format("{0} : {1}", "Expires On", (!Model.EndDate.HasValue || Model.EndDate == default(DateTime)) ? "Not Available" : Model.EndDate?.ToString("M/d/yyyy") ); 
			}
		}
		public string Description
		{
			get
			{
				return Model.Description;
			}
		}
		public bool HasRead
		{
			get
			{
				return Model.HasRead;
			}

			// Writes through to the model, which may be shared with the message list, and notifies
			// bindings.
			set
			{
				Model.HasRead = value;
				raisePropertyChanged("HasRead");
			}
		}
		public bool IsImageAvailable
		{
			get
			{
				return (!string.IsNullOrEmpty(Model.Image));
			}
		}

		/// <summary>
		/// Decodes the base64 text on every read; invalid base64 is caught and gives no image. The
		/// stream factory wraps the same decoded bytes in a new MemoryStream each time it is
		/// called.
		/// </summary>
		public ImageSource ImageSource
		{
			get
			{
				if (string.IsNullOrEmpty(Model.Image))
				{
					return null;
				}

				try
				{
					var bytes = Convert.FromBase64String(Model.Image);
					return ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
				}
				catch
				{
					return null;
				}
			}
		}

		public ICommand TapCommand
		{
			get
			{
				return GetCommand(onTapped);
			}
		}

		private async void onTapped()
		{
			// Messages without detail are neither marked read nor counted on tap.
			if (!Model.HasDetail)
			{
				return;
			}

			await MarkRead();

			// One display is spent per tap: a DisplayCount of 3 becomes 2, while null or 0 gives
			// -1 and nothing is sent. The cached copy in App.Instance.Messages gets the same count
			// so it agrees with the server.
			if (Model.DisplayTypeId == 2)
			{
				var count = (Model.DisplayCount ?? 0) - 1;
				if (count >= 0)
				{
					await SecurityAPI.Instance.UpdateMessageDisplayCount(Model.MessageUserId, count);
					var MessageM = App.Instance.Messages.Where(p => p.MessageId == Model.MessageId).FirstOrDefault();
					if (MessageM != null)
						MessageM.DisplayCount = count;
				}
			}
			// Raised only after the mark-read and any count update have finished.
			OnSelected?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// The detail page marks its message read when it first shows (opened from the banner or
		/// after a payment, no row tap did it).
		/// </summary>
		public override async void Init() => await MarkRead();

		async Task MarkRead()
		{
			// HasRead is set before the await, so a second call, even one overlapping the first,
			// finds it read and posts nothing.
			if (!HasRead)
			{
				HasRead = true;
				await SecurityAPI.Instance.MarkMessageRead(Model.MessageUserId);
				// The recount includes this message's new state only if Model is the same object
				// held in App.Instance.Messages.
				var count = App.Instance.Messages.Count(x => !x.HasRead);
				App.Instance.Menu.UpdateMessageCount(count);
			}
		}

		/// <summary>
		/// HandleBackPressed runs first; only when it declines does the page pop one level.
		/// </summary>
		public ICommand BackCommand => GetCommand(async () => { if (!HandleBackPressed(null)) await Navigation.PopAsync(); });

		/// <summary>
		/// Collapses the image row to zero height when there is no image.
		/// </summary>
		public GridLength ImageRowHeight => IsImageAvailable ? GridLength.Auto : new GridLength(0);

		/// <summary>
		/// From a payment, back goes straight to the root page without awaiting the pop and reports
		/// the press as handled.
		/// </summary>
		public override bool HandleBackPressed(Page page)
		{
			if (FromPaynow)
			{
				Navigation.PopToRootAsync(animated: true);
				return true;
			}
			return base.HandleBackPressed(page);
		}

		public bool IsRenewalOffer { get { return Model.IsRenewal; } }

		/// <summary>
		/// Hidden when the page was opened from a payment.
		/// </summary>
		public bool HasBackButton { get { return !FromPaynow; } }
	}
}
