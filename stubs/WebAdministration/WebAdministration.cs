// Stand-in for IIS's management API Microsoft.Web.Administration (ServerManager and its object graph),
// limited to the types and members the program calls. IIS's state is kept in one XML file:
// new ServerManager() opens the file named by the environment variable IIS_STANDIN_FILE, by default
// applicationHost.xml next to the program; ServerManager.OpenRemote(name) opens applicationHost.<name>.xml
// in the same folder. A missing file is an empty server. CommitChanges() writes the file; Start(), Stop()
// and Recycle() act at once, as on IIS, and are written to the file without a commit.
// Layout: <applicationHost><applicationPools><add name state recycles ...><processModel/><recycling><periodicRestart/>
// </recycling></add></applicationPools><sites><site name id state><bindings><binding protocol bindingInformation/>
// </bindings><applicationDefaults applicationPool/><application path applicationPool><virtualDirectory path physicalPath/>
// </application><system.webServer>...sections...</system.webServer></site></sites></applicationHost>
// (sections of an application sit inside its <application> element).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    /// <summary>
    /// Only Started and Stopped exist here, while the real ObjectState also has Starting, Stopping
    /// and Unknown, so a state read from this stub is never one of those.
    /// </summary>
    public enum ObjectState { Started = 1, Stopped = 3 }

    public enum ManagedPipelineMode { Integrated = 0, Classic = 1 }

    public enum ProcessModelIdentityType { LocalSystem = 0, LocalService = 1, NetworkService = 2, SpecificUser = 3, ApplicationPoolIdentity = 4 }

    public sealed class ServerManager : IDisposable
    {
        private readonly string file;
        private readonly XDocument doc;

        public ServerManager() : this(DefaultFile) { }

        private ServerManager(string file)
        {
            this.file = file;
            doc = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XComment(" Stand-in for IIS's Microsoft.Web.Administration state; file chosen by env IIS_STANDIN_FILE "), new XElement("applicationHost"));
            doc.AddAnnotation(file);
        }

        private static string DefaultFile
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("IIS_STANDIN_FILE");
                return String.IsNullOrEmpty(env) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "applicationHost.xml") : env;
            }
        }

        public static ServerManager OpenRemote(string serverName)
        {
            return new ServerManager(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(DefaultFile)), "applicationHost." + serverName + ".xml"));
        }

        public SiteCollection Sites { get { return new SiteCollection(ConfigurationElement.Child(doc.Root, "sites")); } }

        public ApplicationPoolCollection ApplicationPools { get { return new ApplicationPoolCollection(ConfigurationElement.Child(doc.Root, "applicationPools")); } }

        public void CommitChanges() { doc.Save(file); }

        public void Dispose() { }
    }

    public class ConfigurationElement
    {
        internal readonly XElement X;

        internal ConfigurationElement(XElement x) { X = x; }

        /// <summary>
        /// Any attribute name is accepted here: an unknown one reads as null and is written as
        /// given. Microsoft.Web.Administration checks attribute names against the configuration
        /// schema and throws for one that the schema does not define.
        /// </summary>
        public object this[string attributeName]
        {
            get { return Get(attributeName); }
            set { X.SetAttributeValue(attributeName, value); }
        }

        public ConfigurationElementCollection GetCollection() { return new ConfigurationElementCollection(X); }

        internal static XElement Child(XElement parent, string name)
        {
            XElement child = parent.Element(name);
            if (child == null) parent.Add(child = new XElement(name));
            return child;
        }

        internal string Get(string name, string byDefault = null) { return (string)X.Attribute(name) ?? byDefault; }

        internal T GetEnum<T>(string name, T byDefault) where T : struct { return Get(name) == null ? byDefault : (T)Enum.Parse(typeof(T), Get(name)); }

        // Runtime state (Start/Stop/Recycle): set here and, like IIS, on the server at once.
        internal void SetNow(string name, object value)
        {
            X.SetAttributeValue(name, value);
            string file = X.Document == null ? null : X.Document.Annotation<string>();
            if (file == null || !File.Exists(file)) return;
            XDocument onDisk = XDocument.Load(file);
            XElement same = onDisk.Root.Elements(X.Parent.Name).Elements(X.Name).FirstOrDefault(e => (string)e.Attribute("name") == Get("name"));
            if (same == null) return;
            same.SetAttributeValue(name, value);
            onDisk.Save(file);
        }
    }

    public class ConfigurationElementCollectionBase<T> : IEnumerable<T> where T : ConfigurationElement
    {
        internal readonly XElement X;
        private readonly string itemName;
        private readonly Func<XElement, T> make;

        internal ConfigurationElementCollectionBase(XElement x, string itemName, Func<XElement, T> make)
        {
            X = x;
            this.itemName = itemName;
            this.make = make;
        }

        private IEnumerable<XElement> Items { get { return itemName == null ? X.Elements() : X.Elements(itemName); } }

        public int Count { get { return Items.Count(); } }

        public T this[int index] { get { return make(Items.ElementAt(index)); } }

        public T Add(T element)
        {
            X.Add(element.X);
            return element;
        }

        /// <summary>
        /// Any tag name makes an element here, while the real library throws for a tag name that
        /// the collection's schema does not allow.
        /// </summary>
        public T CreateElement(string elementTagName) { return make(new XElement(elementTagName)); }

        public void Remove(T element) { element.X.Remove(); }

        internal T Find(string key, string value)
        {
            return Items.Where(e => String.Equals((string)e.Attribute(key), value, StringComparison.OrdinalIgnoreCase)).Select(make).FirstOrDefault();
        }

        internal long NextId() { return Items.Select(e => (long?)e.Attribute("id") ?? 0).DefaultIfEmpty(0).Max() + 1; }

        public IEnumerator<T> GetEnumerator() { return Items.Select(make).ToList().GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public sealed class ConfigurationElementCollection : ConfigurationElementCollectionBase<ConfigurationElement>
    {
        internal ConfigurationElementCollection(XElement x) : base(x, null, e => new ConfigurationElement(e)) { }
    }

    public sealed class ConfigurationSection : ConfigurationElement
    {
        internal ConfigurationSection(XElement x) : base(x) { }
    }

    public sealed class Configuration
    {
        private readonly XElement owner;

        internal Configuration(XElement owner) { this.owner = owner; }

        /// <summary>
        /// Each part of the path becomes a nested element, created when missing, so any path gives
        /// a section here, while the real library throws for a section path that is not declared.
        /// </summary>
        public ConfigurationSection GetSection(string sectionPath) { return new ConfigurationSection(sectionPath.Split('/').Aggregate(owner, ConfigurationElement.Child)); }
    }

    public sealed class SiteCollection : ConfigurationElementCollectionBase<Site>
    {
        internal SiteCollection(XElement x) : base(x, "site", e => new Site(e)) { }

        public Site this[string name] { get { return Find("name", name); } }

        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            if (this[name] != null) throw new ArgumentException("A site named '" + name + "' already exists.");
            return Add(new Site(new XElement("site", new XAttribute("name", name), new XAttribute("id", NextId()), new XAttribute("state", ObjectState.Started),
                new XElement("bindings", new XElement("binding", new XAttribute("protocol", bindingProtocol), new XAttribute("bindingInformation", bindingInformation))),
                ApplicationCollection.NewApplication("/", physicalPath))));
        }
    }

    public sealed class Site : ConfigurationElement
    {
        internal Site(XElement x) : base(x) { }

        public string Name { get { return Get("name"); } }

        public long Id
        {
            get { return Convert.ToInt64(Get("id", "0")); }
            set { X.SetAttributeValue("id", value); }
        }

        public ObjectState State { get { return GetEnum("state", ObjectState.Started); } }

        public ObjectState Start() { SetNow("state", ObjectState.Started); return State; }

        public ObjectState Stop() { SetNow("state", ObjectState.Stopped); return State; }

        public BindingCollection Bindings { get { return new BindingCollection(Child(X, "bindings")); } }

        public ApplicationCollection Applications { get { return new ApplicationCollection(X); } }

        public ApplicationDefaults ApplicationDefaults { get { return new ApplicationDefaults(Child(X, "applicationDefaults")); } }

        public Configuration GetWebConfiguration() { return new Configuration(X); }
    }

    public sealed class BindingCollection : ConfigurationElementCollectionBase<Binding>
    {
        internal BindingCollection(XElement x) : base(x, "binding", e => new Binding(e)) { }
    }

    public sealed class Binding : ConfigurationElement
    {
        internal Binding(XElement x) : base(x) { }

        // "address:port:host"; null when the binding information has no IP endpoint (e.g. net.tcp "808:*").
        public IPEndPoint EndPoint
        {
            get
            {
                string[] parts = Get("bindingInformation", "").Split(':');
                int port;
                IPAddress address;
                if (parts.Length != 3 || !Int32.TryParse(parts[1], out port)) return null;
                return new IPEndPoint(IPAddress.TryParse(parts[0], out address) ? address : IPAddress.Any, port);
            }
        }
    }

    public sealed class ApplicationDefaults : ConfigurationElement
    {
        internal ApplicationDefaults(XElement x) : base(x) { }

        public string ApplicationPoolName
        {
            get { return Get("applicationPool"); }
            set { X.SetAttributeValue("applicationPool", value); }
        }
    }

    public sealed class ApplicationCollection : ConfigurationElementCollectionBase<Application>
    {
        internal ApplicationCollection(XElement site) : base(site, "application", e => new Application(e)) { }

        public Application this[string path] { get { return Find("path", path); } }

        public Application Add(string path, string physicalPath)
        {
            if (this[path] != null) throw new ArgumentException("An application with path '" + path + "' already exists.");
            return Add(new Application(NewApplication(path, physicalPath)));
        }

        internal static XElement NewApplication(string path, string physicalPath)
        {
            return new XElement("application", new XAttribute("path", path), new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath)));
        }
    }

    public sealed class Application : ConfigurationElement
    {
        internal Application(XElement x) : base(x) { }

        public string Path { get { return Get("path"); } }

        // An application without its own pool uses the site's application defaults, as in IIS (whose default is DefaultAppPool).
        public string ApplicationPoolName
        {
            get { return Get("applicationPool") ?? (X.Parent == null ? null : (string)X.Parent.Elements("applicationDefaults").Attributes("applicationPool").FirstOrDefault()) ?? "DefaultAppPool"; }
            set { X.SetAttributeValue("applicationPool", value); }
        }

        public VirtualDirectoryCollection VirtualDirectories { get { return new VirtualDirectoryCollection(X); } }

        public Configuration GetWebConfiguration() { return new Configuration(X); }
    }

    public sealed class VirtualDirectoryCollection : ConfigurationElementCollectionBase<VirtualDirectory>
    {
        internal VirtualDirectoryCollection(XElement application) : base(application, "virtualDirectory", e => new VirtualDirectory(e)) { }
    }

    public sealed class VirtualDirectory : ConfigurationElement
    {
        internal VirtualDirectory(XElement x) : base(x) { }

        public string PhysicalPath
        {
            get { return Get("physicalPath"); }
            set { X.SetAttributeValue("physicalPath", value); }
        }
    }

    public sealed class ApplicationPoolCollection : ConfigurationElementCollectionBase<ApplicationPool>
    {
        internal ApplicationPoolCollection(XElement x) : base(x, "add", e => new ApplicationPool(e)) { }

        public ApplicationPool this[string name] { get { return Find("name", name); } }

        public ApplicationPool Add(string name)
        {
            if (this[name] != null) throw new ArgumentException("An application pool named '" + name + "' already exists.");
            return Add(new ApplicationPool(new XElement("add", new XAttribute("name", name), new XAttribute("state", ObjectState.Started))));
        }
    }

    public sealed class ApplicationPool : ConfigurationElement
    {
        internal ApplicationPool(XElement x) : base(x) { }

        public string Name { get { return Get("name"); } }

        public string ManagedRuntimeVersion
        {
            get { return Get("managedRuntimeVersion", "v4.0"); }
            set { X.SetAttributeValue("managedRuntimeVersion", value); }
        }

        public ManagedPipelineMode ManagedPipelineMode
        {
            get { return GetEnum("managedPipelineMode", ManagedPipelineMode.Integrated); }
            set { X.SetAttributeValue("managedPipelineMode", value); }
        }

        public bool Enable32BitAppOnWin64
        {
            get { return Convert.ToBoolean(Get("enable32BitAppOnWin64", "false")); }
            set { X.SetAttributeValue("enable32BitAppOnWin64", value); }
        }

        public ApplicationPoolProcessModel ProcessModel { get { return new ApplicationPoolProcessModel(Child(X, "processModel")); } }

        public ApplicationPoolRecycling Recycling { get { return new ApplicationPoolRecycling(Child(X, "recycling")); } }

        public ObjectState State { get { return GetEnum("state", ObjectState.Started); } }

        public ObjectState Start() { SetNow("state", ObjectState.Started); return State; }

        public ObjectState Stop() { SetNow("state", ObjectState.Stopped); return State; }

        // Each recycle is counted in the pool's "recycles" attribute.
        public ObjectState Recycle() { SetNow("recycles", Convert.ToInt32(Get("recycles", "0")) + 1); return State; }
    }

    public sealed class ApplicationPoolProcessModel : ConfigurationElement
    {
        internal ApplicationPoolProcessModel(XElement x) : base(x) { }

        public ProcessModelIdentityType IdentityType
        {
            get { return GetEnum("identityType", ProcessModelIdentityType.ApplicationPoolIdentity); }
            set { X.SetAttributeValue("identityType", value); }
        }

        public string UserName
        {
            get { return Get("userName", ""); }
            set { X.SetAttributeValue("userName", value); }
        }

        public string Password
        {
            get { return Get("password", ""); }
            set { X.SetAttributeValue("password", value); }
        }

        public TimeSpan IdleTimeout
        {
            get { return TimeSpan.Parse(Get("idleTimeout", "00:20:00")); }
            set { X.SetAttributeValue("idleTimeout", value.ToString()); }
        }
    }

    public sealed class ApplicationPoolRecycling : ConfigurationElement
    {
        internal ApplicationPoolRecycling(XElement x) : base(x) { }

        public ApplicationPoolPeriodicRestart PeriodicRestart { get { return new ApplicationPoolPeriodicRestart(Child(X, "periodicRestart")); } }
    }

    public sealed class ApplicationPoolPeriodicRestart : ConfigurationElement
    {
        internal ApplicationPoolPeriodicRestart(XElement x) : base(x) { }

        public TimeSpan Time
        {
            get { return TimeSpan.Parse(Get("time", "1.05:00:00")); }
            set { X.SetAttributeValue("time", value.ToString()); }
        }

        public long Memory
        {
            get { return Convert.ToInt64(Get("memory", "0")); }
            set { X.SetAttributeValue("memory", value); }
        }
    }
}
