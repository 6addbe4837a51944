#pragma warning disable 1591

        

namespace GarnoVel.LoanTracker.Droid {
	public partial class Resource {
		
		public partial class Styleable
		{
			
			/// <summary>
			/// Styleable is never meant to be created; the private constructor keeps it a holder of
			/// static members only.
			/// </summary>
			private Styleable ()
			{
			}
		}
		
		/// <summary>
		/// Generated holder for XML resource IDs; values match the aapt table and must not be
		/// edited by hand.
		/// </summary>
		public class Xml
		{
			
			// aapt resource value: 0x7f120000
			public const int file_paths = 2131886080;
			
			// aapt resource value: 0x7f120001
			public const int image_share_filepaths = 2131886081;
			
			// aapt resource value: 0x7f120002
			public const int standalone_badge = 2131886082;
			
			// aapt resource value: 0x7f120003
			public const int standalone_badge_gravity_bottom_end = 2131886083;
			
			// aapt resource value: 0x7f120004
			public const int standalone_badge_gravity_bottom_start = 2131886084;
			
			// aapt resource value: 0x7f120005
			public const int standalone_badge_gravity_top_start = 2131886085;
			
			// aapt resource value: 0x7f120006
			public const int standalone_badge_offset = 2131886086;
			
			// aapt resource value: 0x7f120007
			public const int xamarin_essentials_fileprovider_file_paths = 2131886087;
			
			/// <summary>
			/// Runs once before any Xml member is first read, so IDs are updated before use.
			/// </summary>
			static Xml ()
			{
				// Lets the runtime adjust these ID values at load time.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}
			
			/// <summary>
			/// Blocks creating instances.
			/// </summary>
			private Xml () {}
		}
	}
}
