// A plain stand-in for System.DirectoryServices on IIS's metabase, a host that can't run here.
// The metabase is MetaBase.xml in the working directory, in IIS 6's style: each key is an element
// whose Location attribute is its metabase path, and its properties are its attributes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace System.DirectoryServices
{
    public class DirectoryEntry
    {
        const string MetaBase = "MetaBase.xml";
        readonly string location;
        XDocument metaBase;
        XElement key;

        // IIS://<machine>/W3SVC/1/ROOT/BP is the key whose Location is /LM/W3SVC/1/ROOT/BP.
        public DirectoryEntry(string path)
        {
            location = "/LM" + path.Substring(path.IndexOf('/', "IIS://".Length));
            Name = path.Substring(path.LastIndexOf('/') + 1);
        }

        public string Name { get; }

        public PropertyCollection Properties { get; } = new PropertyCollection();

        public void RefreshCache()
        {
            if (!File.Exists(MetaBase))
                throw new COMException("The metabase " + MetaBase + " is missing.");
            metaBase = XDocument.Load(MetaBase);
            key = metaBase.Descendants().FirstOrDefault(e => (string)e.Attribute("Location") == location)
                ?? throw new COMException("The path " + location + " is not in the metabase.");
        }

        public void CommitChanges()
        {
            if (key == null)
                RefreshCache();
            foreach (KeyValuePair<string, object> held in Properties.Held)
                key.SetAttributeValue(held.Key, held.Value);
            Properties.Held.Clear();
            metaBase.Save(MetaBase);
        }

        public object Invoke(string methodName, params object[] args)
        {
            if (methodName != "AppDelete")
                throw new COMException("Unknown method " + methodName + ".");
            if (key == null)
                RefreshCache();
            key.SetAttributeValue("AppRoot", null);
            key.SetAttributeValue("AppIsolated", null);
            metaBase.Save(MetaBase);
            return null;
        }

        public void Close()
        {
        }
    }

    // Values set through Properties[name][0] are held until CommitChanges writes them.
    public class PropertyCollection
    {
        internal readonly Dictionary<string, object> Held = new Dictionary<string, object>();

        public PropertyValueCollection this[string propertyName] => new PropertyValueCollection(Held, propertyName);
    }

    public class PropertyValueCollection
    {
        readonly Dictionary<string, object> held;
        readonly string propertyName;

        internal PropertyValueCollection(Dictionary<string, object> held, string propertyName)
        {
            this.held = held;
            this.propertyName = propertyName;
        }

        public object this[int index]
        {
            set { held[propertyName] = value; }
        }
    }
}
