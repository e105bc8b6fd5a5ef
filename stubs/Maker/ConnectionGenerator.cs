// Stand-in for the maker's connection generator (GlintthHS.Tools.ConnectionGenerator): writes a service's
// database connections as plain text. File "connections.txt" in ServicePath and, when GenerateServiceDiscovery
// is true, "<service folder name>.connections.txt" in ServiceDiscoveryPath; both are rewritten on each call.
// One line per connection: Company, IdApp, Server, User, Password separated by tabs, each with its #KEY#
// placeholders replaced by the values of vars.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GlintthHS.Tools.ConnectionGenerator
{
    public class ConnectionIdentifier
    {
        public string Company { get; set; }
        public string IdApp { get; set; }
        public string Server { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }

    public class ServiceDiscoveryIdentifier
    {
        public string ServiceDiscoveryPath { get; set; }
        public string ServicePath { get; set; }
        public bool GenerateServiceDiscovery { get; set; }
    }

    public static class ConnectionGenerator
    {
        public static void GenerateConnection(List<ConnectionIdentifier> connections, ServiceDiscoveryIdentifier serviceDiscovery, Dictionary<string, string> vars)
        {
            Func<string, string> fill = text => vars.Aggregate(text ?? "", (t, v) => t.Replace("#" + v.Key + "#", v.Value));
            string[] lines = connections.Select(c => String.Join("\t", new[] { c.Company, c.IdApp, c.Server, c.User, c.Password }.Select(fill))).ToArray();
            File.WriteAllLines(Path.Combine(serviceDiscovery.ServicePath, "connections.txt"), lines);
            if (serviceDiscovery.GenerateServiceDiscovery)
                File.WriteAllLines(Path.Combine(serviceDiscovery.ServiceDiscoveryPath, Path.GetFileName(serviceDiscovery.ServicePath.TrimEnd('\\', '/')) + ".connections.txt"), lines);
        }
    }
}
