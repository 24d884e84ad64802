// Stand-in for Silverlight's System.Windows.Application resources, StreamResourceInfo and
// DispatcherTimer; see README.md.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Resources;
using Silverlight.Host;

namespace System.Windows
{
    public class Application
    {
        /// <summary>
        /// "Assembly;component/path" gives that assembly's embedded resource named path, and null
        /// where there is none.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string[] parts = uriResource.OriginalString.TrimStart('/').Split(";component/", 2);
            if (parts.Length != 2)
                return null;
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == parts[0])
                ?? Assembly.Load(parts[0]);
            Stream stream = assembly.GetManifestResourceStream(parts[1]);
            return stream == null ? null : new StreamResourceInfo(stream, null);
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType)
        {
            Stream = stream;
            ContentType = contentType;
        }

        public Stream Stream { get; }
        public string ContentType { get; }
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// Ticks on the loop of the page that was current when it started.
    /// </summary>
    public class DispatcherTimer
    {
        private int _generation;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            int generation = ++_generation;
            BrowserPage page = BrowserPage.Current;
            Action tick = null;
            tick = () =>
            {
                if (generation != _generation)
                    return;
                Tick?.Invoke(this, EventArgs.Empty);
                if (generation == _generation)
                    page.Post(Interval, tick);
            };
            page.Post(Interval, tick);
        }

        public void Stop()
        {
            _generation++;
        }
    }
}

// The library's files name these namespaces in using lines and use nothing from them.
namespace System.Windows.Controls { internal static class Placeholder { } }
namespace System.Windows.Ink { internal static class Placeholder { } }
namespace System.Windows.Media.Animation { internal static class Placeholder { } }
