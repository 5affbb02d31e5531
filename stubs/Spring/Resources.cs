// Stand-in for the Spring.NET library (not served by NuGet): where the object definitions are
// read from. Only what the project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Spring.Core.IO;

namespace Spring.Core.IO
{
    /// <summary>
    /// A source of object definitions.
    /// </summary>
    public interface IResource
    {
        Stream GetStream();
    }

    /// <summary>
    /// A file path, relative to the current folder or absolute.
    /// </summary>
    public class FileSystemResource : IResource
    {
        private readonly string _path;

        public FileSystemResource(string location)
        {
            _path = Path.GetFullPath(location);
        }

        public Stream GetStream()
        {
            return File.OpenRead(_path);
        }
    }

    /// <summary>
    /// Maps the protocol of a location ("protocol://...") to the resource type that reads it.
    /// A location with no protocol is a file.
    /// </summary>
    public static class ResourceHandlerRegistry
    {
        private static readonly Dictionary<string, Type> _handlers = new Dictionary<string, Type>();

        /// <summary>
        /// The handler type must implement IResource and have a constructor taking the whole location.
        /// </summary>
        public static void RegisterResourceHandler(string protocol, Type handlerType)
        {
            lock (_handlers)
            {
                _handlers[protocol] = handlerType;
            }
        }

        public static IResource GetResource(string location)
        {
            var handlerType = typeof(FileSystemResource);
            var index = location.IndexOf("://", StringComparison.Ordinal);
            if (index > 0)
            {
                lock (_handlers)
                {
                    if (!_handlers.TryGetValue(location.Substring(0, index), out handlerType))
                        throw new NotSupportedException("No resource handler for protocol " + location.Substring(0, index));
                }
            }
            return (IResource)Activator.CreateInstance(handlerType, location);
        }
    }
}

namespace Spring.Config
{
    /// <summary>
    /// Inline XML: everything after "string://" is the document.
    /// </summary>
    public class XmlStringResource : IResource
    {
        private readonly string _xml;

        public XmlStringResource(string location)
        {
            _xml = location.Substring(location.IndexOf("://", StringComparison.Ordinal) + 3);
        }

        public Stream GetStream()
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(_xml));
        }
    }
}
