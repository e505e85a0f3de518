// Stand-in of the Java types of Mono.Android that the app uses.
namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() => Dispose(true);
        /// <summary>
        /// Unlike Mono.Android, this frees no Java handle.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
    }
}

namespace Java.Interop
{
    public class ExportAttribute : Attribute
    {
        public ExportAttribute(string name) => Name = name;

        public string Name { get; }
    }
}

namespace Java.Net
{
    // The app imports this namespace and calls nothing in it.
    public class URL : Java.Lang.Object { }
}
