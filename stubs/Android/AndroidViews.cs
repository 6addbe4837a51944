// Stand-in for Android.Views, Android.Widget, Android.Text (.Method, .Style): plain view objects that keep what is set on them.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public Context Context { get; }
        public Android.Content.Res.Resources Resources => Context.Resources;
        public Drawable Background { get; set; }
        public bool LongClickable { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool VerticalScrollBarEnabled { get; set; } = true;
        public int Width { get; set; }
        public int Height { get; set; }
        public int Right { get; set; }
        internal IOnTouchListener TouchListener { get; private set; }

        public void SetBackground(Drawable background) => Background = background;
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable { Color = color };
        public void SetBackgroundResource(int resid) => Background = new Drawable();
        public void SetOnTouchListener(IOnTouchListener l) => TouchListener = l;
        public void SetPadding(int left, int top, int right, int bottom) { }
        /// <summary>
        /// Only the touch listener sees the event, and without one the result is false. Android
        /// also passes the event to OnTouchEvent and, in a ViewGroup, to the children.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e) => TouchListener?.OnTouch(this, e) ?? false;

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
        protected virtual bool DrawChild(Canvas canvas, View child, long drawingTime) => true;
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2 }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; set; }
        public float RawX { get; set; }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        /// <summary>
        /// The resource id and root are ignored and an empty ViewGroup comes back. Android builds
        /// the layout's views and, when root is not null, attaches them to it.
        /// </summary>
        public View Inflate(int resource, ViewGroup root) => new ViewGroup(Android.App.Application.Context);
    }

    public enum LayoutInDisplayCutoutMode { Default = 0, ShortEdges = 1 }

    public class WindowManagerLayoutParams : Java.Lang.Object
    {
        public LayoutInDisplayCutoutMode LayoutInDisplayCutoutMode { get; set; }
    }

    public class Window : Java.Lang.Object
    {
        public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();
    }

    public interface IMenu { }

    public class KeyEvent : Java.Lang.Object { }
}

namespace Android.Views.InputMethods
{
    internal static class NamespaceHolder { }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        string text = "";
        readonly int[] drawables = new int[4];
        public TextView(Context context) : base(context) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public string Text
        {
            get => text;
            set { text = value ?? ""; TextChanged?.Invoke(this, new TextChangedEventArgs()); }
        }
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public Typeface Typeface { get; set; }
        public ITransformationMethod TransformationMethod { get; set; }
        public void SetTextColor(Color color) { }
        public void SetAllCaps(bool allCaps) { }
        /// <summary>
        /// Filters are dropped, so an InputFilterLengthFilter does not limit the text here as it
        /// does on Android.
        /// </summary>
        public void SetFilters(IInputFilter[] filters) { }
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom) =>
            new[] { start, top, end, bottom }.CopyTo(drawables, 0);
        /// <summary>
        /// Each call makes a new Drawable for every nonzero id, in start, top, end, bottom order.
        /// Android returns the same drawables each time, ordered left, top, right, bottom.
        /// </summary>
        public Drawable[] GetCompoundDrawables() => Array.ConvertAll(drawables, id => id == 0 ? null : new Drawable());
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public void SetSelection(int index) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;
        public CompoundButton(Context context) : base(context) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs()); }
        }

        public class CheckedChangeEventArgs : EventArgs { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Drawable TrackDrawable { get; } = new Drawable();
        public Drawable ThumbDrawable { get; } = new Drawable();
    }

    public class ImageView : Android.Views.View
    {
        public ImageView(Context context) : base(context) { }
        public Drawable Drawable { get; private set; }
        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
    }

    public class ListView : Android.Views.ViewGroup
    {
        public ListView(Context context) : base(context) { }
        public Color CacheColorHint { get; set; }
        public Drawable Selector { get; set; }
    }

    public class SearchView : Android.Views.ViewGroup
    {
        public SearchView(Context context) : base(context) { }
        public void SetInputType(InputTypes type) { }
    }
}

namespace Android.Text
{
    [Flags] public enum InputTypes { ClassText = 1, ClassNumber = 2, TextVariationPassword = 128 }

    public class TextChangedEventArgs : EventArgs { }

    public interface IInputFilter { }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { }
    }

    public class TextPaint : Java.Lang.Object
    {
        public Android.Graphics.PaintFlags Flags { get; set; }
        public Typeface SetTypeface(Typeface typeface) => typeface;
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod { }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }
}

namespace Android.Text.Style
{
    public abstract class MetricAffectingSpan : Java.Lang.Object
    {
        public abstract void UpdateMeasureState(TextPaint p);
        public abstract void UpdateDrawState(TextPaint tp);
    }
}
