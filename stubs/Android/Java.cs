// Stand-in for the Java interop types of Xamarin.Android (Java.Lang, Java.Util, Java.Util.Concurrent, Java.Interop, Java.IO.File).
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() => Dispose(true);
        protected virtual void Dispose(bool disposing) { }
        public static implicit operator Object(string value) => value == null ? null : new CharSequence(value);
    }

    public interface ICharSequence { }

    public class ClassCastException : Exception { }

    internal sealed class CharSequence : Object, ICharSequence
    {
        readonly string value;
        public CharSequence(string value) { this.value = value; }
        public override string ToString() => value;
        public override bool Equals(object obj) => obj is CharSequence c && c.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        readonly string name;
        public Locale(string name) { this.name = name; }
        /// <summary>
        /// The default is fixed to en_US in this stub, whereas on Android it follows the device's
        /// language settings.
        /// </summary>
        public static Locale Default { get; set; } = new Locale("en_US");
        public override string ToString() => name;
    }
}

namespace Java.Util.Concurrent
{
    public interface IExecutor { }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        /// <summary>The name page script calls the method by (the method's own name when not given).</summary>
        public string Name { get; }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public string AbsolutePath { get; }
        public long Length() => System.IO.File.Exists(AbsolutePath) ? new System.IO.FileInfo(AbsolutePath).Length : 0;
    }
}
