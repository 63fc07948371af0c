// Stand-in de Microsoft.AppCenter (télémétrie) : garde la trace des appels, n'envoie rien.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static readonly List<Type> ServicesDemarres = new List<Type>();

        public static void Start(string appSecret, params Type[] services)
        {
            // appSecret is ignored here, whereas AppCenter.Start uses it to configure the SDK.
            ServicesDemarres.AddRange(services);
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, string>>> Evenements = new List<KeyValuePair<string, IDictionary<string, string>>>();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (Evenements)
            {
                Evenements.Add(new KeyValuePair<string, IDictionary<string, string>>(name, properties));
            }
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
    }
}
