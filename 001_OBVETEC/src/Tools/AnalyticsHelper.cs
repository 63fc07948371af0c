/*
 * Wraps AppCenter Analytics.TrackEvent: trackEvent and trackPage build a property dictionary and
 * hand it to TrackEventAppCenter, which swallows any exception.
 */
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;

namespace OBVETEC.Tools
{
    /// <summary>
    /// Suivi d'usage envoyé à AppCenter ; un échec du suivi n'interrompt jamais l'action suivie.
    /// </summary>
    public static class AnalyticsHelper
    {
        public static void trackEvent(string category, string action, string label)
        {
            // The category becomes the event name, e.g. trackEvent("Menu", "clic", "Contrat")
            // sends event Menu with action=clic and label=Contrat.
            TrackEventAppCenter(category, new Dictionary<string, string> { { "action", action }, { "label", label } });
        }

        public static void trackPage(string name)
        {
            // Every page view shares the event name Page, and the page itself goes in as a
            // property.
            TrackEventAppCenter("Page", new Dictionary<string, string> { { "page", name } });
        }

        public static void TrackEventAppCenter(string name, Dictionary<string, string> properties)
        {
            try
            {
                Analytics.TrackEvent(name, properties);
            }
            catch (Exception)
            {
            }
        }
    }
}
