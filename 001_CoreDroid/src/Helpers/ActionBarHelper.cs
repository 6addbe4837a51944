/*
 * Keeps process-wide static state for the action bar: one menu, a list of titles and a list of
 * pages, each readable and replaceable through a static property. Initialize only raises the
 * OnInitialize event, so the setup it triggers lives in the subscribers.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Android.App;
using Core.Droid.Helpers;
using Xap = Xamarin.Forms.Application;
using AImages = Android.Resource.Drawable;
using Android.Views;
using Android.Content;
using Android.Views.InputMethods;
using Core.Events;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Core.Droid.Helpers
{
    public class ActionBarHelper
    {
        public delegate void EmptyHandler();
        /// <summary>
        /// Static, so a handler stays subscribed for the life of the process unless it removes
        /// itself.
        /// </summary>
        public static event EmptyHandler OnInitialize;
        private static IMenu menu;
        /// <summary>
        /// Starts empty so readers get a list before any setter runs; the setter replaces the whole
        /// list object, not its contents.
        /// </summary>
        private static List<string> titles = new List<string>();
        private static List<ContentPage> pages = new List<ContentPage>();

        /// <summary>
        /// Does nothing when no handler is subscribed; the null check avoids a
        /// NullReferenceException.
        /// </summary>
        public static void Initialize()
        {
            if (OnInitialize != null)
                OnInitialize();
        }

        public static IMenu Menu
        {
            set
            {
                menu = value;
            }
            get
            {
                return menu;
            }
        }

        public static List<string> Titles
        {
            set
            {
                titles = value;
            }
            get
            {
                return titles;
            }
        }


        public static List<ContentPage> Pages
        {
            set
            {
                pages = value;
            }
            get
            {
                return pages;
            }
        }
    }
}
